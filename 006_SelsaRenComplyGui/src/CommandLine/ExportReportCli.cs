/*
 * Turns the export_report command into a CommReportExportStartMessage. It loads a
 * CliReportDefinition from the XML file named by the command's argument. It picks the file format
 * and output path from the export options or from defaults, fills a StartExportReportRequest and
 * sends it through the main CLI. Before sending, verbose output echoes the resolved request along
 * with the report's parameters, columns and ordering. Switches, messaging and console output all
 * come through SubCli, so the main CLI's Switches must be set before ExportReport runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Common.Resources;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Reports;
using SelsaRen.Common.Cli;
using Titles = SelsaRen.Comply.Reports.Common.Resources.Titles;

namespace SelsaRen.Comply.Gui.CommandLine
{
    public class ExportReportCli : SubCli
    {
        public ExportReportCli(CommandLineInterface mainCli) : base(mainCli)
        {
        }

        public ReplyMessage<CommReportExportStartMessage> ExportReport()
        {
            // Uses int.MaxValue milliseconds as the timeout instead of the default 30000.
            // GetRequest runs while the argument is built, which is outside SendMessage's
            // exception handling.
            return SendMessage(
                new CommReportExportStartMessage()
                {
                    StartExportReportRequest = GetRequest()
                },
                int.MaxValue);
        }

        private StartExportReportRequest GetRequest()
        {
            var definition = GetReportDefinition();

            // The definition is serialized back to XML for the request. RequestedDate is local
            // time and also feeds the generated filename.
            var result = new StartExportReportRequest()
                {
                    FileFormat = GetFileFormat(definition),
                    UserName = Environment.UserDomainName + "\\" + Environment.UserName,
                    ReportDefinitionXml = Serialization.ToXmlString(definition),
                    RequestedDate = DateTime.Now,
                    ExportedReportId = Guid.NewGuid()
                };
            // Set after the initializer because the generated filename reads RequestedDate and
            // Extension from the request that has already been filled in.
            result.FullFilename = GetExportReportFilename(result);

            OutputVerboseInfo(result, definition);

            return result;
        }

        private void OutputVerboseInfo(StartExportReportRequest request, CliReportDefinition definition)
        {
            WriteVerboseLine(MiscFormatting.FormatAuto("File format:", request.FileFormat));
            WriteVerboseLine(MiscFormatting.FormatAuto("Username:", request.UserName));
            // Custom reports use the fixed Custom title. Other reports look up a resource string
            // keyed by the name of their Report enum value.
            string reportName = definition.ExportReportType == ExportReportType.Custom
                                    ? Titles.Custom
                                    : Titles.ResourceManager.GetString(definition.CommonDefinition.Report.ToString());
            WriteVerboseLine(MiscFormatting.FormatAuto("ReportName:", reportName));
            WriteVerboseLine(MiscFormatting.FormatAuto("Output filename:", request.FullFilename));
            if (definition.ExportReportType == ExportReportType.Custom)
            {
                var customDefinition = definition.CustomDefinition;
                // Only the first set of display columns is listed.
                WriteVerboseLine(MiscFormatting.FormatAuto("Output columns:",
                                string.Join(",", customDefinition.DisplayColumns[0].Select(o => o.Column.NameForReport))));
            }
            else
            {
                var commonDefinition = definition.CommonDefinition;
                WriteVerboseLine("Parameters:");
                foreach (var parameter in commonDefinition.Parameters)
                {
                    // An Operation parameter holds a sequence of OperationType values, shown by
                    // their friendly names joined with commas. Other parameters print their value
                    // directly.
                    WriteVerboseLine(MiscFormatting.FormatAuto("\t{0}:{1}",
                                    parameter.ParameterInfo.Name,
                                    parameter.ParameterInfo.ParameterType == ParameterType.Operation ?
                                    string.Join(",", ((IEnumerable<OperationType>)parameter.Value)
                                    .Select(o => Mappings.OperationTypeFriendlyName[o]))
                                    : parameter.Value));
                }
                WriteVerboseLine(MiscFormatting.FormatAuto("Output columns:",
                                string.Join(",", commonDefinition.DisplayColumns[0].Select(o => o.Column.NameForReport))));
                // Only the first ordering column is shown, with " Descending" appended when it
                // sorts in descending order.
                WriteVerboseLine(MiscFormatting.FormatAuto("Order by: {0}{1}", commonDefinition.OrderBy[0].Column.NameForReport,
                                commonDefinition.OrderBy[0].Descending ? " Descending" : ""));
            }
        }

        #region Operations

        
        private CliReportDefinition GetReportDefinition()
        {
            // The export_report argument is the path of the definition file to deserialize.
            return Serialization.FromFile<CliReportDefinition>(Switches.ExportReportCommand.StringValue);
        }

        #endregion

        #region Validation

        internal void ValidateSwitches(SwitchCollection switches)
        {
        }

        #endregion

        #region Helpers

        private string GetFileFormat(CliReportDefinition definition)
        {
            // An explicit export_format maps its enum value to the request's format string.
            // Otherwise the definition's QuickExportFormat is used, so the switch's PDF default
            // has no effect when the option is absent.
            if (Switches.ExportFormatOption.IsApplied)
            {
                return StartExportReportRequest.ExportFormatMapping[(ExportFormatType)Switches.ExportFormatOption.Value];
            }
            else
            {
                return definition.UserOptions.QuickExportFormat;
            }
        }

        private string GetExportReportFilename(StartExportReportRequest startExportReportRequest)
        {
            if (Switches.OutputFilenameOption.IsApplied)
            {
                // Relative paths resolve against the current directory. For example, out.pdf
                // becomes the current directory joined with out.pdf.
                return Path.GetFullPath(Switches.OutputFilenameOption.StringValue);
            }
            else
            {
                return AutoGenerateFilename(startExportReportRequest);
            }
        }

        private string AutoGenerateFilename(StartExportReportRequest request)
        {
            // For example "SelsaRen Audit Report <time>.pdf" in the current directory, where the
            // time part comes from RequestedDate.
            return Path.Combine(Environment.CurrentDirectory, MiscFormatting.FormatWith("SelsaRen Audit Report {0}.{1}",
                StartExportReportRequest.GetTimeForFileName(request.RequestedDate),
                request.Extension));
        }

        #endregion
    }
}
