using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Common.Misc;
using SelsaRen.Comply.Crd.Api.Mappings;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared.Types;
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

        private static string SelectText(EntitySet<ComplyInstanceEntity> set)
        {
            var select = typeof(EntitySet<ComplyInstanceEntity>).GetMethod("CreateSelectStatement", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((SqlCommand)select.Invoke(set, null)).CommandText;
        }

        // A raw filter with an OR (as a custom report's WHERE text) stays inside the column filters' AND chain.
        [Fact]
        public void SelectStatement_KeepsARawOrFilterWithinTheColumnFilters()
        {
            var set = CreateManager().ComplyInstances;
            set.AppendFilter(i => i.IsCentralInstance, EntitySetFilterConstants.Equal, false);
            set.AppendFilterRaw("ServerName = @a OR ServerName = @b", new List<SqlParameter> { new SqlParameter("@a", "x"), new SqlParameter("@b", "y") });

            Assert.EndsWith(" AND (ServerName = @a OR ServerName = @b)", SelectText(set));
        }

        [Fact]
        public void SelectStatement_TakesOutputColumnsWithoutOrderByColumns()
        {
            var set = CreateManager().ComplyInstances;
            set.OutputColumns = new Expression<Func<ComplyInstanceEntity, object>>[] { i => i.ServerName };

            Assert.StartsWith("SELECT  [ServerName] FROM ", SelectText(set));
        }
    }
}
