using System;
using System.Collections;
using System.IO;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class NativeSCTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scnative-" + Guid.NewGuid().ToString("N"));
        private readonly string m_repository;
        private readonly string m_local;
        private readonly NativeSCControl m_system;

        public NativeSCTests()
        {
            ProductInfoInternal.ProductName = ProductInfoInternal.ProductName ?? "SelsaRen Source Control";
            m_repository = Path.Combine(m_root, "repo");
            m_local = Path.Combine(m_root, "local");
            Directory.CreateDirectory(Path.Combine(m_repository, "Tables"));
            File.WriteAllText(Path.Combine(m_repository, "Tables", "Table1.sql"), "CREATE TABLE t1 (a int)");

            var info = new ScConnectionInfo { SourceControlType = "Working folder", Repository = m_repository, SourceControlFolder = m_local };
            m_system = new NativeSCControl(info.SourceControlType);
            m_system.Open(info);
        }

        public void Dispose()
        {
            m_system.Close();
            Directory.Delete(m_root, true);
        }

        [Fact]
        public void GetLatestThenCommitWritesTheChangeToTheRepository()
        {
            Assert.True(m_system.GetLatestFromSourceControl(true, null));
            var localFile = Path.Combine(m_local, "Tables", "Table1.sql");
            Assert.Equal("CREATE TABLE t1 (a int)", File.ReadAllText(localFile));

            File.WriteAllText(localFile, "CREATE TABLE t1 (a int, b int)");
            Assert.False(m_system.AddChangeForCommitting(localFile, CommitChangeType.Modify, null).IsError);
            var response = m_system.CommitChanges(m_local, "add column b");
            Assert.False(response.IsError, response.ToString());

            Assert.Equal("CREATE TABLE t1 (a int, b int)", File.ReadAllText(Path.Combine(m_repository, "Tables", "Table1.sql")));
        }

        [Fact]
        public void AnObjectCommittedIntoASubfolderIsFoundThere()
        {
            Assert.True(m_system.GetLatestFromSourceControl(true, null));
            var localFile = Path.Combine(m_local, "Tables", "dbo.Customer.sql");
            File.WriteAllText(localFile, "CREATE TABLE dbo.Customer (id int)");
            Assert.False(m_system.AddChangeForCommitting(localFile, CommitChangeType.Add, null).IsError);
            Assert.False(m_system.CommitChanges(m_local, "add customer").IsError);

            var item = m_system.GetItem("$/Tables/dbo.Customer.sql");

            Assert.NotNull(item);
            Assert.Equal("Tables", item.Parent.Name);
            Assert.Equal("CREATE TABLE dbo.Customer (id int)", item.GetLatestScript());
            Assert.Null(m_system.GetItem("$/dbo.Customer.sql"));
        }

        [Fact]
        public void ClearingADatabaseEntryDropsTheCachedStatusOfItsObjects()
        {
            var cache = new CacheIO(new Hashtable());
            var table = new NamedObject("srv", "db1", SqlObjClass.Table, "dbo", "t1");
            var other = new NamedObject("srv", "db2", SqlObjClass.Table, "dbo", "t1");
            cache[table] = new ObjectStatus();
            cache[other] = new ObjectStatus();

            cache[new NamedObject("srv", "db1")] = null;

            Assert.Null(cache[table]);
            Assert.NotNull(cache[other]);
        }

        [Fact]
        public void ClearingADatabaseEntryKeepsTheSameDatabaseOnAnotherServer()
        {
            var cache = new CacheIO(new Hashtable());
            var table = new NamedObject("srv", "db1", SqlObjClass.Table, "dbo", "t1");
            var elsewhere = new NamedObject("srv2", "db1", SqlObjClass.Table, "dbo", "t1");
            cache[table] = new ObjectStatus();
            cache[elsewhere] = new ObjectStatus();

            cache[new NamedObject("SRV", "DB1")] = null;

            Assert.Null(cache[table]);
            Assert.NotNull(cache[elsewhere]);
        }
    }
}
