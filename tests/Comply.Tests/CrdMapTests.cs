using System;
using System.Data;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Common.Misc;
using SelsaRen.Comply.Crd.Api.Mappings;
using Xunit;

namespace Comply.Tests
{
    public class CrdMapTests
    {
        // The manager builds its table map when it is created; no connection is opened. The
        // connection string carries the product version that the programs set at start; the core's
        // ProductInfo cannot be initialised for the audit product yet, so the version is put in place here.
        private static ComplyDbManager CreateManager()
        {
            typeof(ProductInfo).GetProperty("Version").SetValue(ProductInfo.Instance, new Version(3, 2, 0, 1100));
            return new ComplyDbManager("Data Source=crd-host;Integrated Security=true");
        }

        [Fact]
        public void TableMap_NamesTablesAndColumnsAndOrdersTablesAsDeclared()
        {
            var manager = CreateManager();

            Assert.Equal("SelsaRen.EncryptionKey", manager.EncryptionKeys.ComplyTable.TableName);
            Assert.Equal("SelsaRen.Package", manager.Packages.ComplyTable.TableName);
            Assert.True(manager.EncryptionKeys.ComplyTable.DependencyLevel < manager.ComplyInstances.ComplyTable.DependencyLevel);
            Assert.True(manager.Packages.ComplyTable.DependencyLevel < manager.Events.ComplyTable.DependencyLevel);

            var loginName = manager.LoginNames.ComplyTable.Columns.Values.Single(c => c.ColumnName == "LoginName");
            Assert.Equal(SqlDbType.NVarChar, loginName.SqlType);
            Assert.Equal(100, loginName.Size);
        }

        [Fact]
        public void TableMap_OnlyColumnsMarkedCanBeNullTakeNullParameters()
        {
            var columns = CreateManager().AccessedObjects.ComplyTable.Columns.Values;

            Assert.True(columns.Single(c => c.ColumnName == "SchemaNameId").IsNullable);
            Assert.False(columns.Single(c => c.ColumnName == "ObjectNameId").IsNullable);
        }

        [Fact]
        public void SqlOperator_AddsCaseInsensitiveCollationOnlyWhenAsked()
        {
            Assert.Equal(" LIKE ", EntitySetFilterConstants.Like.GetSqlOperator(null));
            Assert.Equal(" = ", EntitySetFilterConstants.Equal.GetSqlOperator(true));
            Assert.Equal(" COLLATE SQL_Latin1_General_CP1_CI_AS <> ", EntitySetFilterConstants.NotEqual.GetSqlOperator(false));
        }
    }
}
