using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using SelsaRen.Monitor.Reporting.Helper;
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Interfaces;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports;
using Xunit;

namespace Monitor.Tests
{
    [Collection("Report generator")]
    public class ReportTests
    {
        private static List<object[]> s_rows;
        private static string s_lastQuery;

        public ReportTests()
        {
            ReportGenerator.Init(
                (query, parameters, addHeader) => { s_lastQuery = query; return s_rows; },
                (query, parameters, addRowNumber) => new List<Dictionary<string, object>>(),
                (server, measurementId) => null,
                name => Guid.Empty,
                id => string.Empty);
        }

        [Fact]
        public void ReportFromGivenDataHasItsTitleTextAndTable()
        {
            s_rows = new List<object[]>
            {
                new object[] { "Query", "T-SQL", "Waits" },
                new object[] { "q1", "SELECT name FROM sys.databases -- all", 42 }
            };
            var xml = "<Report Name=\"Waits\">" +
                      "<Var Name=\"Caption\" Type=\"StringExpression\">Top waits</Var>" +
                      "<Title Type=\"Big\">{Caption} of the day</Title>" +
                      "<Text>Showing the top queries</Text>" +
                      "<Table Id=\"1\" Name=\"Queries\">[FORCE]SELECT TOP 10 * FROM SelsaRen.MonitorQueryWaits</Table>" +
                      "</Report>";

            var html = ReportGenerator.GenerateReport(xml, new ReportParameters(), true);

            Assert.Contains("report-title-big'>Top waits of the day<", html);
            Assert.Contains("Queries", html);
            Assert.Contains("q1", html);
            Assert.Contains("SelsaRen.MonitorQueryWaits", s_lastQuery);
            // the T-SQL column is highlighted: keywords get their own coloured span
            Assert.Contains(">SELECT </span>", html);
            Assert.Contains(">-- all</span>", html);
        }

        [Fact]
        public void TableWithoutRowsShowsNoData()
        {
            s_rows = new List<object[]> { new object[] { "Query", "Waits" } };
            var xml = "<Report Name=\"Waits\"><Table Id=\"1\" Name=\"Queries\">[FORCE]SELECT 1</Table></Report>";

            var html = ReportGenerator.GenerateReport(xml, new ReportParameters(), true);

            Assert.DoesNotContain("generateHTML", html);
        }

        // A template's <For> loop runs its body once per selected item; the loop variable stays inside the loop.
        [Fact]
        public void ForNodeRepeatsItsBodyPerSelectedDatabase()
        {
            var parameters = new ReportParameters();
            parameters.SelectedDatabases.Add(new SelectedInstance { Name = "Sales" });
            parameters.SelectedDatabases.Add(new SelectedInstance { Name = "Stock" });
            var xml = "<Report Name=\"Databases\">" +
                      "<For Var=\"db\" In=\"{SelectedDatabases}\"><Title Type=\"Small\">Database {db.Name}</Title></For>" +
                      "</Report>";

            var html = ReportGenerator.GenerateReport(xml, parameters, true);

            Assert.Contains(">Database Sales<", html);
            Assert.Contains(">Database Stock<", html);
            Assert.False(parameters.Parameters.ContainsKey("db"));
        }

        // The quick export: the report's page is written from the template and printed to PDF by the renderer the
        // program starts from the reports folder (phantomjs and its export script, placed there as the installer does).
        [Fact]
        public void ReportExportsToPdf()
        {
            foreach (var file in new[] { "phantomjs.exe", "SelsaRen.Monitor.PhantomExporter.js" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(FileSystem.MonitorHtmlReportsFolder, file), true);
            }
            s_rows = new List<object[]> { new object[] { "Query", "Waits" }, new object[] { "q1", 42 } };
            var parameters = new ReportParameters();
            parameters.SelectedStartTimeExpoprt.Add(new DateTimeOffset(2026, 3, 2, 0, 0, 0, TimeSpan.Zero));
            parameters.SelectedEndTimeExport.Add(new DateTimeOffset(2026, 3, 9, 0, 0, 0, TimeSpan.Zero));
            var xml = "<Report Name=\"Disk Usage\"><Title Type=\"Big\">Disk usage</Title>" +
                      "<Table Id=\"1\" Name=\"Queries\">[FORCE]SELECT 1</Table></Report>";

            var pdf = ReportExporter.ExportReportToPdf(xml, parameters);

            Assert.Equal("Disk_Usage", pdf.FileName);
            Assert.True(pdf.FileBytes.Length > 1000);
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf.FileBytes, 0, 4));
            var page = File.ReadAllText(Path.Combine(FileSystem.MonitorHtmlReportsTempFolder, "Disk_Usage_2026.03.02_2026.03.09.html"));
            Assert.Contains("report-title-big'>Disk usage<", page);
            Assert.DoesNotContain("{reportHtml}", page);
        }

        // A weekly report schedule on Wednesday and Friday is next sent, seen from a Thursday, on that Friday, not the Wednesday after.
        [Fact]
        public void WeeklyScheduleIsNextSentOnTheComingSelectedDay()
        {
            var schedule = new ScheduleReportsModel { FrequencyType = FrequencyType.Weekly, FrequencyInterval = 1, WeekDays = DaysOfWeek.Wednesday | DaysOfWeek.Friday };
            var thursday = new DateTimeOffset(2026, 12, 17, 9, 0, 0, TimeSpan.Zero);

            var next = (DateTimeOffset)typeof(ScheduleReportsModel).GetMethod("CalculateNextWeeklyOccurence", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(schedule, new object[] { thursday });
            Assert.Equal(new DateTime(2026, 12, 18), next.Date);
        }

        [Fact]
        public void BrokenDefinitionIsRefused()
        {
            var ex = Assert.Throws<ApplicationException>(() => ReportGenerator.GenerateReport("<Report><Nope/></Report>", new ReportParameters(), true));
            Assert.Equal("XML error in report definition", ex.Message);
        }

        // Two users with different themes whose queries are highlighted at the same time each get their own query in their own colours.
        [Fact]
        public void ConcurrentHighlightsKeepEachUsersThemeAndQuery()
        {
            ThemeHelper.Instance.UseDefaultTheme = false;
            ReportGenerator.Messenger = new ThemeMessenger();
            string lightWrong = null, darkWrong = null;
            var light = new Thread(() => lightWrong = HighlightAsUser("light", "SELECT light_column FROM dbo.Orders", "#0000FF"));
            var dark = new Thread(() => darkWrong = HighlightAsUser("dark", "SELECT dark_column FROM dbo.Orders", "#808080"));
            light.Start();
            dark.Start();
            light.Join();
            dark.Join();

            Assert.Null(lightWrong);
            Assert.Null(darkWrong);
        }

        private static string HighlightAsUser(string user, string query, string keywordColour)
        {
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(user), new string[0]);
            for (int i = 0; i < 2000; i++)
            {
                var html = GuduSqlParser.HighlighSyntax(query);
                if (!html.Contains(user + "_column") || !html.Contains("color:" + keywordColour + ";\">SELECT </span>"))
                {
                    return html;
                }
            }
            return null;
        }

        private class ThemeMessenger : IReportingMessenger
        {
            public Theme GetCurrentUserTheme(string username) => username == "dark" ? Theme.Dark : Theme.Light;
            public MonitorCustomReportsTypes GetCustomReportMetric(Guid metricId) => default;
            public MonitorMachine GetMachineById(Guid id) => default;
            public MonitorDatabase GetDatabaseById(Guid databaseId) => default;
            public MonitorServer GetServerById(Guid serverId) => default;
        }
    }
}
