using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Datasources;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using Xunit;

namespace Diff.Tests
{
    /// <summary>
    /// A model saved to a snapshot file and loaded back, as the engine's snapshot data source loads it.
    /// </summary>
    public class SnapshotTests
    {
        [Fact]
        public void SnapshotLoadsBackAModelThatComparesEqual()
        {
            var source = SchemaCompareTests.Model(
                SchemaCompareTests.Table(1, "Orders", SchemaCompareTests.Column(1, "Id", "int", false), SchemaCompareTests.Column(2, "Note", "nvarchar", true)),
                SchemaCompareTests.Table(2, "Customers", SchemaCompareTests.Column(1, "Id", "bigint", false)));
            string file = Path.Combine(Path.GetTempPath(), "snapshot_" + System.Guid.NewGuid().ToString("N") + ".snp");
            try
            {
                SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRen.Common.Misc.SelsaRenProductId.Test, new System.Version(1, 0));
                Snapshot.SaveSnapshot(source, file);

                var loaded = new SelsaRen.Common.Scripting.Scripting();
                loaded.FormatProvider.Options.ScriptCompatibility = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.Sql2005;
                using (var dataSource = new SnapshotDataSource(file))
                    dataSource.Load(true, loaded);

                Assert.Equal(2, loaded.Tables.Count);
                List<CatalogObject> result = CoreProject.Compare(source, loaded, new SelsaRen.Diff.Engine.Options.Options()).ToList();
                Assert.Equal(new[] { "Customers", "Orders" }, result.Select(o => o.Name).OrderBy(n => n));
                Assert.All(result, o => Assert.False(o.Different || o.InSourceOnly || o.InDestinationOnly));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
