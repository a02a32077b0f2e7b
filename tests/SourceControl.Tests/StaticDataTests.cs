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
    
        private class RepoFile : IStaticObjectInfo
        {
            public string TableName => "Colors";
            public string RepoPath { get; set; }
            public string LocalPath => "Colors.sql";
            public string XmlPath => "Colors.xml";
            public void FindXmlFileForTable(string name) { }
        }

        [Fact]
        public void ReadingADataFileBuildsOnlyTheTypesOfTableRows()
        {
            var folder = Path.Combine(Path.GetTempPath(), "scsd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var table = new DataTable("Colors");
                table.Columns.Add("Id", typeof(int));
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Added", typeof(DateTime));
                table.Columns.Add("Key", typeof(Guid));
                table.Rows.Add(1, "red", new DateTime(2020, 1, 2), Guid.Empty);
                table.Rows.Add(2, DBNull.Value, DBNull.Value, DBNull.Value);
                var zip = new ZipOperations();
                var xml = Path.Combine(folder, "Colors.xml");
                new StaticDataSerialization(zip).SerializeDataTableWithStaticData(table, xml);
                zip.DecompressStaticDataFile(Path.Combine(folder, "Colors.zip"));
                var reader = (StaticDataSerialization)typeof(StaticDataSerialization).GetConstructor(
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(IStaticObjectInfo) }, null)
                    .Invoke(new object[] { new RepoFile { RepoPath = folder } });

                var rows = reader.Deserialize();
                Assert.Equal("red", rows[0]["Name"][0]);
                Assert.Equal(DBNull.Value, rows[1]["Added"][0]);

                // a row whose value is of a type no table column holds
                var stream = new MemoryStream();
                new BinaryFormatter().Serialize(stream, new Dictionary<string, object[]> { { "Id", new object[] { new Version(1, 0), typeof(int) } } });
                using (var writer = new BinaryWriter(File.Open(xml, FileMode.Append)))
                {
                    writer.Write((int)stream.Length);
                    writer.Write(stream.ToArray());
                }
                Assert.Throws<System.Runtime.Serialization.SerializationException>(() => reader.Deserialize());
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
