/*
 * Exports a DevExpress report to a file the user picks, then offers to open it. The one public
 * extension method builds a timestamped default name from the report kind in
 * ReportController.ExportType. It sets the save dialog's filter and starting folder from the
 * chosen format and the stored settings, then writes the file with the matching DevExpress export
 * call. Errors from writing or opening the file are shown to the parent window as warnings and are
 * not rethrown. Afterwards the dialog's folder is stored in Settings.ReportsSavePath and saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Discover.UI.Enums;
using SelsaRen.Discover.UI.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

namespace SelsaRen.Discover.UI.Extensions
{
    internal static class ReportExtenstions
    {
        /// <summary>
        /// Exports report to file
        /// </summary>
        /// <param name="report">Report</param>
        /// <param name="format">Export format</param>
        /// <param name="parent">Parent control</param>
        public static void Export(this XtraReport report, ExportFormat format, IWin32Window parent)
        {
            // This shared instance supplies the per-format folders and later receives the last
            // save folder.
            Settings settings = Settings.Instance;

            string htmlTitle = string.Empty;
            string fileName = string.Empty;
            
            using (XtraSaveFileDialog sfd = new XtraSaveFileDialog())
            {
                // The default name depends on a static report kind, not on the report argument.
                // The yyyy_MM_dd_HH_mm stamp has minute precision, so two exports in the same
                // minute propose the same name.
                switch (Reports.Controllers.ReportController.ExportType)
                {
                    case ExportType.ServerUsage:
                        fileName = "ServerStatistics" + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm");
                        break;
                    case ExportType.Top10DatabasesBySize:
                        fileName = "Top10Databases" + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm");
                        break;
                    default:
                        // Any other report kind throws before the dialog opens, and the exception
                        // reaches the caller uncaught.
                        throw new ArgumentOutOfRangeException();
                }

                switch (format)
                {
                    case ExportFormat.Pdf:
                        sfd.Filter = Resources.PdfFilesFilter;
                        // Each format falls back to the documents folder when its own saved path
                        // is null or empty.
                        sfd.InitialDirectory = !string.IsNullOrEmpty(settings.PdfPath) ? settings.PdfPath : Program.DocumentsFolder;
                        break;
                    case ExportFormat.Image:
                        sfd.Filter = Resources.JpgFilesFilter;
                        sfd.InitialDirectory = !string.IsNullOrEmpty(settings.ImgPath) ? settings.ImgPath : Program.DocumentsFolder;
                        break;
                    case ExportFormat.Html:
                        sfd.Filter = Resources.HtmlFilesFilter;
                        sfd.InitialDirectory = !string.IsNullOrEmpty(settings.HtmlPath) ? settings.HtmlPath : Program.DocumentsFolder;
                        break;
                    case ExportFormat.Csv:
                        sfd.Filter = Resources.CsvFilesFilter;
                        sfd.InitialDirectory = !string.IsNullOrEmpty(settings.CsvPath) ? settings.CsvPath : Program.DocumentsFolder;
                        break;
                    case ExportFormat.Xls:
                        sfd.Filter = Resources.XlsFilesFilter;
                        // The Xls format takes its starting folder from settings.XmlPath.
                        sfd.InitialDirectory = !string.IsNullOrEmpty(settings.XmlPath) ? settings.XmlPath : Program.DocumentsFolder;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(format), format, null);
                }
                // This pre-fills the dialog with the timestamped name built above, for every
                // format.
                sfd.FileName = fileName;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        string type;
                        // A second switch on the same format writes the file and sets type, the
                        // label used in the open prompt.
                        switch (format)
                        {
                            case ExportFormat.Pdf:
                                report.ExportToPdf(sfd.FileName);
                                type = "PDF";
                                break;
                            case ExportFormat.Image:
                                report.ExportToImage(sfd.FileName);
                                type = "Image";
                                break;
                            case ExportFormat.Html:
                                report.ExportToHtml(sfd.FileName, new HtmlExportOptions("UTF-8", htmlTitle));
                                type = "HTML";
                                break;
                            case ExportFormat.Csv:
                                // The file content is written by report.ExportToCsv on the next
                                // line.
                                ExportToCSV(report, sfd.FileName);
                                report.ExportToCsv(sfd.FileName);
                                type = "CSV";
                                break;
                            case ExportFormat.Xls:
                                ExportToXml(report, sfd.FileName, htmlTitle);
                                report.ExportToXls(sfd.FileName);
                                type = "XLS";
                                break;
                            default:
                                throw new ArgumentOutOfRangeException(nameof(format), format, null);
                        }

                        // The question is only asked when the export above did not throw.
                        if (MetroMessage.Question(parent, $"Do you want to open {type}?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            try
                            {
                                // A failure to open the file is caught here and shown on its own,
                                // so it is not reported as an export error.
                                Process.Start(sfd.FileName);
                            }
                            catch (Exception ex)
                            {
                                MetroMessage.Warning(parent, ex.Message, MessageBoxButtons.OK);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text is shown with its trailing periods removed.
                        MetroMessage.Warning(parent,
                            ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                    }
                }
                // This runs after the dialog closes, whether it was confirmed or cancelled. It
                // stores the folder part of whatever FileName then holds.
                settings.ReportsSavePath = Path.GetDirectoryName(sfd.FileName);
                settings.Save(true);
            }
        }

        private static void ExportToCSV(XtraReport report, string sfdFileName)
        {

        }

        private static void ExportToXml(XtraReport report, string sfdFileName, string htmlTitle)
        {

        }
    }
}
