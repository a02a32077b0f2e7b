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
        /// A compared project's CSV report writes one file per kind of difference the table has, with its rows (the
        /// HTML reports need their page templates, which are missing).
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
    }
}
