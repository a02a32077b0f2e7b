using System;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.DataDiff.Common;
using Xunit;

namespace DataDiff.Tests
{
    [Collection("DataScripts")]
    public class ReportTests
    {
        /// <summary>
        /// A compared project's CSV report writes one file per kind of difference the table has, with its rows.
        /// </summary>
        [Fact]
        public void ComparedRowsAreExportedToOneCsvFilePerKindOfDifference()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (2, N'two')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (3, N'three')\r\n",
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (2, N'TWO')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (4, N'four')\r\n");
            Assert.True(project.Data.FillCatalog());
            Assert.True(project.Compare());
            string folder = Path.Combine(Path.GetTempPath(), "datadiff-report-" + Guid.NewGuid().ToString("N"));
            try
            {
                CsvExporter.Write(project, folder, null);

                Assert.Equal(new[] { "dbo.T_Additional.csv", "dbo.T_Different.csv", "dbo.T_Missing.csv" },
                    Directory.GetFiles(folder, "*.csv").Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray());
                string missing = File.ReadAllText(Path.Combine(folder, "dbo.T_Missing.csv"), Encoding.Unicode);
                Assert.Contains("\"three\"", missing);
                Assert.Contains("\"four\"", File.ReadAllText(Path.Combine(folder, "dbo.T_Additional.csv"), Encoding.Unicode));
                Assert.False(File.Exists(Path.Combine(folder, "dbo.T_Equal.csv")));
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The HTML reports, simple and detailed, of two script folders whose rows differ: the summary counts the
        /// table's rows, and the data part shows the differing, missing and additional rows with their values.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ComparedRowsAreReportedAsHtml(bool detailed)
        {
            DataDiffProject project = DataScriptSource.NewProject(
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (2, N'two')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (3, N'three')\r\n",
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (2, N'TWO')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (4, N'four')\r\n");
            Assert.True(project.Data.FillCatalog());
            Assert.True(project.Compare());
            string file = Path.Combine(Path.GetTempPath(), "datadiff-report-" + Guid.NewGuid().ToString("N"), "report.html");
            try
            {
                DataHtmlOptions options = new DataHtmlOptions { DataRows = true };
                using (HtmlReporterBase reporter = detailed ? (HtmlReporterBase)new HtmlReporterDetailed(project, options, null) : new HtmlReporter(project, options, null))
                    reporter.Write(true, file);

                string html = File.ReadAllText(file, Encoding.Unicode);
                // T: 3 rows in source, 3 in destination, 1 equal, 1 different, 1 in source only, 1 in destination only
                Assert.Matches("<td>(<a href=\"#Object0\">)?T(</a>)?</td><td>dbo</td><td class=\"number\">3</td><td class=\"number\">3</td><td class=\"number\">1</td><td class=\"number\">1</td><td class=\"number\">1</td><td class=\"number\">1</td>", html);
                string data = detailed ? html.Substring(html.IndexOf("var aS = new Array(", StringComparison.Ordinal)) : html;
                Assert.Matches("(?s)Different.*<td[^>]*>2</td>.*<td[^>]*>two</td><td[^>]*>TWO</td>.*Missing.*<td[^>]*>3</td>.*three.*Additional.*<td[^>]*>4</td>.*four", data);
                Assert.DoesNotContain(">one<", data);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }

        /// <summary>
        /// With only checked rows reported, an unchecked row is left out and the row after it shows its own values.
        /// </summary>
        [Fact]
        public void OnlyCheckedRowsAreReportedEachWithItsOwnValues()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (3, N'three')\r\n", "");
            Assert.True(project.Data.FillCatalog());
            Assert.True(project.Compare());
            ((SelsaRen.DataDiff.Engine.Data.CatalogObjects.CatalogDataObject)project.Data.Tables[0]).Store.SourceOnlyRowsStore.ChangeRowCheckState(0, false);
            string file = Path.Combine(Path.GetTempPath(), "datadiff-report-" + Guid.NewGuid().ToString("N"), "report.html");
            try
            {
                using (HtmlReporterBase reporter = new HtmlReporter(project, new DataHtmlOptions { DataRows = true, CheckedRowsOnly = true }, null))
                    reporter.Write(true, file);

                string html = File.ReadAllText(file, Encoding.Unicode);
                Assert.Matches("<td[^>]*>3</td>\\s*<td[^>]*>three</td>", html);
                Assert.DoesNotContain(">one<", html);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
