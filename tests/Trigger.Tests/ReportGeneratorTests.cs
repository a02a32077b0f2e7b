using System.Data;
using System.Linq;
using System.Xml.Linq;
using SelsaRen.Trigger.TriggerReports;
using Xunit;

namespace Trigger.Tests
{
    public class ReportGeneratorTests
    {
        private static readonly XNamespace Rdl = "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition";

        private static XDocument Generate(int columns, string header)
        {
            var table = new DataTable();
            for (var i = 0; i < columns; i++)
                table.Columns.Add("Col" + i);
            table.Rows.Add(Enumerable.Range(0, columns).Select(i => (object)("v" + i)).ToArray());
            using (var stream = ReportGenerator.CreateReport(table, header))
                return XDocument.Load(stream);
        }

        [Fact]
        public void ReportDefinitionBindsOneFieldAndCellPerColumnUnderItsHeader()
        {
            var report = Generate(3, "Audited changes");
            Assert.Equal(new[] { "Col0", "Col1", "Col2" }, report.Descendants(Rdl + "DataField").Select(e => e.Value));
            var details = report.Descendants(Rdl + "Details").Descendants(Rdl + "Value").Select(e => e.Value);
            Assert.Equal(new[] { "=Fields!Field0.Value", "=Fields!Field1.Value", "=Fields!Field2.Value" }, details);
            Assert.Contains(report.Descendants(Rdl + "Value"), e => e.Value == "Audited changes");
            Assert.Equal("210mm", report.Root.Element(Rdl + "PageWidth").Value);
        }

        // the exports hand over the report's table with its captions recapitalized (the column [USER] shows as "User")
        [Fact]
        public void FieldsBindToTheColumnNamesNotTheCaptions()
        {
            var table = new DataTable();
            table.Columns.Add("USER").Caption = "User";
            table.Rows.Add("sa");
            using (var stream = ReportGenerator.CreateReport(table, "h"))
                Assert.Equal("USER", XDocument.Load(stream).Descendants(Rdl + "DataField").Single().Value);
        }

        [Fact]
        public void WideTablesTurnThePageToLandscape()
        {
            var report = Generate(9, "h");
            Assert.Equal("297mm", report.Root.Element(Rdl + "PageWidth").Value);
            Assert.Equal("210mm", report.Root.Element(Rdl + "PageHeight").Value);
            Assert.Equal(9, report.Descendants(Rdl + "TableColumn").Count());
        }
    }
}
