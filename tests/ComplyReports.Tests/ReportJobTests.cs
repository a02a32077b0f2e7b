using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Reporting.WinForms;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Custom;
using SelsaRen.Comply.Reports.Exporting;
using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Util.Rdl;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types.Entities;
using Xunit;

namespace ComplyReports.Tests
{
	public class ReportJobTests
	{
		const string FilterJson = "{\"Operator\":\"AND\",\"Children\":[" +
			"{\"ColumnType\":\"LoginName\",\"IsInverted\":false,\"ExpressionList\":[{\"Operator\":\"Equal\",\"Value\":\"sa\"}]}," +
			"{\"ColumnType\":\"DatabaseName\",\"IsInverted\":true,\"ExpressionList\":[{\"Operator\":\"Like\",\"Value\":\"tempdb%\"}]}]}";

		[Fact]
		public void CustomReportFilterBecomesTheEventQueryConditionWithItsValuesAsParameters()
		{
			var definition = new JsonSerializer().Deserialize(FilterJson, "[[\"StartTime\",\"LoginName\"]]");

			var generator = new SqlExpressionGenerator(definition.Filter, true, false);

			Assert.Equal("LoginName  IN (@LoginName_0) AND (NOT (DatabaseName LIKE @DatabaseName_1))", generator.Expression.Trim());
			Assert.Equal(new object[] { "sa", "tempdb%" }, generator.Parameters.Select(p => p.Value).ToArray());
		}

		[Fact]
		public void AnInvertedFilterWithSeveralValuesExcludesEachOfThem()
		{
			var definition = new JsonSerializer().Deserialize(
				"{\"ColumnType\":\"DatabaseName\",\"IsInverted\":true,\"ExpressionList\":[{\"Operator\":\"Like\",\"Value\":\"tempdb%\"}," +
				"{\"Operator\":\"Like\",\"Value\":\"model%\"}]}",
				"[[\"StartTime\"]]");

			var generator = new SqlExpressionGenerator(definition.Filter, true, false);

			Assert.Equal("(NOT (DatabaseName LIKE @DatabaseName_0 OR DatabaseName LIKE @DatabaseName_1))", generator.Expression.Trim());
		}

		[Fact]
		public void AnOperationNameThatMatchesNoOperationMatchesNoEvent()
		{
			var definition = new JsonSerializer().Deserialize(
				"{\"ColumnType\":\"Operation\",\"IsInverted\":false,\"ExpressionList\":[{\"Operator\":\"Equal\",\"Value\":\"Backup log\"}]}",
				"[[\"StartTime\"]]");

			var generator = new SqlExpressionGenerator(definition.Filter, true, false);

			Assert.Equal("(1 = 0)", generator.Expression.Trim());
		}

