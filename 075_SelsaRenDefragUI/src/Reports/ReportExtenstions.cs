/*
 * Prints an XtraReport through the DevExpress print dialog, or exports it to PDF, image, HTML, CSV
 * or XML after asking the user for a target file. Export first picks a file filter, a default name
 * pattern and a starting folder from the loaded settings for the chosen format. It then builds a
 * title and a proposed file name from StatisticsController.ChooseReport, the report's parameters
 * and the first element of its DataSource model array. CSV and XML are written by the two private
 * helpers, which choose their layout from the report's runtime type name and read only element [0]
 * of the cast DataSource array. After a successful export the user may open the file, and the
 * folder from the dialog is saved back to settings.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.Reports.Controllers;
using SelsaRen.Defrag.UI.Reports.Models;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace SelsaRen.Defrag.UI.Reports
{
    /// <summary>
    /// Static holder for the report extension methods; only ShowPrintDialog and Export are public,
    /// and the two writers are private helpers called from Export.
    /// </summary>
    static class ReportExtenstions
    {
        /// <summary>
        /// Wraps the report in a ReportPrintTool and shows the print dialog owned by the given
        /// window; the nullable result of PrintDialog is returned unchanged, so callers must handle
        /// null as well as true and false.
        /// </summary>
        public static bool? ShowPrintDialog(this XtraReport report, IWin32Window owner)
        {
            ReportPrintTool tool = new ReportPrintTool(report);
            return tool.PrintDialog(owner);
        }

        /// <summary>
        /// Runs the whole export flow for one report: configure the save dialog, derive a title and
        /// a file name, write the file, offer to open it, then store the folder. Errors while
        /// writing or opening are shown as warnings rather than rethrown. An unknown format throws
        /// before any dialog appears, and a failed cast or an empty DataSource also throws to the
        /// caller, because those steps sit outside the try block.
        /// </summary>
        public static void Export(this XtraReport report, ExportFormat format, IWin32Window parent)
        {
            // A freshly loaded Settings instance; it supplies the per-format name patterns and
            // folders below and is written back with the new save path at the end.
            Settings settings = Settings.Load();
            
            using (XtraSaveFileDialog saveFileDialog = new XtraSaveFileDialog())
            {
                // The target file may be new, but its folder must exist; AddExtension appends the
                // filter's extension when the user types a name without one.
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.AddExtension = true;
                saveFileDialog.UseParentFormIcon = false;

                // Null when the report has no containerType parameter. Only the branch for
                // ChooseReport below 4 tests it for null; the top-N branch and the statistics
                // branch read its Value directly.
                Parameter sanitize = report.Parameters["containerType"];

                // Naming pattern from settings, later expanded by VariablesProcessor.Process with
                // the server, database, table and index names of the report's data.
                string defaultname = "";

                // Each format sets its filter, its name pattern and a starting folder, falling
                // back to Program.DocumentsFolder when the stored path is null or empty. CSV takes
                // the image name and path settings, and XML takes the HTML ones.
                switch (format)
                {
                    case ExportFormat.Pdf:
                        saveFileDialog.Filter = Resources.PdfFilesFilter;
                        defaultname = settings.PdfName;
                        saveFileDialog.InitialDirectory = !string.IsNullOrEmpty(settings.PdfPath) ? settings.PdfPath : Program.DocumentsFolder;
                        break;
                    case ExportFormat.Image:
                        saveFileDialog.Filter = Resources.ImageFilesFilter;
                        defaultname = settings.ImageName;
                        saveFileDialog.InitialDirectory = !string.IsNullOrEmpty(settings.ImagePath) ? settings.ImagePath : Program.DocumentsFolder;
                        break;
                    case ExportFormat.Html:
                        saveFileDialog.Filter = Resources.HtmlFilesFilter;
                        defaultname = settings.HtmlName;
                        saveFileDialog.InitialDirectory = !string.IsNullOrEmpty(settings.HtmlPath) ? settings.HtmlPath : Program.DocumentsFolder;
                        break;
                    case ExportFormat.CSV:
                        saveFileDialog.Filter = Resources.CsvFileDialogFilter;
                        defaultname = settings.ImageName;
                        saveFileDialog.InitialDirectory = !string.IsNullOrEmpty(settings.ImagePath) ? settings.ImagePath : Program.DocumentsFolder;
                        break;
                        case ExportFormat.XML:
                        saveFileDialog.Filter = Resources.XmlFileDialogFilter;
                        defaultname = settings.HtmlName;
                        saveFileDialog.InitialDirectory = !string.IsNullOrEmpty(settings.HtmlPath) ? settings.HtmlPath : Program.DocumentsFolder;
                        break;
                    default:
                        // Thrown before the dialog is shown, so an unknown format writes no file
                        // and leaves settings unsaved.
                        throw new ArgumentOutOfRangeException("format", format, null);
                }

                // HtmlTitle becomes the HTML page title and the Name attribute of the XML root
                // element; FileName is the name proposed in the dialog.
                string HtmlTitle;
                string FileName;
                // ChooseReport selects the naming scheme: 5 is the top-N report, 6 the
                // all-registered-objects report, values below 4 the index and container reports,
                // and anything else (4, or 7 and above) the statistics report. Each branch casts
                // DataSource to a different model array and uses its first element.
                if (StatisticsController.ChooseReport == 5)
                {
                    HtmlTitle = sanitize.Value.ToString() + " report";

                    // The as-cast gives null if DataSource is not a TopN_ReportModel array, and
                    // First throws on an empty array.
                    var source = (report.DataSource as TopN_ReportModel[]).First();

                    // Backslashes in the server name become underscores so it can sit in a file
                    // name; for example a server named HOST\SQL01 reaches Process as HOST_SQL01,
                    // and the result gets the Top10_ prefix.
                    FileName = "Top10_" + VariablesProcessor.Process(defaultname, source.ServerName.Replace("\\", "_"), source.DatabaseName, source.TableName);
                }
                else if (StatisticsController.ChooseReport == 6)
                {
                    // Image export is refused for this report with an info message, returning
                    // before the dialog is shown and before settings are saved.
                    if (format == ExportFormat.Image)
                    {
                        MetroMessage.Info(parent, Resources.ImageExportNotSupportedForServerObjects);
                        return;
                    }

                    HtmlTitle = "AllRegisteredObjects";

                    // This report spans many servers and databases, so Process receives null for
                    // the server, database and table values.
                    FileName = "AllRegisteredObjects_" + VariablesProcessor.Process(defaultname, null, null, null);
                }
                else if (StatisticsController.ChooseReport < 4)
                {
                    // The title comes from containerType when present; otherwise a report with
                    // more than one parameter is titled as a server report, and one with zero or
                    // one parameter as an index report.
                    if (sanitize != null)
                    {
                        HtmlTitle = sanitize.Value.ToString() + " report";
                    }
                    else if (report.Parameters.Count > 1)
                    {
                        HtmlTitle = "Server report";
                    }
                    else
                    {
                        HtmlTitle = "Index report";
                    }
                    // Only the index report's data is an IndexReportModel array; the server and
                    // container titles both read IndexContainerReportModel, whose IndexName is
                    // passed to Process as well.
                    if (HtmlTitle == "Index report")
                    {
                        var source = (report.DataSource as IndexReportModel[]).First();
                        FileName = "Total_" + VariablesProcessor.Process(defaultname, source.ServerName.Replace("\\", "_"), source.DatabaseName, source.TableName, source.IndexName);
                    }
                    else
                    {
                        var source = (report.DataSource as IndexContainerReportModel[]).First();
                        FileName = "Total_" + VariablesProcessor.Process(defaultname, source.ServerName.Replace("\\", "_"), source.DatabaseName, source.TableName, source.IndexName);
                    }
                    
                }
                else
                {
                    // Statistics branch, also reached when ChooseReport is exactly 4; it uses the
                    // Statistic_ prefix.
                    HtmlTitle = sanitize.Value.ToString() + " report";

                    var source = (report.DataSource as StatisticsInfoReportModel[]).First();
                    
                    FileName = "Statistic_" + VariablesProcessor.Process(defaultname,  source.ServerName.Replace("\\", "_"), source.DatabaseName, source.TableName, source.IndexName );
                }

                // Only the name is preset here; the folder shown comes from InitialDirectory set
                // by the format switch.
                saveFileDialog.FileName = FileName;

                // The file is written only when the user confirms with OK; cancelling goes
                // straight to the settings update after this block.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Label inserted into the OpenSavedFile prompt, so the question names the
                        // format just written.
                        string FormatInFile;
                        switch (format)
                        {
                            case ExportFormat.Pdf:


                                report.ExportToPdf(saveFileDialog.FileName);
                                FormatInFile = "PDF";
                                break;
                            case ExportFormat.Image:
                                report.ExportToImage(saveFileDialog.FileName);
                                FormatInFile = "Image";
                                break;
                            case ExportFormat.Html:
                                
                                // HTML is written with UTF-8 encoding and with HtmlTitle as the
                                // page title.
                                report.ExportToHtml(saveFileDialog.FileName, new HtmlExportOptions("UTF-8", HtmlTitle)
                                    );
                                FormatInFile = "HTML";
                                break;
                                case ExportFormat.CSV:
                                // CSV and XML use the private writers below, which choose their
                                // layout from the report's runtime type name rather than from
                                // ChooseReport.
                                ExportToCSV(report, saveFileDialog.FileName);
                                FormatInFile = "CSV";
                                break;
                                case ExportFormat.XML:
                                ExportToXml(report, saveFileDialog.FileName, HtmlTitle);
                                FormatInFile = "XML";
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("format", format, null);
                        }

                        // Asks whether to open the saved file; a failure to launch it gets its own
                        // warning, so it is not reported as an export failure.
                        if (MetroMessage.Question(parent, string.Format(Resources.OpenSavedFile, FormatInFile), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            try
                            {
                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                            catch (Exception ex)
                            {
                                // The launch error message is shown unchanged, unlike the outer
                                // handler, which trims the trailing dot.
                                MetroMessage.Warning(parent, ex.Message, MessageBoxButtons.OK);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any error from the exporters or the private writers ends up here;
                        // RemoveLastDot trims the message before it is shown.
                        MetroMessage.Warning(parent, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                    }
                }

                // Runs after the dialog closes, whether or not it was accepted, and stores the
                // directory part of the dialog's current file name in ReportsSavePath, a setting
                // separate from the per-format paths read above; Save(true) then persists the
                // instance loaded at the start.
                settings.ReportsSavePath = Path.GetDirectoryName(saveFileDialog.FileName);
                settings.Save(true);
            }
            
        }

        /// <summary>
        /// Writes an indented XML document with an Output root, a Header holding the source names
        /// and optional legal, author and date entries, then a body whose shape depends on the
        /// report's runtime type name. Settings come from Program.Services.Settings, not from the
        /// instance Export loaded. A type name matching none of the known names yields only the
        /// root and a header with empty Server, Database and Table elements.
        /// </summary>
        private static void ExportToXml(XtraReport report, string FileName, string HtmlTitle)
        {
            Settings settings = Program.Services.Settings;
            // Dispatch compares Type.Name only, so a subclass or a renamed report class matches
            // none of the branches.
            Type SourceReport = report.GetType();

            var xmlCfg = new XmlWriterSettings
            { 
                Indent = true,
            };

            // Disposing the writer at the end of the using block flushes and closes the file;
            // XmlWriter.Create with a path overwrites an existing file.
            using (XmlWriter xml = XmlWriter.Create(FileName, xmlCfg))
            {
                xml.WriteStartDocument();
                // Root element, closed by the last WriteEndElement just before WriteEndDocument.
                xml.WriteStartElement(null, "Output", null);
                xml.WriteAttributeString(null, "Name", null, "XML report" + " - " + HtmlTitle);

                xml.WriteStartElement(null, "Header", null);
                // Empty defaults keep the header elements writable when the type matches none of
                // the branches below.
                var s_name = "";
                var db_name = "";
                var tbl_name = "";

                // Server and container reports share the IndexContainerReportModel shape; each
                // branch reads only the first model in the array.
                if (SourceReport.Name.Equals("IndexContainerReport") || SourceReport.Name.Equals("ServerReport"))
                {
                    s_name = ((IndexContainerReportModel[])report.DataSource)[0].ServerName;
                    db_name = ((IndexContainerReportModel[])report.DataSource)[0].DatabaseName;
                    tbl_name = ((IndexContainerReportModel[])report.DataSource)[0].TableName;
                }
                else if (SourceReport.Name.Equals("Top_NExport"))
                {
                    s_name = ((TopN_ReportModel[])report.DataSource)[0].ServerName;
                    db_name = ((TopN_ReportModel[])report.DataSource)[0].DatabaseName;
                    tbl_name = ((TopN_ReportModel[])report.DataSource)[0].TableName;
                }
                else if (SourceReport.Name.Equals("StatisticsInfoReport"))
                {
                    s_name = ((StatisticsInfoReportModel[])report.DataSource)[0].ServerName;
                    db_name = ((StatisticsInfoReportModel[])report.DataSource)[0].DatabaseName;
                    tbl_name = ((StatisticsInfoReportModel[])report.DataSource)[0].TableName;
                }
                else if (SourceReport.Name.Equals("IndexReport"))
                {
                    s_name = ((IndexReportModel[])report.DataSource)[0].ServerName;
                    db_name = ((IndexReportModel[])report.DataSource)[0].DatabaseName;
                    tbl_name = ((IndexReportModel[])report.DataSource)[0].TableName;
                }

                // The all-objects report covers many servers, so its header gets no single Server,
                // Database or Table entry.
                if (!SourceReport.Name.Equals("AllRegisteredObjectsReport"))
                {
                    xml.WriteElementString(null, "Server", null, s_name);
                    xml.WriteElementString(null, "Database", null, db_name);
                    xml.WriteElementString(null, "Table", null, tbl_name);
                }

                // Optional header entries, each written only when its own settings flag is set.
                if (settings.Legal)
                    xml.WriteElementString(null, "Legal", null, settings.LegalText);

                if (settings.Author)
                    xml.WriteElementString(null, "Author", null, settings.AuthorText);

                if (settings.DateToHeader)
                {
                    // DateFormatType1 indexes the DatesFormats table; an index outside it throws,
                    // and Export reports that as a warning. The date is the current time at
                    // export.
                    var formatString = HelpsArrays.DatesFormats[settings.DateFormatType1];
                    var date = DateTime.Now.ToString(formatString);

                    xml.WriteElementString(null, "ReportDate", null, date);
                }

                // Closes Header.
                xml.WriteEndElement();

                // One Sample per entry of FirstFragmentationGroupStatistics; the second, third and
                // fourth groups and SpaceUsageStatistics are read at the same position i, so each
                // must be at least as long as the first group.
                if (SourceReport.Name.Equals("IndexContainerReport") || SourceReport.Name.Equals("ServerReport"))
                {

                    xml.WriteStartElement(null, "Samples", null);
                    var smpls = ((IndexContainerReportModel[])report.DataSource)[0].FirstFragmentationGroupStatistics.Count();
                    for (int i = 0; i < smpls; i++)
                    {
                        xml.WriteStartElement(null, "Sample", null);
                        // DateTime.ToString with no format follows the current culture, so the
                        // date text differs between machines.
                        xml.WriteElementString(null, "DateTime", null, ((IndexContainerReportModel[])report.DataSource)[0].FirstFragmentationGroupStatistics[i].DateTime.ToString());

                        xml.WriteStartElement(null, "IndicesWithFragmentation", null);
                        // The F format gives the culture's default number of decimals, usually
                        // two, so 12.3456 is written as 12.35.
                        xml.WriteElementString(null, "Below10", null, ((IndexContainerReportModel[])report.DataSource)[0].FirstFragmentationGroupStatistics[i].Value.ToString("F"));
                        xml.WriteElementString(null, "Between10and20", null, ((IndexContainerReportModel[])report.DataSource)[0].SecondFragmentationGroupStatistics[i].Value.ToString("F"));
                        xml.WriteElementString(null, "Between20and30", null, ((IndexContainerReportModel[])report.DataSource)[0].ThirdFragmentationGroupStatistics[i].Value.ToString("F"));
                        xml.WriteElementString(null, "Above30", null, ((IndexContainerReportModel[])report.DataSource)[0].FourthFragmentationGroupStatistics[i].Value.ToString("F"));
                        xml.WriteEndElement();

                        // Space usage carries a trailing MB unit in the element text, unlike the
                        // plain number in the CSV export.
                        xml.WriteElementString(null, "SpaceUsage", null, ((IndexContainerReportModel[])report.DataSource)[0].SpaceUsageStatistics[i].Value.ToString("F") + " MB");
                        xml.WriteEndElement();

                    }
                    xml.WriteEndElement();
                }

                // Clustered and non-clustered indexes become two sibling sections. Counts come
                // from TopNIndexesC and TopNIndexesN, while the names come from FragmentStatClust
                // and FragmentStatNonClust at the same index, so each pair of lists must line up
                // entry for entry.
                if (SourceReport.Name.Equals("Top_NExport"))
                {
                    var smplsC = ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC.Count();
                    xml.WriteStartElement(null, "ClusteredIndices", null);
                    for (int i = 0; i < smplsC; i++)
                    {
                        xml.WriteStartElement(null, "Index", null);
                        xml.WriteElementString(null, "ServerName", null, ((TopN_ReportModel[])report.DataSource)[0].FragmentStatClust[i].ServerName);
                        xml.WriteElementString(null, "DatabaseName", null, ((TopN_ReportModel[])report.DataSource)[0].FragmentStatClust[i].DBName);
                        xml.WriteElementString(null, "TableName", null, ((TopN_ReportModel[])report.DataSource)[0].FragmentStatClust[i].TableName);
                        xml.WriteElementString(null, "IndexName", null, ((TopN_ReportModel[])report.DataSource)[0].FragmentStatClust[i].IndexName);
                        xml.WriteElementString(null, "IndexFragmentation", null, ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC[i].IndexFragmentation.ToString("F"));
                        xml.WriteElementString(null, "IndexFillFactor", null, ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC[i].IndexFillFactor.ToString("F"));
                        xml.WriteElementString(null, "IndexSize", null, ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC[i].IndexSize.ToString("F"));
                        xml.WriteElementString(null, "IndexPages", null, ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC[i].IndexPages.ToString("F"));
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();

                    // Same layout as the clustered section, driven by TopNIndexesN and named from
                    // FragmentStatNonClust.
                    var smplsN = ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN.Count();
                    xml.WriteStartElement(null, "NonClusteredIndices", null);
                    for (int i = 0; i < smplsN; i++)
                    {
                        xml.WriteStartElement(null, "Index", null);
                        xml.WriteElementString(null, "ServerName", null, ((TopN_ReportModel[])report.DataSource)[0].FragmentStatNonClust[i].ServerName);
                        xml.WriteElementString(null, "DatabaseName", null, ((TopN_ReportModel[])report.DataSource)[0].FragmentStatNonClust[i].DBName);
                        xml.WriteElementString(null, "TableName", null, ((TopN_ReportModel[])report.DataSource)[0].FragmentStatNonClust[i].TableName);
                        xml.WriteElementString(null, "IndexName", null, ((TopN_ReportModel[])report.DataSource)[0].FragmentStatNonClust[i].IndexName);
                        xml.WriteElementString(null, "IndexFragmentation", null, ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN[i].IndexFragmentation.ToString("F"));
                        xml.WriteElementString(null, "IndexFillFactor", null, ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN[i].IndexFillFactor.ToString("F"));
                        xml.WriteElementString(null, "IndexSize", null, ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN[i].IndexSize.ToString("F"));
                        xml.WriteElementString(null, "IndexPages", null, ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN[i].IndexPages.ToString("F"));
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                }

                // ReportType selects the layout: "Index" writes an IndexName element followed by
                // Date, IndexFragments and PageDensity rows; any other value writes Date,
                // IndexFragmentation and IndexSize rows with no IndexName.
                if (SourceReport.Name.Equals("StatisticsInfoReport"))
                {
                    var reportType = ((StatisticsInfoReportModel[])report.DataSource)[0].ReportType;
                    xml.WriteStartElement(null, "Statistics", null);
                    if (reportType.Equals("Index"))
                    {
                        // FragmentsStatistics sets the row count; PageDensityStatistics is read at
                        // the same position.
                        var smpls = ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentsStatistics.Count();
                        xml.WriteElementString(null, "IndexName", null, ((StatisticsInfoReportModel[])report.DataSource)[0].IndexName);
                        for (int i = 0; i < smpls; i++)
                        {
                            xml.WriteStartElement(null, "Statistic", null);
                            xml.WriteElementString(null, "Date", null, ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentsStatistics[i].DateTime.ToString());
                            xml.WriteElementString(null, "IndexFragments", null, ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentsStatistics[i].Value.ToString("F"));
                            xml.WriteElementString(null, "PageDensity", null, ((StatisticsInfoReportModel[])report.DataSource)[0].PageDensityStatistics[i].Value.ToString("F"));
                            xml.WriteEndElement();
                        }
                        // Closes Statistics in the index case.
                        xml.WriteEndElement();
                    }

                    else
                    {
                        // FragmentationStatistics sets the row count; SizeStatistics is read at
                        // the same position.
                        var smpls = ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentationStatistics.Count();

                        for (int i = 0; i < smpls; i++)
                        {
                            xml.WriteStartElement(null, "Statistic", null);
                            xml.WriteElementString(null, "Date", null, ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentationStatistics[i].DateTime.ToString());
                            xml.WriteElementString(null, "IndexFragmentation", null, ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentationStatistics[i].Value.ToString("F"));
                            xml.WriteElementString(null, "IndexSize", null, ((StatisticsInfoReportModel[])report.DataSource)[0].SizeStatistics[i].Value.ToString("F"));
                            xml.WriteEndElement();
                        }
                        // Closes Statistics in the other case, so both layouts balance the element
                        // opened above.
                        xml.WriteEndElement();
                    }
                }

                // The index name goes into a Name attribute of Index, with one Statistic per
                // FragmentationStatistics entry, paired by position with SpaceUsageStatistics.
                if (SourceReport.Name.Equals("IndexReport"))
                {
                    var smpls = ((IndexReportModel[])report.DataSource)[0].FragmentationStatistics.Count();
                    xml.WriteStartElement(null, "Index", null);
                    xml.WriteAttributeString(null, "Name", null, ((IndexReportModel[])report.DataSource)[0].IndexName);
                    for (int i = 0; i < smpls; i++)
                    {
                        xml.WriteStartElement(null, "Statistic", null);
                        xml.WriteElementString(null, "Date", null, ((IndexReportModel[])report.DataSource)[0].FragmentationStatistics[i].DateTime.ToString());
                        xml.WriteElementString(null, "IndexFragmentation", null, ((IndexReportModel[])report.DataSource)[0].FragmentationStatistics[i].Value.ToString("F"));
                        xml.WriteElementString(null, "SpaceUsage", null, ((IndexReportModel[])report.DataSource)[0].SpaceUsageStatistics[i].Value.ToString("F"));
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                }

                // Nested Server, Database, Table and Index elements mirror the model's tree, each
                // carrying its name as a Name attribute; a level with no children becomes an empty
                // element.
                if (SourceReport.Name.Equals("AllRegisteredObjectsReport"))
                {
                    var servCount = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers.Count();
                    xml.WriteStartElement(null, "AllInstances", null);

                    for (int i = 0; i < servCount; i++)
                    {
                        xml.WriteStartElement(null, "Server", null);
                        xml.WriteAttributeString(null, "Name", null, ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Name);
                        var databCount = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases.Count();
                        for (int j = 0; j < databCount; j++)
                        {
                            xml.WriteStartElement(null, "Database", null);
                            xml.WriteAttributeString(null, "Name", null, ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Name);
                            var tablCount = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Tables.Count();
                            for (int k = 0; k < tablCount; k++)
                            {
                                xml.WriteStartElement(null, "Table", null);
                                xml.WriteAttributeString(null, "Name", null, ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Tables[k].Name);
                                var indexCount = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Tables[k].Indexes.Count();
                                for (int m = 0; m < indexCount; m++)
                                {
                                    xml.WriteStartElement(null, "Index", null);
                                    xml.WriteAttributeString(null, "Name", null, ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Tables[k].Indexes[m].Name);
                                    xml.WriteEndElement();
                                }
                                xml.WriteEndElement();
                            }
                            xml.WriteEndElement();
                        }
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                }

                // Closes Output.
                xml.WriteEndElement();
                xml.WriteEndDocument();
            }
            
        }

        /// <summary>
        /// Writes a CSV file with one header line and one row per sample or object, choosing the
        /// layout from the report's runtime type name as ExportToXml does. Fields are joined with
        /// plain commas and are not quoted or escaped. A type name matching none of the branches
        /// creates no file at all.
        /// </summary>
        private static void ExportToCSV(XtraReport report, string FileName)
        {
            Settings settings = Program.Services.Settings;
            Type SourceReport = report.GetType();

            if (SourceReport.Name.Equals("IndexContainerReport") || SourceReport.Name.Equals("ServerReport"))
            {
                // File.CreateText creates or overwrites the file and writes UTF-8 text; the using
                // block disposes the writer.
                using (StreamWriter outputFile = File.CreateText(FileName))
                {
                    // Nine columns; each data row appends nine values, the last one without a
                    // trailing comma.
                    string Headers = $"Server,Database,Table,Date,Below 10%,10% - 20%,20% - 30%,Above 30%,Spece usage(MB)";
                    outputFile.WriteLine(Headers);
                    // Rows follow the count of the first fragmentation group; the other groups and
                    // SpaceUsageStatistics are read at the same index, and server, database and
                    // table repeat on every row.
                    var smpls = ((IndexContainerReportModel[])report.DataSource)[0].FirstFragmentationGroupStatistics.Count();
                    for (int i = 0; i < smpls; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("{0},", ((IndexContainerReportModel[])report.DataSource)[0].ServerName);
                        sb.AppendFormat("{0},", ((IndexContainerReportModel[])report.DataSource)[0].DatabaseName);
                        sb.AppendFormat("{0},", ((IndexContainerReportModel[])report.DataSource)[0].TableName);
                        sb.AppendFormat("{0},", ((IndexContainerReportModel[])report.DataSource)[0].FirstFragmentationGroupStatistics[i].DateTime.ToString());
                        sb.AppendFormat("{0},", ((IndexContainerReportModel[])report.DataSource)[0].FirstFragmentationGroupStatistics[i].Value.ToString("F"));
                        sb.AppendFormat("{0},", ((IndexContainerReportModel[])report.DataSource)[0].SecondFragmentationGroupStatistics[i].Value.ToString("F"));
                        sb.AppendFormat("{0},", ((IndexContainerReportModel[])report.DataSource)[0].ThirdFragmentationGroupStatistics[i].Value.ToString("F"));
                        sb.AppendFormat("{0},", ((IndexContainerReportModel[])report.DataSource)[0].FourthFragmentationGroupStatistics[i].Value.ToString("F"));
                        sb.AppendFormat("{0}", ((IndexContainerReportModel[])report.DataSource)[0].SpaceUsageStatistics[i].Value.ToString("F"));
                        outputFile.WriteLine(sb);
                    }
                    outputFile.Close();
                }

            }

            // Writes the clustered rows, two empty lines, the header again, then the non-clustered
            // rows, with the index type in the first column of each row.
            if (SourceReport.Name.Equals("Top_NExport"))
            {
                using (StreamWriter outputFile = File.CreateText(FileName))
                {
                    string Headers = $"Index type,Server,Database,Table,Index,Fragmentation,FillFactor,Size,Pages";
                    string emptyline = "";
                    outputFile.WriteLine(Headers);

                    // Row count comes from TopNIndexesC, and the names come from FragmentStatClust
                    // at the same index, so the two lists must line up.
                    var smpls = ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC.Count();
                    for (int i = 0; i < smpls; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("Clustered,");
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].FragmentStatClust[i].ServerName);
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].FragmentStatClust[i].DBName);
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].FragmentStatClust[i].TableName);
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].FragmentStatClust[i].IndexName);
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC[i].IndexFragmentation.ToString("F"));
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC[i].IndexFillFactor.ToString("F"));
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC[i].IndexSize.ToString("F"));
                        sb.AppendFormat("{0}", ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesC[i].IndexPages.ToString("F"));
                        outputFile.WriteLine(sb);
                    }
                    outputFile.WriteLine(emptyline);
                    outputFile.WriteLine(emptyline);
                    outputFile.WriteLine(Headers);

                    // Non-clustered rows pair TopNIndexesN with FragmentStatNonClust by position,
                    // like the clustered rows above.
                    var smpls1 = ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN.Count();
                    for (int i = 0; i < smpls1; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("Non-Clustered,");
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].FragmentStatNonClust[i].ServerName);
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].FragmentStatNonClust[i].DBName);
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].FragmentStatNonClust[i].TableName);
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].FragmentStatNonClust[i].IndexName);
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN[i].IndexFragmentation.ToString("F"));
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN[i].IndexFillFactor.ToString("F"));
                        sb.AppendFormat("{0},", ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN[i].IndexSize.ToString("F"));
                        sb.AppendFormat("{0}", ((TopN_ReportModel[])report.DataSource)[0].TopNIndexesN[i].IndexPages.ToString("F"));
                        outputFile.WriteLine(sb);
                    }
                }
            }


            // ReportType "Index" gives seven columns with index name, fragments and page density;
            // any other value gives six columns with fragmentation and size and no index name.
            if (SourceReport.Name.Equals("StatisticsInfoReport"))
            {
                if (((StatisticsInfoReportModel[])report.DataSource)[0].ReportType.Equals("Index"))
                {
                    using (StreamWriter outputFile = File.CreateText(FileName))
                    {
                        string Headers = $"Server,Database,Table,IndexName,Date,Fragments,PageDensity";
                        outputFile.WriteLine(Headers);
                        // FragmentsStatistics sets the row count; PageDensityStatistics is read at
                        // the same position.
                        var smpls = ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentsStatistics.Count();
                        for (int i = 0; i < smpls; i++)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].ServerName);
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].DatabaseName);
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].TableName);
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].IndexName);
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentsStatistics[i].DateTime.ToString());
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentsStatistics[i].Value.ToString("F"));
                            sb.AppendFormat("{0}", ((StatisticsInfoReportModel[])report.DataSource)[0].PageDensityStatistics[i].Value.ToString("F"));
                            outputFile.WriteLine(sb);
                        }
                        outputFile.Close();
                    }

                }
                else
                {
                    using (StreamWriter outputFile = File.CreateText(FileName))
                    {
                        string Headers = $"Server,Database,Table,Date,Fragmentation,Size";
                        outputFile.WriteLine(Headers);
                        // FragmentationStatistics sets the row count; SizeStatistics is read at
                        // the same position.
                        var smpls = ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentationStatistics.Count();
                        for (int i = 0; i < smpls; i++)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].ServerName);
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].DatabaseName);
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].TableName);
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentationStatistics[i].DateTime.ToString());
                            sb.AppendFormat("{0},", ((StatisticsInfoReportModel[])report.DataSource)[0].FragmentationStatistics[i].Value.ToString("F"));
                            sb.AppendFormat("{0}", ((StatisticsInfoReportModel[])report.DataSource)[0].SizeStatistics[i].Value.ToString("F"));
                            outputFile.WriteLine(sb);
                        }
                        outputFile.Close();
                    }
                }
            }

            if (SourceReport.Name.Equals("IndexReport"))
            {
                // Count taken before the file is opened; each row pairs FragmentationStatistics
                // and SpaceUsageStatistics by position.
                var smpls = ((IndexReportModel[])report.DataSource)[0].FragmentationStatistics.Count();

                using (StreamWriter outputFile = File.CreateText(FileName))
                {
                    string Headers = $"Server,Database,Table,Index,Date,Fragmentation,Space usage";
                    outputFile.WriteLine(Headers);
                    for (int i = 0; i < smpls; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("{0},", ((IndexReportModel[])report.DataSource)[0].ServerName);
                        sb.AppendFormat("{0},", ((IndexReportModel[])report.DataSource)[0].DatabaseName);
                        sb.AppendFormat("{0},", ((IndexReportModel[])report.DataSource)[0].TableName);
                        sb.AppendFormat("{0},", ((IndexReportModel[])report.DataSource)[0].IndexName);
                        sb.AppendFormat("{0},", ((IndexReportModel[])report.DataSource)[0].FragmentationStatistics[i].DateTime.ToString());
                        sb.AppendFormat("{0},", ((IndexReportModel[])report.DataSource)[0].FragmentationStatistics[i].Value.ToString("F"));
                        sb.AppendFormat("{0}", ((IndexReportModel[])report.DataSource)[0].SpaceUsageStatistics[i].Value.ToString("F"));
                        outputFile.WriteLine(sb);
                    }
                    outputFile.Close();
                }
            }

            // Flattens the server, database, table and index tree into one row per index. A table
            // with no indexes still gets one row with an empty last column, for example S,D,T,
            // while a database with no tables or a server with no databases writes no row.
            if (SourceReport.Name.Equals("AllRegisteredObjectsReport"))
            {
                // Hold the current name at each level so the innermost loop can write the full
                // path on every row.
                var SName = "";
                var DBName = "";
                var TName = "";
                var IndName = "";
                using (StreamWriter outputFile = File.CreateText(FileName))
                {
                    string Headers = $"Server,Database,Table,Index";
                    outputFile.WriteLine(Headers);
                    var servCount = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers.Count();
                    for (int i = 0; i < servCount; i++)
                    {
                        SName = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Name;
                        var databCount = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases.Count();
                        for (int j = 0; j < databCount; j++)
                        {
                            DBName = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Name;
                            var tablCount = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Tables.Count();
                            for (int k = 0; k < tablCount; k++)
                            {
                                TName = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Tables[k].Name;
                                var indexCount = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Tables[k].Indexes.Count();
                                // The index count decides between one row per index and the single
                                // row with an empty index column.
                                if (indexCount > 0)
                                {
                                    for (int m = 0; m < indexCount; m++)
                                    {
                                        IndName = ((AllRegisteredObjectsModel[])report.DataSource)[0].Servers[i].Databases[j].Tables[k].Indexes[m].Name;
                                        StringBuilder sb = new StringBuilder();
                                        sb.AppendFormat("{0},", SName);
                                        sb.AppendFormat("{0},", DBName);
                                        sb.AppendFormat("{0},", TName);
                                        sb.AppendFormat("{0}", IndName);
                                        outputFile.WriteLine(sb);
                                    }
                                }
                                else
                                {
                                    StringBuilder sb = new StringBuilder();
                                    sb.AppendFormat("{0},", SName);
                                    sb.AppendFormat("{0},", DBName);
                                    sb.AppendFormat("{0},", TName);
                                    sb.AppendFormat("{0}", "");
                                    outputFile.WriteLine(sb);
                                }
                            }
                        }
                    }
                }
            }
        }


    }
}
