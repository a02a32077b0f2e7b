using System;
using System.IO;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.WorkingFolder;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class WorkingFolderTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scwf-" + Guid.NewGuid().ToString("N"));
        private readonly string m_repository;
        private readonly string m_local;
        private readonly ISourceControlImplementor m_implementor;

        public WorkingFolderTests()
        {
            m_repository = Path.Combine(m_root, "repo");
            m_local = Path.Combine(m_root, "local");
            Directory.CreateDirectory(m_repository);
            File.WriteAllText(Path.Combine(m_repository, "Table1.sql"), "CREATE TABLE t1 (a int)");
            m_implementor = new WorkingFolderControlImplementorDescriptor().ImplementorInstance();
            m_implementor.Login("repository=" + m_repository, m_local, false);
        }

        public void Dispose()
        {
            m_implementor.Logout();
            Directory.Delete(m_root, true);
        }

        [Fact]
        public void GetLatestCopiesTheRepositoryFolderIntoTheLocalPath()
        {
            var response = m_implementor.Root.GetLatestVersion(m_local, true, true);

            Assert.False(response.IsError, response.ToString());
            Assert.Equal("CREATE TABLE t1 (a int)", File.ReadAllText(Path.Combine(m_local, "Table1.sql")));
        }

        [Fact]
        public void CheckOutThenCommitWritesTheChangedFileBackToTheRepository()
        {
            Assert.False(m_implementor.Root.CheckOut(false, true, "edit", true).IsError);
            var localFile = Path.Combine(m_local, "Table1.sql");
            Assert.True(File.Exists(localFile));
            File.WriteAllText(localFile, "CREATE TABLE t1 (a int, b int)");

            var changes = m_implementor.ChangeSet;
            Assert.False(changes.AddChangeForCommit(localFile, CommitChangeType.Modify).IsError);
            var response = changes.CommitChanges(m_local, "add column b");

            Assert.False(response.IsError, response.ToString());
            Assert.Equal("CREATE TABLE t1 (a int, b int)", File.ReadAllText(Path.Combine(m_repository, "Table1.sql")));
        }

        [Fact]
        public void AddFolderCopiesTheFolderUnderItsOwnName()
        {
            var folder = Path.Combine(m_root, "new", "Views");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "View1.sql"), "CREATE VIEW v1 AS SELECT 1 AS a");

            var response = m_implementor.Root.AddFolder(folder, "add views");

            Assert.False(response.IsError, response.ToString());
            Assert.True(File.Exists(Path.Combine(m_local, "Views", "View1.sql")));
        }

        [Fact]
        public void LoginWithoutARepositoryFolderIsRefused()
        {
            var implementor = new WorkingFolderControlImplementorDescriptor().ImplementorInstance();

            Assert.Throws<SelsaRen.Common.SourceControl.Exceptions.AuthenticationException>(() => implementor.Login("url=x", m_local, false));
        }
    }
}
