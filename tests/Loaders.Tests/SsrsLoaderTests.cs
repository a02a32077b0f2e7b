using System;
using System.IO;
using System.Linq;
using SSRSLoader;
using SSRSLoader.Agents;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDetails.Report;
using SSRSLoader.Exceptions;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems;
using Xunit;

namespace Loaders.Tests
{
    public class SsrsLoaderTests : IDisposable
    {
        private const string Rdl2010 =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition\">" +
            "<Author>Ann</Author><Description>Orders by customer</Description><AutoRefresh>0</AutoRefresh>" +
            "<DataSources><DataSource Name=\"Main\"><DataSourceReference>Main</DataSourceReference></DataSource></DataSources>" +
            "<DataSets><DataSet Name=\"Orders\"><Query><DataSourceName>Main</DataSourceName>" +
            "<QueryParameters><QueryParameter Name=\"@Year\"><Value>=Parameters!Year.Value</Value></QueryParameter></QueryParameters>" +
            "<CommandText>SELECT OrderId, Customer FROM dbo.Orders WHERE Year = @Year</CommandText></Query>" +
            "<Fields><Field Name=\"OrderId\"><DataField>OrderId</DataField></Field><Field Name=\"Customer\"><DataField>Customer</DataField></Field></Fields>" +
            "</DataSet></DataSets>" +
            "<ReportSections><ReportSection><Body><ReportItems>" +
            "<Textbox Name=\"Title\"><Paragraphs><Paragraph><TextRuns><TextRun><Value>Orders</Value></TextRun></TextRuns></Paragraph></Paragraphs>" +
            "<Top>0in</Top><Left>0in</Left><Height>0.5in</Height><Width>3in</Width></Textbox>" +
            "<Rectangle Name=\"Frame\"><ReportItems><Textbox Name=\"Note\"><Paragraphs><Paragraph><TextRuns><TextRun><Value>Note</Value></TextRun></TextRuns></Paragraph></Paragraphs></Textbox></ReportItems></Rectangle>" +
            "</ReportItems><Height>2in</Height></Body><Width>6.5in</Width><Page><PageHeight>11in</PageHeight></Page></ReportSection></ReportSections>" +
            "<ReportParameters><ReportParameter Name=\"Year\"><DataType>Integer</DataType><Prompt>Year</Prompt></ReportParameter></ReportParameters>" +
            "</Report>";

        private const string Rds =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<RptDataSource xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" Name=\"Main\">" +
            "<ConnectionProperties><Extension>SQL</Extension><ConnectString>Data Source=localhost;Initial Catalog=Sales</ConnectString>" +
            "<IntegratedSecurity>true</IntegratedSecurity></ConnectionProperties><DataSourceID>5b1f4c1e-0000-0000-0000-000000000001</DataSourceID></RptDataSource>";

        private const string Rsd =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<SharedDataSet xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2010/01/shareddatasetdefinition\">" +
            "<DataSet Name=\"\"><Query><DataSourceReference>Main</DataSourceReference><CommandText>SELECT Name FROM dbo.Customers</CommandText></Query>" +
            "<Fields><Field Name=\"Name\"><DataField>Name</DataField></Field></Fields></DataSet></SharedDataSet>";

        private readonly string m_root;

