/*
 * Writes a data-comparison report for a project's two data sources as an HTML file. It builds the
 * page from embedded template resources filled in with string.Format. Write opens the StreamWriter
 * stored in the sw field, and every Write/WriteLine helper goes through that field, so the helpers
 * only work while that call runs. The page is written in a fixed order: page start, header with an
 * optional summary of both sources, option tables, a row-count summary for each table and view
 * collection, then row details for each object with differing rows. The interactive flag, set
 * through SetInteractive before Write, switches between a plain page and a page whose details are
 * packed into a JavaScript array of escaped strings. A position counter numbers reported objects
 * across tables and views, so summary links, anchors and array indexes line up.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Data.DataStores;
using SelsaRen.DataDiff.Engine.Metadata;
using SelsaRen.DataDiff.Engine.Model;
using SelsaRen.DataDiff.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// Base class for HTML reporting.
    /// </summary>
    public abstract class HtmlReporterBase : IDisposable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="project">Project</param>
        /// <param name="dho">Report options</param>
        /// <param name="pi">IProgressInfo object.</param>
        protected HtmlReporterBase(DataDiffProject project, DataHtmlOptions dho, IProgressInfo pi)
        {
            // A null project is rejected here. A null progress object is replaced by a
            // ProgressStub that ignores every call, so pi is not null before Dispose runs.
            if (project == null)
                throw new ArgumentNullException("project");

            coreProject = project;
            this.pi = pi == null ? new ProgressStub() : pi;
            DO = dho;
            // The option-row template is read once and cached because WriteOptionsRow fills it for
            // every option. Every other template is read again from the assembly on each use.
            OptRow = ReadResource("Options Row.htm");
        }

    #region Destructor
        /// <summary>
        /// Destructor.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the project and progress references are dropped here. The output writer is
            // closed by the using block in Write.
            if (disposing)
            {
                coreProject = null;
                pi = null;
            }
        }

        /// <summary>
        /// Public destructor.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    #endregion

        /// <summary>
        /// Writes report to specified file.
        /// </summary>
        /// <param name="filePath">Target file.</param>
        /// <param name="dataMode">Report mode.</param>
        public void Write(bool dataMode, string filePath)
        {
            // Encoding.Unicode produces UTF-16 little-endian text with a byte-order mark.
            Write(dataMode, filePath, Encoding.Unicode);
        }

        /// <summary>
        /// Writes report to specified file.
        /// </summary>
        /// <param name="filePath">Target file.</param>
        /// <param name="dataMode">Report mode.</param>
        /// <param name="encoding">Output file text encoding.</param>
        public void Write(bool dataMode, string filePath, Encoding encoding)
        {
            // Creating the folder is best effort. A SystemException is swallowed, for instance
            // when filePath has no directory part and GetDirectoryName returns an empty string.
            // Any real problem with the path then shows up when the StreamWriter is opened.
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }
            catch (SystemException)
            {
            }

            DateTime start = DateTime.Now;
            // The log text says "simple" only in non-interactive mode; in interactive mode an
            // empty string takes its place.
            SelsaRen.Common.Logging.Logger.Info(string.Format(CultureInfo.CurrentCulture,
                "Creating {0} HTML report has started", !interactive ? "simple": ""));

            // The writer is kept in the sw field so the helpers can reach it, and append=false
            // replaces any existing file. The writer is disposed when the block ends, so the
            // helpers must only run inside it.
            using (StreamWriter sw = this.sw = new StreamWriter(filePath, false, encoding))
            {
                WriteResource("01. Html Begin.htm");

                // dataMode is passed for both parameters. The source summary is therefore written
                // only in data mode, and in that mode the body gets no onLoad script.
                AddReportHeader(dataMode, dataMode);

                MakeDataReport();
            }

            SelsaRen.Common.Logging.Logger.Info(string.Format(CultureInfo.CurrentCulture, 
                "Creating {0} HTML report is finished", 
                !interactive ? "simple" : ""));
            SelsaRen.Common.Logging.Logger.Info(string.Format(CultureInfo.CurrentCulture,
                "Creating HTML report time: {0} milliseconds", DateTime.Now.Subtract(start).TotalMilliseconds));
        }

        /// <summary>
        /// Adds report header.
        /// </summary>
        protected void AddReportHeader(bool dataMode, bool includeSummary)
        {
            // The body template's one placeholder takes the onLoad attribute. It is empty in data
            // mode, holds the layout handlers in interactive mode, and calls the function that
            // shows all differences in the simple page.
            Write(string.Format
                (
                CultureInfo.CurrentCulture,
                ReadResource("02. Body.htm"),
                dataMode ? string.Empty : (interactive ? "onLoad=\"doLayout();\" onResize=\"doLayout();\"" : "onload=\"ShowAllScriptDifferences();\"")
                ));

            // One timestamp, formatted with the current culture, is used both in the page header
            // and in the summary's date field, so both show the same moment.
            string createdOn = DateTime.Now.ToString();

            Write(string.Format
                (
                CultureInfo.CurrentCulture,
                ReadResource("03. Header.htm"),
                HtmlReport.ReportTitleData,
                string.Format(CultureInfo.CurrentCulture, HtmlReport.ForDate, createdOn)
                ));
            Write(ReadResource("Mainblock Begin.htm"));

            // Returning here leaves only the page start, the header and the opening of the main
            // block written.
            if (!includeSummary) return;

            string mdn, tdn;
            DataDiffDatabaseInfo mdbi = coreProject.Database1.DatabaseInfo;
            DataDiffDatabaseInfo tdbi = coreProject.Database2.DatabaseInfo;
            // Source names are HTML-encoded because the templates insert their arguments as raw
            // markup.
            mdn = HtmlText(GetDataSourceName(mdbi));
            tdn = HtmlText(GetDataSourceName(tdbi));

            // Server Info takes ten arguments: a type caption and a name for each side, then a
            // label and a value each for author, date and legal text. When an option is off, its
            // pair becomes two empty strings, so every template slot is still filled. Author and
            // legal text go through HtmlEncode, which also turns spaces and CRLF into &nbsp; and
            // <br>.
            Write(string.Format
                (
                CultureInfo.CurrentCulture,
                ReadResource("Server Info.htm"),
                GetDataSourceType(true, mdbi), mdn,
                GetDataSourceType(false, tdbi), tdn,

                CPO.CommonOutputScript.UseAuthorHeader ? HtmlReport.CreatedBy : string.Empty,
                CPO.CommonOutputScript.UseAuthorHeader ? HtmlEncode(SelsaRen.DataDiff.Engine.Options.Author) : string.Empty,

                CPO.CommonOutputScript.HeaderDateTime ? HtmlReport.Date : string.Empty,
                CPO.CommonOutputScript.HeaderDateTime ? createdOn : string.Empty,

                CPO.CommonOutputScript.UseLegalHeader ? HtmlReport.Legal : string.Empty,
                CPO.CommonOutputScript.UseLegalHeader ? HtmlEncode(SelsaRen.DataDiff.Engine.Options.Legal) : string.Empty
                ));
        }

        /// <summary>
        /// Checks whether data objects accepts reporting.
        /// </summary>
        /// <param name="obj">Data object.</param>
        /// <returns>Whether data object accepts reporting.</returns>
        protected bool CheckAcceptingTableForReporting(CatalogDataObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            // An object that was not compared is always excluded. With CheckedOnly set, an object
            // that is neither checked for synchronization nor equal is also excluded, but equal
            // objects pass this test even when unchecked.
            if (!obj.Compared ||
                DO.CheckedOnly && !obj.CheckedForSynchronize && !obj.Equal)
                return false;

            // Otherwise the object is kept if it is equal and equal objects are wanted, or if it
            // is one-sided or different and different objects are wanted. Example: with Different
            // on and Equal off, an unchecked equal object under CheckedOnly passes the first test
            // but is rejected here.
            return (DO.Equal && obj.Equal || DO.Different && (obj.OneSide || obj.Different));
        }

    #region Comparison block methods
        /// <summary>
        /// Writes comparison results block footer.
        /// </summary>
        protected virtual void ComparisonFooter()
        {
            // The block-end template is added only in interactive mode, which is also the only
            // mode in which WriteDataCollection opens a CRBO block.
            Write(ReadResource("CRBO Footer.htm"));
            if (interactive)
				Write(string.Format(CultureInfo.CurrentCulture, ReadResource("CRBO Block End.htm")));
        }

        /// <summary>
        /// Returns "x" if value==true else "&nbsp;".
        /// </summary>
        /// <param name="value">Value to check</param>
        /// <returns>Checked string if value == true else NotChecked</returns>
        protected static string CTrue(bool value)
        {
            // ReportFalse is a non-breaking space, so an option that is off still gets a cell with
            // content.
            return value ? ReportTrue : ReportFalse;
        }

        /// <summary>
        /// Creates html difference char for the comparison object.
        /// </summary>
        /// <param name="obj">Comparison object.</param>
        /// <returns>Html difference char.</returns>
        protected static string HtmlDiffChar(IMatchedObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            // The checks run in the order master-only, target-only, different, so an object with
            // several flags set gets the first matching mark. Only when no flag is set is it shown
            // as equal. The mark constants are already entity-encoded and go into the markup as
            // they are.
            if (obj.InMasterOnly)
                return "<font color=\"green\">" + DiffHtmlCharMasterOnly + "</font>";
            if (obj.InTargetOnly)
                return "<font color=\"red\">" + DiffHtmlCharTargetOnly + "</font>";
            if (obj.Different)
                return "<font color=\"navy\">" + DiffHtmlCharNotEqual + "</font>";

            return "<font color=\"black\">" + DiffHtmlCharEqual + "</font>";
        }
    #endregion

    #region Outputting Schema methods

        /// <summary>
        /// Writes the option tables, the results title, a row-count summary for each collection and
        /// then the row details, in that order. It needs the writer that Write opens.
        /// </summary>
        protected void MakeDataReport()
        {
            if (DO.ComparisonOptions)
            {
                // Each option row shows an x when the setting is on and a blank cell when it is
                // off.
                WriteOptionsStart(HtmlReport.DataCompOptions);
                WriteOptionsRow(HtmlReport.CompareFloatsWithMaxPrecision, CPO.DataComparison.CompareFloatsWithMaxPrecision);
                WriteOptionsRow(HtmlReport.IgnoreBLOBColumns, CPO.DataComparison.IgnoreBlob);
                WriteOptionsRow(HtmlReport.IgnoreCaseInNames, CPO.DataComparison.IgnoreCaseInDataNames);
                WriteOptionsRow(HtmlReport.IgnoreCaseinTextDataTypes, CPO.DataComparison.IgnoreCaseInText);
                WriteOptionsRow(HtmlReport.IgnoreComputedColumns, CPO.DataComparison.IgnoreComputedColumns);
                WriteOptionsRow(HtmlReport.IgnoreTrailingSpaces, CPO.DataComparison.IgnoreTrailingSpaces);
                WriteOptionsRow(HtmlReport.IgnoreNewObjects, CPO.DataComparison.IgnoreNewObjects);
                WriteOptionsRow(HtmlReport.IgnoreRowGuidFields, CPO.DataComparison.IgnoreGuid);
                WriteOptionsRow(HtmlReport.IgnoreTimestampColumns, CPO.DataComparison.IgnoreTimestamp);
                WriteOptionsRow(HtmlReport.IgnoreGeneratedAlwaysColumns, CPO.DataComparison.IgnoreGeneratedAlways);
                WriteOptionsRow(HtmlReport.IgnoreUnderscoresInNames, CPO.DataComparison.IgnoreUnderscoresInDataNames);
                WriteOptionsRow(HtmlReport.ShowEqualRows, CPO.DataComparison.CompareEqualRecords);
                WriteOptionsRow(HtmlReport.TreatEmptyStringsAndNullsAsEqual, CPO.DataComparison.TreatEmptyStringsAndNullsAsEqual);
                WriteOptionsRow(HtmlReport.UseChecksum, CPO.DataComparison.UseChecksum);
                WriteOptionsEnd();
            }
            if (DO.ReportOptions)
            {
                WriteOptionsStart(HtmlReport.ReportOptionSelections);
                WriteOptionsRow(HtmlReport.DifferentObjects, DO.Different);
                WriteOptionsRow(HtmlReport.EqualObjects, DO.Equal);
                WriteOptionsRow(HtmlReport.CheckedOnlyObjects, DO.CheckedOnly);
                WriteOptionsEnd();
            }

            WriteTitle(HtmlReport.DataComparisonResult);
            
            // startPos carries over from tables to views, so anchor names such as Object0 and
            // Object1 stay unique across both collections. It counts only objects that
            // CheckAcceptingTableForReporting accepts.
            int startPos = 0;
            // A key list stays null when its collection is not loaded. WriteDataCollectionData
            // then skips that collection, and WriteDataCollection is only called for loaded ones.
            ArrayList tablesKeyArray = null;
            ArrayList viewsKeyArray = null;

            if (coreProject.Options.DataLoadingObjects.LoadDataTables)
            {
                IDictionary tables = coreProject.Data.Tables.AsIDictionary;
                tablesKeyArray = new ArrayList(tables.Keys);
                // Keys are sorted so objects appear in the same order in the summary and in the
                // detail pass, which walks these same lists.
                tablesKeyArray.Sort();
                startPos = WriteDataCollection(coreProject.Data.Tables, tablesKeyArray, "Object", startPos);
            }

            if (coreProject.Options.DataLoadingObjects.LoadDataViews)
            {
                IDictionary views = coreProject.Data.Views.AsIDictionary;
                viewsKeyArray = new ArrayList(views.Keys);
                viewsKeyArray.Sort();
                WriteDataCollection(coreProject.Data.Views, viewsKeyArray, "Object", startPos);
            }

            // In interactive mode the main block is closed before the data section. Row details
            // then go into the script array aS as escaped HTML strings instead of straight into
            // the page.
            if (interactive)
            {
                WriteLine(ReadResource("JS Data.htm"));
                WriteMainBlockEnd();
                if (DO.DataRows)
                {
                    string dataBlock = "<!-- data title block  -->\r\n" +
                        "<div class=\"main\" id=\"hData\">\r\n" +
                        "<table cellpadding=5>  <!-- table for disabling of IE paddings -->\r\n" +
                        "<tr>\r\n" +
                        "<td>\r\n" +
                        "\t<a href=\"javascript:boxShow('Data', true);\"><span class=\"icon\">+</span> <span class=\"header\">Data</span></a>\r\n" +
                        "</td>\r\n" +
                        "</tr>\r\n" +
                        "</table>\r\n" +
                        "</div>\r\n" +
                        "<!-- /data title block  -->\r\n" +
                        "\r\n" +
                        "<!-- data block  -->\r\n" +
                        "<div class=\"dHidden\" id=\"Data\">\r\n" +
                        "<br/>\r\n" +
                        "No table/view selected to show data differences for.\r\n" +
                        "</div>\r\n" +
                        "<!-- /data block  -->";
                    WriteLine(dataBlock);
                    WriteLine("<script>");
                    Write("var aS = new Array(");
                    // startPos restarts at 0 so that each array index equals the number given to
                    // that object's summary row. Example: tables A and C and view V are accepted
                    // and B is rejected. The summary numbers them A=0, C=1, V=2, and the array
                    // holds A's details, an empty string for C if C has no differing rows, then
                    // V's details.
                    startPos = 0;
                    startPos = WriteDataCollectionData(coreProject.Data.Tables, tablesKeyArray, "Object", startPos);
                    WriteDataCollectionData(coreProject.Data.Views, viewsKeyArray, "Object", startPos);
                    WriteLine(");");
                    WriteLine("</script>");
                }
            }
            else if (DO.DataRows)
            {
                // The plain page writes the detail tables right after the summary, with the same
                // numbering, so the summary links reach the anchors.
                startPos = 0;
                startPos = WriteDataCollectionData(coreProject.Data.Tables, tablesKeyArray, "Object", startPos);
                WriteDataCollectionData(coreProject.Data.Views, viewsKeyArray, "Object", startPos);
                WriteMainBlockEnd();
            }
        }
    #endregion

        /// <summary>
        /// Normilezes every space symbol as &nbsp?.
        /// </summary>
        /// <param name="str">String for normalize.</param>
        /// <returns>String with normalized spaces.</returns>
        protected static string NormalizeSpaces(string str)
        {
            if (str == null)
                throw new ArgumentNullException("str");

            // Only the plain space character is replaced; tabs and line breaks are left as they
            // are. Example: "a b" becomes "a&nbsp;b".
            return str.Replace(" ", "&nbsp;");
        }

        /// <summary>
        /// Adds string to stream.
        /// </summary>
        /// <param name="str">String value.</param>
        protected void Write(string str)
        {
            // sw is assigned only by Write, so this helper and the ones below depend on being
            // called during that method.
            sw.Write(str);
        }
        /// <summary>
        /// Adds new line to stream.
        /// </summary>
        /// <param name="str">Target string value.</param>
        protected void WriteLine(string str)
        {
            sw.WriteLine(str);
        }

        /// <summary>
        /// Write data rows in data collection object
        /// </summary>
        /// <param name="col">Data collection</param>
        /// <param name="al">Array list of data</param>
        /// <param name="refNamePreffix">Name of refernce prefere</param> 
        /// <param name="startPos">Start position</param> 
        /// <returns>Position for next loop</returns>
        protected int WriteDataCollection(IMatchedObjectsCollection col, ArrayList al,
                                           string refNamePreffix, int startPos)
        {
            if (col == null)
                throw new ArgumentNullException("col");
            // Interactive pages open a CRBO block, keyed by the collection's object class, which
            // is closed again at the end of this method. Simple pages get a plain title instead.
            if (interactive)
            {
                WriteLine(string.Format
                            (
                            CultureInfo.CurrentCulture,
                            ReadResource("CRBO Block Begin.htm"),
                            col.ObjectClass,
                            col.Caption
                            ));
            }
            else
            {
                WriteTitle(col.Caption);
            }

			// The header template takes eight captions: name, the project's owner caption, then
			// the six row-count columns in the same order in which the row templates receive their
			// values.
			WriteLine(string.Format(CultureInfo.CurrentCulture, ReadResource("DC Begin.htm"),
                                    CommonStrings.Name,   coreProject.CurrentOwnerCaption,
                                    HtmlReport.RowsInSource,
                                    HtmlReport.RowsInDestination,
                                    HtmlReport.RowsEqual,
                                    HtmlReport.RowsNotEqual,
                                    HtmlReport.RowsInSourceOnly,
                                    HtmlReport.RowsInDestinationOnly));

            // The interactive row template gets a ninth value, the object's position, which the
            // plain template does not take.
            string resource = interactive ? ReadResource("DC Row2.htm") : ReadResource("DC Row.htm");
			foreach (string k in al)
            {
                CatalogDataObject data = (CatalogDataObject)col.AsIDictionary[k];
                if (CheckAcceptingTableForReporting(data))
                {
                    if (interactive)
                    {
                        // The name links to the anchor refNamePreffix plus position only when data
                        // rows are reported, because only then are anchors written. Equal rows are
                        // derived as master rows minus different rows minus source-only rows. For
                        // example, 100 master rows with 5 different and 3 source-only give 92.
                        sw.WriteLine(resource,
                                     DO.DataRows ?
                                     string.Format("<a href=\"#{0}\">{1}</a>",
                                     refNamePreffix + startPos.ToString(), HtmlText(data.Name))
                                     : HtmlText(data.Name),
                                     HtmlText(data.Owner),
                                     data.MasterRowCount,
                                     data.TargetRowCount,
                                     data.MasterRowCount - data.Store.DifferentRowsStore.RowCount - data.Store.MasterOnlyRowsStore.RowCount,
                                     data.Store.DifferentRowsStore.RowCount,
                                     data.Store.MasterOnlyRowsStore.RowCount,
                                     data.Store.TargetOnlyRowsStore.RowCount,
                                     startPos);
                    }
                    else
                    {
                        sw.WriteLine(resource,
                             DO.DataRows ?
                             string.Format("<a href=\"#{0}\">{1}</a>",
                             refNamePreffix + startPos.ToString(), HtmlText(data.Name))
                             : HtmlText(data.Name),
                             HtmlText(data.Owner),
                             data.MasterRowCount,
                             data.TargetRowCount,
                             data.MasterRowCount - data.Store.DifferentRowsStore.RowCount - data.Store.MasterOnlyRowsStore.RowCount,
                             data.Store.DifferentRowsStore.RowCount,
                             data.Store.MasterOnlyRowsStore.RowCount,
                             data.Store.TargetOnlyRowsStore.RowCount);
                    }
                    // Only accepted objects advance the position, which matches the numbering in
                    // WriteDataCollectionData.
                    startPos++;
                }
            }
			WriteLine(ReadResource("DC End.htm"));
            if (interactive)
            {
				WriteLine(string.Format(CultureInfo.CurrentCulture, ReadResource("CRBO Block End.htm"), col.ObjectClass, col.Caption));
            }
            // The returned value is the next free number, which is passed on for the next
            // collection.
            return startPos;
        }

        /// <summary>
        /// Write data in data rows for each table or view
        /// in data collection object
        /// </summary>
        /// <param name="col">Data collection</param>
        /// <param name="al">Array list of data</param>
        /// <param name="refNamePreffix">Name of refernce prefere</param> 
        /// <param name="startPos">Start position</param> 
        /// <returns>Position for next loop</returns>
        protected int WriteDataCollectionData(IMatchedObjectsCollection col, ArrayList al,
                                                string refNamePreffix, int startPos)
        {
            // A null key list means the collection was not loaded. The position is returned
            // unchanged, so the numbering continues.
            if (al == null)
                return startPos;

            bool first = true;
            foreach (string k in al)
            {
                CatalogDataObject data = (CatalogDataObject)col.AsIDictionary[k];

                // Rejected objects are skipped before the position advances, as in
                // WriteDataCollection, which keeps the numbers aligned.
                if (!CheckAcceptingTableForReporting(data))
                    continue;

                if (data.DifferentRowCount > 0 ||
                    data.MasterOnlyRowCount > 0 ||
                    data.TargetOnlyRowCount > 0)
                {
                    // Only columns marked Checked are kept. WriteDataTable matches store columns
                    // to this list by Name1.
                    List<CatalogDataColumn> m_columns = new List<CatalogDataColumn>();
                    foreach (CatalogDataColumn m in data.GetColumns())
                    {
                        if (m.Checked)
                            m_columns.Add(m);
                    }

                    if (interactive)
                    {
                        // A comma comes before every array element except the first one in the
                        // whole array. first tracks the current call, and startPos above zero
                        // shows that an earlier collection already wrote elements.
                        if (!first || startPos > 0)
                            Write(",");
                        first = false;
                        Write("\"");
                    }

                    // The object's heading carries the anchor the summary links to. With
                    // interactive true, the text is escaped and written without a line break, so
                    // it stays inside the open JavaScript string.
                    WriteLine(string.Format("<p><span class=\"inbluedata\">" +
                                  "<a class=\"objectname\" name=\"{0}\">" +
				  "<span style=\"color:#333\">Object name: </span><strong>{1}</strong></a></span>",
                                  refNamePreffix + startPos.ToString(), HtmlText(data.Name)), interactive);

                    // Reading of the store sits between BeginRead and EndRead. The tables follow
                    // in a fixed order: different rows, source-only rows, then destination-only
                    // rows, each only when its count is non-zero.
                    data.Store.BeginRead();
                    if (data.DifferentRowCount > 0)
                        WriteDataTable(data, m_columns, DataStoreType.Different);
                    if (data.MasterOnlyRowCount > 0)
                        WriteDataTable(data, m_columns, DataStoreType.InSource);                    
					if (data.TargetOnlyRowCount > 0)
                        WriteDataTable(data, m_columns, DataStoreType.InDestination);
                    data.Store.EndRead();
                    
                    if (interactive)
                        Write("\"");
                }
                else if (interactive)
                {
                    // An accepted object without differing rows still takes an array slot, as an
                    // empty string, so later indexes stay aligned. In the simple page it writes
                    // nothing but still uses up a number.
                    if (!first || startPos > 0)
                        Write(",");
                    first = false;
                    Write("\"\"");
                }
                startPos++;
            }            
            return startPos;
        }

        /// <summary>
        /// Writes new line to stream.
        /// </summary>
        /// <param name="str">String to normalize.</param>
        /// <param name="normalize">Need normalize \ in string</param>
        /// <description>For script out
        /// Save \ symbole.</description>
        protected void WriteLine(string str, bool normalize)
        {
            // In normalize mode the text becomes part of a double-quoted JavaScript string.
            // Backslashes are doubled first, so the backslashes added before quotes are not
            // doubled again; CR and LF become spaces, and no line ending is written. Example:
            // a"b\c becomes a\"b\\c.
            if (normalize)
                sw.Write(str.Replace(@"\", @"\\").Replace("\"", @"\""").Replace("\r", " ").Replace("\n", " "));
            else
                sw.WriteLine(str);
        }

        /// <summary>
        /// Reads resource's string value from embedded resource.
        /// </summary>
        /// <param name="resourceName">Resource's name.</param>
        /// <returns>Resource's string value.</returns>
        protected static string ReadResource(string resourceName)
        {
            string str;
            // The resource is looked up under the namespace prefix and read to the end on every
            // call.
            using (StreamReader sr = new StreamReader(EmbeddedResources.GetEmbeddedResource(prefix + resourceName)))
                str = sr.ReadToEnd();
            return str;
        }

        /// <summary>
        /// Adds string to stream from embedded resource.
        /// </summary>
        /// <param name="resourceName">Resource's name.</param>
        protected void WriteResource(string resourceName)
        {
            WriteLine(ReadResource(resourceName));
        }

        /// <summary>
        /// Writes title to the stream.
        /// </summary>
        /// <param name="caption">Title value.</param>
        protected void WriteTitle(string caption)
        {
			// The caption goes into the template as it is, without HTML encoding.
			WriteLine(string.Format(CultureInfo.CurrentCulture, ReadResource("Title.htm"), caption));
        }

        /// <summary>
        /// If value is not zero returns value as string else returns &nbsp.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <returns>Checked string.</returns>
        protected static string Spc(int value)
        {
			// Zero shows as a blank cell. Other values use invariant digits without grouping, so
			// 1234 becomes "1234".
			return value == 0 ? ReportEmpty : value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns square quoted string.
        /// </summary>
        /// <param name="str">String to square quote.</param>
        /// <returns>Square quoted string.</returns>
        protected static string SquareQuoted(string str)
        {
            // Used to show server and database names in the form [server].[database].
            return "[" + str + "]";
        }

        /// <summary>
        /// Writes html formatted document.
        /// </summary>
        /// <param name="str">Input string.</param>
        /// <returns>Html formatted document.</returns>
        public static string HtmlEncode(string strData)
        {
            // Ampersands are replaced first, so the entities made by later steps, including &copy;
            // for "(c)", are not escaped again. Only the CRLF pair becomes <br>, and a lone LF
            // stays. A tab becomes three &nbsp;. Example: "a & b" becomes "a&nbsp;&amp;&nbsp;b".
            StringBuilder sb = new StringBuilder(strData);
            sb.Replace("&", HtmlAmp);
            sb.Replace("\"", HtmlQuot);
            sb.Replace("<", HtmlLeft);
            sb.Replace(">", HtmlRight);
            sb.Replace("'", HtmlSingleQuot);
            sb.Replace(Crlf, HtmlCrlf);
            sb.Replace(Tab, HtmlTab);
            sb.Replace(" ", HtmlSpace);
            sb.Replace("(c)", HtmlCopyright);
            return sb.ToString();
        }

        /// <summary>
        /// Returns display name of the data source.
        /// </summary>
        /// <param name="dbi">Data source info.</param>
        /// <returns>Data source name.</returns>
        static string GetDataSourceName(DataDiffDatabaseInfo dbi)
        {
            StringBuilder sb = new StringBuilder();
            // Database sources show [server].[database], with the server name read through the
            // DataDiffSession view of dbi.
            if (dbi.DataDiffSourceType == DataDiffSourceType.Database)
                sb.Append(SquareQuoted((dbi as DataDiffSession).ServerInstanceName) + "." + SquareQuoted(dbi.DatabaseName));

            // This test is separate from the one above, so a Database source also reaches the
            // backup branch and has its first backup file appended when it has any. Script folders
            // and source control show their display name.
            if (dbi.DataDiffSourceType == DataDiffSourceType.ScriptFolder ||
                dbi.DataDiffSourceType == DataDiffSourceType.SourceControl)
                sb.Append(dbi.DatasourceDisplayName);
            else if (dbi.BackupFiles.Length != 0)
                sb.Append(dbi.BackupFiles[0]);

            return sb.ToString();
        }

        /// <summary>
        /// Returns caption of the data source type.
        /// </summary>
        /// <param name="isSource">Whether data source is the source side.</param>
        /// <param name="dbi">Data source info.</param>
        /// <returns>Data source type caption.</returns>
        string GetDataSourceType(bool isSource, DataDiffDatabaseInfo dbi)
        {
            // Backup and database captions come from resources, while the script-folder and
            // source-control captions are literal text. Database and any type not listed use the
            // database caption.
            switch (dbi.DataDiffSourceType)
            {
                case DataDiffSourceType.Backup:
                    return isSource ? HtmlReport.SourceBackup : HtmlReport.DestinationBackup;
                case DataDiffSourceType.SourceControl:
                    return isSource ? "Source source control:" : "Destination source control:";
                case DataDiffSourceType.ScriptFolder:
                    return isSource ? "Source script folder:" : "Destination script folder:";
                default:
                    return isSource ? HtmlReport.SourceDatabase : HtmlReport.DestinationDatabase;
            }
        }

        /// <summary>Writes main block options end.</summary>
        void WriteMainBlockEnd()
        {
            WriteResource("Mainblock End.htm");
        }

        void WriteOptionsEnd()
        {
            Write(ReadResource("Options End.htm"));
        }

        void WriteOptionsRow(string caption, bool includeInReport)
        {
			// The cached option-row template takes the mark in {0} and the caption in {1}.
			Write(string.Format(CultureInfo.CurrentCulture, OptRow, CTrue(includeInReport), caption));
        }

        void WriteOptionsStart(string caption)
        {
            Write(string.Format
                (
                CultureInfo.CurrentCulture,
                ReadResource("Options Begin.htm"),
                caption
                ));
        }

        /// <summary>
        /// Options are read through the project on each access, so the report shows the settings as
        /// they are while it is being written.
        /// </summary>
        protected SelsaRen.DataDiff.Engine.Options CPO { get { return coreProject.Options; } }
        SelsaRen.DataDiff.Engine.ICoreProject coreProject;
        IProgressInfo pi;
        /// <summary>
        /// Assigned by Write for the span of its using block.
        /// </summary>
        StreamWriter sw;
        readonly string OptRow;

        /// <summary>HTML report options.</summary>
        protected DataHtmlOptions DO { get; }

        /// <summary>
        /// Converts binary value to Hex string
        /// </summary>
        /// <param name="data">Byte array contains binary value</param>
        /// <param name="maxBytes">Max number of converted byte (as length of result string = maxBytes x 2 + 3 byte for display</param>
        /// <returns></returns>
        static string Bytes2Hex(byte[] data, int maxBytes)
        {
            // The loop stops once i exceeds maxBytes, so up to maxBytes + 1 bytes are written,
            // each as two upper-case hex digits after "0x". Example: maxBytes 2 with bytes 0A 0B
            // 0C 0D gives "0x0A0B0C".
            System.Text.StringBuilder sb = new StringBuilder("0x");
            int i = 0;
            foreach (byte b in data)
            {
                if (i > maxBytes)
                    break;
                sb.Append(String.Format("{0:X2}", b));
                ++i;
            }
            return sb.ToString();
        }

        static string FormatValueForDisplay(object val, int length)
        {
            byte[] avb = val as byte[];

            // Non-binary values are formatted by SqlHelper under a display limit held in static
            // fields. Both the char and byte limits are set to length for this call. In finally,
            // both are restored to the char limit's earlier value, even if formatting throws. The
            // result is then HTML-encoded.
            if (avb == null)
            {
                int oldLengthData = BlobBase<char>.MaxDisplayDataLength;
                try
                {
                    BlobBase<char>.MaxDisplayDataLength = length;
                    BlobBase<byte>.MaxDisplayDataLength = length;
                    return WebUtility.HtmlEncode(SqlHelper.FormatValueForDisplay(val));
                }
                finally
                {
                    BlobBase<char>.MaxDisplayDataLength = oldLengthData;
                    BlobBase<byte>.MaxDisplayDataLength = oldLengthData;
                }
            }
            
            // Byte arrays skip HTML encoding because the hex output contains only "0x" and hex
            // digits.
            return Bytes2Hex(avb, length);
        }

        static string HtmlText(object value)
        {
            // Values are converted with the current culture and then HTML-encoded; a null value
            // gives an empty string.
            return WebUtility.HtmlEncode(Convert.ToString(value, CultureInfo.CurrentCulture));
        }
        internal void SetInteractive(bool newInteractive)
        {
            // Must be called before Write, because the mode is read throughout the report.
            this.interactive = newInteractive;
        }

        /// <summary>
        /// Reports are interactive unless SetInteractive(false) is called.
        /// </summary>
        bool interactive = true;

        /// <summary>
        /// Put in front of every resource name that ReadResource reads.
        /// </summary>
        const string prefix = "SelsaRen.DataDiff.Common.HTML.";

    #region Constants

        public const string Crlf = "\r\n";
        /// <summary>
        /// The difference marks are stored already entity-encoded, so HtmlDiffChar inserts them
        /// without escaping.
        /// </summary>
        protected const string DiffHtmlCharEqual = "=";
        protected const string DiffHtmlCharMasterOnly = "&gt;&gt;";
        protected const string DiffHtmlCharNotEqual = "&lt;&gt;";
        protected const string DiffHtmlCharTargetOnly = "&lt;&lt;";
        public const string HtmlAmp = "&amp;";
        public const string HtmlCopyright = "&copy;";
        public const string HtmlCrlf = "<br>";
        public const string HtmlLeft = "&lt;";
        public const string HtmlQuot = "&quot;";
        public const string HtmlRight = "&gt;";
        public const string HtmlSingleQuot = "&#39;";
        public const string HtmlSpace = "&nbsp;";
        public const string HtmlTab = "&nbsp;&nbsp;&nbsp;";
        protected const string ReportEmpty = "&nbsp;";
        protected const string ReportFalse = "&nbsp;";
        protected const string ReportTrue = "x";
        public const string Tab = "\t";
        protected const string Trb = "    <tr>";
        protected const string Tre = "    </tr>";

        /// <summary>
        /// Chooses which of the object's three row stores WriteDataTable reads and which title it
        /// shows. InSource reads source-only rows titled Missing, and InDestination reads
        /// destination-only rows titled Additional.
        /// </summary>
        internal enum DataStoreType
        {
            Different,
            InSource,
            InDestination
        }

        void WriteDataTable(CatalogDataObject objData,
                                    List<CatalogDataColumn> m_columns, DataStoreType type)
        {
            DataStoreTable store;
            string strTitle;

            switch (type)
            {
                case DataStoreType.InSource:
                    strTitle = "Missing";
                    store = objData.Store.MasterOnlyRowsStore;
                    break;
                case DataStoreType.InDestination:
                    strTitle = "Additional";
                    store = objData.Store.TargetOnlyRowsStore;
                    break;
                default:
                    strTitle = "Different";
                    store = objData.Store.DifferentRowsStore;
                    break;
            }

            const string DATATABLCOLOR = "background-color: #F5F5F5;";
            const string DATACOLORDIFF = "background-color: #ffe5e5;";
            string attBackgroundChange = string.Format($" style = \"{DATATABLCOLOR}\"");

            WriteLine(string.Format("<p><span class=\"differencetype\">{0}</span>", strTitle), interactive);

            WriteLine("<table cellspacing=0 class=datatable>", interactive);
            WriteLine("<tr>", interactive);

            // The store's DataTable is used only for its column layout; row values are read from
            // the serializer further down.
            store.Select();            

            DataTable dtSort = store.Rows;
                        
            Dictionary<int, CatalogDataColumn> dataColDict = new Dictionary<int, CatalogDataColumn>();
            // Column 0 is skipped. In a different-rows store each row holds a source half and a
            // destination half, so the count is halved; one-sided stores drop only column 0.
            // Example: 7 store columns give 3 for a different-rows store (source in 1 to 3,
            // destination in 4 to 6), and 4 store columns give 3 for a one-sided store.
            int columns = type == DataStoreType.Different ? dtSort.Columns.Count / 2 : dtSort.Columns.Count - 1;

            for (int i = 0; i < columns; i++)
            {
                DataColumn clPrim = dtSort.Columns[i + 1];
                DataColumn clSec = type == DataStoreType.Different ?
                                        dtSort.Columns[columns + i + 1] : dtSort.Columns[i + 1];

                CatalogDataColumn columnT = null;
                foreach (CatalogDataColumn column in m_columns)
                {
                    // A store column with no matching checked column gets no header and no
                    // dictionary entry, so its values are later shown without being compared.
                    if (column.Name1 == clPrim.ColumnName)
                    {
                        columnT = column;
                        break;
                    }
                }

                if (columnT != null)
                {
                    dataColDict.Add(i, columnT);

                    // Key columns, and every column of a one-sided store, get one header. Other
                    // columns of a different-rows store get a source header and a destination
                    // header, matching the two value cells per row. Even-indexed columns get the
                    // grey background.
                    if (columnT.IsInComparisonKey || type != DataStoreType.Different)
                        WriteLine(string.Format("<th{1}>{0}</th>", HtmlText(columnT.Name), i % 2 == 0 ? attBackgroundChange : string.Empty), interactive);
                    else
                        WriteLine(string.Format("<th{2}>{0}</th><th{2}>{1}</th>",
                            HtmlText(columnT.Name1), HtmlText(columnT.Name2), i % 2 == 0 ? attBackgroundChange : string.Empty), interactive);
                }
            }

            WriteLine("</tr>", interactive);

            ArrayList row = new ArrayList();
            // Reading starts at the first batch position using the store's type codes, so rows
            // come back in stored order.
            store.Serializer.Position = (long)store.BatchPostions[0];
            store.Serializer.Init((TypeCode[])store.TypeCodes.ToArray(typeof(TypeCode)));

            for (int i = 0; i < store.RowCount; i++)
            {
                // The same list is reused for every row and is emptied before each read, as Read
                // appends to it.
                row.Clear();
                // Each row is read before the checked-rows test, so the serializer also moves past
                // skipped rows; reading only checked rows would shift every later row. row[j]
                // holds the value of store column j + 1.
                bool[] isNullMarks = store.Serializer.Read(ref row);

                if (DO.CheckedRowsOnly && !store.Checks[i])
                    continue;

                WriteLine("<tr>", interactive);

                // The first values of each row are the comparison key columns, each written once
                // as a single cell.
                for (int j = 0; j < objData.Key.ComparisonKeyColumns.Length; j++)
                    WriteLine(string.Format("<td{1}>{0}</td>", FormatValueForDisplay(row[j], DO.LengthBlobData),j % 2 == 0 ? attBackgroundChange : string.Empty), interactive);

                if (type == DataStoreType.Different)
                {
                    // For a non-key column j, the source value is row[j] and the destination value
                    // is row[j + columns]. Example: with 3 columns and one key column, the pairs
                    // are row[1]/row[4] and row[2]/row[5].
                    for (int j = objData.Key.ComparisonKeyColumns.Length; j < columns; j++)
                    {
                        object valueP = row[j];
                        object valueS = row[j + columns];

                        bool isDifference = false;
                        CatalogDataColumn objColDT;
                        if (dataColDict.TryGetValue(j, out objColDT))
                        {
                            // A pair is marked different only when the column's own Compare
                            // returns non-zero. Columns missing from dataColDict are never marked.
                            isDifference = objColDT.Compare(valueP, valueS, null, null) != 0;
                        }

                        string styleDifference = string.Empty;
                        // The difference colour takes precedence over the grey stripe on even
                        // columns.
                        if (isDifference)
                        {
                            styleDifference = DATACOLORDIFF;
                        }
                        else if (j % 2 == 0)
                        {
                            styleDifference += DATATABLCOLOR;
                        }

                        if (!string.IsNullOrEmpty(styleDifference))
                        {
                            // A non-empty style is wrapped in a style attribute; otherwise the
                            // cells get no attribute at all.
                            styleDifference = string.Format($" style = \"{styleDifference}\"");
                        }

                        WriteLine(string.Format("<td{2}>{0}</td><td{2}>{1}</td>", 
                            FormatValueForDisplay(valueP, DO.LengthBlobData), FormatValueForDisplay(valueS, DO.LengthBlobData), styleDifference), interactive);
                    }
                }
                else
                {
                    // One-sided stores hold a single value per column, so each gets one cell.
                    for (int j = objData.Key.ComparisonKeyColumns.Length; j < columns; j++)
                    {
                        object value = row[j];
                        WriteLine(string.Format("<td{1}>{0}</td>", FormatValueForDisplay(value, DO.LengthBlobData), j % 2 == 0 ? attBackgroundChange : string.Empty), interactive);
                    }
                }

                WriteLine("</tr>", interactive);
            }
            WriteLine("</table>", interactive);
        }

    #endregion
    }
}
