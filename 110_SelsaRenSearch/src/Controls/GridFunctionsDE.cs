/*
 * Static helpers for DevExpress grid views in the search UI. They set a view up for read-only
 * browsing, map an object-type string to an icon, and send grid contents to the clipboard or to
 * files as text, CSV, HTML or XML. The text, CSV and HTML copies export into a memory stream and
 * decode its bytes with Encoding.Default. The HTML copy then goes through CopyHtmlToClipboard,
 * which wraps the markup with GetHtmlClipboardFormat. XML output, for both clipboard and file,
 * comes from GetGridXML: it uses GetGridFilteredDataSource to copy the selected, fully visible
 * rows into a cloned table, drops excluded columns, and serializes the result with its schema.
 */
using SelsaRen.Search.DatabaseDataAccessLayer;
using SelsaRen.Search.Properties;
using SelsaRen.Common.Formatting.Helpers;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Scintilla = ScintillaNET.Scintilla;

namespace SelsaRen.Search.Controls
{
    internal class GridFunctionsDE
    {
        /// <summary>
        /// Joined to the user's Personal folder to give the initial directory of each save dialog
        /// in this class.
        /// </summary>
        private const string APP_FOLDER = @"SelsaRen\SelsaRenSearch2018";

        /// <summary>
        /// Apply basck gridView properties for search ui
        /// </summary>
        /// <param name="TargetGrid"></param>
        public static void ApplySearchGridProperties(GridView TargetGrid, string CommandColumn = "")
        {
            // A new BindingContext gives this grid its own currency managers, so its current
            // position is not tied to other controls bound to the same source.
            TargetGrid.GridControl.BindingContext = new BindingContext();

            // Editable is on while ReadOnly is also on. The loop below also turns AllowEdit off on
            // every column except CommandColumn, whose button editor is the only in-place editor
            // left configured.
            TargetGrid.OptionsBehavior.Editable = true;
            TargetGrid.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            TargetGrid.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            TargetGrid.OptionsBehavior.ReadOnly = true;
            TargetGrid.OptionsBehavior.AutoExpandAllGroups = true;

            TargetGrid.OptionsView.ShowGroupPanel = false;
            TargetGrid.OptionsView.ShowAutoFilterRow = true;
            TargetGrid.OptionsView.ShowGroupedColumns = false;
            TargetGrid.OptionsView.ShowIndicator = false;
            TargetGrid.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;

            TargetGrid.OptionsSelection.EnableAppearanceFocusedCell = false;
            TargetGrid.FocusRectStyle = DrawFocusRectStyle.RowFocus;

            // With the default CommandColumn of "", a column matches only if its Name is empty.
            // Otherwise every column gets AllowEdit turned off.
            foreach (GridColumn i in TargetGrid.Columns)
            {
                // Precondition: the matching column's ColumnEdit must be a
                // RepositoryItemButtonEdit. Otherwise the as-cast yields null and setting
                // TextEditStyle throws. HideTextEditor leaves only the editor's buttons visible.
                if (i.Name == CommandColumn)
                {
                    (i.ColumnEdit as RepositoryItemButtonEdit).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                }
                else
                {
                    i.OptionsColumn.AllowEdit = false;
                }
            }
        }

