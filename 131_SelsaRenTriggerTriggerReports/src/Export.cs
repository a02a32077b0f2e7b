using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Reporting.WinForms;
using SelsaRen.Trigger.Core;
using SelsaRen.Trigger.TriggerReports;
using SharedUI;

namespace TriggerReports
{
    /// <summary>
    /// Writes a report's rows to a file the user picks (CSV, or Excel, PDF or Word through the report definition) or shows them as text
    /// </summary>
    public static class Export
    {
        public static void ToCsv(DataTable table, ReportType reportType)
        {
            string path = DefaultPath(reportType, "csv");
            if (UiUtils.ShowSaveDialog(ref path, UiUtils.SaveType.Save, "csv"))
                File.WriteAllText(path, ToText(table, ","), Encoding.UTF8);
        }

        public static void ToDocument(DataTable table, ReportType reportType, string extension, string format)
        {
            string path = DefaultPath(reportType, extension);
            if (!UiUtils.ShowSaveDialog(ref path, UiUtils.SaveType.Save, extension))
                return;

            using (Stream definition = ReportGenerator.CreateReport(table, reportType + " report"))
            {
                var report = new LocalReport();
                report.LoadReportDefinition(new StreamReader(definition));
                report.DataSources.Add(new ReportDataSource("Report", table));
                string mimeType, encoding, fileNameExtension;
                string[] streams;
                Warning[] warnings;
                File.WriteAllBytes(path, report.Render(format, null, PageCountMode.Actual, out mimeType, out encoding, out fileNameExtension, out streams, out warnings));
            }
        }

        public static void ToTextWindowed(DataTable table, ReportType reportType)
        {
            UiUtils.ShowScriptResults(null, ToText(table, "\t"));
        }

        /// <summary>
        /// One line of column names, then one line a row; with the comma separator values holding it, quotes or line ends are quoted
        /// </summary>
        internal static string ToText(DataTable table, string separator)
        {
            var text = new StringBuilder();
            text.AppendLine(string.Join(separator, table.Columns.Cast<DataColumn>().Select(c => Quote(c.Caption, separator))));
            foreach (DataRow row in table.Rows)
                text.AppendLine(string.Join(separator, row.ItemArray.Select(v => Quote(Convert.ToString(v), separator))));
            return text.ToString();
        }

        private static string Quote(string value, string separator)
        {
            if (separator == "," && (value.Contains(",") || value.Contains("\"") || value.Contains("\n") || value.Contains("\r")))
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            return value;
        }

        private static string DefaultPath(ReportType reportType, string extension)
        {
            return Path.Combine(FileSystem.Instance.AppMyDocuments, reportType + "Report." + extension);
        }
    }
}
