using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply;
using SelsaRen.Common.Misc;
using Xunit;

namespace Comply.Tests
{
    public class CrdSchemaTests
    {
        // The scripts CrdInstaller runs to create a repository, in its order.
        private static readonly string[] InstallScripts =
        {
            "RequiredObjects", "CentralRepository#Const", "CentralRepository#Var", "Package#Const", "Package#Var",
            "EncryptionKey", "ComplyInstance#Const", "ComplyInstance#Var", "ApplicationName", "ClientHostName",
            "DatabaseName", "LoginName", "ObjectName", "SchemaName", "ServerName", "UserName", "Event", "SystemEvent",
            "EventView", "BeforeAfterChangeView", "AccessedObject", "AccessedObjectView", "DataSource#Const", "DataSource#Var", "UserOptions#Const",
            "UserOptions#Var", "ReportDefinition#Const", "ReportDefinition#Var", "ExportedReport#Const", "ExportedReport#Var", "SystemSettings#Const", "SystemSettings#Var",
            "AlertReport"
        };

        private static readonly Dictionary<SqlDbType, string> TypeNames = new Dictionary<SqlDbType, string>
        {
            { SqlDbType.UniqueIdentifier, "uniqueidentifier" }, { SqlDbType.NVarChar, "nvarchar" }, { SqlDbType.VarChar, "varchar" },
            { SqlDbType.VarBinary, "varbinary" }, { SqlDbType.DateTimeOffset, "datetimeoffset" }, { SqlDbType.Timestamp, "rowversion" },
            { SqlDbType.Int, "int" }, { SqlDbType.BigInt, "bigint" }, { SqlDbType.Bit, "bit" }, { SqlDbType.DateTime, "datetime" },
        };

        private static TSqlScript Parse(string resourceName)
        {
            // Batches as the installer sends them, each parsed on its own.
            var batches = SqlHelper.GetSqlQueries(resourceName, typeof(CrdInstaller).Assembly).ToList();
            Assert.NotEmpty(batches);
            var script = new TSqlScript();
            foreach (var batch in batches)
            {
                IList<ParseError> errors;
                var fragment = (TSqlScript)new TSql130Parser(true).Parse(new StringReader(batch), out errors);
                Assert.True(errors.Count == 0, resourceName + ": " + string.Join("; ", errors.Select(e => e.Line + ": " + e.Message)));
                foreach (var b in fragment.Batches)
                    script.Batches.Add(b);
            }
            return script;
        }

        private class TableCollector : TSqlFragmentVisitor
        {
            public readonly Dictionary<string, CreateTableStatement> Tables = new Dictionary<string, CreateTableStatement>();
            public readonly HashSet<string> Views = new HashSet<string>();

            public override void Visit(CreateTableStatement node)
            {
                Tables[node.SchemaObjectName.SchemaIdentifier.Value + "." + node.SchemaObjectName.BaseIdentifier.Value] = node;
            }

            public override void Visit(CreateViewStatement node)
            {
                Views.Add(node.SchemaObjectName.SchemaIdentifier.Value + "." + node.SchemaObjectName.BaseIdentifier.Value);
            }
        }

        private static TableCollector Collect(IEnumerable<string> resourceNames)
        {
            var collector = new TableCollector();
            foreach (var name in resourceNames)
                Parse(name).Accept(collector);
            return collector;
        }

        private static ComplyDbManager CreateManager()
        {
            typeof(ProductInfo).GetProperty("Version").SetValue(ProductInfo.Instance, new Version(3, 2, 0, 1100));
            return new ComplyDbManager("Data Source=crd-host;Integrated Security=true");
        }