        public SsrsLoaderTests()
        {
            m_root = Path.Combine(Path.GetTempPath(), "ssrs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(m_root, "Sales"));
            File.WriteAllText(Path.Combine(m_root, "Sales", "Orders.rdl"), Rdl2010);
            File.WriteAllText(Path.Combine(m_root, "Sales", "Main.rds"), Rds);
            File.WriteAllText(Path.Combine(m_root, "Sales", "Customers.rsd"), Rsd);
            File.WriteAllText(Path.Combine(m_root, "Sales", "readme.txt"), "not a report");
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        [Fact]
        public void ReportDefinitionsInAFolderAreReadIntoTheCatalog()
        {
            IAgent agent = AgentFactory.Construct(new AgentConfiguration { Uri = m_root });

            var items = agent.AllCatalogItems.ToList();
            Assert.Equal("Sales", items[0].Name);
            Assert.Equal(new[] { "Customers", "Main", "Orders" }, items.Skip(1).Select(i => i.Name).OrderBy(n => n).ToArray());

            var folder = Assert.IsAssignableFrom<IFolder>(agent.RootCatalogItems.Single());
            Assert.Equal(new[] { "Customers", "Main", "Orders" }, folder.Children.Select(i => i.Name).OrderBy(n => n).ToArray());

            var report = Assert.IsAssignableFrom<IReport>(items.Single(i => i.Name == "Orders"));
            Assert.Same(folder, report.Parent);
            var definition = report.Definition;
            Assert.Equal("Ann", definition.Author);
            Assert.Equal("Main", definition.DataSources.Single().ReferencedDataSource);
            var dataSet = definition.DataSets.Single();
            Assert.Equal("Orders", dataSet.Name);
            Assert.Contains("FROM dbo.Orders", dataSet.Query.CommandText);
            Assert.Equal(new[] { "OrderId", "Customer" }, dataSet.Fields.Select(f => f.Name).ToArray());
            Assert.Equal("Year", definition.Parameters.Single().Name);
            Assert.Equal(new[] { "Title", "Frame" }, definition.PageBody.Items.Select(i => i.Name).ToArray());
            Assert.IsAssignableFrom<ITextbox>(definition.PageBody.Items.First());
            Assert.IsAssignableFrom<IRectangle>(definition.PageBody.Items.Last());

            var dataSource = Assert.IsAssignableFrom<IDataSource>(items.Single(i => i.Name == "Main"));
            Assert.Equal("SQL", dataSource.Definition.DataSourceType);
            Assert.Contains("Initial Catalog=Sales", dataSource.Definition.ConnectionString);
            Assert.True(dataSource.Definition.IsWindowsCredentials);

            var sharedDataSet = Assert.IsAssignableFrom<ISharedDataSet>(items.Single(i => i.Name == "Customers"));
            Assert.Equal("SELECT Name FROM dbo.Customers", sharedDataSet.Definition.DataSet.Query.CommandText);
            Assert.Equal("Name", sharedDataSet.Definition.DataSet.Fields.Single().Name);
        }
            private static string Report(string ns, string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/" + ns + "/reportdefinition\">" + body + "</Report>";
        }

        private const string Textbox = "<Textbox Name=\"{0}\"><Value>x</Value></Textbox>";

        [Fact]
        public void EachSchemaVersionIsReadWithItsOwnDefinitionAndAnUnknownOneIsRejected()
        {
            string folder = Path.Combine(m_root, "Versions");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Old.rdl"), Report("2005/01",
                "<Body><ReportItems>" + string.Format(Textbox, "OldBox") + "</ReportItems><Height>1in</Height></Body><Width>5in</Width>"));
            File.WriteAllText(Path.Combine(folder, "New.rdl"), Report("2016/01",
                "<ReportSections><ReportSection><Body><ReportItems>" +
                "<Textbox Name=\"NewBox\"><Paragraphs><Paragraph><TextRuns><TextRun><Value>x</Value></TextRun></TextRuns></Paragraph></Paragraphs></Textbox>" +
                "</ReportItems><Height>1in</Height></Body><Width>5in</Width><Page /></ReportSection></ReportSections>"));
            File.WriteAllText(Path.Combine(folder, "Odd.rdl"), Report("2099/01", "<Body />"));

            var reports = AgentFactory.Construct(new AgentConfiguration { Uri = folder }).AllCatalogItems.OfType<IReport>().ToDictionary(r => r.Name);

            Assert.IsType<Definition2005>(reports["Old"].Definition);
            Assert.IsType<Textbox2005>(reports["Old"].Definition.PageBody.Items.Single());
            Assert.Equal("5in", reports["Old"].Definition.Width);
            Assert.IsType<Definition2016>(reports["New"].Definition);
            Assert.Equal("NewBox", reports["New"].Definition.PageBody.Items.Single().Name);
            Assert.Equal("5in", reports["New"].Definition.Width);
            Assert.Throws<UnexpectedReportDefinitionException>(() => reports["Odd"].Definition);
        }

