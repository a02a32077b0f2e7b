using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// The command line's HTML and Markdown runs over two report files, as a user runs them (the program in the output
	/// folder, its page templates beside it).
	/// </summary>
	public class SsrsRunTests : IDisposable
	{
		internal const string Rdl =
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
			"<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition\"><Description>{0} by warehouse</Description>" +
			"<DataSources><DataSource Name=\"Main\"><DataSourceReference>Main</DataSourceReference></DataSource></DataSources>" +
			"<DataSets><DataSet Name=\"{0}\"><Query><DataSourceName>Main</DataSourceName><CommandText>SELECT {1} FROM dbo.{0}</CommandText></Query>" +
			"<Fields><Field Name=\"{1}\"><DataField>{1}</DataField></Field></Fields></DataSet></DataSets>" +
			"<ReportSections><ReportSection><Body><ReportItems>" +
			"<Textbox Name=\"{0}Title\"><Paragraphs><Paragraph><TextRuns><TextRun><Value>{0} list</Value></TextRun></TextRuns></Paragraph></Paragraphs></Textbox>" +
			"</ReportItems><Height>2in</Height></Body><Width>6.5in</Width><Page /></ReportSection></ReportSections></Report>";

		private readonly string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public SsrsRunTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "out"));
			File.WriteAllText(Path.Combine(m_folder, "StockReport.rdl"), string.Format(Rdl, "Stock", "Quantity"));
			File.WriteAllText(Path.Combine(m_folder, "SalesReport.rdl"), string.Format(Rdl, "Sales", "Amount"));
		}

		public void Dispose()
		{
			Directory.Delete(m_folder, true);
		}

		private string Run(string type)
		{
			int code = HtmlRunTests.Start(out string output, string.Format("\"/rsff:{0}\" \"/rsff:{1}\" /rsd:Default /ot:{2} /on:Reports \"/od:{3}\"",
				Path.Combine(m_folder, "StockReport.rdl"), Path.Combine(m_folder, "SalesReport.rdl"), type, Path.Combine(m_folder, "out")));
			Assert.True(code == 0, output);
			return Path.Combine(m_folder, "out", "Reports");
		}

		/// <summary>
		/// The page a contents or keyword index entry of the given name leads to.
		/// </summary>
		private static string Entry(string root, string file, string name)
		{
			Match entry = Regex.Match(File.ReadAllText(Path.Combine(root, file)), "name=\"Name\" value=\"" + Regex.Escape(name) + "\">\\s*<param name=\"Local\" value=\"([^\"]+)\"");
			Assert.True(entry.Success, name + " in " + file);
			return File.ReadAllText(Path.Combine(root, entry.Groups[1].Value));
		}

		[Fact]
		public void TwoReportFilesAreDocumentedIntoHtmlPagesReachedFromTheContentsAndTheIndex()
		{
			string root = Run("Html");

			foreach (string name in new[] { "Stock", "Sales" })
			{
				Assert.Contains(name + " by warehouse", Entry(root, "apexdoc.hhc", name + "Report.rdl"));
				Assert.Contains(name + " by warehouse", Entry(root, "apexdoc.hhk", name + "Report.rdl"));
				Assert.Contains(name + "Report.rdl</A>", File.ReadAllText(Path.Combine(root, "ssrs_index.htm")));
				Assert.Contains(name + " list", Entry(root, "apexdoc.hhc", name + "Title"));
			}
			string dataSet = Entry(root, "apexdoc.hhc", "Stock");
			Assert.Contains("Fields list</span></h2></div>\n<div class=\"section\"><table class=\"Table\"><TR>\n  <TD>Quantity</TD>", dataSet);
			Assert.Contains("dbo.Stock</TD>", dataSet);
		}

		[Fact]
		public void AReportPageLinksItsDataSetsAndItsDataSources()
		{
			string report = Assert.Single(Directory.GetFiles(Path.Combine(Run("Html"), "SSRS"), "*.StockReport.rdl.htm"));

			string Follow(string label)
			{
				Match link = Regex.Match(File.ReadAllText(report), "<a href=\"([^\"]+)\">" + label + "</a>: 1<");
				Assert.True(link.Success, label + " in " + report);
				return File.ReadAllText(Path.Combine(Path.GetDirectoryName(report), link.Groups[1].Value));
			}
			Assert.Contains(">Stock</A>", Follow("Data sets"));
			Assert.Contains(">Main</A>", Follow("Data sources"));
		}

		[Fact]
		public void AProjectDocumentsEachFileItListsAlsoWithDotsOrASharedName()
		{
			File.WriteAllText(Path.Combine(m_folder, "Stock.Daily.rdl"), string.Format(Rdl, "Stock", "Quantity"));
			File.WriteAllText(Path.Combine(m_folder, "Sales.rdl"), string.Format(Rdl, "Sales", "Amount"));
			File.WriteAllText(Path.Combine(m_folder, "Sales.rds"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><RptDataSource Name=\"Sales\"><ConnectionProperties>" +
				"<Extension>SQL</Extension><ConnectString>Data Source=.;Initial Catalog=Sales</ConnectString></ConnectionProperties></RptDataSource>");
			File.WriteAllText(Path.Combine(m_folder, "Reports.rptproj"), "<Project><DataSources><ProjectItem><Name>Sales.rds</Name></ProjectItem></DataSources>" +
				"<Reports><ProjectItem><Name>Sales.rdl</Name></ProjectItem><ProjectItem><Name>Stock.Daily.rdl</Name></ProjectItem></Reports></Project>");

			int code = HtmlRunTests.Start(out string output, string.Format("\"/rsff:{0}\" /rsd:Default /ot:Html /on:Reports \"/od:{1}\"",
				Path.Combine(m_folder, "Reports.rptproj"), Path.Combine(m_folder, "out")));
			Assert.True(code == 0, output);
			string root = Path.Combine(m_folder, "out", "Reports");
			Assert.Contains("Stock by warehouse", Entry(root, "apexdoc.hhc", "Stock.Daily.rdl"));
			Assert.Contains("Sales by warehouse", Entry(root, "apexdoc.hhc", "Sales.rdl"));
			Assert.Contains("Initial Catalog=Sales", Entry(root, "apexdoc.hhc", "Sales.rds"));
		}

		[Fact]
		public void TheMarkdownRunConvertsTheReportsPages()
		{
			string root = Run("Markdown");

			Assert.Empty(Directory.GetFiles(root, "*.htm", SearchOption.AllDirectories));
			Assert.Contains("[StockReport.rdl](SSRS/", File.ReadAllText(Path.Combine(root, "index.md")));
			string dataSet = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(root, "SSRS"), "*.Stock.md")));
			Assert.Contains("|Quantity|", dataSet);
			Assert.Contains("~~~SQL\nSELECT Quantity FROM dbo.Stock", dataSet);
		}
	}
}
