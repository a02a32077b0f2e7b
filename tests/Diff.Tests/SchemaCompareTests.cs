using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using Xunit;

namespace Diff.Tests
{
    /// <summary>
    /// The schema compare engine run on two models built in memory, as the loaders hand them over.
    /// </summary>
    public class SchemaCompareTests
    {
        internal static SelsaRen.Common.Scripting.Scripting Model(params SqlObject[] objects)
        {
            var scripting = new SelsaRen.Common.Scripting.Scripting();
            scripting.Description.ServerVersion = 90;
            scripting.Description.Version = 90;
            scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2005;
            foreach (SqlObject obj in objects)
            {
                obj.Formater = scripting.FormatProvider;
                if (obj is SqlTable)
                    foreach (SqlColumn column in ((SqlTable)obj).Columns)
                        column.Formater = scripting.FormatProvider;
                if (obj is SqlTable)
                    scripting.Tables.Add(obj.Id, obj);
                else
                    scripting.Procedures.Add(obj.Id, obj);
            }
            return scripting;
        }

        internal static Sql2005Table Table(int id, string name, params Sql2005Column[] columns)
        {
            var table = new Sql2005Table { Name = name, SchemaName = "dbo", Id = id };
            foreach (Sql2005Column column in columns)
            {
                column.Parent = table;
                table.AddColumn(column);
            }
            return table;
        }

        internal static Sql2005Column Column(int id, string name, string type, bool nullable)
        {
            return new Sql2005Column { Name = name, ColumnId = id, NativeTypeName = type, IsNullable = nullable };
        }

        [Fact]
        public void CompareListsTheDifferencesOfTwoModels()
        {
            var source = Model(
                Table(1, "Orders", Column(1, "Id", "int", false), Column(2, "Note", "nvarchar", true)),
                Table(2, "Customers", Column(1, "Id", "int", false)));
            var destination = Model(
                Table(11, "Orders", Column(1, "Id", "int", false), Column(2, "Note", "int", true)),
                Table(12, "Archive", Column(1, "Id", "int", false)));

            List<CatalogObject> result = CoreProject.Compare(source, destination, new SelsaRen.Diff.Engine.Options.Options()).ToList();

            CatalogObject orders = result.Single(o => o.Name == "Orders");
            Assert.True(orders.Different);
            Assert.True(result.Single(o => o.Name == "Customers").InSourceOnly);
            Assert.True(result.Single(o => o.Name == "Archive").InDestinationOnly);
        }

        [Fact]
        public void SyncScriptCoversTheCheckedObjects()
        {
            var database = Model(Table(1, "Customers", Column(1, "Id", "int", false)), Table(2, "Orders", Column(1, "Id", "int", false)));
            var repository = Model(Table(11, "Orders", Column(1, "Id", "int", false)));
            var keys = new ReadOnlyCollection<string>(new[] { MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Table, "dbo", "Customers") });

            SummaryCollection summaries;
            WarningCollection warnings;
            var options = new SelsaRen.Diff.Engine.Options.Options { ReloadObjectsToScripter = false, IncludeDependentObjects = false, ManageOwners = false };
            string script = CoreProject.GenerateSyncScript(database, repository, keys, options, out summaries, out warnings);

            // The script turns the database into the repository: the table only the database holds is dropped.
            Assert.Contains("DROP TABLE [dbo].[Customers]", script);
            Assert.DoesNotContain("[Orders]", script);
        }

        [Fact]
        public void ChangedColumnTypeIsAlteredInPlace()
        {
            var database = Model(Table(1, "Orders", Column(1, "Id", "int", false), Column(2, "Code", "int", true)));
            var repository = Model(Table(11, "Orders", Column(1, "Id", "int", false), Column(2, "Code", "bigint", true)));
            var keys = new ReadOnlyCollection<string>(new[] { MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Table, "dbo", "Orders") });
            var options = new SelsaRen.Diff.Engine.Options.Options { ReloadObjectsToScripter = false, IncludeDependentObjects = false, ManageOwners = false };

            SummaryCollection summaries;
            WarningCollection warnings;
            string script = CoreProject.GenerateSyncScript(database, repository, keys, options, out summaries, out warnings);

            Assert.Contains("ALTER TABLE [dbo].[Orders]", script);
            Assert.Contains("ALTER COLUMN [Code] bigint NULL", script);
            Assert.DoesNotContain("DROP TABLE", script);
        }

        [Fact]
        public void ColumnRenamedToASimilarNameIsRenamed()
        {
            var database = Model(Table(1, "Orders", Column(1, "Id", "int", false), Column(2, "CustomerNam", "int", true)));
            var repository = Model(Table(11, "Orders", Column(1, "Id", "int", false), Column(2, "CustomerName", "int", true)));
            var keys = new ReadOnlyCollection<string>(new[] { MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Table, "dbo", "Orders") });
            var options = new SelsaRen.Diff.Engine.Options.Options { ReloadObjectsToScripter = false, IncludeDependentObjects = false, ManageOwners = false, AssociateSimilar = true };

            SummaryCollection summaries;
            WarningCollection warnings;
            string script = CoreProject.GenerateSyncScript(database, repository, keys, options, out summaries, out warnings);

            // The similar names are paired, so the column is renamed rather than left as it is.
            Assert.Contains("EXEC sp_rename N'[dbo].[Orders].[CustomerNam]', N'CustomerName', 'COLUMN'", script);
        }

        [Fact]
        public void HtmlReportListsTheComparedObjects()
        {
            var source = Model(Table(1, "Orders", Column(1, "Id", "int", false)), Table(2, "Customers", Column(1, "Id", "int", false)));
            var destination = Model(Table(11, "Orders", Column(1, "Id", "bigint", false)));
            string file = Path.Combine(Path.GetTempPath(), "diffreport_" + System.Guid.NewGuid().ToString("N") + ".html");
            try
            {
                using (CoreProject project = CoreProject.NewProject())
                {
                    CoreProject.Compare(project, source, destination);
                    var options = new StructureHtmlOptions { ComparisonSummary = true, ComparisonResultsByObject = true, Different = true, SourceOnly = true };
                    new HtmlReporter(options, null).Write(project, file);
                }

                string html = File.ReadAllText(file);
                Assert.Contains("Comparison summary", html);
                Assert.Contains(">Orders<", html);
                Assert.Contains(">Customers<", html);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
