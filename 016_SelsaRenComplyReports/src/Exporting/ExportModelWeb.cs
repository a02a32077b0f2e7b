/*
 * Produces an exported report file in the system temp folder for a caller that does not bind to
 * it. ExportReport writes to a temporary name first, then moves the finished file to its final
 * name. It either renders the report's local report to bytes or, for CSV, queries the report's
 * events and writes one row per event. GetContentType maps a finished file's extension to the MIME
 * type to send with it.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Comply.Shared.Reports;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Custom;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;

#endregion

namespace SelsaRen.Comply.Reports.Exporting
{
    // not observed view-model
    public class ExportModelWeb : NotifyPropertyChanged<ExportModel>
    {
        #region Properties
        public string CurrentUser { get; set; }
        #endregion

        #region Ctors
        public ExportModelWeb(string currentUser)
        {
            Init(currentUser);
        }
        #endregion

        #region Instance Methods
        public void Init(string currentUser)
        {
            CurrentUser = currentUser;
        }

        /// <summary>
        /// Example: Id X, Extension pdf and DocumentFilename report.pdf give Xtemp.pdf while
        /// writing and X.report.pdf once moved, both under the temp path. The format check ignores
        /// case, so CSV and csv both take the CSV path. Every other format is rendered, and
        /// GetLocalReportForExport must return a WinForms LocalReport or the cast throws. File.Move
        /// throws if the final file already exists.
        /// </summary>
        public void ExportReport<T>(ExportedReportEntity exportedReport, ReportBase<T> report) 
            where T : ReportDefinition
        {
            var tempFilename = Path.Combine(Path.GetTempPath(), exportedReport.Id + "temp." + exportedReport.Extension);

            if (exportedReport.FileFormat.ToLowerInvariant() != "csv")
            {
                File.WriteAllBytes(tempFilename, GenerateReportBytes((Microsoft.Reporting.WinForms.LocalReport)report.GetLocalReportForExport(false), exportedReport.FileFormat));
            }
            else
            {
                GenerateCsvFile(tempFilename, exportedReport, report);
            }

            File.Move(tempFilename, Path.Combine(Path.GetTempPath(), exportedReport.Id + "." + exportedReport.DocumentFilename));
        }
        
        /// <summary>
        /// Anything that is not a CustomReport is handled as a CommonReport. Both branches open the
        /// connection before preparing data. They take headers and value selectors from the first
        /// entry of DisplayColumns, so header order and value order match. Each column's
        /// SourceExpression is compiled once, and the compiled delegates are reused for every event
        /// row.
        /// </summary>
        private void GenerateCsvFile(string filename, ExportedReportEntity exportedReport, object report)
        {
            using (var csvFileWriter = new CsvFileWriter(filename))
            {
                IEnumerable<string> headerColumns = null;
                IEnumerable<EventView> eventLogs = null;
                Func<EventView, object>[] displayDelegates = null;

                var customReport = report as CustomReport;
                var commonReport = report as CommonReport;

                if (customReport != null)
                {
                    customReport.InitializeDbManager(true);
                    customReport.OpenSqlConnection();
                    customReport.PrepareFiltersAndData(true, false, customReport.Manager);
                    headerColumns = customReport.Definition.DisplayColumns[0].Select(c => c.Column.NameForReport);
                    displayDelegates = customReport.Definition.DisplayColumns[0].Select(c => c.Column.SourceExpression.Compile()).ToArray();
                    eventLogs = customReport.GetEventsReader();
                }
                else
                {
                    commonReport.InitializeDbManager(true);
                    commonReport.OpenSqlConnection();
                    commonReport.PrepareFiltersAndData(true, false, commonReport.Manager);
                    headerColumns = commonReport.Definition.DisplayColumns[0].Select(c => c.Column.NameForReport);
                    displayDelegates = commonReport.Definition.DisplayColumns[0].Select(c => c.Column.SourceExpression.Compile()).ToArray();
                    eventLogs = commonReport.GetEventsReader();
                }

                csvFileWriter.WriteRow(headerColumns);

                // Rows are read while the connection opened above is still open. It is closed only
                // after the last row is written.
                foreach (var eventRow in eventLogs)
                    csvFileWriter.WriteRow(displayDelegates.Select(displayColumnDelegate => GetStringNotNull(displayColumnDelegate.Invoke(eventRow))));

                if (report is CustomReport)
                    (report as CustomReport).CloseSqlConnection();
                else
                    (report as CommonReport).CloseSqlConnection();
            }
        }

        /// <summary>
        /// Turns a missing value into an empty cell instead of throwing: null gives an empty
        /// string, and 5 gives "5".
        /// </summary>
        private string GetStringNotNull(object p)
        {
            return p == null ? "" : p.ToString();
        }

        /// <summary>
        /// Does the same rendering as the desktop model but accepts only WinForms reports.
        /// Everything except the bytes is dropped.
        /// </summary>
        public byte[] GenerateReportBytes(Microsoft.Reporting.WinForms.Report localReport, string fileFormat)
        {
            string mimeType;
            string encoding;
            string extension;
            string[] streams;
            Microsoft.Reporting.WinForms.Warning[] warnings;

            var result = localReport.Render(
                            fileFormat,
                            "", //deviceinfo,
                            Microsoft.Reporting.WinForms.PageCountMode.Actual,
                            out mimeType,
                            out encoding,
                            out extension,
                            out streams,
                            out warnings);

            return result;
        }

        public void ReleaseSandboxAppDomain(object localReport)
        {
            if (localReport is Microsoft.Reporting.WinForms.LocalReport)
            {
                var lr = (Microsoft.Reporting.WinForms.LocalReport)localReport;
                lr.ReleaseSandboxAppDomain();
            }
        }

        /// <summary>
        /// The match uses the extension without its dot and is case-sensitive. For example, a.pdf
        /// gives application/pdf, while a.PDF, a.docx or a name with no extension reaches the
        /// default case and throws.
        /// </summary>
        public static string GetContentType(string filename)
        {
            var extension = Path.GetExtension(filename).TrimStart(".".ToCharArray());
            switch (extension)
            {
                case "pdf":
                    return "application/pdf";
                case "doc":
                    return "application/ms-word";
                case "xls":
                    return "application/vnd.xls";
                case "csv":
                    return "text/csv";
                default: throw new Exception("Unsupported file type");
            }
        }

        /// <summary>
        /// Returns the ExportedReportsTemp folder under the temp path, creating it first when it
        /// does not exist.
        /// </summary>
        private static string GetTempFolderForExportedReports()
        {
            var tempFolder = Path.Combine(Path.GetTempPath(), "ExportedReportsTemp");
            if (!Directory.Exists(tempFolder)) Directory.CreateDirectory(tempFolder);
            return tempFolder;
        }

        #endregion
    }
}
