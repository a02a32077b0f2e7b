using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SelsaRen.SourceControl.StaticData;
using Xunit;

namespace SourceControl.Tests
{
    public class StaticDataTests
    {
        [Fact]
        public void ExportedTableComesBackFromItsZipRowByRow()
        {
            var folder = Path.Combine(Path.GetTempPath(), "scsd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var table = new DataTable("Colors");
                table.Columns.Add("Id", typeof(int));
                table.Columns.Add("Name", typeof(string));
                table.Rows.Add(1, "red");
                table.Rows.Add(2, "blue");
                var zip = new ZipOperations();
                var xml = Path.Combine(folder, "Colors.xml");

                new StaticDataSerialization(zip).SerializeDataTableWithStaticData(table, xml);
                Assert.False(File.Exists(xml));
                zip.DecompressStaticDataFile(Path.Combine(folder, "Colors.zip"));

                var names = new List<object>();
                using (var reader = new BinaryReader(File.OpenRead(xml)))
                {
                    while (reader.BaseStream.Position != reader.BaseStream.Length)
                    {
                        var row = (Dictionary<string, object[]>)new BinaryFormatter().Deserialize(new MemoryStream(reader.ReadBytes(reader.ReadInt32())));
                        names.Add(row["Name"][0]);
                    }
                }
                Assert.Equal(new object[] { "red", "blue" }, names);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    
        private class Adapter : IDataTableSqlAdapter
        {
            public readonly List<string> Queries = new List<string>();
            public string Executed;
            public DataTable OriginalTable { get; } = new DataTable("Colors");
            public string SchemaName => "dbo";
            public void LoadOriginalDataTable() { }
            public void Update() { }
            public void CommitTransaction() { }
            public void RollbackTransaction() { }
            public void BulkCopy(IEnumerable<string> computedColumnsList) { }
            public void ExecuteNonQuery(string cmdText) { Executed = cmdText; }
            public void Dispose() { }

            public DataTable GetTable(string commandText)
            {
                Queries.Add(commandText);
                var result = new DataTable();
                if (Queries.Count == 1)
                {
                    // the table's own foreign keys (the embedded FKResults script)
                    foreach (var c in new[] { "ForeignKeyConstraintTableSchema", "ForeignKeyConstraintTableName", "ForeignKeyConstraintName" })
                        result.Columns.Add(c);
                    result.Rows.Add("dbo", "Colors", "FK_Colors_Palette");
                }
                else
                {
                    // the keys of other tables that reference it
                    foreach (var c in new[] { "Schema", "Table", "FK" })
                        result.Columns.Add(c);
                    result.Rows.Add("dbo", "Cars", "FK_Cars_Colors");
                }
                return result;
            }
        }

        [Fact]
        public void ReloadingATableDisablesItsOwnAndItsReferencingForeignKeys()
        {
            // the step of applying static data that reads the embedded FKResults script (below the server connection)
            var adapter = new Adapter();
            var updater = new StaticDataUpdater(new List<Tuple<string, string, string>>());
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            typeof(StaticDataUpdater).GetMethod("SetTableSqlAdapter", flags).Invoke(updater, new object[] { adapter });

            var disabled = (IEnumerable<ForeignKeyConstraintHelper>)typeof(StaticDataUpdater).GetMethod("RemoveForeignKeyConstraints", flags).Invoke(updater, null);

            Assert.Contains("QUOTENAME(N'dbo') + N'.' + QUOTENAME(N'Colors')", adapter.Queries[0]);
            Assert.Equal(new[] { "FK_Colors_Palette", "FK_Cars_Colors" }, System.Linq.Enumerable.Select(disabled, f => f.FkName));
            Assert.Contains("NOCHECK CONSTRAINT [FK_Colors_Palette]", adapter.Executed);
        }
    }
}
