using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.SourceControl.DatabaseUpdater;
using Xunit;

namespace SourceControl.Tests
{
    public class DatabaseUpdaterTests
    {
        [Fact]
        public void TheChangeScriptBringsTheDatabaseObjectToItsVersionInTheWorkingFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "scupd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var database = Path.Combine(folder, "db.sql");
                var working = Path.Combine(folder, "working.sql");
                File.WriteAllText(database, "CREATE TABLE dbo.Cities (Id int NOT NULL)");
                File.WriteAllText(working, "CREATE TABLE dbo.Cities (Id int NOT NULL, Name nvarchar(50) NULL)");

                var updater = new SyncUpdater("Sales");
                updater.AddSource(database, working);
                Assert.True(updater.GenerateCompleteSyncScript());

                Assert.Contains("ALTER TABLE", updater.SyncScript);
                Assert.Contains("Name", updater.SyncScript);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StaticDataNotesAreShownButNotPartOfTheScript()
        {
            var updater = new SyncUpdater("Sales");
            updater.AddSource("CREATE VIEW dbo.V AS SELECT 1 AS A", "CREATE VIEW dbo.V AS SELECT 2 AS A");

            updater.GenerateCompleteSyncScript(new[] { Tuple.Create("dbo.Cities [Data]", "", "") });

            Assert.EndsWith("-- Insert script for the dbo.Cities --", updater.SyncScriptShow);
            Assert.DoesNotContain("Insert script", updater.SyncScript);
        }

        private static Scripting Model(params Sql2005Column[] columns)
        {
            var scripting = new Scripting();
            scripting.Description.ServerVersion = 90;
            scripting.Description.Version = 90;
            scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2005;
            var table = new Sql2005Table { Name = "Orders", SchemaName = "dbo", Id = 1, Formater = scripting.FormatProvider };
            foreach (Sql2005Column column in columns)
            {
                column.Parent = table;
                column.Formater = scripting.FormatProvider;
                table.AddColumn(column);
            }
            scripting.Tables.Add(table.Id, table);
            return scripting;
        }

        [Fact]
        public void DiffUpdaterScriptsTheCheckedObjectTowardTheRemoteModel()
        {
            var local = Model(new Sql2005Column { Name = "Id", ColumnId = 1, NativeTypeName = "int" });
            var remote = Model(new Sql2005Column { Name = "Id", ColumnId = 1, NativeTypeName = "int" },
                               new Sql2005Column { Name = "Note", ColumnId = 2, NativeTypeName = "nvarchar", IsNullable = true });
            var updater = new DiffUpdater(local) { ComparisonOptions = new ComparisonOptions { IncludeDependentObjects = false, ManageOwners = false } };

            updater.GenerateCompleteSyncScript(remote, new List<Tuple<SqlObjClass, string, string>> { Tuple.Create(SqlObjClass.Table, "dbo", "Orders") },
                                               new List<Tuple<string, string, string>>());

            Assert.Contains("ALTER TABLE [dbo].[Orders]", updater.SyncScript);
            Assert.Contains("[Note]", updater.SyncScript);
            Assert.DoesNotContain("DROP", updater.SyncScript);
            Assert.NotEmpty(updater.Summaries);
        }
    }
}
