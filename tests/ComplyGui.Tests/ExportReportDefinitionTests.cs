using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Common.Cli;
using SelsaRen.Comply.Gui.CommandLine;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Reports;
using SelsaRen.Comply.WebForms.Reports.Options;
using Xunit;

namespace ComplyGui.Tests
{
    public class ExportReportDefinitionTests
    {
        static ExportReportDefinitionTests()
        {
            ProductUrl.InitializeProductInfo(typeof(CommandLineInterface).Assembly);
            typeof(CliSwitch).GetProperty("ConsoleWidth").SetValue(null, 80);
        }

        [Fact]
        public void ExportReport_ReadsTheDefinitionFileAndSendsItOnAsXmlTheReportsActorReadsBack()
        {
            // a report of the catalogue, sorted on the screen before it is saved
            var report = CommonDefinition.Copy(CommonDefinition.ReportGroups.SelectMany(g => g.Reports).First());
            report.OrderBy = new[] { new OrderByColumn { ColumnType = ColumnType.StartTime, Descending = true } };
            var definition = new CliReportDefinition
            {
                CommonDefinition = report,
                ExportReportType = ExportReportType.Common,
                UserOptions = new UserOptionsData { QuickExportFormat = "CSV" }
            };
            var file = Path.Combine(Path.GetTempPath(), "export-report-" + Guid.NewGuid() + ".xml");
            // as the reports screen saves a definition for the command line
            definition.ToFile(file);
            try
            {
                var cli = new CommandLineInterface();
                // the switches as the command line gives them; /test stops before anything is sent
                var output = new StringWriter();
                var old = SelsaRen.Common.Misc.Console.Out;
                SelsaRen.Common.Misc.Console.SetOut(output);
                try { cli.Process(new[] { "/export_report:" + file, "/test" }); }
                finally { SelsaRen.Common.Misc.Console.SetOut(old); }

                var export = new ExportReportCli(cli);
                var request = (StartExportReportRequest)typeof(ExportReportCli)
                    .GetMethod("GetRequest", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(export, null);

                Assert.Equal("CSV", request.FileFormat);
                var back = request.ReportDefinitionXml.FromXmlString<CliReportDefinition>();
                Assert.False(back.IsCustom);
                Assert.Equal(report.Report, back.CommonDefinition.Report);
                Assert.Equal(report.Parameters.Select(p => p.ParameterType), back.CommonDefinition.Parameters.Select(p => p.ParameterType));
                Assert.Equal(report.SelectedOperations.OrderBy(o => o), back.CommonDefinition.SelectedOperations.OrderBy(o => o));
                Assert.Equal(ColumnType.StartTime, back.CommonDefinition.OrderBy[0].ColumnType);
                Assert.True(back.CommonDefinition.OrderBy[0].Descending);

                // the request leaves for the central through the services' serializer (net.tcp: the known types on CommMessageBase)
                var serializer = new DataContractSerializer(typeof(CommMessageBase));
                using (var stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, new CommReportExportStartMessage { StartExportReportRequest = request });
                    stream.Position = 0;
                    var sent = Assert.IsType<CommReportExportStartMessage>(serializer.ReadObject(stream));
                    Assert.Equal(request.ExportedReportId, sent.StartExportReportRequest.ExportedReportId);
                    Assert.Equal(request.ReportDefinitionXml, sent.StartExportReportRequest.ReportDefinitionXml);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
