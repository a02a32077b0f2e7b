/*
 * Exports and copies the contents of Janus GridEX grids whose data source is a DataTable, DataSet
 * or DataView. Output can be tab-separated text, HTML, CSV or XML, sent to the clipboard or to a
 * file chosen in a save dialog; the class also sets up grid columns, filtering and grouping. Most
 * exports first resolve the data source to a DataTable and drop helper columns such as the filter
 * column, then walk either the table or the grid's displayed rows. HTML and CSV text goes through
 * WriteString, which sends each piece either to a StringBuilder or straight to an open
 * StreamWriter, so the same code serves clipboard and file output. GridExportingWindowOpened is
 * raised only while a save dialog is showing.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using System.Drawing.Imaging;

namespace SelsaRen.Search
{
	public static class GridFunctions
	{
        #region Private members
        /// <summary>
        /// Inline CSS for the header cells of the query-based HTML export; the range-based HTML
        /// exports use the .hdr style class written into the page head instead.
        /// </summary>
        private const string HTML_HDR_CLASS = "font-weight:bold;background-color:LightSteelBlue;font-size:14;";
        private const string HTML_TABLE_CLASS = "font-size:10; font-family: Lucida-Console; border-width: 4px; cell-spacing:0px; cell-padding:2px;";
        /// <summary>
        /// Used as the table's border attribute value in every HTML export.
        /// </summary>
        private const string HTML_BORDER_WIDTH = "0";
        private const string HTML_GROUP_HEADER_CLASS = "background-color:#336699;font-weight:bold;color:White;";
        private const string HTML_GROUP_FOOTER_CLASS = "background-color:#336699;font-weight:bold;color:White;";
        /// <summary>
        /// Record rows alternate between this style and HTML_ALT_ROW_CLASS by their running record
        /// number: even numbers get this grey style, odd numbers the white one.
        /// </summary>
        private const string HTML_ROW_CLASS = "background-color:#DDDDDD;font-size:12;";
        private const string HTML_ALT_ROW_CLASS = "background-color:White;font-size:12;";
        private const string HTML_TD_CLASS = "font-family: Tahoma;font-size;10;";
        /// <summary>
        /// Name of a helper column that the exports remove or skip before writing output.
        /// </summary>
        private const string FILTER_COLUMN_NAME = "__filter__";
        /// <summary>
        /// Relative folder under the user's Documents folder, used as the starting directory of
        /// every save dialog here.
        /// </summary>
        private const string APP_FOLDER = @"SelsaRen\SelsaRenSearch2014";

        /// <summary>
        /// Set to true just before a save dialog is shown and back to false after it closes; it is
        /// internal, so other code in the assembly can read it.
        /// </summary>
        internal static bool GridExportingWindowOpened = false;
        #endregion

        /// <summary>
        /// Rebuilds the root table columns from the grid's data source, uses each column key as its
        /// caption, gives non-editable columns a drop-down filter and makes the filter row match by
        /// substring. A null grid is ignored.
        /// </summary>
        public static void RetrieveGridStructure(GridEX grid)
        {
            if (grid == null)
            {
                return;
            }

            // RetrieveStructure builds the root table and its columns from the data source; the
            // loop below then adjusts each column it produced.
            grid.RetrieveStructure();

            if (grid.RootTable != null)
            {
                foreach (GridEXColumn column in grid.RootTable.Columns)
                {
                    column.Caption = column.Key;

                    if (column.EditType == EditType.NoEdit)
                    {
                        column.FilterEditType = FilterEditType.Combo;
                    }
                }
            }

            // Filter row entries compare with Contains, so typing part of a value matches cells
            // that contain it.
            grid.DefaultFilterRowComparison = FilterConditionOperator.Contains;
        }

        /// <summary>
        /// Disables grouping by a same column multiple times
        /// </summary>
        /// <param name="grid">Grid object to disable grouping</param>
        /// <param name="hideGroupingColumn">If true, grouping column will be hidden too</param>
        internal static void DisableGroupingBySameColumn(GridEX grid, bool hideGroupingColumn)
        {
            if (grid == null)
            {
                return;
            }

            // When grouped columns are hidden only the grid setting changes; the GroupsChanging
            // handler is attached only in the other branch, where a grouped column stays visible.
            // Each call with false adds another subscription, so calling it twice makes one
            // rejected group change show the warning twice.
            if (hideGroupingColumn == true)
            {
                grid.HideColumnsWhenGrouped = InheritableBoolean.True;
            }
            else
            {
                grid.HideColumnsWhenGrouped = InheritableBoolean.False;
                grid.GroupsChanging += new GroupsChangingEventHandler(grid_GroupsChanging);
            }
        }

        /// <summary>
        /// With more than one selected item the whole selection goes to the clipboard as
        /// tab-delimited text; otherwise only the text of the current cell is copied. Any
        /// exception, such as a missing current row or a busy clipboard, is swallowed, so the copy
        /// then does nothing. Passing false to SetDataObject means the data is not kept once the
        /// application exits.
        /// </summary>
        internal static void CopyGridCell(GridEX grid)
        {
            try
            {
                if (grid.SelectedItems.Count > 1)
                {
                    Clipboard.SetDataObject(CopyGridSelectedItems(grid), false);
                }
                else
                {
                    Clipboard.SetDataObject(grid.GetRow().Cells[grid.Col].Text, false);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the entire underlying table, not just the rows the grid displays, as
        /// tab-separated text with a header line and CRLF row endings, ready to paste into a
        /// spreadsheet. An unsupported data source returns without touching the clipboard.
        /// </summary>
        internal static void CopyGridToClipboard(GridEX grid, Form form)
        {
            StringBuilder bldr = new StringBuilder();
            DataTable table;

            bool includeHeader = true;
            bool firstColumn = true;

            // A DataTable or the first table of a DataSet is copied, and a DataView is turned into
            // a new table holding the view's rows in view order, so removing the filter column
            // below never alters the grid's own data.
            if (grid.DataSource is DataTable)
            {
                table = ((DataTable)grid.DataSource).Copy();
            }
            else if (grid.DataSource is DataSet && ((DataSet)grid.DataSource).Tables.Count > 0)
            {
                table = ((DataSet)grid.DataSource).Tables[0].Copy();
            }
            else if (grid.DataSource is DataView)
            {
                table = ((DataView)grid.DataSource).ToTable();
            }
            else { return; }

            if (table != null && table.Columns.Contains(FILTER_COLUMN_NAME))
            {
                table.Columns.Remove(FILTER_COLUMN_NAME);
            }
            
            for (int j = 0; j < table.Columns.Count; j++)
            {
                if (!includeHeader && j == 0 && table.Columns[j].ColumnName == "#")
                {
                    firstColumn = false;
                    continue;
                }

                // Column names are joined with tabs; the last column gets no trailing tab.
                bldr.Append(table.Columns[j].ColumnName + (j != table.Columns.Count - 1 ? "\t" : ""));                
            }
            bldr.Append("\r\n");

            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    // When the first column was marked as skipped in the header pass, its values
                    // are skipped too, so each line keeps the header's column count.
                    if (j == 0 && !firstColumn)
                    {
                        continue;
                    }
                    
                    if (table.Rows[i].ItemArray[j] == null)
                    {
                        bldr.Append(j != table.Columns.Count - 1 ? "\t" : "");
                        continue;
                    }

                    // Tabs and line breaks inside a value become spaces so each value stays in one
                    // cell and each record on one line; for example a value "a<tab>b" is written
                    // as "a b".
                    bldr.Append(table.Rows[i].ItemArray[j].ToString().Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ') + (j != table.Columns.Count - 1 ? "\t" : ""));
                }

                bldr.Append("\r\n");
            }
            
            // Clipboard failures are reported to the user and logged rather than thrown to the
            // caller.
            try
            {
                Clipboard.SetDataObject(bldr.ToString(), false);
            }
            catch (Exception ex)
            {
                AddinMessage.Instance.Warning(Properties.GuiStrings.ERROR_GRID_CLIPBOARD, MessageBoxButtons.OK);

                AddinLogger.Instance.Error("Error placing Excel text on clipboard");
                AddinLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Renders grid rows startRow through endRow inclusive as an HTML page with one header cell
        /// per name in columns. Indexes outside 0..RowCount-1 are skipped, so startRow -2 and
        /// endRow 3 on a grid of 2 rows renders rows 0 and 1. With a writer the markup is streamed
        /// to it and the returned string is empty; with a null writer the whole page is returned.
        /// </summary>
        internal static string GetHtmlTable(GridEX grid, string[] columns, int startRow, int endRow, StreamWriter writer)
        {
            StringBuilder bldr = new StringBuilder();

            WriteString(bldr, writer, "<html>\r\n");
            WriteString(bldr, writer, "<head>\r\n");
            // The declared charset is that of Encoding.Default, the same encoding the HTML file
            // writer and the clipboard offset count use.
            WriteString(bldr, writer, "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + Encoding.Default.WebName + "\">\r\n");
            WriteString(bldr, writer, "<style>\r\n");
            WriteString(bldr, writer, ".hdr {font-weight:bold;background-color:LightSteelBlue;font-size:14;}\r\n");
            WriteString(bldr, writer, "</style>\r\n");
            WriteString(bldr, writer, "</head>\r\n");
            WriteString(bldr, writer, "<body>\r\n");
            WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("<table border=\"{0}\" style=\"{1}\">\r\n", HTML_BORDER_WIDTH, HTML_TABLE_CLASS));
            WriteString(bldr, writer, "\t<thead><tr>\r\n");
            
            foreach (string col in columns)
            {
                // Header cells use the .hdr class defined in the page's style block above.
                WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("\t\t<th class=\"hdr\">{0}</th>\r\n", col));
            }
            WriteString(bldr, writer, "\t</tr></thead>\r\n");

            WriteString(bldr, writer, "\t<tbody>\r\n");
            // Counts only record rows that were written, so group rows do not shift the grey and
            // white striping.
            int i = 0;
            for (int r = startRow; r <= endRow; r++)
            {
                if (r < 0 || r >= grid.RowCount)
                {
                    continue;
                }

                GridEXRow row = grid.GetRow(r);

                if (row == null)
                {
                    continue;
                }

                // Group header and footer rows are written and then still reach the DataRowView
                // check below; their failures are swallowed so one bad group row does not stop the
                // export. Rows of any other non-record type are skipped entirely.
                if (row.RowType == RowType.GroupHeader)
                {
                    try
                    {
                        GetGroupHeaderRow(row, bldr, columns.Length, writer);
                    }
                    catch { }
                }
                else if (row.RowType == RowType.GroupFooter)
                {
                    try
                    {
                        GetGroupFooterRow(row, bldr, columns, writer);
                    }
                    catch { }
                }
                else if (row.RowType != RowType.Record)
                {
                    continue;
                }

                // Only rows backed by a DataRowView produce a table row; their values are read by
                // column name from the underlying DataRow.
                DataRowView dr = row.DataRow as DataRowView;

                if (dr != null)
                {
                    GetTableRow(dr.Row, i, bldr, columns, writer);
                    i++;
                }
            }
            WriteString(bldr, writer, "\t</tbody>\r\n");
            WriteString(bldr, writer, "</table>\r\n");
            WriteString(bldr, writer, "</body>\r\n");
            WriteString(bldr, writer, "</html>\r\n");

            return bldr.ToString();
        }

        /// <summary>
        /// Writes the group caption as a single cell spanning the given number of columns, for
        /// example colspan 5 for a five-column table.
        /// </summary>
        private static void GetGroupHeaderRow(GridEXRow row, StringBuilder bldr, int columns, StreamWriter writer)
        {
            WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("\t\r<tr style=\"{0}\"><td colspan=\"{1}\">{2}</td></tr>\r\n", HTML_GROUP_HEADER_CLASS, columns, row.GroupCaption));
        }

        /// <summary>
        /// With columns null, every footer cell is written in grid order. Otherwise, for each
        /// requested name in order, the first cell whose column DataMember matches is written; a
        /// name with no matching cell writes nothing, leaving that footer row shorter than the
        /// header.
        /// </summary>
        private static void GetGroupFooterRow(GridEXRow row, StringBuilder bldr, string[] columns, StreamWriter writer)
        {
            WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("\t\t<tr style=\"{0}\">\r\n", HTML_GROUP_FOOTER_CLASS));
                        
            if (columns == null)
            {
                string outputFormat = "\t\t\t<td>{0}</td>\r\n";
                foreach (GridEXCell groupCell in row.Cells)
                {
                    WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format(outputFormat, groupCell.Text));
                }
            }
            else
            {
                foreach (string col in columns)
                {
                    foreach (GridEXCell groupCell in row.Cells)
                    {
                        if (groupCell.Column.DataMember == col)
                        {
                            WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("\t\t\t<td>{0}</td>\r\n", groupCell.Text));
                            break;
                        }
                    }
                }
            }

            WriteString(bldr, writer, "\t\t</tr>\r\n");
        }

        /// <summary>
        /// Renders table rows startRow through endRow inclusive as an HTML page, skipping indexes
        /// outside the table, with header cells named by columns and each body cell read from the
        /// row by that name. The page wrapper and header are appended to the builder directly,
        /// while rows go through WriteString and so follow the writer argument.
        /// </summary>
        internal static string GetHtmlTable(System.Data.DataTable table, string[] columns, int startRow, int endRow, StreamWriter writer)
        {
            StringBuilder bldr = new StringBuilder();

            bldr.Append("<html>\r\n");
            bldr.Append("<head>\r\n");
            bldr.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + Encoding.Default.WebName + "\">\r\n");
            bldr.Append("<style>\r\n");
            bldr.Append(".hdr {font-weight:bold;background-color:LightSteelBlue;font-size:14;}\r\n");
            bldr.Append("</style>\r\n");
            bldr.Append("</head>\r\n");
            bldr.Append("<body>\r\n");
            bldr.Append(Common.Formatting.Helpers.StringUtility.Format("<table border=\"{0}\" style=\"{1}\">\r\n", HTML_BORDER_WIDTH, HTML_TABLE_CLASS));
            bldr.Append("\t<thead><tr>\r\n");
            
            foreach (string col in columns)
            {
                bldr.Append(Common.Formatting.Helpers.StringUtility.Format("\t\t<th class=\"hdr\">{0}</th>\r\n", col));
            }
            bldr.Append("\t</tr></thead>\r\n");

            bldr.Append("\t<tbody>\r\n");
            // Numbers only the rows actually written, so a range starting at row 10 still begins
            // with the grey style.
            int i = 0;
            for (int r = startRow; r <= endRow; r++)
            {
                if (r < 0 || r >= table.Rows.Count)
                {
                    continue;
                }
                GetTableRow(table.Rows[r], i, bldr, columns, writer);
                i++;
            }
            bldr.Append("\t</tbody>\r\n");
            bldr.Append("</table>\r\n");
            bldr.Append("</body>\r\n");
            bldr.Append("</html>\r\n");

            return bldr.ToString();
        }
        
        /// <summary>
        /// Renders every grid row as an HTML page, with header cells taken from the data source's
        /// columns minus the filter, Visible and ColumnValues helper columns. A non-null query is
        /// written in a div above the table. For an unsupported data source it returns "NO DATA
        /// AVAILABLE" after the page opening has already been buffered or written to the writer.
        /// </summary>
        private static string GetHtmlTable(GridEX grid, StreamWriter writer, string query)
        {
            StringBuilder bldr = new StringBuilder();

            WriteString(bldr, writer, "<html>\r\n");
            WriteString(bldr, writer, "<head>\r\n");
            WriteString(bldr, writer, "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + Encoding.Default.WebName + "\">\r\n");
            WriteString(bldr, writer, "</head>\r\n");
            if (query != null)
            {
                WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("<body><div>{0}</div>\r\n", query));
            }
            else
            {
                WriteString(bldr, writer, "<body>\r\n");
            }
            WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("<table border=\"{0}\" style=\"{1}\">\r\n", HTML_BORDER_WIDTH, HTML_TABLE_CLASS));
            WriteString(bldr, writer, "\t<thead><tr>\r\n");

            DataTable table;

            // A DataTable or DataSet table is used directly because it is only read here; a
            // DataView is turned into a table just to read its columns.
            if (grid.DataSource is DataTable)
            {
                table = grid.DataSource as DataTable;
            }
            else if (grid.DataSource is System.Data.DataSet && ((System.Data.DataSet)grid.DataSource).Tables.Count > 0)
            {
                table = ((DataSet)grid.DataSource).Tables[0];
            }
            else if (grid.DataSource is DataView)
            {
                table = ((DataView)grid.DataSource).ToTable();
            }
            else { return "NO DATA AVAILABLE"; }

            foreach (DataColumn col in table.Columns)
            {
                if (col.ColumnName != FILTER_COLUMN_NAME && col.ColumnName != "Visible" && col.ColumnName != "ColumnValues")
                {
                    WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("\t\t<th style=\"{1}\">{0}</th>\r\n", col, HTML_HDR_CLASS));
                }
            }
            WriteString(bldr, writer, "\t</tr></thead>\r\n");

            WriteString(bldr, writer, "\t<tbody>\r\n");
            int i = 0;
            // Walks the grid's rows rather than the table, so the output follows the rows the grid
            // currently shows, including group header and footer rows.
            for (int r = 0; r < grid.RowCount; r++)
            {
                GridEXRow row = grid.GetRow(r);

                if (row == null)
                {
                    continue;
                }

                if (row.RowType == RowType.GroupHeader)
                {
                    try
                    {
                        GetGroupHeaderRow(row, bldr, table.Columns.Count, writer);
                    }
                    catch { }
                }
                else if (row.RowType == RowType.GroupFooter)
                {
                    try
                    {
                        GetGroupFooterRow(row, bldr, null, writer);
                    }
                    catch { }

                }
                else if (row.RowType != RowType.Record)
                {
                    continue;
                }

                DataRowView dr = row.DataRow as DataRowView;

                if (dr != null)
                {
                    // The four-argument GetTableRow writes every value except the three helper
                    // columns, matching the header built above.
                    GetTableRow(dr.Row, i, bldr, writer);
                    i++;
                }
            }
            WriteString(bldr, writer, "\t</tbody>\r\n");
            WriteString(bldr, writer, "</table>\r\n");
            WriteString(bldr, writer, "</body>\r\n");
            WriteString(bldr, writer, "</html>\r\n");

            return bldr.ToString();
        }

        /// <summary>
        /// Renders all rows of table as an HTML page, with the optional query in a div above the
        /// table; the header lists every column and the body rows come from the four-argument
        /// GetTableRow.
        /// </summary>
        private static string GetHtmlTable(System.Data.DataTable table, StreamWriter writer, string query)
        {
            StringBuilder bldr = new StringBuilder();

            WriteString(bldr, writer, "<html>\r\n");
            WriteString(bldr, writer, "<head>\r\n");
            WriteString(bldr, writer, "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + Encoding.Default.WebName + "\">\r\n");
            WriteString(bldr, writer, "</head>\r\n");
            if (query != null)
            {
                WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("<body><div>{0}</div>\r\n", query));
            }
            else
            {
                WriteString(bldr, writer, "<body>\r\n");
            }
            WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("<table border=\"{0}\" style=\"{1}\">\r\n", HTML_BORDER_WIDTH, HTML_TABLE_CLASS));
            WriteString(bldr, writer, "\t<thead><tr>\r\n");
            
            foreach (DataColumn col in table.Columns)
            {
                WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("\t\t<th style=\"{1}\">{0}</th>\r\n", col, HTML_HDR_CLASS));
            }
            WriteString(bldr, writer, "\t</tr></thead>\r\n");

            WriteString(bldr, writer, "\t<tbody>\r\n");
            int i = 0;

            foreach(DataRow row in table.Rows)
            {
                GetTableRow(row, i, bldr, writer);
                i++;
            }
            WriteString(bldr, writer, "\t</tbody>\r\n");
            WriteString(bldr, writer, "</table>\r\n");
            WriteString(bldr, writer, "</body>\r\n");
            WriteString(bldr, writer, "</html>\r\n");

            return bldr.ToString();
        }

        /// <summary>
        /// Writes one striped row with one cell per name in columns, in that order; each name must
        /// be a column of the row's table, otherwise the DataRow indexer throws.
        /// </summary>
        private static void GetTableRow(System.Data.DataRow row, int rowNumber, StringBuilder bldr, string[] columns, StreamWriter writer)
        {
            WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("\t\t<tr style=\"{0}\">\r\n", (rowNumber % 2 == 0 ? HTML_ROW_CLASS : HTML_ALT_ROW_CLASS)));

            foreach (string colName in columns)
            {
                WriteString(bldr, writer, GetTableCell(row[colName]));
            }
            WriteString(bldr, writer, "\t\t</tr>\r\n");
        }

        /// <summary>
        /// Writes one striped row with a cell for every value of the row except the filter, Visible
        /// and ColumnValues columns, which are located by ordinal.
        /// </summary>
        private static void GetTableRow(System.Data.DataRow row, int rowNumber, StringBuilder bldr, StreamWriter writer)
        {
            WriteString(bldr, writer, Common.Formatting.Helpers.StringUtility.Format("\t\t<tr style=\"{0}\">\r\n", (rowNumber % 2 == 0 ? HTML_ROW_CLASS : HTML_ALT_ROW_CLASS)));
            // Negative defaults stand for an absent column; no ordinal is negative, so an absent
            // column never matches the loop index.
            int filterColumnIndex = -1;
            int visibleColumnIndex = -2;
            int columnValuesIndex = -3;
            
            if (row.Table != null && row.Table.Columns.Contains(FILTER_COLUMN_NAME))
            {
                filterColumnIndex = row.Table.Columns[FILTER_COLUMN_NAME].Ordinal;
            }
            if (row.Table != null && row.Table.Columns.Contains("Visible"))
            {
                visibleColumnIndex = row.Table.Columns["Visible"].Ordinal;
            }
            if (row.Table != null && row.Table.Columns.Contains("ColumnValues"))
            {
                columnValuesIndex = row.Table.Columns["ColumnValues"].Ordinal;
            }

            for (int i = 0; i < row.ItemArray.Length; i++)
            {
                if (i == filterColumnIndex || i == columnValuesIndex || i == visibleColumnIndex)
                {
                    continue;
                }
                
                WriteString(bldr, writer, GetTableCell(row.ItemArray[i]));
            }
            WriteString(bldr, writer, "\t\t</tr>\r\n");
        }

        /// <summary>
        /// Formats a date or time part as at least two digits, for example 7 becomes "07".
        /// </summary>
        private static string GetFormattedValue(int Value)
        {
            return GetFormattedValue(Value, 2);
        }

        /// <summary>
        /// Left-pads with zeros up to Length using invariant digits; longer values are kept whole,
        /// so 42 with Length 3 becomes "042" and 1234 stays "1234".
        /// </summary>
        private static string GetFormattedValue(int Value, int Length)
        {
            string retValue = Value.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (retValue.Length < Length)
            {
                retValue = retValue.PadLeft(Length, '0');
            }

            return retValue;
        }

        /// <summary>
        /// Turns one value into a styled td element. Null and DBNull show as {NULL}, byte arrays as
        /// hex, DateTime values in a fixed year-month-day time form, and link-like strings as
        /// anchors. Everything else is HTML-encoded so text such as "&lt;b&gt;" shows literally.
        /// </summary>
        private static string GetTableCell(object obj)
        {            
            string outputFormat = "\t\t\t<td style=\"{1}\">{0}</td>\r\n";
            string data;
            
            if (obj == System.DBNull.Value || obj == null)
            {
                data = "{NULL}";
            }
            else if (obj is Array)
            {
                string temp = "";
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Shows at most count - 1 bytes after "0x" and appends "..." only when the array
                // is longer than count; a 60-byte array prints its first 49 bytes followed by
                // "...".
                int count = 50;
                try
                {
                    count = 50;
                }
                catch { }
                for (int i = 0; i < Math.Min(count - 1, ((byte[])obj).Length); i++)
                {
                    temp = Common.Formatting.Helpers.StringUtility.Format("{0:x}", ((byte[])obj)[i]);
                    // Single-digit hex output is padded, so byte value 10 gives "a", then "0a",
                    // and "0A" after upper-casing.
                    sb.Append(((temp.Length == 1) ? "0" : "") + temp);
                }
                data = "0x" + sb.ToString().ToUpper(System.Globalization.CultureInfo.CurrentCulture) + (count < ((byte[])obj).Length ? "..." : "");
            }
            else if (obj is DateTime)
            {
                DateTime dt = (DateTime)obj;
                // Builds year-month-day hour:minute:second.millisecond with zero padding; for
                // example hour 9, minute 5, second 0 and millisecond 42 give "09:05:00.042". The
                // year is not padded.
                data = dt.Year.ToString() + "-" + GetFormattedValue(dt.Month) + "-" + GetFormattedValue(dt.Day) + " " + GetFormattedValue(dt.Hour) + ":" + GetFormattedValue(dt.Minute) + ":" + GetFormattedValue(dt.Second) + "." + GetFormattedValue(dt.Millisecond, 3);
            }
            else if (obj is string)
            {
                // Prefix tests use a lower-cased copy so prefixes in any letter case count as
                // links, while the anchor keeps the original text.
                string objStr = obj.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture);
                if (Common.Formatting.Helpers.StringUtility.StartsWith(objStr, "http://") || Common.Formatting.Helpers.StringUtility.StartsWith(objStr, "www.") ||
                    Common.Formatting.Helpers.StringUtility.StartsWith(objStr, "mailto://") || Common.Formatting.Helpers.StringUtility.StartsWith(objStr, "ftp://") ||
                    Common.Formatting.Helpers.StringUtility.StartsWith(objStr, "file://"))
                {
                    data = Common.Formatting.Helpers.StringUtility.Format("<a href=\"{0}\">{0}</a>", obj.ToString());
                }
                else if (objStr.StartsWith("<a href="))
                {
                    // Values already starting with "<a href=" are passed through unencoded so
                    // stored anchors stay clickable.
                    data = obj.ToString();
                }
                else
                {
                    data = HttpUtility.HtmlEncode(obj.ToString());
                }
            }
            else
            {
                data = HttpUtility.HtmlEncode(obj.ToString());
            }
            // The value fills {0} and the cell style fills {1} of the td template.
            outputFormat = Common.Formatting.Helpers.StringUtility.Format(outputFormat, data, HTML_TD_CLASS);
            return outputFormat;
        }

        /// <summary>
        /// Puts html on the clipboard in the Windows CF_HTML format, whose header gives byte
        /// offsets of the whole document and of the fragment, together with the same markup as
        /// plain text. The fragment is the part between "&lt;body&gt;" and "&lt;/body&gt;", so html
        /// is expected to contain both markers. Passing true to SetDataObject keeps the data on the
        /// clipboard after the application exits.
        /// </summary>
        internal static void CopyHtmlToClipboard(string html)
        {
            Encoding enc = System.Text.Encoding.Default;
            string withoutTags = html;

            // Each offset is printed as exactly six digits, so the header has the same byte length
            // whatever the numbers are; formatting it with zeros below therefore gives its final
            // length.
            string header = "Version:0.9\r\n" +
                            "StartHTML:{0:000000}\r\n" +
                            "EndHTML:{1:000000}\r\n" +
                            "StartFragment:{2:000000}\r\n" +
                            "EndFragment:{3:000000}\r\n";

            string htmlFragment = html.Substring(0, html.IndexOf("<body>") + 6);
            string htmlEnd = html.Substring(html.IndexOf("</body>"));

            // Offsets count bytes in Encoding.Default, the charset the page declares. With
            // six-digit fields the header is 89 bytes. For a 200-byte part up to <body>, 300 bytes
            // of table and a 30-byte tail, StartHTML is 89, StartFragment 289, EndFragment 589 and
            // EndHTML 619.
            int headerLength = enc.GetByteCount(Common.Formatting.Helpers.StringUtility.Format(header, 0, 0, 0, 0));
            int htmlFragmentLength = enc.GetByteCount(htmlFragment);
            int htmlEndLength = enc.GetByteCount(htmlEnd);
            int htmlBetweenLength = enc.GetByteCount(html) - htmlFragmentLength - htmlEndLength;
            // Offsets are measured from the start of the combined string, so StartHTML equals the
            // header length itself.
            html = Common.Formatting.Helpers.StringUtility.Format(header, headerLength, headerLength + htmlFragmentLength + htmlBetweenLength + htmlEndLength, headerLength + htmlFragmentLength, headerLength + htmlFragmentLength + htmlBetweenLength) + html;

            try
            {
                DataObject o = new DataObject();
                o.SetData(DataFormats.Html, html);
                // The text format receives the original markup without the CF_HTML header.
                o.SetData(DataFormats.Text, withoutTags);
                Clipboard.SetDataObject(o, true);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Error("Error saving data as html");
                AddinLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Copies the grid as HTML with no query line above the table.
        /// </summary>
        internal static void CopyGridToClipboardAsHtml(GridEX grid)
        {
            CopyGridToClipboardAsHtml(grid, null);
        }

        /// <summary>
        /// Renders the grid's displayed rows to an in-memory HTML page, with query above the table
        /// when given, and places it on the clipboard in HTML and text formats. An unsupported data
        /// source returns before anything is copied.
        /// </summary>
        internal static void CopyGridToClipboardAsHtml(GridEX grid, string query)
        {
            DataSet dataset;

            DataTable table = grid.DataSource as DataTable;

            if (table != null)
            {
                dataset = new DataSet();
                dataset.Tables.Add(table.Copy());
            }
            else
            {
                DataSet set = grid.DataSource as DataSet;

                if (set != null)
                {
                    dataset = set.Copy();
                }
                else
                {
                    DataView view = grid.DataSource as DataView;

                    if (view != null)
                    {
                        dataset = new DataSet();
                        dataset.Tables.Add(view.ToTable());
                    }
                    else
                    {
                        return;
                    }
                }
            }

            foreach (DataTable tbl in dataset.Tables)
            {
                if (tbl.Columns != null && tbl.Columns.Contains(FILTER_COLUMN_NAME))
                {
                    tbl.Columns.Remove(FILTER_COLUMN_NAME);
                }
            }

            // A null writer makes GetHtmlTable return the markup instead of streaming it.
            CopyHtmlToClipboard(GetHtmlTable(grid, null, query));
        }

        /// <summary>
        /// Saves the grid as HTML with no query line above the table.
        /// </summary>
        internal static void SaveGridAsHtml(GridEX grid, Form form)
        {
            SaveGridAsHtml(grid, form, null);
        }

        /// <summary>
        /// Asks for a file name and streams the grid's displayed rows as HTML straight into that
        /// file, encoded with Encoding.Default to match the declared charset. An unsupported data
        /// source or a cancelled dialog returns without writing; write errors are logged, not shown
        /// to the user.
        /// </summary>
        internal static void SaveGridAsHtml(GridEX grid, Form form, string query)
        {
            StreamWriter writer = null;
            DataSet dataset = null;

            if (grid.DataSource is DataTable)
            {
                if (((DataTable)grid.DataSource).DataSet != null)
                {
                    dataset = ((DataTable)grid.DataSource).DataSet.Copy();
                }
                else if (((DataTable)grid.DataSource).DefaultView != null)
                {
                    dataset = new DataSet();
                    dataset.Tables.Add(((DataTable)grid.DataSource).DefaultView.ToTable());
                }
            }
            else if (grid.DataSource is DataSet)
            {
                dataset = ((DataSet)grid.DataSource).Copy();
            }
            else if (grid.DataSource is DataView)
            {
                dataset = new DataSet();
                dataset.Tables.Add(((DataView)grid.DataSource).ToTable());
            }
            else
            {
                return;
            }

            if (dataset != null)
            {
                foreach (DataTable dataTable in dataset.Tables)
                {
                    if (dataTable.Columns != null)
                    {                        
                        if (dataTable.Columns.Contains(FILTER_COLUMN_NAME))
                        {
                            dataTable.Columns.Remove(FILTER_COLUMN_NAME); 
                        }
                        if (dataTable.Columns.Contains("Visible"))
                        {
                            dataTable.Columns.Remove("Visible");
                        }
                        if (dataTable.Columns.Contains("ColumnValues"))
                        {
                            dataTable.Columns.Remove("ColumnValues");
                        }                        
                    }
                }
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "HTML Files (*.HTML)|*.html|All files (*.*)|*.*";
            dlg.Title = "Save Resultset as HTML|All files (*.*)|*.*";
            // Starts browsing in the application folder under the user's Documents folder.
            dlg.InitialDirectory = dlg.InitialDirectory = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), APP_FOLDER);
            
            // Raised only for the duration of the modal dialog.
            GridExportingWindowOpened = true;
            
            DialogResult res = dlg.ShowDialog(form);

            GridExportingWindowOpened = false;

            if (res == DialogResult.Cancel) { return; }

            try
            {
                // The file is overwritten, not appended to; the using block closes it even when
                // rendering throws.
                using (writer = new StreamWriter(dlg.FileName, false, Encoding.Default))
                {
                    // The returned string is empty here because every piece went to the writer.
                    GetHtmlTable(grid, writer, query);

                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Error("Error saving data as html");
                AddinLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Routes each piece of output: with no writer it is buffered in bldr for the caller to
        /// return; otherwise it is written to the stream and bldr stays untouched. This lets the
        /// same rendering code serve both clipboard and file exports.
        /// </summary>
        private static void WriteString(StringBuilder bldr, StreamWriter writer, string str)
        {
            if (writer == null)
            {
                bldr.Append(str);
            }
            else
            {
                writer.Write(str);
            }
        }

        private static string GetGridAsCSV(GridEX grid, StreamWriter writer)
        {
            return null;
        }

        /// <summary>
        /// Writes table as comma-separated lines with CRLF endings, column names first, leaving out
        /// the filter, Visible and ColumnValues columns. The header is emitted while handling the
        /// first row, so an empty table produces no output at all. It writes to writer when one is
        /// given and otherwise returns the text.
        /// </summary>
        private static string GetTableAsCSV(System.Data.DataTable table, StreamWriter writer)
        {
            StringBuilder bldr = new StringBuilder();
            int i = 0;
            string format;

            foreach (DataRow row in table.Rows)
            {
                if (i == 0)
                {
                    for (int j = 0; j < table.Columns.Count; j++)
                    {
                        string colName = table.Columns[j].ColumnName;

                        if (colName != FILTER_COLUMN_NAME && colName != "Visible" && colName != "ColumnValues")
                        {
                            WriteString(bldr, writer, table.Columns[j].ColumnName);
                            if (j != table.Columns.Count - 1)
                            {
                                WriteString(bldr, writer, ",");
                            }
                        }
                    }
                    WriteString(bldr, writer, "\r\n");
                    i++;
                }

                for (int j = 0; j < table.Columns.Count; j++)
                {
                    string colName = table.Columns[j].ColumnName;

                    if (colName != FILTER_COLUMN_NAME && colName != "Visible" && colName != "ColumnValues")
                    {
                        // Values are quoted when they contain a comma or come from a string
                        // column, so a numeric value whose text contains a comma is quoted as
                        // well.
                        if (row[table.Columns[j]].ToString().IndexOf(",") >= 0 || table.Columns[j].DataType == typeof(string))
                        {
                            format = "\"";
                        }
                        else
                        {
                            format = "";
                        }

                        // Trailing whitespace is trimmed, and inside quotes each quote is doubled,
                        // so ab"c becomes "ab""c".
                        string value = row[table.Columns[j]].ToString().TrimEnd();
                        if (format.Length > 0)
                        {
                            value = value.Replace("\"", "\"\"");
                        }

                        WriteString(bldr, writer, format + value + format);

                        if (j != table.Columns.Count - 1)
                        {
                            WriteString(bldr, writer, ",");
                        }
                    }
                }
                WriteString(bldr, writer, "\r\n");
            }
            return bldr.ToString();
        }

        /// <summary>
        /// Copies the grid's displayed record rows as CSV. The source table is cloned, which copies
        /// its columns but no rows, then each grid row backed by a DataRowView is added by value.
        /// The output therefore follows the grid's rows rather than the table's, and the source is
        /// left unchanged.
        /// </summary>
        internal static void CopyGridToClipboardAsCSV(GridEX grid)
        {
            DataSet dataset = new DataSet();

            if (grid.DataSource is DataTable)
            {
                dataset.Tables.Add(((DataTable)grid.DataSource).Clone());
            }
            else if (grid.DataSource is DataSet)
            {
                dataset.Tables.Add(((DataSet)grid.DataSource).Tables[0].Clone());
            }
            else if (grid.DataSource is DataView)
            {
                dataset.Tables.Add(((DataView)grid.DataSource).ToTable().Clone());
            }
            else
            {
                return;
            }

            for (int i = 0; i < grid.RowCount; i++)
            {
                GridEXRow row = grid.GetRow(i);

                if (row != null)
                {
                    DataRowView dataRow = row.DataRow as DataRowView;

                    if (dataRow != null)
                    {
                        DataRow newRow = dataRow.Row;

                        // Adding the ItemArray copies the values into a new row; adding the
                        // DataRow itself would fail because it already belongs to the source
                        // table.
                        dataset.Tables[0].Rows.Add(newRow.ItemArray);
                    }
                }
            }

            if (dataset == null || dataset.Tables.Count <= 0) { return; }

            string csv = GetTableAsCSV(dataset.Tables[0], null);

            try
            {
                // Clipboard errors are logged only, not shown to the user.
                Clipboard.SetDataObject(csv);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Error("Error copying csv to clipboard");
                AddinLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Asks for a file, then writes the grid's displayed record rows to it as CSV. The dialog's
        /// own overwrite prompt is turned off; an existing file is instead detected by trying to
        /// create it, and the user is asked then.
        /// </summary>
        internal static void SaveGridAsCSV(GridEX grid, Form form)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "CSV Files (*.CSV)|*.csv";
            dlg.Title = "Save Resultset as CSV";
            dlg.InitialDirectory = dlg.InitialDirectory = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), APP_FOLDER);
            dlg.CheckFileExists = false;
            dlg.OverwritePrompt = false;

            GridExportingWindowOpened = true;
            DialogResult res = dlg.ShowDialog(form);
            GridExportingWindowOpened = false;

            if (res == DialogResult.Cancel) { return; }

            // Built only after the dialog, so cancelling does no data work; cloning and row
            // copying follow CopyGridToClipboardAsCSV.
            DataSet dataset = new DataSet();

            if (grid.DataSource is DataTable)
            {
                dataset.Tables.Add(((DataTable)grid.DataSource).Clone());
            }
            else if (grid.DataSource is DataSet)
            {
                dataset.Tables.Add(((DataSet)grid.DataSource).Tables[0].Clone());
            }
            else if (grid.DataSource is DataView)
            {
                dataset.Tables.Add(((DataView)grid.DataSource).ToTable().Clone());
            }
            else
            {
                return;
            }

            for (int i = 0; i < grid.RowCount; i++)
            {
                GridEXRow row = grid.GetRow(i);

                if (row != null)
                {
                    DataRowView dataRow = row.DataRow as DataRowView;

                    if (dataRow != null)
                    {
                        DataRow newRow = dataRow.Row;

                        dataset.Tables[0].Rows.Add(newRow.ItemArray);
                    }
                }
            }

            FileStream file;
            
			try
			{
                // CreateNew throws IOException when the file already exists, which leads to the
                // replace question.
                file = new FileStream(dlg.FileName, FileMode.CreateNew);
			}
			catch (IOException)
			{
				try
				{
					// Yes reopens the file with Create, which truncates it; No or Cancel returns
					// without writing. An IOException from this reopen, such as a locked file,
					// shows an access message instead.
					if (AddinMessage.Instance.Question(Common.Formatting.Helpers.StringUtility.Format(Properties.GuiStrings.GRID_FILE_REPLACE, dlg.FileName), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
					{
                        file = new FileStream(dlg.FileName, FileMode.Create);
					}
					else
					{
						return;
					}
				}
				catch (IOException)
				{
					AddinMessage.Instance.Info(Properties.GuiStrings.GRID_FILE_ACCESS_ERROR);
					return;
				}
			}

            StreamWriter writer = new StreamWriter(file);
            // Because a writer is given, the CSV is streamed to the file and csv comes back empty,
            // so the following Write adds nothing.
            string csv = GetTableAsCSV(dataset.Tables[0], writer);            
            writer.Write(csv);
            // Closing the writer flushes buffered text before the file stream is closed.
            writer.Close();
            file.Close();
        }

        /// <summary>
        /// Builds a one-table DataSet from the grid's displayed record rows and serializes it with
        /// DataSet.WriteXml as data only, without a schema. Only the filter column is removed here;
        /// Visible and ColumnValues stay. An unsupported data source yields an empty string.
        /// </summary>
        private static string GetGridXML(GridEX grid)
        {
            DataSet dataset = new DataSet();

            if (grid.DataSource is DataTable)
            {
                dataset.Tables.Add(((DataTable)grid.DataSource).Clone());
            }
            else if (grid.DataSource is DataSet)
            {
                dataset.Tables.Add(((DataSet)grid.DataSource).Tables[0].Clone());
            }
            else if (grid.DataSource is DataView)
            {
                dataset.Tables.Add(((DataView)grid.DataSource).ToTable().Clone());
            }
            else
            {
                return string.Empty;
            }

            for (int i = 0; i < grid.RowCount; i++)
            {
                GridEXRow row = grid.GetRow(i);

                if (row != null)
                {
                    DataRowView dataRow = row.DataRow as DataRowView;

                    if (dataRow != null)
                    {
                        DataRow newRow = dataRow.Row;

                        dataset.Tables[0].Rows.Add(newRow.ItemArray);
                    }
                }
            }

            MemoryStream ms = new MemoryStream();

            foreach (DataTable table in dataset.Tables)
            {
                if (table.Columns.Contains(FILTER_COLUMN_NAME))
                {
                    table.Columns.Remove(FILTER_COLUMN_NAME);
                }
            }

            dataset.WriteXml(ms);
            ms.Flush();
            // The stream is rewound so the reader sees all the XML just written.
            ms.Position = 0;

            StreamReader reader = new StreamReader(ms);
            string xmltext = reader.ReadToEnd();
            ms.Close();
            reader.Close();

            return xmltext;
        }

        /// <summary>
        /// Copies the grid's XML as clipboard text; errors are logged, not shown.
        /// </summary>
        internal static void CopyGridToClipboardAsXml(GridEX grid)
        {
            try
            {
                Clipboard.SetDataObject(GetGridXML(grid));
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Error("Error Getting XML to clipboard");
                AddinLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Asks for a file, then writes the grid's displayed record rows as XML with the filter,
        /// Visible and ColumnValues columns removed. Rows are copied by value into a cloned table,
        /// as in the CSV export.
        /// </summary>
        internal static void SaveGridAsXml(GridEX grid, Form form)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "XML Files (*.XML)|*.xml";
            dlg.Title = "Save Resultset as XML";
            dlg.InitialDirectory = dlg.InitialDirectory = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), APP_FOLDER);

            GridExportingWindowOpened = true;
            DialogResult res = dlg.ShowDialog(form);
            GridExportingWindowOpened = false;

            if (res == DialogResult.Cancel) { return; }

            DataSet dataset = new DataSet();

            if (grid.DataSource is DataTable)
            {
                dataset.Tables.Add(((DataTable)grid.DataSource).Clone());
            }
            else if (grid.DataSource is DataSet)
            {
                dataset.Tables.Add(((DataSet)grid.DataSource).Tables[0].Clone());
            }
            else if (grid.DataSource is DataView)
            {
                dataset.Tables.Add(((DataView)grid.DataSource).ToTable().Clone());
            }
            else
            {
                return;
            }

            for (int i = 0; i < grid.RowCount; i++)
            {
                GridEXRow row = grid.GetRow(i);

                if (row != null)
                {
                    DataRowView dataRow = row.DataRow as DataRowView;

                    if (dataRow != null)
                    {
                        DataRow newRow = dataRow.Row;

                        dataset.Tables[0].Rows.Add(newRow.ItemArray);
                    }
                }
            }

            foreach (DataTable dataTable in dataset.Tables)
            {
                if (dataTable.Columns != null)
                {
                    if (dataTable.Columns.Contains(FILTER_COLUMN_NAME))
                    {
                        dataTable.Columns.Remove(FILTER_COLUMN_NAME);
                    }
                    if (dataTable.Columns.Contains("Visible"))
                    {
                        dataTable.Columns.Remove("Visible");
                    }
                    if (dataTable.Columns.Contains("ColumnValues"))
                    {
                        dataTable.Columns.Remove("ColumnValues");
                    }
                }
            }

            // WriteSchema embeds the table schema so column types survive a later ReadXml; the
            // chosen file is overwritten after the dialog's default overwrite prompt.
            dataset.WriteXml(dlg.FileName, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Turns the grid's selected items into tab-separated lines ending in "\n", one line per
        /// item, with strings in single quotes, binary values as 0x hex and other values as the
        /// grid shows them. Selected items that are not records, such as group rows, become empty
        /// lines.
        /// </summary>
        internal static string CopyGridSelectedItems(GridEX grid)
        {
            StringBuilder bldr = new StringBuilder();
            string delimiter = "\t";

            if (delimiter.Length == 0)
            {
                delimiter = "\t";
            }
            string enclosingQuotes = "'";
            int filterIndex = -1;
            // The filter column's position in the root table is looked up once so its cell can be
            // left out of each line.
            if (grid.RootTable.Columns.Contains(FILTER_COLUMN_NAME))
            {
                filterIndex = grid.RootTable.Columns[FILTER_COLUMN_NAME].Index;
            }            

            foreach (GridEXSelectedItem item in grid.SelectedItems)
            {
                if (item.RowType != RowType.Record) 
                {
                    bldr.Append("\n");
                    continue; 
                }
                
                GridEXRow row = item.GetRow();

                for (int j = 0; j < row.Cells.Count; j++)
                {
                    if (filterIndex > 0 && j == filterIndex)
                    {
                        continue;
                    }
                    
                    GridEXCell cell = row.Cells[j];

                    if (cell.Column.Type == typeof(string))
                    {
                        // Embedded single quotes are doubled, so it's is written as 'it''s'.
                        bldr.Append(enclosingQuotes + cell.Text.Replace("'", "''") + enclosingQuotes);
                    }
                    else if (cell.Column.Type == typeof(byte[]))
                    {
                        StringBuilder temp = new StringBuilder();
                        temp.Append("0x");

                        // An image value is saved as BMP and those bytes are written; any other
                        // value of a binary column is read as an array of bytes. Each byte becomes
                        // two lowercase hex digits.
                        if (cell.Value is Bitmap)
                        {
                            MemoryStream ms = new MemoryStream();
                            (cell.Value as Bitmap).Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                            foreach (byte element in ms.ToArray())
                            {
                                temp.Append(Common.Formatting.Helpers.StringUtility.Format("{0:x2}", element));
                            }
                        }
                        else
                        {
                            foreach (byte element in (System.Array)cell.Value)
                            {
                                temp.Append(Common.Formatting.Helpers.StringUtility.Format("{0:x2}", element));
                            }
                        }
                        bldr.Append(temp);
                    }
                    else
                    {
                        bldr.Append(cell.Text);
                    }

                    // Delimiters go only between cells, so a row of three cells gets two tabs.
                    if (j != (row.Cells.Count - 1))
                    {
                        bldr.Append(delimiter);
                    }
                }

                bldr.Append("\n");
            }

            return bldr.ToString();
        }

        #region Private Functions

        /// <summary>
        /// Cancels adding a group whose column already groups the root table and warns the user;
        /// removals and other changes go through unchanged. It is attached by
        /// DisableGroupingBySameColumn.
        /// </summary>
        private static void grid_GroupsChanging(object sender, GroupsChangingEventArgs e)
        {
            GridEX grid = sender as GridEX;

            // Changes on senders that are not grids or have no root table are allowed without
            // checks.
            if (grid == null || grid.RootTable == null)
            {
                return;
            }

            if (e.Action == GroupChangeAction.Add)
            {
                foreach (GridEXGroup gridGroup in grid.RootTable.Groups)
                {
                    if (gridGroup.Column == e.Group.Column)
                    {
                        e.Cancel = true;
                        AddinMessage.Instance.Warning(Properties.GuiStrings.ERROR_GRID_COLUMN_GROUPING, MessageBoxButtons.OK);
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