        private static void AssertColumns(CreateTableStatement table, IEnumerable<ComplyColumn> columns, string tableName)
        {
            var defined = table.Definition.ColumnDefinitions.ToDictionary(c => c.ColumnIdentifier.Value);
            foreach (var column in columns)
            {
                ColumnDefinition definition;
                Assert.True(defined.TryGetValue(column.ColumnName, out definition), tableName + " lacks " + column.ColumnName);
                var type = definition.DataType.Name.BaseIdentifier.Value.ToLowerInvariant();
                Assert.Equal(TypeNames[column.SqlType], type);
                var parameters = (definition.DataType as ParameterizedDataTypeReference)?.Parameters;
                if (parameters != null && parameters.Count == 1 && column.SqlType != SqlDbType.Int)
                {
                    var size = parameters[0] is MaxLiteral ? -1 : int.Parse(parameters[0].Value);
                    Assert.True(size == column.Size, tableName + "." + column.ColumnName + " size " + size + ", mapped " + column.Size);
                }
                Assert.True(column.IsIdentity == (definition.IdentityOptions != null), tableName + "." + column.ColumnName + " identity");
            }
        }

        [Fact]
        public void InstallScripts_ParseAsTSqlAndCreateEveryMappedTableAndView()
        {
            var created = Collect(InstallScripts.Select(s => "SelsaRen.Comply.Crd.Api.CrdSchema." + s + ".sql"));
            var manager = CreateManager();

            foreach (var property in typeof(ComplyDbManager).GetProperties().Where(p => typeof(IEntitySet).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0))
            {
                var set = (IEntitySet)property.GetValue(manager, null);
                var table = set.ComplyTable;
                Func<string, object> get = n => table.GetType().GetProperty(n).GetValue(table, null);
                var name = (string)get("TableName");
                var columns = ((IDictionary<string, ComplyColumn>)get("Columns")).Values;
                if ((bool)get("IsUpdatable"))
                {
                    // Updatable tables keep Id, RowTime and RowHash once and every version in #Var.
                    Assert.True(created.Tables.ContainsKey(name + "#Const"), name + "#Const not created");
                    Assert.True(created.Tables.ContainsKey(name + "#Var"), name + "#Var not created");
                    AssertColumns(created.Tables[name + "#Const"], columns.Where(c => c.ColumnName == "Id" || c.ColumnName == "RowTime" || c.ColumnName == "RowHash" || c.ColumnName == "RowVersion"), name + "#Const");
                    AssertColumns(created.Tables[name + "#Var"], columns, name + "#Var");
                }
                else
                {
                    Assert.True(created.Tables.ContainsKey(name), name + " not created");
                    AssertColumns(created.Tables[name], columns, name);
                }
            }

            Assert.Contains("SelsaRen.EventView", created.Views);
            Assert.Contains("SelsaRen.AccessedObjectView", created.Views);
            Assert.Contains("SelsaRen.BeforeAfterChangeView", created.Views);
        }

        [Fact]
        public void UpgradeAndUninstallScripts_ParseAsTSql()
        {
            // The upgrades run from master and select the repository themselves; the tables they
            // add keep the install scripts' form.
            var upgrade = Parse("SelsaRen.Comply.Crd.Api.DatabaseUpgrade.2013.01.1100.sql");
            Assert.IsType<UseStatement>(upgrade.Batches[0].Statements[0]);
            var upgraded = Collect(new[] { "SelsaRen.Comply.Crd.Api.DatabaseUpgrade.2013.01.1100.sql", "SelsaRen.Comply.Crd.Api.CrdSchema.ExportedReport.sql" });
            var installed = Collect(InstallScripts.Select(s => "SelsaRen.Comply.Crd.Api.CrdSchema." + s + ".sql"));
            foreach (var table in upgraded.Tables)
                Assert.Equal(installed.Tables[table.Key].Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value),
                             table.Value.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value));

            // Uninstalling reads the first batch only.
            Assert.Single(SqlHelper.GetSqlQueries("SelsaRen.Comply.Crd.Api.CrdSchema.DropDatabase.sql", typeof(CrdInstaller).Assembly));
            Parse("SelsaRen.Comply.Crd.Api.CrdSchema.DropDatabase.sql");
        }
    }
}