        /// <summary>
        /// Get consolatated icon for object type
        /// </summary>
        /// <param name="ObjectType"></param>
        /// <returns></returns>
        public static Icons GetGridIcon(string ObjectType)
        {
            // The input is lower-cased and trimmed before matching, so " Stored Procedure " maps
            // to IMAGE_STOREDPROCEDURE. A null ObjectType throws here.
            ObjectType = ObjectType.ToLower().Trim();
          
            switch (ObjectType)
            {
                case "table":
                    return Icons.IMAGE_TABLE;
                case "view":
                    return Icons.IMAGE_VIEW;
                case "stored procedure":
                    return Icons.IMAGE_STOREDPROCEDURE;
                case "function":
                    return Icons.IMAGE_FUNCTION;
                case "assembly":
                    return Icons.IMAGE_ASSEMBLY;
                case "column":
                    return Icons.IMAGE_COLUMN;
                case "contract":
                    return Icons.IMAGE_SERVICECONTRACT;
                case "ddl trigger":
                    return Icons.IMAGE_DATABASEDDLTRIGGER;
                case "foreign key":
                    return Icons.IMAGE_FOREIGNKEY;
                case "index":
                    return Icons.IMAGE_INDEX;
                case "message type":
                    return Icons.IMAGE_SERVICEMESSAGETYPE;
                case "parameter":
                    return Icons.IMAGE_PARAMETER;
                case "role":
                    return Icons.IMAGE_ROLE;
                case "route":
                    return Icons.IMAGE_ROUTE;
                case "schema":
                    return Icons.IMAGE_SCHEMA;
                case "service":
                    return Icons.IMAGE_SERVICE;
                case "trigger":
                    return Icons.IMAGE_TRIGGER;
                case "user":
                    return Icons.IMAGE_USER;
                case "user defined datatype":
                    return Icons.IMAGE_USERDEFINEDDATATYPE;
                // Several type names share an icon: "function", "user defined function" and
                // "system function" all give IMAGE_FUNCTION, and "table" and "user table" both
                // give IMAGE_TABLE.
                case "user defined function":
                    return Icons.IMAGE_FUNCTION;
                case "user table":
                    return Icons.IMAGE_TABLE;
                case "certificate":
                    return Icons.IMAGE_CERTIFICATE;
                case "asymmetric key":
                    return Icons.IMAGE_ASYMMETRICKEY;
                case "symmetric key":
                    return Icons.IMAGE_SYMMETRICKEY;
                case "rule":
                    return Icons.IMAGE_RULE;
                case "default":
                    return Icons.IMAGE_DEFAULT;
                case "synonym":
                    return Icons.IMAGE_SYNONYM;
                case "xml schema collection":
                    return Icons.IMAGE_XMLSCHEMACOLLECTION;
                case "credential":
                    return Icons.IMAGE_CREDENTIAL;
                case "event notification":
                    return Icons.IMAGE_EVENTNOTIFICATION;
                case "full text catalog":
                    return Icons.IMAGE_SYSTEMFULLTEXTCATALOG;
                case "full text stoplist":
                    return Icons.IMAGE_SYSTEMFULLTEXTSTOPLIST;
                case "partition function":
                    return Icons.IMAGE_PARTITIONFUNCTION;
                case "partition schema":
                    return Icons.IMAGE_PARTITIONSCHEMA;
                case "queue":
                    return Icons.IMAGE_BROKERQUEUE;
                case "remote service binding":
                    return Icons.IMAGE_REMOTESERVICEBINDING;
                case "search property list":
                    return Icons.IMAGE_SEARCHPROPERTYLIST;
                case "sequence":
                    return Icons.IMAGE_SEQUENCE;
                case "system function":
                    return Icons.IMAGE_FUNCTION;
                case "system table":
                    return Icons.IMAGE_SYSTEMTABLE;
                case "check constraint":
                    return Icons.IMAGE_CHECKCONSTRAINT;
                // Any type not listed, including an empty string, falls back to IMAGE_OBJECT.
                default:
                    return Icons.IMAGE_OBJECT;
            }
        }

        /// <summary>
        /// Copy grid selection
        /// </summary>
        /// <param name="grid"></param>
        internal static void CopyGridCell(GridView grid)
        {
            // Collects the focused column's value from each selected data row. Each value is
            // followed by "\n", including the last one.
            StringBuilder sb = new StringBuilder();

            try
            {

                foreach (var rowId in grid.GetSelectedRows())
                {
                    // Group rows have negative handles and no DataRow, so they are skipped.
                    if (rowId >= 0)
                    {
                        // GetDataRow needs a DataTable or DataView-backed source. A DBNull value
                        // appends as empty text.
                        var value = grid.GetDataRow(rowId)[grid.FocusedColumn.FieldName];
                        sb.Append(value);
                        sb.Append("\n");
                    }
                }

                // With copy set to false, the text is not kept on the clipboard after the
                // application exits.
                Clipboard.SetDataObject(sb.ToString(), false);

            }
            catch (Exception ex)
            {
                // Failures, such as the clipboard being held by another process, are logged and
                // not rethrown.
                SearchLogger.Instance.Exception(ex);
                SearchLogger.Instance.Error("Error in placing multiselected grid rows to clipboard");
            }
        }


