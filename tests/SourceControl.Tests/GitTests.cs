using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Git;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class GitTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scgit-" + Guid.NewGuid().ToString("N"));
        private readonly string m_remote;
        private readonly string m_local;
        private readonly ISourceControlImplementor m_implementor;

        public GitTests()
        {
            m_remote = Path.Combine(m_root, "remote.git");
            m_local = Path.Combine(m_root, "local");
            Directory.CreateDirectory(m_root);
            RunGit(m_root, "init", "--bare", "--initial-branch=master", m_remote);
            m_implementor = new GitControlImplementorDescriptor().ImplementorInstance();
            m_implementor.Login("login=tester;password=;branch=master;repository=;url=file://" + m_remote, m_local, false);
        }

        public void Dispose()
        {
            m_implementor.Logout();
            foreach (var file in Directory.GetFiles(m_root, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(m_root, true);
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
            info.EnvironmentVariables["GIT_AUTHOR_NAME"] = info.EnvironmentVariables["GIT_COMMITTER_NAME"] = "other";
            info.EnvironmentVariables["GIT_AUTHOR_EMAIL"] = info.EnvironmentVariables["GIT_COMMITTER_EMAIL"] = "other@example.org";
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }

        private ISourceControlResponse AddAndCheckIn(string name, string text, string comment)
        {
            var source = Path.Combine(m_root, "new", name);
            Directory.CreateDirectory(Path.GetDirectoryName(source));
            File.WriteAllText(source, text);
            var added = m_implementor.Root.AddFiles(new[] { source }, comment);
            Assert.False(added.IsError, added.ToString());
            return m_implementor.Root.CheckIn(false, true, comment);
        }

        [Fact]
        public void CheckInCommitsTheAddedFileAndPushesItWithItsHistory()
        {
            var response = AddAndCheckIn("Table1.sql", "CREATE TABLE t1 (a int)", "add t1");

            Assert.False(response.IsError, response.ToString());
            Assert.Equal("CREATE TABLE t1 (a int)", RunGit(m_root, "--git-dir=" + m_remote, "show", "master:Table1.sql"));
            m_implementor.Root.Refresh(true);
            Assert.Equal("add t1", m_implementor.Root.Versions.First().Comment.Trim());
        }

        [Fact]
        public void CheckOutBringsInWhatOthersPushed()
        {
            var other = Path.Combine(m_root, "other");
            RunGit(m_root, "clone", m_remote, other);
            File.WriteAllText(Path.Combine(other, "View1.sql"), "CREATE VIEW v1 AS SELECT 1 AS a");
            RunGit(other, "add", "View1.sql");
            RunGit(other, "commit", "-m", "add v1");
            RunGit(other, "push", "origin", "master");

            var response = m_implementor.Root.CheckOut(false, true, string.Empty, true);

            Assert.False(response.IsError, response.ToString());
            Assert.True(File.Exists(Path.Combine(m_local, "View1.sql")));
        }

        [Fact]
        public void AddLabelTagsTheVersionOnTheRemote()
        {
            Assert.False(AddAndCheckIn("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            m_implementor.Root.Refresh(true);

            var response = m_implementor.Root.AddLabel("release-1", m_implementor.Root.Versions.First(), "first release");

            Assert.False(response.IsError, response.ToString());
            Assert.Contains("release-1", RunGit(m_root, "--git-dir=" + m_remote, "tag"));
            m_implementor.Root.Refresh(true);
            Assert.Contains(m_implementor.Root.Labels.Cast<ISourceControlLabel>(), label => label.Name == "release-1");
        }

        [Fact]
        public void MessagesNameTheLabelAndTheFolderTheyAreAbout()
        {
            Assert.False(AddAndCheckIn("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            m_implementor.Root.Refresh(true);

            var label = m_implementor.Root.AddLabel("release-1", m_implementor.Root.Versions.First(), "first release");
            var notRecursive = m_implementor.Root.CheckIn(false, false, "not recursive");

            Assert.Contains("The label 'release-1' was created.", label.ToString());
            Assert.True(notRecursive.IsError);
            Assert.Contains("Cannot checkin file '" + m_implementor.Root.LocalPath + "'", notRecursive.ErrorMessage);
        }

        [Fact]
        public void GetLatestVersionWritesTheCommittedFilesToAnotherFolder()
        {
            Assert.False(AddAndCheckIn("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            var export = Path.Combine(m_root, "export");
            Directory.CreateDirectory(export);

            var response = m_implementor.Root.GetLatestVersion(export, true, true);

            Assert.False(response.IsError, response.ToString());
            Assert.Equal("CREATE TABLE t1 (a int)", File.ReadAllText(Directory.GetFiles(export, "Table1.sql", SearchOption.AllDirectories).Single()));
        }

        [Fact]
        public void CommitChangesWithNothingChangedPushesNoCommit()
        {
            Assert.False(AddAndCheckIn("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            var before = RunGit(m_root, "--git-dir=" + m_remote, "rev-parse", "master");

            m_implementor.ChangeSet.CommitChanges(m_local, "nothing", true);

            Assert.Equal(before, RunGit(m_root, "--git-dir=" + m_remote, "rev-parse", "master"));
        }

        [Fact]
        public void SelectedItemOfACommitThatAlsoDeletesAFileIsTakenFromThatCommit()
        {
            var other = Path.Combine(m_root, "other");
            RunGit(m_root, "clone", m_remote, other);
            File.WriteAllText(Path.Combine(other, "Table1.sql"), "CREATE TABLE t1 (a int)");
            File.WriteAllText(Path.Combine(other, "Table2.sql"), "CREATE TABLE t2 (a int)");
            RunGit(other, "add", ".");
            RunGit(other, "commit", "-m", "add t1 t2");
            RunGit(other, "rm", "Table1.sql");
            File.WriteAllText(Path.Combine(other, "Table2.sql"), "CREATE TABLE t2 (b int)");
            RunGit(other, "commit", "-am", "drop t1, change t2");
            RunGit(other, "push", "origin", "master");
            Assert.False(m_implementor.Root.CheckOut(false, true, string.Empty, true).IsError);
            m_implementor.Root.Refresh(true);
            var target = Path.Combine(m_root, "selected");
            Directory.CreateDirectory(target);

            m_implementor.Root.GetSelectedItemForRevision(m_implementor.Root.Versions.First().VersionNumber, "Table2.sql", target);

            Assert.Equal("CREATE TABLE t2 (b int)", File.ReadAllText(Directory.GetFiles(target, "Table2.sql", SearchOption.AllDirectories).Single()));
        }

        [Fact]
        public void ALocalLinkIsOpenedAgainOnItsWorkingFolder()
        {
            var again = new GitControlImplementorDescriptor().ImplementorInstance();

            again.Login("login=tester;password=;branch=master;repository=;url=file://" + m_remote, m_local, true);

            again.Logout();
        }

        [Fact]
        public void LoginRefusesARemoteThatIsNotABareRepository()
        {
            var plain = Path.Combine(m_root, "plain");
            Directory.CreateDirectory(plain);
            RunGit(plain, "init");
            var implementor = new GitControlImplementorDescriptor().ImplementorInstance();

            var error = Assert.ThrowsAny<Exception>(() =>
                implementor.Login("login=tester;password=;branch=master;repository=;url=file://" + plain, Path.Combine(m_root, "local2"), false));

            Assert.Matches(@"^Repository '[^']*/plain' is not a bare repository\.$", error.Message);
        }
    }
}
