using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.DataScriptLoader;
using SelsaRen.Common.Scripting;
using Xunit;

namespace DataScript.Tests
{
    /// <summary>
    /// The data script reader reads the rows of an INSERT script for a table the scripting model holds.
    /// </summary>
    public class DataScriptReaderTests
    {
        internal static SelsaRen.Common.Scripting.Scripting NewScripting()
        {
            var scripting = new SelsaRen.Common.Scripting.Scripting();
            scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
            var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "People", SchemaName = "dbo", Id = 11 };
            table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "Id", ColumnId = 1, NativeTypeName = "int", NativeTypeId = 56, Length = 4, IsNullable = false });
            table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "Name", ColumnId = 2, NativeTypeName = "nvarchar", NativeTypeId = 231, Length = 100, IsNullable = true });
            scripting.Tables.Add(table.Id, table);
            return scripting;
        }

        private static string WriteScript(string text)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sql");
            File.WriteAllText(file, text, Encoding.UTF8);
            return file;
        }

        [Fact]
        public void RowsOfAnInsertScriptAreRead()
        {
            string file = WriteScript(
                "SET NOCOUNT ON\r\n" +
                "-- two people\r\n" +
                "INSERT INTO [dbo].[People] ([Id], [Name]) VALUES (1, N'Ann')\r\n" +
                "INSERT INTO [dbo].[People] ([Id], [Name]) VALUES (2, NULL)\r\n" +
                "GO\r\n");
            using (var reader = new DataScriptReader(NewScripting(), file))
            {
                var errors = new System.Collections.Generic.List<string>();
                reader.ParsingErrorDetected += e => errors.Add(e);
                reader.InitReader(null, true, Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

                Assert.True(reader.Read(), string.Join("|", errors));
                Assert.Equal(2, reader.FieldCount);
                Assert.Equal(1, reader.GetInt32(reader.GetOrdinal("Id")));
                Assert.Equal("Ann", reader.GetString(reader.GetOrdinal("Name")));

                Assert.True(reader.Read());
                Assert.Equal(2, reader.GetInt32(reader.GetOrdinal("Id")));
                Assert.True(reader.IsDBNull(reader.GetOrdinal("Name")));

                Assert.False(reader.Read());
            }
            File.Delete(file);
        }

        [Fact]
        public void ValuesWithoutAColumnListFollowTheModelOrderAndConvertIsEvaluated()
        {
            string file = WriteScript("INSERT [dbo].[People] VALUES (7, CONVERT(nvarchar(50), N'Bo''b'))\r\n");
            using (var reader = new DataScriptReader(NewScripting(), file))
            {
                var errors = new System.Collections.Generic.List<string>();
                reader.ParsingErrorDetected += e => errors.Add(e);
                reader.InitReader(null, true, Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

                Assert.True(reader.Read(), string.Join("|", errors));
                Assert.Equal(7, reader.GetInt32(0));
                Assert.Equal("Bo'b", reader.GetString(1));
                Assert.False(reader.Read());
            }
            File.Delete(file);
        }

        [Fact]
        public void TwoInsertsOnOneLineAreReadAsTwoRecords()
        {
            string file = WriteScript("INSERT INTO [dbo].[People] ([Id], [Name]) VALUES (1, N'Ann'); INSERT INTO [dbo].[People] ([Id], [Name]) VALUES (2, N'Bob')\r\n");
            using (var reader = new DataScriptReader(NewScripting(), file))
            {
                var errors = new System.Collections.Generic.List<string>();
                reader.ParsingErrorDetected += e => errors.Add(e);
                reader.InitReader(null, true, Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

                Assert.True(reader.Read(), string.Join("|", errors));
                Assert.Equal(1, reader.GetInt32(0));
                Assert.Equal("Ann", reader.GetString(1));
                Assert.True(reader.Read(), string.Join("|", errors));
                Assert.Equal(2, reader.GetInt32(0));
                Assert.Equal("Bob", reader.GetString(1));
                Assert.False(reader.Read());
            }
            File.Delete(file);
        }

        [Fact]
        public void LargeDecimalsExponentsAndConvertedDateTimesKeepTheirValues()
        {
            var scripting = new SelsaRen.Common.Scripting.Scripting();
            scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
            var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Measures", SchemaName = "dbo", Id = 12 };
            table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "Total", ColumnId = 1, NativeTypeName = "decimal", NativeTypeId = 106, Length = 17, Precision = 38, Scale = 1, IsNullable = true });
            table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "Rate", ColumnId = 2, NativeTypeName = "float", NativeTypeId = 62, Length = 8, IsNullable = true });
            table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "Taken", ColumnId = 3, NativeTypeName = "datetime2", NativeTypeId = 42, Length = 8, Scale = 7, IsNullable = true });
            scripting.Tables.Add(table.Id, table);
            string file = WriteScript("INSERT [dbo].[Measures] VALUES (12345678901234567890.5, CONVERT(float, 1E5), CONVERT(datetime2(7), '2020-01-31 10:11:12'))\r\n");
            using (var reader = new DataScriptReader(scripting, file))
            {
                var errors = new System.Collections.Generic.List<string>();
                reader.ParsingErrorDetected += e => errors.Add(e);
                reader.InitReader(null, true, Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

                Assert.True(reader.Read(), string.Join("|", errors));
                Assert.Equal(12345678901234567890.5m, reader.GetValue(0));
                Assert.Equal(100000d, System.Convert.ToDouble(reader.GetValue(1)));
                Assert.Equal(new System.DateTime(2020, 1, 31, 10, 11, 12), reader.GetValue(2));
            }
            File.Delete(file);
        }

        [Fact]
        public void BinaryChunksLongerThanOneChunkFileAndAnInsertAtAnOffsetAreReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            byte[] data = Enumerable.Range(0, 80000).Select(i => (byte)(i % 251)).ToArray();
            string hex = "0x" + System.BitConverter.ToString(data).Replace("-", "");
            var column = new SQLTableColumn("[Data]", typeof(byte[]), "varbinary", "0x09", new byte[] { 9 });

            column.CreateDataFileChunk(dir, hex, null, null);
            column.CreateDataFileChunk(dir, hex, null, null);
            column.CreateDataFileChunk(dir, "0xAABB", "3", "0");

            var expected = new byte[] { 9 }.Concat(data.Take(2)).Concat(new byte[] { 0xAA, 0xBB }).Concat(data.Skip(2)).Concat(data).ToArray();
            Assert.Equal(expected.Length, column.GetTotalSize());
            Assert.Equal(expected, column.ReadData(0));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AnInsertIntoATableTheModelLacksIsReportedAsAParsingError()
        {
            string file = WriteScript("INSERT INTO [dbo].[Pets] ([Id]) VALUES (1)\r\n");
            using (var reader = new DataScriptReader(NewScripting(), file))
            {
                var errors = new System.Collections.Generic.List<string>();
                reader.ParsingErrorDetected += e => errors.Add(e);
                reader.InitReader(null, true, Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
                Assert.False(reader.Read());
                Assert.Contains(errors, e => e.Contains("'[Pets]' is missing"));
            }
            File.Delete(file);
        }
    }
}
