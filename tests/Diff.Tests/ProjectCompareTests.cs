using System.IO;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using Xunit;

namespace Diff.Tests
{
    /// <summary>
    /// A project whose two sides are offline sources, loaded by the project itself (DatabaseMetadataCatalog).
    /// </summary>
    public class ProjectCompareTests
    {
        [Fact]
        public void SnapshotSidesScriptWithTheProjectsOptions()
        {
            var maxColumn = SchemaCompareTests.Column(2, "Note", "nvarchar", true);
            maxColumn.MaxLength = -1;
            var source = SchemaCompareTests.Model(SchemaCompareTests.Table(1, "Orders", SchemaCompareTests.Column(1, "Id", "int", false), maxColumn));
            var destination = SchemaCompareTests.Model(SchemaCompareTests.Table(11, "Customers", SchemaCompareTests.Column(1, "Id", "int", false)));
            string file1 = Path.Combine(Path.GetTempPath(), "snapshot_" + System.Guid.NewGuid().ToString("N") + ".snp");
            string file2 = Path.Combine(Path.GetTempPath(), "snapshot_" + System.Guid.NewGuid().ToString("N") + ".snp");
            try
            {
                SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRen.Common.Misc.SelsaRenProductId.Test, new System.Version(1, 0));
                Snapshot.SaveSnapshot(source, file1);
                Snapshot.SaveSnapshot(destination, file2);

                string script;
                using (CoreProject project = CoreProject.NewProject())
                {
                    // one object to script: no dependency ordering, which needs the missing grammar tables
                    project.Options.IncludeDependentObjects = false;
                    project.Options.ManageOwners = false;
                    project.Database1.DatabaseInfo.DiffSourceType = DiffDataSourceType.Snapshot;
                    project.Database1.DatabaseInfo.SnapshotFilename = file1;
                    project.Database2.DatabaseInfo.DiffSourceType = DiffDataSourceType.Snapshot;
                    project.Database2.DatabaseInfo.SnapshotFilename = file2;
                    Assert.True(project.Catalog.Reload());
                    Assert.True(project.Catalog.Compare());
                    foreach (CatalogObject obj in project.Catalog.Objects)
                        obj.CheckedForSynchronize = !obj.IsSystemObject && obj.Name == "Orders";
                    Assert.True(project.Catalog.Synchronize(out script));
                }

                Assert.Contains("CREATE TABLE [dbo].[Orders]", script);
                Assert.Contains("[nvarchar](max)", script);
                Assert.DoesNotContain("ntext", script);
                // a snapshot has no database name: no USE line
                Assert.DoesNotContain("USE [", script);
            }
            finally
            {
                File.Delete(file1);
                File.Delete(file2);
            }
        }

        [Fact]
        public void ScriptFolderSideIsReadFromItsFilesUpToTheGrammarTables()
        {
            string folder = Path.Combine(Path.GetTempPath(), "scriptfolder_" + System.Guid.NewGuid().ToString("N"));
            string file2 = Path.Combine(Path.GetTempPath(), "snapshot_" + System.Guid.NewGuid().ToString("N") + ".snp");
            try
            {
                Directory.CreateDirectory(Path.Combine(folder, "Tables"));
                File.WriteAllText(Path.Combine(folder, "Tables", "dbo.Orders.sql"), "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)\r\nGO\r\n");
                SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRen.Common.Misc.SelsaRenProductId.Test, new System.Version(1, 0));
                Snapshot.SaveSnapshot(SchemaCompareTests.Model(SchemaCompareTests.Table(11, "Orders", SchemaCompareTests.Column(1, "Id", "int", false))), file2);

                using (CoreProject project = CoreProject.NewProject())
                {
                    project.Database1.DatabaseInfo.DiffSourceType = DiffDataSourceType.ScriptFolder;
                    project.Database1.DatabaseInfo.LocalScriptPath = folder;
                    project.Database2.DatabaseInfo.DiffSourceType = DiffDataSourceType.Snapshot;
                    project.Database2.DatabaseInfo.SnapshotFilename = file2;

                    // The scripts are handed to the script-metadata reader, which stops where it loads the missing grammar tables.
                    System.Exception e = Record.Exception(() => project.Catalog.Reload());
                    Assert.NotNull(e);
                    Assert.Contains("SelsaRen.Common.GrammarParser.Grammar..ctor", e.StackTrace);
                    Assert.Contains("SelsaRen.Common.ScriptMetadata.MetadataSource.TryConnect", e.StackTrace);
                    Assert.DoesNotContain("SqlConnection", e.StackTrace);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
                File.Delete(file2);
            }
        }
    }
}
