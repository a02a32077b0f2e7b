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
    }
}
