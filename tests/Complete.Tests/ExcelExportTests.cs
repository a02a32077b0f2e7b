using System.Data;
using System.Data.SqlTypes;
using System.IO;
using ClosedXML.Excel;
using SelsaRen.Complete.Excel;
using Xunit;

namespace Complete.Tests
{
    public class ExcelExportTests
    {
        [Fact]
        public void ResultsToExcelWritesOneSheetPerResultSet()
        {
            var results = new DataSet();
            var first = results.Tables.Add("first");
            first.Columns.Add("Name0", typeof(object));
            first.Columns.Add("Qty1", typeof(object));
            first.Rows.Add(new SqlString("bolt"), new SqlInt32(12));
            var second = results.Tables.Add("second");
            second.Columns.Add("Id0", typeof(object));
            second.Rows.Add(new SqlInt32(7));

            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            try
            {
                ExcelHelper.SaveFile(path, results);

                using (var workbook = new XLWorkbook(path))
                {
                    Assert.Equal(2, workbook.Worksheets.Count);
                    var sheet = workbook.Worksheet("Sheet1");
                    Assert.Equal("Name", sheet.Cell(1, 1).GetString());
                    Assert.Equal("Qty", sheet.Cell(1, 2).GetString());
                    Assert.Equal("bolt", sheet.Cell(2, 1).GetString());
                    Assert.Equal(12d, sheet.Cell(2, 2).GetDouble());
                    Assert.Equal(XLDataType.Number, sheet.Cell(2, 2).DataType);
                    Assert.Equal(7d, workbook.Worksheet("Sheet2").Cell(2, 1).GetDouble());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void OpenInExcelKeepsLeadingZerosOfTextColumnsOnly()
        {
            var results = new DataSet();
            var table = results.Tables.Add();
            table.Columns.Add("Code0", typeof(string));
            table.Columns.Add("Qty1", typeof(int));
            table.Rows.Add("007", 7);

            ExcelHelper.GetZerosOfStringToExcel(results);

            Assert.Equal("'007", table.Rows[0][0]);
            Assert.Equal(7, table.Rows[0][1]);
        }
    }
}
