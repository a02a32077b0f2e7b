using System;
using System.Data;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;
using SelsaRen.Complete;
using Xunit;

namespace Complete.Tests
{
    public class ResultsCopyTests
    {
        // The results grid numbers its columns: "Name0", "Qty1", ...; the copies show the plain names.
        private static DataTable Results()
        {
            var table = new DataTable();
            table.Columns.Add("Name0", typeof(object));
            table.Columns.Add("Qty1", typeof(object));
            table.Rows.Add(new SqlString("O'Brien"), new SqlInt32(12));
            table.Rows.Add(new SqlString("ann"), SqlInt32.Null);
            table.Rows.Add(new SqlString("ann"), new SqlInt32(3));
            return table;
        }

        [Fact]
        public void CopyAsCsvWritesPlainHeaderAndRows()
        {
            var csv = ExecutionResults.GetTableAsCsv(Results());

            Assert.Equal("Name,Qty\r\nO'Brien,12\r\nann,Null\r\nann,3\r\n", csv.Replace(Environment.NewLine, "\r\n"));
        }

        // A column name or value holding the separator, a quote or a line break stays one field.
        [Fact]
        public void CopyAsCsvQuotesFieldsHoldingCommasQuotesOrLineBreaks()
        {
            var table = new DataTable();
            table.Columns.Add("Name, Full0", typeof(object));
            table.Columns.Add("Note1", typeof(object));
            table.Rows.Add(new SqlString("Smith, John"), new SqlString("say \"hi\""));
            table.Rows.Add(new SqlString("ann"), new SqlString("two\nlines"));

            var csv = ExecutionResults.GetTableAsCsv(table);

            Assert.Equal(string.Join(Environment.NewLine, "\"Name, Full\",Note", "\"Smith, John\",\"say \"\"hi\"\"\"", "ann,\"two\nlines\"", ""), csv);
        }

        [Fact]
        public void CopyAsInClauseListsDistinctQuotedFirstColumnValues()
        {
            Assert.Equal("In (N'O''Brien', N'ann')", ExecutionResults.GetTableAsInClause(Results()));
        }

        [Fact]
        public void CopyAsInsertWritesNullsAndStartsANewStatementEvery999Rows()
        {
            var insert = ExecutionResults.GetTableAsInsertStatement(Results());
            Assert.Equal("\r\nInsert Into TestTable ([Name],[Qty])\r\nValues (N'O''Brien',12)\r\n,(N'ann',NULL)\r\n,(N'ann',3)", insert);

            var many = new DataTable();
            many.Columns.Add("Id0", typeof(object));
            for (var i = 0; i < 1000; i++)
                many.Rows.Add(new SqlInt32(i));
            Assert.Equal(2, Regex.Matches(ExecutionResults.GetTableAsInsertStatement(many), "Insert Into").Count);
        }

        [Fact]
        public void CopyAsHtmlEncodesValuesAndLinksUrls()
        {
            var table = new DataTable();
            table.Columns.Add("Note0", typeof(object));
            table.Rows.Add("a<b");
            table.Rows.Add("http://example.org/x");
            table.Rows.Add(DBNull.Value);

            var html = ExecutionResults.GetHtmlTable(null, table, "select 1 < 2");

            Assert.Contains("<div>select 1 &lt; 2</div>", html);
            Assert.Contains(">Note</th>", html);
            Assert.Contains(">a&lt;b</td>", html);
            Assert.Contains("<a href=\"http://example.org/x\">http://example.org/x</a>", html);
            Assert.Contains(">{NULL}</td>", html);
        }

        [Fact]
        public void CopyAsXmlWritesOneElementPerRowNamedByColumn()
        {
            var xml = ExecutionResults.GetGridXml(Results());

            Assert.StartsWith("<NewDataSet>", xml);
            Assert.Equal(3, Regex.Matches(xml, "<GridResults>").Count);
            Assert.Contains("<Name>O'Brien</Name>", xml);
            Assert.Contains("<Qty>12</Qty>", xml);
        }
    }
}
