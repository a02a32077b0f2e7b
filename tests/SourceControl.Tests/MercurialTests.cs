using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class MercurialTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "schg-" + Guid.NewGuid().ToString("N"));
        private readonly string m_remote;
        private readonly string m_local;
        private readonly ISourceControlImplementor m_implementor;

        public MercurialTests()
        {
            m_remote = Path.Combine(m_root, "remote");
            m_local = Path.Combine(m_root, "local");
            Directory.CreateDirectory(m_root);
            RunHg(m_root, "init", m_remote);
            m_implementor = Drivers.Implementor(SCNativeType.Mercurial);
            m_implementor.Login("login=tester;password=;branch=default;repository=;keypairpath=;url=" + m_remote, m_local, false);
        }

        public void Dispose()
        {
            m_implementor.Logout();
            Directory.Delete(m_root, true);
        }

        private static string RunHg(string folder, params string[] args)
        {
            var info = new ProcessStartInfo("hg", string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            info.EnvironmentVariables["HGUSER"] = "other";
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }

        // adding files checks them in and pushes them
        private ISourceControlResponse Add(string name, string text, string comment)
        {
            var source = Path.Combine(m_root, "new", name);
            Directory.CreateDirectory(Path.GetDirectoryName(source));
            File.WriteAllText(source, text);
            return m_implementor.Root.AddFiles(new[] { source }, comment);
        }

        [Fact]
        public void AddFilesCommitsTheFileAndPushesIt()
        {
            var response = Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1");

            Assert.False(response.IsError, response.ToString());
            Assert.Equal("CREATE TABLE t1 (a int)", RunHg(m_remote, "cat", "-r", "tip", "Table1.sql"));
            m_implementor.Root.Refresh(true);
            Assert.Equal("add t1", m_implementor.Root.Versions.First().Comment.Trim());
        }

        [Fact]
        public void CheckOutBringsInWhatOthersPushed()
        {
            var other = Path.Combine(m_root, "other");
            RunHg(m_root, "clone", m_remote, other);
            File.WriteAllText(Path.Combine(other, "View1.sql"), "CREATE VIEW v1 AS SELECT 1 AS a");
            RunHg(other, "add", "View1.sql");
            RunHg(other, "commit", "-m", "add v1");
            RunHg(other, "push");

            var response = m_implementor.Root.CheckOut(false, true, string.Empty, true);

            Assert.False(response.IsError, response.ToString());
            Assert.True(File.Exists(Path.Combine(m_local, "View1.sql")));
        }

        [Fact]
        public void AddLabelTagsTheVersionOnTheRemote()
        {
            Assert.False(Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            m_implementor.Root.Refresh(true);

            var response = m_implementor.Root.AddLabel("release-1", m_implementor.Root.Versions.First(), "first release");

            Assert.False(response.IsError, response.ToString());
            Assert.Contains("release-1", RunHg(m_remote, "tags"));
            m_implementor.Root.Refresh(true);
            Assert.Contains(m_implementor.Root.Labels.Cast<ISourceControlLabel>(), label => label.Name == "release-1");
        }

        [Fact]
        public void GetLatestVersionWritesTheCommittedFilesToAnotherFolder()
        {
            Assert.False(Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            var export = Path.Combine(m_root, "export");
            Directory.CreateDirectory(export);

            var response = m_implementor.Root.GetLatestVersion(export, true, true);

            Assert.False(response.IsError, response.ToString());
            Assert.Equal("CREATE TABLE t1 (a int)", File.ReadAllText(Directory.GetFiles(export, "Table1.sql", SearchOption.AllDirectories).Single()));
        }

        [Fact]
        public void GetLatestVersionBringsWhatAnotherClonePushed()
        {
            Assert.False(Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            var other = Path.Combine(m_root, "other");
            RunHg(m_root, "clone", m_remote, other);
            File.WriteAllText(Path.Combine(other, "Table1.sql"), "CREATE TABLE t1 (a int, b int)");
            RunHg(other, "commit", "-m", "add b");
            RunHg(other, "push");

            var response = m_implementor.Root.GetLatestVersion(m_local, true, true);

            Assert.False(response.IsError, response.ToString());
            Assert.Equal("CREATE TABLE t1 (a int, b int)", File.ReadAllText(Path.Combine(m_local, "Table1.sql")));
        }

        [Fact]
        public void TheRootListsTheCommittedFolderAndItsFile()
        {
            var other = Path.Combine(m_root, "other");
            RunHg(m_root, "clone", m_remote, other);
            Directory.CreateDirectory(Path.Combine(other, "Tables"));
            File.WriteAllText(Path.Combine(other, "Tables", "Table1.sql"), "CREATE TABLE t1 (a int)");
            RunHg(other, "add", Path.Combine("Tables", "Table1.sql"));
            RunHg(other, "commit", "-m", "add t1");
            RunHg(other, "push");
            Assert.False(m_implementor.Root.CheckOut(false, true, string.Empty, true).IsError);

            m_implementor.Root.Refresh(true);

            var folder = (ISourceControlFolder)m_implementor.Root.Items.Single();
            Assert.Equal("Tables", folder.Name);
            Assert.Equal("Table1.sql", folder.Items.Single().Name);
        }

        [Fact]
        public void AFileWithTwoChangesetsHasTwoVersions()
        {
            Assert.False(Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            var other = Path.Combine(m_root, "other");
            RunHg(m_root, "clone", m_remote, other);
            File.WriteAllText(Path.Combine(other, "Table1.sql"), "CREATE TABLE t1 (a int, b int)");
            RunHg(other, "commit", "-m", "add b");
            RunHg(other, "push");
            Assert.False(m_implementor.Root.CheckOut(false, true, string.Empty, true).IsError);
            m_implementor.Root.Refresh(true);

            var file = m_implementor.Root.Items.Single(i => i.Name == "Table1.sql");

            Assert.Equal(new[] { "add b", "add t1" }, file.Versions.Select(v => v.Comment.Trim()));
        }

        [Fact]
        public void RenamingACommittedFilePushesTheRename()
        {
            Assert.False(Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            m_implementor.Root.Refresh(true);

            var response = m_implementor.Root.Items.Single(i => i.Name == "Table1.sql").Rename("Table2.sql", "rename t1");

            Assert.False(response.IsError, response.ToString());
            Assert.Equal("CREATE TABLE t1 (a int)", RunHg(m_remote, "cat", "-r", "tip", "Table2.sql"));
        }

        [Fact]
        public void GettingAFileByAnUnknownLabelAnswersWithAnError()
        {
            Assert.False(Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            m_implementor.Root.Refresh(true);
            var file = (ISourceControlFile)m_implementor.Root.Items.Single(i => i.Name == "Table1.sql");

            Assert.True(file.GetByLabel("release-9", m_local, true).IsError);
        }

        [Fact]
        public void RevertingDropsEveryUnpushedChangeset()
        {
            Assert.False(Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);
            File.WriteAllText(Path.Combine(m_local, "Table1.sql"), "CREATE TABLE t1 (a int, b int)");
            RunHg(m_local, "commit", "-m", "add b");
            File.WriteAllText(Path.Combine(m_local, "Table1.sql"), "CREATE TABLE t1 (a int, b int, c int)");
            RunHg(m_local, "commit", "-m", "add c");

            m_implementor.ChangeSet.RevertChanges(true);

            Assert.Equal("0", RunHg(m_local, "log", "-r", "tip", "--template", "{rev}"));
            Assert.Equal("CREATE TABLE t1 (a int)", File.ReadAllText(Path.Combine(m_local, "Table1.sql")));
        }

        [Fact]
        public void ABranchCreatedWithoutCommittingRemotelyStaysLocal()
        {
            Assert.False(Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1").IsError);

            var response = m_implementor.Branch.CreateBranch("$/feature", -1, "branch feature", false);

            Assert.False(response.IsError, response.ToString());
            Assert.Contains("feature", RunHg(m_local, "branches"));
            Assert.DoesNotContain("feature", RunHg(m_remote, "branches"));
        }

        [Fact]
        public void LoginRefusesAWorkingFolderClonedFromAnotherRemote()
        {
            var otherRemote = Path.Combine(m_root, "other-remote");
            RunHg(m_root, "init", otherRemote);
            var implementor = Drivers.Implementor(SCNativeType.Mercurial);

            implementor.Login("login=tester;password=;branch=default;repository=;keypairpath=;url=" + m_remote, m_local, true);
            var error = Assert.ThrowsAny<Exception>(() =>
                Drivers.Implementor(SCNativeType.Mercurial).Login("login=tester;password=;branch=default;repository=;keypairpath=;url=" + otherRemote, m_local, true));
            Assert.Contains("correct remote path", error.Message);
        }
    }
}