        private object ReadItem(string ns, string item)
        {
            string folder = Path.Combine(m_root, "Items");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "R.rdl"), Report(ns, "<ReportSections><ReportSection><Body><ReportItems>" + item +
                "</ReportItems><Height>1in</Height></Body><Width>5in</Width><Page /></ReportSection></ReportSections>"));
            var report = AgentFactory.Construct(new AgentConfiguration { Uri = folder }).AllCatalogItems.OfType<IReport>().Single();
            return report.Definition.PageBody.Items.Single();
        }

        [Fact]
        public void A2010StyleAndTextRunReadTheirTypeElements()
        {
            var box = Assert.IsType<Textbox2010>(ReadItem("2010/01", "<Textbox Name=\"T\"><Paragraphs><Paragraph><TextRuns><TextRun><Value>x</Value>" +
                "<MarkupType>HTML</MarkupType></TextRun></TextRuns></Paragraph></Paragraphs>" +
                "<Style><BackgroundGradientType>LeftRight</BackgroundGradientType><BackgroundHatchType>Cross</BackgroundHatchType></Style></Textbox>"));

            Assert.Equal("LeftRight", box.Style.BackgroundGradientType);
            Assert.Equal("Cross", box.Style.BackgroundHatchType);
            Assert.Equal("HTML", box.Paragraphs.Single().TextRuns.Single().MarkupType);
        }

        [Fact]
        public void ACustomItemsCellsAndValuesAreReadFromTheirRow()
        {
            var item = Assert.IsType<CustomReportItem2010>(ReadItem("2010/01", "<CustomReportItem Name=\"C\"><Type>Custom</Type><CustomData><DataRows><DataRow>" +
                "<DataCell><DataValue><Name>a</Name><Value>1</Value></DataValue><DataValue><Name>b</Name><Value>2</Value></DataValue></DataCell>" +
                "</DataRow></DataRows></CustomData></CustomReportItem>"));

            Assert.Equal(new[] { "1", "2" }, item.CustomData.DataRows.Single().DataCell.Single().DataValue.Select(v => v.Value).ToArray());
        }

        [Fact]
        public void A2016LinearScaleReadsItsOwnMinimumAndMaximum()
        {
            var gauge = Assert.IsType<Gauge2016>(ReadItem("2016/01", "<GaugePanel Name=\"G\"><LinearGauges><LinearGauge Name=\"L\"><GaugeScales><LinearScale Name=\"S\">" +
                "<MinimumValue><Value>0</Value></MinimumValue><MaximumValue><Value>100</Value></MaximumValue></LinearScale></GaugeScales></LinearGauge></LinearGauges></GaugePanel>"));

            var scale = gauge.LinearGauges.Single().GaugeScales.Single();
            Assert.Equal("0", scale.MinimumValue.Value);
            Assert.Equal("100", scale.MaximumValue.Value);
        }

        [Fact]
        public void AFolderGivenWithATrailingSeparatorListsItsTopLevelItems()
        {
            var agent = AgentFactory.Construct(new AgentConfiguration { Uri = m_root + Path.DirectorySeparatorChar });

            Assert.Equal("Sales", agent.RootCatalogItems.Single().Name);
        }

        [Fact]
        public void ValidValuesAreNotTakenForDefaultValues()
        {
            File.WriteAllText(Path.Combine(m_root, "Sales", "Orders.rdl"), Report("2010/01",
                "<ReportParameters><ReportParameter Name=\"Year\"><DataType>Integer</DataType>" +
                "<ValidValues><ParameterValues><ParameterValue><Value>2024</Value></ParameterValue></ParameterValues></ValidValues>" +
                "</ReportParameter></ReportParameters>"));

            var report = AgentFactory.Construct(new AgentConfiguration { Uri = m_root }).AllCatalogItems.OfType<IReport>().Single();

            Assert.False(report.Definition.Parameters.Single().HasDefaultValue);
        }

        [Fact]
        public void AFilterKeepsItsValue()
        {
            File.WriteAllText(Path.Combine(m_root, "Sales", "Orders.rdl"), Report("2008/01",
                "<Body><ReportItems><Tablix Name=\"Grid\"><Filters><Filter><FilterExpression>=Fields!Year.Value</FilterExpression>" +
                "<Operator>Equal</Operator><FilterValues><FilterValue>2024</FilterValue></FilterValues></Filter></Filters></Tablix>" +
                "</ReportItems><Height>1in</Height></Body><Width>5in</Width>"));

            var report = AgentFactory.Construct(new AgentConfiguration { Uri = m_root }).AllCatalogItems.OfType<IReport>().Single();

            var tablix = Assert.IsAssignableFrom<Tablix2008>(report.Definition.PageBody.Items.Single());
            Assert.Equal("2024", tablix.Filters.Single().FilterValues.Single().FilterValue.Single().Xml.Value);
        }

        [Fact]
        public void TheConfigurationChoosesTheAgent()
        {
            Assert.IsType<LocalAgent>(AgentFactory.Construct(new AgentConfiguration { Uri = m_root }));
            Assert.IsType<SoapAgent>(AgentFactory.Construct(new AgentConfiguration { Uri = "http://reports.test/ReportServer/ReportService2010.asmx" }));
            Assert.IsType<SoapSpAgent>(AgentFactory.Construct(new AgentConfiguration { Uri = "http://portal.test/_vti_bin/ReportServer/ReportService2010.asmx" }));
            Assert.Throws<UnexpectedAgentConfigurationException>(() => AgentFactory.Construct(new AgentConfiguration { Uri = Path.Combine(m_root, "missing") }));
            Assert.Throws<UnexpectedAgentConfigurationException>(() => AgentFactory.Construct(new AgentConfiguration()));
        }
    }
}