		// An operation parameter whose operations are shown but none chosen yet stands for the operations shown.
		[Fact]
		public void AnOperationParameterWithNoChoiceYetFiltersOnTheOperationsShown()
		{
			ProductUrl.InitializeProductInfo(typeof(Export).Assembly);
			var ddlHistory = CommonDefinition.Copy(CommonDefinition.Reports.Single(r => r.Report == ReportType.DDLHistory));
			var operation = ddlHistory.Parameters.Single(p => p.ParameterType == ParameterType.Operation);
			operation.SelectedOperations = null;

			Assert.False(operation.IsEmpty());

			var report = new CommonReport(ddlHistory) { Manager = new SelsaRen.Comply.Crd.Api.ComplyDbManager("Data Source=np:localhost;Initial Catalog=SelsaRenCrd", false, new SelsaRen.Comply.Shared.Types.ManagerContext()) };
			report.PrepareFiltersAndData(true, true);

			var events = typeof(SelsaRen.Comply.Crd.Api.FluentApi.View<EventView>).GetField("m_entites", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(report.Manager.EventsView);
			var filter = (string)events.GetType().GetField("m_RawFilterExpression", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(events);
			Assert.Contains("Operation IN (" + string.Join(",", ddlHistory.VisibleOperations.Select(o => ((int)o).ToString())) + ")", filter);
		}

		[Fact]
		public void DateConditionsOfACustomReportBecomeDateTimeOffsetParameters()
		{
			var definition = new JsonSerializer().Deserialize(
				"{\"ColumnType\":\"StartTime\",\"IsInverted\":false,\"ExpressionList\":[{\"Operator\":\"GreaterThan\",\"Value\":\"2024-03-05 10:30\"}," +
				"{\"Operator\":\"Between\",\"Value\":\"2024-03-01 00:00%2024-03-02 00:00\"}]}",
				"[[\"StartTime\"]]");

			var generator = new SqlExpressionGenerator(definition.Filter, false, true);

			Assert.Equal("(StartTime > @StartTime_0 OR StartTime BETWEEN @StartTime_1 AND @StartTime_2)", generator.Expression.Trim());
			Assert.Equal(new object[]
				{
					new DateTimeOffset(2024, 3, 5, 10, 30, 0, TimeSpan.Zero),
					new DateTimeOffset(2024, 3, 1, 0, 0, 0, TimeSpan.Zero),
					new DateTimeOffset(2024, 3, 2, 0, 0, 0, TimeSpan.Zero)
				}, generator.Parameters.Select(p => p.Value).ToArray());
		}

		[Fact]
		public void BitAndIntegerConditionsAreBoundAsTheirTypes()
		{
			var definition = new JsonSerializer().Deserialize(
				"{\"Operator\":\"AND\",\"Children\":[" +
				"{\"ColumnType\":\"Success\",\"IsInverted\":false,\"ExpressionList\":[{\"Operator\":\"Equal\",\"Value\":\"true\"}]}," +
				"{\"ColumnType\":\"DatabaseId\",\"IsInverted\":false,\"ExpressionList\":[{\"Operator\":\"Equal\",\"Value\":\"4\"}]}]}",
				"[[\"StartTime\"]]");

			var generator = new SqlExpressionGenerator(definition.Filter, false, false);

			Assert.DoesNotContain("COLLATE", generator.Expression);
			Assert.Equal(new object[] { 1, 4 }, generator.Parameters.Select(p => p.Value).ToArray());
		}

		[Fact]
		public void ASavedFilterWithABackslashAndAQuoteIsReadBack()
		{
			var serializer = new JsonSerializer();
			var definition = serializer.Deserialize(
				"{\"ColumnType\":\"LoginName\",\"IsInverted\":false,\"ExpressionList\":[{\"Operator\":\"Equal\",\"Value\":\"SHOP\\\\ann \\\"x\\\"\"}]}",
				"[[\"LoginName\"]]");
			Assert.Equal("SHOP\\ann \"x\"", definition.Filter.Filter.Expressions.Single().Value);

			var saved = serializer.GetFilterAsJson(definition);
			var readBack = serializer.Deserialize(saved, "[[\"LoginName\"]]");

			Assert.Equal("SHOP\\ann \"x\"", readBack.Filter.Filter.Expressions.Single().Value);
		}

		[Fact]
		public void CustomReportLayoutExportsTheEventsInItsGroupAndDisplayColumns()
		{
			var definition = new JsonSerializer().Deserialize(FilterJson, "[[\"ServerName\"],[\"LoginName\",\"ObjectName\",\"Success\"]]");
			var template = new RdlDocument();
			template.Load(typeof(CustomReport).Assembly.GetManifestResourceStream("SelsaRen.Comply.Reports.Shared.Templates.ContentReport.rdlc"));
			var processor = new TemplateProcessor(template, definition, true) { GetColumnWidth = c => c.Column.Width };
			processor.Process();

			var report = new LocalReport();
			report.LoadReportDefinition(template.GetStringReader());
			report.DataSources.Add(new ReportDataSource("EventSource", new[]
			{
				new EventView { ServerName = "SQL1", LoginName = "sa", ObjectName = "Orders", Success = true, TextData = "select 1" },
				new EventView { ServerName = "SQL2", LoginName = "app, reader", ObjectName = "Items", Success = false },
			}));
			string mimeType, encoding, extension;
			string[] streams;
			Warning[] warnings;
			var text = Encoding.UTF8.GetString(report.Render("CSV", "", PageCountMode.Actual, out mimeType, out encoding, out extension, out streams, out warnings));

			Assert.Equal("text/csv", mimeType);
			Assert.Equal(new[] { "ServerName,LoginName,ObjectName,SuccessText", "SQL1,sa,Orders,Success", "SQL2,\"app, reader\",Items,Failure" },
				text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
		}

		[Fact]
		public void AGroupWiderThanTheDisplayColumnsGivesEveryRowOneCellPerColumn()
		{
			var definition = new JsonSerializer().Deserialize(FilterJson, "[[\"ServerName\",\"LoginName\",\"Success\"],[\"ObjectName\"]]");
			var template = new RdlDocument();
			template.Load(typeof(CustomReport).Assembly.GetManifestResourceStream("SelsaRen.Comply.Reports.Shared.Templates.ContentReport.rdlc"));
			var processor = new TemplateProcessor(template, definition, true) { GetColumnWidth = c => c.Column.Width };
			processor.Process();

			var tablix = template.SelectSingleNode("//x:Body/x:ReportItems/x:Tablix", template.NamespaceManager);
			int columns = tablix.SelectNodes("x:TablixBody/x:TablixColumns/x:TablixColumn", template.NamespaceManager).Count;
			Assert.Equal(3, columns);
			Assert.Equal(columns, tablix.SelectNodes("x:TablixColumnHierarchy/x:TablixMembers/x:TablixMember", template.NamespaceManager).Count);
			foreach (System.Xml.XmlNode row in tablix.SelectNodes("x:TablixBody/x:TablixRows/x:TablixRow", template.NamespaceManager))
				Assert.Equal(columns, row.SelectNodes("x:TablixCells/x:TablixCell", template.NamespaceManager).Count);
			Assert.Equal(3, tablix.SelectNodes("x:TablixRowHierarchy//x:GroupExpression", template.NamespaceManager).Count);
		}

		[Fact]
		public void AnExportIsFoundAgainFromTheFileNameItIsStoredUnder()
		{
			var standard = new ExportedReportIdentity { Username = @"CORP\jsmith", Format = "Excel", RequestedOn = new DateTime(2024, 1, 5, 13, 7, 9), ReportType = ReportType.DDLHistory };
			var custom = new ExportedReportIdentity { Username = @"CORP\jsmith", Format = "PDF", RequestedOn = new DateTime(2024, 1, 5, 13, 7, 9), IsCustom = true };

			Assert.Equal("DDLHistory_2024-01-05 13-07-09.xls", standard.ToFilename());
			Assert.Equal(standard, ExportedReportIdentity.FromUsernameAndFilename(@"CORP\jsmith", standard.ToFilename()));
			Assert.Equal(custom, ExportedReportIdentity.FromUsernameAndFilename(@"CORP\jsmith", custom.ToFilename()));
			Assert.NotEqual(standard, ExportedReportIdentity.FromUsernameAndFilename(@"CORP\jsmith", custom.ToFilename()));
			Assert.Equal(custom, ExportedReportIdentity.FromUniqueInternalKey(custom.ToUniqueInternalKey()));
		}

		// a common report whose rows are given (the repository's event view needs a server)
		class GivenEventsReport : CommonReport
		{
			readonly EventView[] m_events;

			public GivenEventsReport(CommonDefinition definition, params EventView[] events) : base(definition)
			{
				m_events = events;
				Manager = new SelsaRen.Comply.Crd.Api.ComplyDbManager("Server=.", false, new SelsaRen.Comply.Shared.Types.ManagerContext());
			}

			protected override object GetDataSource()
			{
				return m_events;
			}
		}

		static string Render(Microsoft.Reporting.WebForms.LocalReport report, string format)
		{
			string mimeType, encoding, extension;
			string[] streams;
			Microsoft.Reporting.WebForms.Warning[] warnings;
			return Encoding.ASCII.GetString(report.Render(format, "", Microsoft.Reporting.WebForms.PageCountMode.Actual, out mimeType, out encoding, out extension, out streams, out warnings));
		}

		[Fact]
		public void ACommonReportIsExportedThroughItsTemplatesToCsvAndPdf()
		{
			ProductUrl.InitializeProductInfo(typeof(Export).Assembly);
			var report = new GivenEventsReport(CommonDefinition.Reports.Single(r => r.Report == ReportType.DDLHistory),
				new EventView { RowNumber = 1, ServerName = "SQL1", LoginName = "sa", DatabaseName = "Shop", ObjectName = "Orders", Operation = (int)OperationType.CreateTable });
			var local = (Microsoft.Reporting.WebForms.LocalReport)report.GetLocalReportForExport();

			var csv = Render(local, "CSV");
			var pdf = Render(local, "PDF");

			var lines = csv.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
			Assert.Contains("RowNumber,StartTime,ServerName,DatabaseName,LoginName,ApplicationName,ClientHostName,SchemaName,ObjectName,OperationText,SuccessText,TextData,AccessedObjectsListText", lines);
			Assert.Contains("1,01/01/0001 00:00:00 +00:00,SQL1,Shop,sa,,,,Orders,Create table,N/A,,", lines);
			Assert.StartsWith("%PDF-1.4", pdf);
			Assert.Contains("(ReportTitle: DDL history)", pdf);
			Assert.Contains("(1 01/01/0001 00:00:00 +00:00 SQL1 Shop sa    Orders Create table N/A  )", pdf);
		}

		[Fact]
		public void CommonDdlHistoryReportFiltersOnTheDdlOperations()
		{
			var ddlHistory = CommonDefinition.Reports.Single(r => r.Report == ReportType.DDLHistory);

			var operation = ddlHistory.Parameters.Single(p => p.ParameterType == ParameterType.Operation);

			Assert.Contains(OperationType.CreateTable, operation.SelectedOperations);
			Assert.Contains(OperationType.DropProcedure, operation.SelectedOperations);
			Assert.DoesNotContain(OperationType.Insert, operation.SelectedOperations);
			Assert.DoesNotContain(OperationType.CreateLogin, operation.SelectedOperations);
		}

		// The exported reports list (the web site's page) reads the repository the reporting initializer is given; a server
		// on this machine that drops every connection answers with the SQL error, not with a missing connection string.
		[Fact]
		public void ExportedReportsAreReadFromTheRepositoryTheInitializerNames()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			new System.Threading.Thread(() => { try { while (true) listener.AcceptSocket().Close(); } catch (SocketException) { } }) { IsBackground = true }.Start();
			try
			{
				ProductUrl.InitializeProductInfo(typeof(Export).Assembly);
				Initializer.Initialize(new ReportingConfiguration { ConnectionString = "Server=127.0.0.1," + ((IPEndPoint)listener.LocalEndpoint).Port + ";User ID=u;Password=p" });

				Assert.Throws<SqlException>(() => Export.GetExportedReportsForUser("ann"));
			}
			finally
			{
				listener.Stop();
			}
		}
	
		// A custom report the console defines (its WHERE text and values, from ConditionToSql) runs on the central: its
		// condition and values filter the events, as the report's filter tree does for the web site's definitions; the page
		// carries each event's Id and Operation besides its display columns (the console ties before/after changes to them).
		[Fact]
		public void ConsoleCustomDefinitionFiltersTheEventsWithItsWhereTextAndValues()
		{
			ProductUrl.InitializeProductInfo(typeof(Export).Assembly);
			var definition = new CustomReportDefinition
			{
				SqlWhereExpression = "LoginName = @LoginName_0",
				DisplayColumns = new[] { new[] { new SelsaRen.Comply.Reports.Shared.Columns.OutputColumn { ColumnType = SelsaRen.Comply.Reports.Shared.Columns.ColumnType.LoginName } } },
				Parameters = new System.Collections.Generic.List<SelsaRen.Comply.Shared.Alerts.SqlParameterProxy> { new SelsaRen.Comply.Shared.Alerts.SqlParameterProxy("@LoginName_0", "sa") }
			};
			var report = new CustomReport(definition) { Manager = new SelsaRen.Comply.Crd.Api.ComplyDbManager("Data Source=np:localhost;Initial Catalog=SelsaRenCrd", false, new SelsaRen.Comply.Shared.Types.ManagerContext()) };

			report.PrepareFiltersAndData(true, false);

			var events = typeof(SelsaRen.Comply.Crd.Api.FluentApi.View<EventView>).GetField("m_entites", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(report.Manager.EventsView);
			Func<string, object> field = name => events.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(events);
			Assert.Equal("LoginName = @LoginName_0", field("m_RawFilterExpression"));
			Assert.Equal("sa", ((System.Collections.Generic.List<SqlParameter>)field("m_RawFilterExpressionParameters")).Single().Value);
			Assert.Equal("[LoginName], [Id], [Operation]", events.GetType().GetMethod("GetOutputColumnsClause", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(events, new object[] { false }));
		}
	}
}
