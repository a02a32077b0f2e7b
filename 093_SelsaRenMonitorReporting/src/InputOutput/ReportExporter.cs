using SelsaRen.Monitor.Reporting.Model;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    /// <summary>
    /// Class contains logic for quick export report 
    /// </summary>
    public static class ReportExporter
    {
        /// <summary>
        /// Export report as PDF
        /// </summary>
        /// <param name="reportXml">Report XML definition</param>
        /// <param name="reportParams">Report parameters</param>
        /// <returns></returns>
        public static PdfReport ExportReportToPdf(string reportXml, ReportParameters reportParams) 
        {
            // Both names are derived from the report XML after parameter substitution, so the same
            // XML and parameters always give the same export name and the same files in the temp
            // folder.
            GetReportNames(reportXml, reportParams, out var reportName, out var exportName);

            // Passing true makes the generator switch to the default theme; this flag is a shared
            // static setting and stays set after the export.
            var reportHtml = ReportGenerator.GenerateReport(reportXml, reportParams, true);

            // The HTML file must be on disk before the browser starts, because PhantomJS loads it
            // by file URL.
            GenerateHtmlReport(exportName, reportHtml);

            // Run generator which will save PDF created from html file
            GeneratePdfReport(reportName, exportName);

            // PDF bytes will be used if access via browser is present
            var fileBytes = GeneratePdfReportBytes(exportName);

            // The file name is the report name without dates, while the files on disk use the
            // dated export name.
            return new PdfReport
            {
                FileName = reportName,
                FileBytes = fileBytes
            };
        }

        /// <summary>
        /// Set report and export name
        /// </summary>
        /// <param name="reportXml">Report XML definition</param>
        /// <param name="reportParams">Report generator params</param>
        /// <param name="reportName">Report name</param>
        /// <param name="exportName">Export full name</param>
        public static void GetReportNames(string reportXml, ReportParameters reportParams, out string reportName,
            out string exportName)
        {
            // Set report names
            reportXml = ReportGenerator.ReplaceReportParams(reportXml, reportParams);
            // Spaces become underscores so the name can serve as part of a file name; other
            // characters are left as they are.
            reportName = ReportGenerator.Read(reportXml)
                .Name.Replace(" ", "_");

            // FirstOrDefault on an empty list gives the default value, so the date part would then
            // be the minimum date rather than an error.
            var reportFromDate = reportParams.SelectedStartTimeExpoprt.FirstOrDefault()
                .ToString("yyyy.MM.dd");

            var reportToDate = reportParams.SelectedEndTimeExport.FirstOrDefault()
                .ToString("yyyy.MM.dd");
             
            // For example, report "Disk Usage" from 2 March 2023 to 9 March 2023 gives
            // "Disk_Usage_2023.03.02_2023.03.09".
            exportName = string.Join("_", reportName, reportFromDate, reportToDate);
        }

        #region General

        /// <summary>
        /// Get report PDF bytes
        /// </summary>
        /// <param name="exportName">Export full name</param>
        /// <returns></returns>
        private static byte[] GeneratePdfReportBytes(string exportName)
        {
            // This reads the file PhantomJS wrote; if the exporter failed to write it, this call
            // throws.
            return File.ReadAllBytes(Path.Combine(FileSystem.MonitorHtmlReportsTempFolder, exportName + ".pdf"));
        }

        /// <summary>
        /// Generate PDF report
        /// </summary>
        /// <param name="reportName">Report name</param>
        /// <param name="exportName">Export name</param>
        private static void GeneratePdfReport(string reportName, string exportName)
        {
            // Report HTML URL in path format
            var reportHtmlUrl = "file:///" + Path.Combine(FileSystem.MonitorHtmlReportsTempFolder, exportName + ".html");
            // Resulting PDF path
            var pdfPath = Path.Combine(FileSystem.MonitorHtmlReportsTempFolder, exportName + ".pdf");

            // Metadata
            var userName = Thread.CurrentPrincipal.Identity.Name;
            // Date and time are joined to the arguments unquoted, so each must hold no spaces; the
            // date format uses literal slashes so it does not depend on the culture's separator.
            var currentDate = DateTime.Now;
            var date = currentDate.ToString("MM'/'dd'/'yyyy", System.Globalization.CultureInfo.CurrentCulture);
            var time = currentDate.ToString("HH:mm tt", System.Globalization.CultureInfo.CurrentCulture);

            // Create the process startup info
            var processInfo = new ProcessStartInfo
            {
                CreateNoWindow = false,
                FileName = Path.Combine(FileSystem.MonitorHtmlReportsFolder, "phantomjs.exe"),
                Arguments = QuoteArgument(Path.Combine(FileSystem.MonitorHtmlReportsFolder,
                    "SelsaRen.Monitor.PhantomExporter.js")) + " " +
                                                       QuoteArgument(reportHtmlUrl) + " " + QuoteArgument(pdfPath)
                                                       + " " + QuoteArgument(reportName) + " " + QuoteArgument(userName) + " " + date + " " + time,
                UseShellExecute = false,
                RedirectStandardOutput = false
            };

            // The call blocks until PhantomJS exits and does not look at the exit code, so a
            // failed export shows up only when the PDF is read.
            Process.Start(processInfo).WaitForExit();
        }

        /// <summary>
        /// Quote a command line argument so that it is passed as a single value
        /// </summary>
        /// <param name="value">Argument value</param>
        /// <returns>Quoted argument</returns>
        private static string QuoteArgument(string value)
        {
            // An empty or null value still has to count as one argument, so it becomes a pair of
            // empty quotes.
            if (string.IsNullOrEmpty(value)) return "\"\"";

            // Backslashes are counted rather than copied, because how they are written depends on
            // what comes after them.
            var builder = new StringBuilder("\"");
            var backslashes = 0;
            foreach (var ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Backslashes before a quote are doubled and one more is added to escape the
                // quote, so a\" becomes a\\\". Backslashes before any other character stay as they
                // are.
                builder.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                builder.Append(ch);
            }

            // Trailing backslashes are doubled so they do not escape the closing quote, so C:\dir\
            // becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// Create main HTML template which will launch report HTML using phantomjs exporter 
        /// </summary>
        /// <param name="exportName">Report export name</param>
        /// <param name="reportHtml">Report HTML body</param>
        private static void GenerateHtmlReport(string exportName, string reportHtml)
        {
            // The resource name must match the template's namespace and file path in the assembly,
            // or the stream is null.
            const string templateName = "SelsaRen.Monitor.Reporting.Model.HtmlModels.HtmlReportTemplate.html";
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(templateName))
            {
                // The placeholders are swapped for file URLs of local script copies, so the page
                // can render charts without network access.
                var htmlTemplate = new StreamReader(stream)
                    .ReadToEnd()

                    .Replace("{hcLibs}",
                        "file:///" + Path.Combine(FileSystem.MonitorHtmlReportsLibsFolder, "highcharts.js"))

                    .Replace("{hcModels}",
                        "file:///" + Path.Combine(FileSystem.MonitorHtmlReportsLibsFolder,
                             "highchart-models.js"))

                    .Replace("{tableModels}",
                        "file:///" + Path.Combine(FileSystem.MonitorHtmlReportsLibsFolder,
                            "table-models.js"))

                    .Replace("{reportHtml}", reportHtml);

                // An existing file with the same export name is overwritten.
                File.WriteAllText(Path.Combine(FileSystem.MonitorHtmlReportsTempFolder, exportName + ".html"), htmlTemplate);
            }
        }
        #endregion
    }
}
