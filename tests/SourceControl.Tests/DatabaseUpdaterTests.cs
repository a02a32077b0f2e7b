using System;
using System.IO;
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
    }
}