        /// <summary>
        /// Copy grid to clipboard
        /// </summary>
        /// <param name="grid"></param>
        internal static void CopyGridToClipboard(GridView grid, Form form)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // ExportToText writes the grid as text into the stream. The bytes are turned
                    // back into a string with Encoding.Default, which on .NET Framework is the
                    // system ANSI code page.
                    grid.ExportToText(ms);
                    byte[] a = ms.ToArray();
                    Clipboard.SetDataObject(Encoding.Default.GetString(a), false);
                }
            }
            catch (Exception ex)
            {

                // Unlike the CSV and XML copy helpers, this one shows the user a warning before
                // logging the failure.
                MetroMessage.Warning(null, GuiStrings.ERROR_GRID_CLIPBOARD, MessageBoxButtons.OK);
                SearchLogger.Instance.Error("Error placing Excel text on clipboard");
                SearchLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Copy grid as CSV to clipboard
        /// </summary>
        /// <param name="grid"></param>
        internal static void CopyGridToClipboardAsCSV(GridView grid)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    grid.ExportToCsv(ms);
                    byte[] a = ms.ToArray();
                    // The one-argument overload behaves like copy set to false, so the CSV text
                    // does not stay on the clipboard after exit.
                    Clipboard.SetDataObject(Encoding.Default.GetString(a));
                }
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Error("Error copying csv to clipboard");
                SearchLogger.Instance.Exception(ex);

            }
        }

        /// <summary>
        /// Copy grid to clipboard as html
        /// </summary>
        /// <param name="grid"></param>
        internal static void CopyGridToClipboardAsHtml(GridView grid)
        {
            CopyGridToClipboardAsHtml(grid, null);
        }

        /// <summary>
        /// Copy grid to clipboard as html
        /// </summary>
        /// <param name="grid"></param>
        internal static void CopyGridToClipboardAsHtml(GridView grid, string query)
        {
            // There is no try/catch here, so an exception from ExportToHtml reaches the caller.
            // Clipboard failures are caught inside CopyHtmlToClipboard.
            using (MemoryStream ms = new MemoryStream())
            {
                grid.ExportToHtml(ms);
                byte[] a = ms.ToArray();
                CopyHtmlToClipboard(Encoding.Default.GetString(a));
            }
        }

        /// <summary>
        /// Copy grid data as xml to clipboard
        /// </summary>
        /// <param name="grid"></param>
        internal static void CopyGridToClipboardAsXml(GridView grid, string[] ColumnsToExeclude = null)
        {
            try
            {

                // The XML holds only the selected rows whose state is Visible, without the
                // excluded columns; see GetGridFilteredDataSource.
                Clipboard.SetDataObject(GetGridXML(grid, ColumnsToExeclude));

            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Error("Error Getting XML to clipboard");
                SearchLogger.Instance.Exception(ex);
            }
        }


        /// <summary>
        /// Copy html to clipboard
        /// </summary>
        /// <param name="html"></param>
        internal static void CopyHtmlToClipboard(string html)
        {
            try
            {
                // Html carries the markup with the clipboard header and Text carries the raw markup,
                // so plain-text targets receive the raw HTML.
                DataObject data = new DataObject();
                data.SetData(DataFormats.Html, GetHtmlClipboardFormat(html));
                data.SetData(DataFormats.Text, html);

                // Passing true keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(data, true);
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Error("Error saving data as html");
                SearchLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Wrap html in the clipboard HTML format header with byte offsets
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static string GetHtmlClipboardFormat(string html)
        {
            // This is the CF_HTML header. Each offset counts bytes from the start of the whole
            // returned string. Each offset is padded to ten digits, so the header length does not
            // change when the real values are filled in.
            const string header = "Version:0.9\r\nStartHTML:{0:0000000000}\r\nEndHTML:{1:0000000000}\r\nStartFragment:{2:0000000000}\r\nEndFragment:{3:0000000000}\r\n";
            const string startMarker = "<!--StartFragment-->";
            const string endMarker = "<!--EndFragment-->";

            // The fragment is everything between the end of the opening body tag and the last
            // closing body tag, matched case-insensitively.
            int bodyStart = html.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
            int bodyOpenEnd = bodyStart < 0 ? -1 : html.IndexOf('>', bodyStart);
            int bodyEnd = html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);

            string before, fragment, after;
            // If there is no opening body tag, or the last closing tag comes before it, the whole
            // input is wrapped in a minimal html/body shell instead.
            if (bodyOpenEnd < 0 || bodyEnd < bodyOpenEnd)
            {
                before = "<html><body>" + startMarker;
                fragment = html;
                after = endMarker + "</body></html>";
            }
            else
            {
                // Example: for "<html><body>X</body></html>", bodyStart is 6, bodyOpenEnd is 11
                // and bodyEnd is 13. That gives before = "<html><body>" plus the start marker,
                // fragment = Substring(12, 1) = "X", and after = the end marker plus
                // "</body></html>".
                before = html.Substring(0, bodyOpenEnd + 1) + startMarker;
                fragment = html.Substring(bodyOpenEnd + 1, bodyEnd - bodyOpenEnd - 1);
                after = endMarker + html.Substring(bodyEnd);
            }

            // Formatting with zeros gives the fixed header length of 105 characters. The header is
            // ASCII, so that is also its byte count, and StartHTML equals it because the markup
            // begins straight after the header.
            int headerLength = string.Format(header, 0, 0, 0, 0).Length;
            // Offsets use UTF-8 byte counts, so non-ASCII text moves them by more than its
            // character count. Example: "X" with body tags gives before = 32 bytes, so
            // startFragment is 137, endFragment is 138 and endHtml is 170.
            int startFragment = headerLength + Encoding.UTF8.GetByteCount(before);
            int endFragment = startFragment + Encoding.UTF8.GetByteCount(fragment);
            int endHtml = endFragment + Encoding.UTF8.GetByteCount(after);

            return string.Format(header, headerLength, endHtml, startFragment, endFragment) + before + fragment + after;
        }

        /// <summary>
        /// Save Grid As CSV
        /// </summary>
        /// <param name="grid"></param>
        internal static void SaveGridAsCSV(GridView grid, Form form)
        {
            FileStream outStream;
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Filter = "CSV Files (*.CSV)|*.csv";
            sfd.Title = "Save Resultset as CSV";
            sfd.InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), APP_FOLDER);
            sfd.CheckFileExists = false;
            // The dialog does not ask about overwriting. The replace question comes instead from
            // the CreateNew failure below.
            sfd.OverwritePrompt = false;

            if (sfd.ShowDialog(form) != DialogResult.Cancel)
            {
                try
                {
                    // CreateNew throws IOException when the file already exists. Any other
                    // IOException on this path also goes to the replace prompt.
                    outStream = new FileStream(sfd.FileName, FileMode.CreateNew);
                }
                catch (IOException)
                {
                    try
                    {
                        if (DialogResult.Yes == MetroMessage.Question(null, StringUtility.Format(GuiStrings.GRID_FILE_REPLACE, sfd.FileName),
                            MessageBoxButtons.YesNo))
                        {
                            // Create truncates the existing file. If it is still locked, a second
                            // IOException shows the access-error message and the method returns.
                            outStream = new FileStream(sfd.FileName, FileMode.Create);
                        }
                        else
                        {
                            return;//No, I don not want to replace shomething I am currently using
                        }
                    }
                    catch (IOException)
                    {
                        MetroMessage.Info(null, GuiStrings.GRID_FILE_ACCESS_ERROR);

                        return;
                    }
                }

                // The using disposes whichever stream was opened. ExportToCsv is not inside a try,
                // so its exceptions reach the caller.
                using (outStream)
                {
                    grid.ExportToCsv(outStream);
                }

            }

        }

        /// <summary>
        /// Save grid as Html
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="form"></param>
        internal static void SaveGridAsHtml(GridView grid, Form form)
        {

            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Filter = "HTML Files (*.HTML)|*.html|All files (*.*)|*.*";
            sfd.Title = "Save Resultset as HTML";
            sfd.InitialDirectory = sfd.InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), APP_FOLDER);

            if (sfd.ShowDialog(form) != DialogResult.Cancel)
            {

                try
                {
                    // Writes straight to the chosen path. A failure is only logged, and the user
                    // sees no message.
                    grid.ExportToHtml(sfd.FileName);
                }
                catch (Exception ex)
                {
                    SearchLogger.Instance.Error("Error saving data as html");
                    SearchLogger.Instance.Exception(ex);
                }

            }

        }

        /// <summary>
        /// Save grid as xml
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="form"></param>
        /// <param name="ColumnsToExeclude"></param>
        internal static void SaveGridAsXml(GridView grid, Form form, string[] ColumnsToExeclude = null)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Filter = "XML files (*.XML)|*.xml";
            sfd.Title = "Save Resultset as XML";
            sfd.InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), APP_FOLDER);

            if (sfd.ShowDialog(form) != DialogResult.Cancel)
            {

                // Same content as the XML clipboard copy. WriteAllText writes UTF-8 and replaces
                // any existing file, and its exceptions are not caught.
                string xml = GetGridXML(grid, ColumnsToExeclude);

                File.WriteAllText(sfd.FileName, xml);

            }
        }

        /// <summary>
        /// GetGridFilteredDataSource
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private static DataTable GetGridFilteredDataSource(GridView grid)
        {
            // Clone copies the columns and constraints but no rows. DataSource must be a DataView,
            // otherwise the as-cast yields null and this line throws.
            DataTable dt = (grid.DataSource as DataView).Table.Clone();

            // Only selected rows are taken, in the order GetSelectedRows returns them. With
            // nothing selected, the table stays empty and the XML has no rows.
            foreach (var rowId in grid.GetSelectedRows())
            {
                // Only rows whose state is exactly Visible are imported. Rows reported as
                // Partially or Hidden are left out.
                if (grid.IsRowVisible(rowId) == DevExpress.XtraGrid.Views.Grid.RowVisibleState.Visible)
                {
                    // ImportRow copies the row's values and row state into dt.
                    dt.ImportRow(grid.GetDataRow(rowId));
                }
            }

            return dt;
        }

        /// <summary>
        /// Get Grid XML
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="ColumnsToExeclude"></param>
        /// <returns></returns>
        private static string GetGridXML(GridView grid, string[] ColumnsToExeclude)
        {
            DataTable dt = GetGridFilteredDataSource(grid);

            if (ColumnsToExeclude != null && ColumnsToExeclude.Length > 0)
            {

                foreach (string columnName in ColumnsToExeclude)
                {

                    // Names missing from the table are skipped, so the exclusion list may name
                    // columns this grid lacks.
                    if (dt.Columns.Contains(columnName))
                    {
                        dt.Columns.Remove(columnName);
                    }

                }
            }

            // The set's name, "DataSet", becomes the XML root element, and each row becomes an
            // element named after the table.
            DataSet set = new DataSet("DataSet");
            set.Tables.Add(dt);

            using (MemoryStream m = new MemoryStream())
            {
                // WriteSchema puts an inline XSD ahead of the data, so the column types travel
                // with the rows.
                set.WriteXml(m, XmlWriteMode.WriteSchema);
                // WriteXml leaves the stream at its end, so it is rewound before reading. The
                // reader decodes as UTF-8, which is WriteXml's default output encoding for a
                // stream.
                m.Position = 0;
                using (StreamReader reader = new StreamReader(m, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
