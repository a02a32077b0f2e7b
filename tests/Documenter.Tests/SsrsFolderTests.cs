using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Documenter.SsrsGenerators;
using SSRSLoader;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces.CatalogItems;
using SelsaRen.Common.Misc;
using Xunit;

namespace Documenter.Tests
{
	public class SsrsFolderTests : IDisposable
	{
		private const string Rdl =
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
			"<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition\">" +
			"<Description>Orders by customer</Description>" +
			"<DataSources><DataSource Name=\"Main\"><DataSourceReference>Main</DataSourceReference></DataSource></DataSources>" +
			"<DataSets><DataSet Name=\"Orders\"><Query><DataSourceName>Main</DataSourceName><CommandText>SELECT OrderId FROM dbo.Orders</CommandText></Query>" +
			"<Fields><Field Name=\"OrderId\"><DataField>OrderId</DataField></Field></Fields></DataSet></DataSets>" +
			"<ReportSections><ReportSection><Body><ReportItems>" +
			"<Textbox Name=\"Title\"><Paragraphs><Paragraph><TextRuns><TextRun><Value>Orders</Value></TextRun></TextRuns></Paragraph></Paragraphs></Textbox>" +
			"</ReportItems><Height>2in</Height></Body><Width>6.5in</Width><Page /></ReportSection></ReportSections>" +
			"</Report>";

		private const string Rds =
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
			"<RptDataSource xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" Name=\"Main\">" +
			"<ConnectionProperties><Extension>SQL</Extension><ConnectString>Data Source=localhost;Initial Catalog=Sales</ConnectString>" +
			"<IntegratedSecurity>true</IntegratedSecurity></ConnectionProperties><DataSourceID>5b1f4c1e-0000-0000-0000-000000000001</DataSourceID></RptDataSource>";

		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "doc-ssrs-" + Guid.NewGuid().ToString("N"));

		public SsrsFolderTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Orders.rdl"), Rdl);
			File.WriteAllText(Path.Combine(m_folder, "Customers.rdl"), Rdl);
			File.WriteAllText(Path.Combine(m_folder, "Main.rds"), Rds);
		}

		public void Dispose()
		{
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void AFolderOfReportDefinitionsIsReadIntoTheProjectsReportingItems()
		{
			var instance = new LocalInstance { SsrsItems = new System.Collections.Generic.List<SsrsItem>() };

			var folder = Assert.IsType<SsrsFolder>(instance.AddItemByPath(m_folder));

			Assert.Equal(new[] { "Customers.rdl", "Orders.rdl" }, folder.Reports.Select(r => r.Name).OrderBy(n => n));
			Assert.Equal("Main.rds", Assert.Single(folder.DataSources).Name);
		}

		[Fact]
		public void ReportsReadFromAFolderAreDocumentedWithTheirDataSetsAndItems()
		{
			var reports = AgentFactory.Construct(new AgentConfiguration { Uri = m_folder }).AllCatalogItems.OfType<IReport>().OrderBy(r => r.Name).ToList();
			var options = new DocOptions();
			var ssrsOptions = new System.Xml.XmlDocument();
			ssrsOptions.LoadXml("<Ssrs><Option id=\"Datasets\" val=\"1\"/><Option id=\"PageBody\" val=\"1\"/></Ssrs>");
			options.SsrsOptions.ImportFromXml(ssrsOptions.DocumentElement);
			var generator = new DocumentGenerator(options);

			new ReportsGenerator(reports).Generate(generator);

			string html = generator.ToHtml();
			Assert.Contains("Customers", html);
			Assert.Contains("Orders by customer", html);
			Assert.Contains("SELECT OrderId FROM dbo.Orders", html);
			Assert.Contains("Title", html);
		}

		[Fact]
		public void AReportsDatasetsTableEndsBeforeTheSectionsOfItsDatasets()
		{
			var reports = AgentFactory.Construct(new AgentConfiguration { Uri = m_folder }).AllCatalogItems.OfType<IReport>().ToList();
			var options = new DocOptions();
			var ssrsOptions = new System.Xml.XmlDocument();
			ssrsOptions.LoadXml("<Ssrs><Option id=\"Datasets\" val=\"1\"/></Ssrs>");
			options.SsrsOptions.ImportFromXml(ssrsOptions.DocumentElement);
			var generator = new DocumentGenerator(options);

			new ReportsGenerator(reports).Generate(generator);

			string html = generator.ToHtml();
			int table = html.IndexOf("Filter count", StringComparison.Ordinal);
			int section = html.IndexOf("<h6>Orders", table, StringComparison.Ordinal);
			Assert.InRange(html.IndexOf("</table>", table, StringComparison.Ordinal), table, section);
		}

		[Fact]
		public void AProjectNamingAFolderOfReportsDocumentsEachOfThem()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(1, 0));
			var instance = new LocalInstance { SsrsItems = new System.Collections.Generic.List<SsrsItem>() };
			var source = new DataSourceSsrsLocal(new System.Collections.Generic.List<SsrsItem> { instance.AddItemByPath(m_folder) }, new DocConnectionInfo { Type = SourceType.SsrsLocal });
			string projectFile = m_folder + ".axdoc";
			var project = new DocProject();
			source.Initialize(project);
			DataSourceManager.Instance.AddDataSource(source);
			try
			{
				project.Save(projectFile);
				var generator = new DocumentGenerator(m_folder + ".out") { FullProgressInfo = new DocProgress() };
				Assert.True(generator.GenerateDocumentation(projectFile));
				Assert.Empty(DocumentGenerator.Errors);
				Assert.Equal(new[] { "Customers", "Orders" }, DocumentGenerator.Reports.Select(r => r.Name).OrderBy(n => n));
				Assert.Contains("Customers", generator.ToHtml());
			}
			finally
			{
				DataSourceManager.Instance.RemoveDataSource(source);
				File.Delete(projectFile);
			}
		}
	}
}
