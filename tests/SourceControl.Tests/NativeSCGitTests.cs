using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using Xunit;

namespace SourceControl.Tests
{
    /// <summary>The Git driver as NativeSCControl picks it from the registry, on a bare repository.</summary>
    public sealed class NativeSCGitTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scnativegit-" + Guid.NewGuid().ToString("N"));
        private readonly string m_remote;
        private readonly string m_local;
        private readonly List<NativeSCControl> m_links = new List<NativeSCControl>();
        private readonly NativeSCControl m_link;

        public NativeSCGitTests()
        {
            ProductInfoInternal.ProductName = ProductInfoInternal.ProductName ?? "SelsaRen Source Control";
            m_remote = Path.Combine(m_root, "remote.git");
            m_local = Path.Combine(m_root, "local");
            Directory.CreateDirectory(m_root);
            RunGit(m_root, "init", "--bare", "--initial-branch=master", m_remote);
            m_link = Open("master", m_local);
        }

        public void Dispose()
        {
            foreach (var link in m_links)
            {
                link.Close();
            }
            foreach (var file in Directory.GetFiles(m_root, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(m_root, true);
        }

        private NativeSCControl Open(string branch, string local)
        {
            var info = new ScConnectionInfo { SourceControlType = "Git", Server = "file://" + m_remote, UserName = "tester", Password = string.Empty, Repository = string.Empty, Branch = branch, SourceControlFolder = local };
            var link = new NativeSCControl(info.SourceControlType);
            link.Open(info);
            m_links.Add(link);
            return link;
        }

        private static void Commit(NativeSCControl link, string local, string name, string text, string comment)
        {
            var file = Path.Combine(local, name);
            File.WriteAllText(file, text);
            Assert.False(link.AddChangeForCommitting(file, CommitChangeType.Add, null).IsError);
            var response = link.CommitChanges(local, comment, true);
            Assert.False(response.IsError, response.ToString());
        }

        private static string RunGit(string folder, params string[] args)
        {
            var info = new ProcessStartInfo("git", string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }

        [Fact]
        public void TheRootsHistoryAndLabelsAreReadThroughTheLink()
        {
            Commit(m_link, m_local, "Table1.sql", "CREATE TABLE t1 (a int)", "add t1");

            var root = (NativeSCItem)m_link.GetItem("$");
            root.AddLabel("release-1", "first release");

            Assert.Contains(root.Versions.Cast<ISCVersion>(), v => v.Comment.Trim() == "add t1");
            Assert.Contains(root.Labels.Cast<ISCVersion>(), l => l.Label == "release-1");
        }

        [Fact]
        public void GetLatestBringsAChangePushedFromAnotherClone()
        {
            Commit(m_link, m_local, "Table1.sql", "CREATE TABLE t1 (a int)", "add t1");
            var other = Path.Combine(m_root, "other");
            RunGit(m_root, "clone", m_remote, other);
            File.WriteAllText(Path.Combine(other, "Table1.sql"), "CREATE TABLE t1 (a int, b int)");
            RunGit(other, "-c", "user.name=other", "-c", "user.email=other@example.org", "commit", "-am", "add b");
            RunGit(other, "push");

            Assert.True(m_link.GetLatestFromSourceControl(true, null));

            Assert.Equal("CREATE TABLE t1 (a int, b int)", File.ReadAllText(Path.Combine(m_local, "Table1.sql")));
        }

        [Fact]
        public void ABranchCreatedFromTheLatestVersionIsListedAndMergedBack()
        {
            Commit(m_link, m_local, "Table1.sql", "CREATE TABLE t1 (a int)", "add t1");

            var created = m_link.CreateBranch("$/feature", null, true);

            Assert.False(created.IsError, created.ToString());
            Assert.Contains("refs/heads/feature\n", RunGit(m_root, "--git-dir=" + m_remote, "for-each-ref", "--format=%(refname)"));
            Assert.Contains("feature", m_link.GetBranches);
            Assert.Contains(m_link.GetBranchVersion("$/feature"), v => v.Comment.Trim() == "add t1");

            // a second link works on the new branch; in file: mode the driver leaves the clone on master until a check-out
            var featureLocal = Path.Combine(m_root, "feature");
            var feature = Open("feature", featureLocal);
            Assert.False(feature.SCSystem.Implementor.Root.CheckOut(false, true, string.Empty, true).IsError);
            Commit(feature, featureLocal, "View1.sql", "CREATE VIEW v1 AS SELECT 1 AS a", "add v1 on feature");

            var merged = m_link.BranchMerge("$/feature", "$/master", null, true, new List<string>(), out _, out _, out var error);

            Assert.True(merged == SourceControlMergeResult.Successsuccessfully, error);
            Assert.Equal("CREATE VIEW v1 AS SELECT 1 AS a", RunGit(m_root, "--git-dir=" + m_remote, "show", "master:View1.sql"));
        }
    }
}
