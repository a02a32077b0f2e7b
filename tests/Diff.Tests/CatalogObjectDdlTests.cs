using System.Linq;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using Xunit;

namespace Diff.Tests
{
    /// <summary>
    /// The DDL each side of a compared object hands to a diff tool.
    /// </summary>
    public class CatalogObjectDdlTests
    {
        [Fact]
        public void MasterAndTargetDdlAreScriptedFromTheirSides()
        {
            var source = SchemaCompareTests.Model(SchemaCompareTests.Table(1, "Orders", SchemaCompareTests.Column(1, "Id", "int", false)));
            var destination = SchemaCompareTests.Model(SchemaCompareTests.Table(11, "Orders", SchemaCompareTests.Column(1, "Id", "bigint", false)));
            using (CoreProject project = CoreProject.NewProject())
            {
                CoreProject.Compare(project, source, destination);
                CatalogObject orders = project.Catalog.Objects.Cast<CatalogObject>().Single(o => o.Name == "Orders");

                Assert.Contains("CREATE TABLE [dbo].[Orders]", orders.MasterDdl);
                Assert.Contains(" int NOT NULL", orders.MasterDdl);
                Assert.Contains(" bigint NOT NULL", orders.TargetDdl);
            }
        }
    }
}
