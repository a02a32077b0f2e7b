/*
 * Converts a DataTable of query results into several export formats: an XML document, CSV text, an
 * HTML page, a T-SQL IN list and batched INSERT statements, and can also place HTML on the
 * clipboard. The XML, CSV, HTML and INSERT paths recover each display column name by stripping a
 * suffix whose length matches the column's zero-based index. HTML output passes through
 * WriteString, so each piece goes either to a caller's StreamWriter or to an internal
 * StringBuilder. GetTableRow and GetTableCell build rows and cells, and GetFormattedValue pads
 * date parts. The IN and INSERT builders share GetCellValueForTsql, which turns each cell into a
 * T-SQL literal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraTreeList.Nodes;
using System.Xml;
using System.Reflection;
using System.Web;
using SelsaRen.Complete.Types;
using System.Windows;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Complete
{
    /// <summary>
    /// All members are static, and the only shared state is the style constants used by the HTML
    /// methods.
    /// </summary>
    public static class ExecutionResults
    {
        /// <summary>
        /// HTML table header style
        /// </summary>
        private const string HTML_HDR_CLASS = "font-weight:bold;background-color:LightSteelBlue;font-size:14;";

        /// <summary>
        /// HTML table style
        /// </summary>
        private const string HTML_TABLE_CLASS = "font-size:10; font-family: Lucida-Console; border-width: 4px; cell-spacing:0px; cell-padding:2px;";

        /// <summary>
        /// HTML table border with
        /// </summary>
        private const string HTML_BORDER_WIDTH = "0";

        /// <summary>
        /// HTML row style
        /// </summary>
        private const string HTML_ROW_CLASS = "background-color:#DDDDDD;font-size:12;";

        /// <summary>
        /// HTML alternate row style
        /// </summary>
        private const string HTML_ALT_ROW_CLASS = "background-color:White;font-size:12;";

        /// <summary>
        /// HTML table cell style
        /// </summary>
        private const string HTML_TD_CLASS = "font-family: Tahoma;font-size;10;";

        /// <summary>
        /// Gets the grid XML.
        /// </summary>
        /// <param name="table">The table.</param>
        public static string GetGridXml(DataTable table)
        {
            var mStream = new MemoryStream();
            string resultXml = "";
            // XmlWriter settings
            var settings = new XmlWriterSettings();

            settings.Indent = true;
            settings.IndentChars = "    ";
            // CloseOutput makes disposing the writer close mStream, which is why the stream is
            // rewound and read inside the using block and not after it.
            settings.CloseOutput = true;
            settings.OmitXmlDeclaration = true;

            // Create the writer for the XML output
            using (var writer = XmlWriter.Create(mStream, settings))
            {
                // Write the root element for a new document
                writer.WriteStartElement("NewDataSet");

                // Write a node for each row
                foreach (DataRow row in table.Rows)
                {
                    // The counter is reset for every row because it both indexes ItemArray and
                    // drives the suffix stripping of the matching column name.
                    int colNumber = 0;
                    writer.WriteStartElement("GridResults");

                    foreach (DataColumn dc in table.Columns)
                    {
                        // Removes as many trailing characters as colNumber has decimal digits, so
                        // 'Price3' at index 3 becomes 'Price' and 'Qty12' at index 12 becomes
                        // 'Qty'. The removed characters are not checked, and a name shorter than
                        // that count makes Remove throw ArgumentOutOfRangeException.
                        string col = dc.ColumnName.Remove(dc.ColumnName.Length - colNumber.ToString().Length, colNumber.ToString().Length);
                        // DBNull cells render through ToString as an empty string, so they become
                        // empty elements.
                        writer.WriteElementString(col, row.ItemArray[colNumber++].ToString());
                    }
                    writer.WriteEndElement();
                }

                // Close the root element
                writer.WriteEndElement();

                // Write the XML to the stream
                writer.Flush();
                // Rewinding is required because the writer leaves the position at the end, and
                // reading from there would return nothing.
                mStream.Position = 0;

                resultXml = new StreamReader(mStream).ReadToEnd();
            }
            // For a table with no rows the result is just the self-closing root element
            // <NewDataSet />.
            return resultXml;
        }

        /// <summary>
        /// Gets the table as CSV.
        /// </summary>
        /// <param name="table">The table.</param>
        public static string GetTableAsCsv(DataTable table)
        {
            var csv = new StringBuilder();

            // Quotes a field only when it holds a comma, double quote, CR or LF, and doubles any
            // inner quotes: a,b becomes "a,b" and say "hi" becomes "say ""hi""". Other fields pass
            // through unchanged.
            Func<string, string> quote = s => s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
            int colnumber = 0;
            // colnumber is read for the start index and then incremented in the count argument, so
            // both arguments see the same index. ToArray runs the query once, which keeps the
            // counter in step with the columns.
            string[] columnNames = table.Columns.Cast<DataColumn>().
                                      Select(column => column.ColumnName.Remove(column.ColumnName.Length - colnumber.ToString().Length, colnumber++.ToString().Length)).
                                      Select(quote).
                                      ToArray();

            csv.AppendLine(string.Join(",", columnNames));

            foreach (DataRow row in table.Rows)
            {
                // Cells are written in column order, and a DBNull cell becomes an empty field.
                string[] fields = row.ItemArray.Select(field => quote(field.ToString())).ToArray();
                csv.AppendLine(string.Join(",", fields));
            }

            return csv.ToString();
        }

        /// <summary>
        /// Writes the string into memory stream or string builder depending on existence of writer
        /// </summary>
        /// <param name="bldr">StringBuilder to use</param>
        /// <param name="writer">StreamWriter to use</param>
        /// <param name="str">String to write in string builder or stream writer</param>
        private static void WriteString(StringBuilder bldr, StreamWriter writer, string str)
        {
            // When a writer is given, text goes only to the stream and the builder stays empty, so
            // GetHtmlTable then returns an empty string.
            if (writer == null)
            {
                bldr.Append(str);
            }
            else
            {
                writer.Write(str);
            }
        }
        /// <summary>
        /// Gets the HTML table.
        /// </summary>
        /// <param name="writer">The string writer to preload dump to</param>
        /// <param name="table">The table.</param>
        /// <param name="query">The query.</param>
        public static string GetHtmlTable(StreamWriter writer, DataTable table, string query)
        {
            StringBuilder bldr = new StringBuilder();

            WriteString(bldr, writer, "<html>\r\n");
            WriteString(bldr, writer, "<head>\r\n");
            // The declared charset is the web name of Encoding.Default, the same encoding
            // CopyHtmlToClipboard uses to measure byte offsets.
            WriteString(bldr, writer, "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + Encoding.Default.WebName + "\">\r\n");
            WriteString(bldr, writer, "</head>\r\n");
            // The query is HTML-encoded into a div above the table. Both branches emit the literal
            // '<body>' that CopyHtmlToClipboard searches for.
            if (query != null)
            {
                WriteString(bldr, writer, StringUtility.Format("<body><div>{0}</div>\r\n", HttpUtility.HtmlEncode(query)));
            }
            else
            {
                WriteString(bldr, writer, "<body>\r\n");
            }
            WriteString(bldr, writer, StringUtility.Format("<table border=\"{0}\" style=\"{1}\">\r\n", HTML_BORDER_WIDTH, HTML_TABLE_CLASS));
            // write the header
            WriteString(bldr, writer, "\t<thead><tr>\r\n");
            int colNumber = 0;
            foreach (DataColumn dc in table.Columns)
            {
                // Uses the same suffix stripping as GetGridXml, and the header text is
                // HTML-encoded.
                string col = dc.ColumnName.Remove(dc.ColumnName.Length - colNumber.ToString().Length, colNumber.ToString().Length);
                colNumber++;
                WriteString(bldr, writer, StringUtility.Format("\t\t<th style=\"{1}\">{0}</th>\r\n", HttpUtility.HtmlEncode(col), HTML_HDR_CLASS));
            }
            WriteString(bldr, writer, "\t</tr></thead>\r\n");
            WriteString(bldr, writer, "\t<tbody>\r\n");
            // write the rows
            long rows = 0;
            // rows counts only the rows actually written, so the stripes alternate in output
            // order. It is narrowed to int for GetTableRow.
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                if (row != null)
                {
                    GetTableRow(row, (int)(rows++), bldr, writer);
                }
            }
            WriteString(bldr, writer, "\t</tbody>\r\n");
            WriteString(bldr, writer, "</table>\r\n");
            WriteString(bldr, writer, "</body>\r\n");
            WriteString(bldr, writer, "</html>\r\n");
            // Returns the whole page, or an empty string when a writer received it.
            return bldr.ToString();
        }

        /// <summary>
        /// Copies the HTML to clipboard.
        /// </summary>
        /// <param name="html">The HTML.</param>
        public static void CopyHtmlToClipboard(string html)
        {
            // Builds the Windows CF_HTML clipboard format, in which a header of byte offsets,
            // measured with Encoding.Default, comes before the page.
            Encoding enc = Encoding.Default;
            var textHtml = html;

            // The header runs through the end of '<body>' (6 characters), and the tail starts at
            // '</body>'. If '</body>' is absent, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException outside the try block.
            var bodyHeader = html.Substring(0, html.IndexOf("<body>", StringComparison.Ordinal) + 6);
            var bodyTail = html.Substring(html.IndexOf("</body>", StringComparison.Ordinal));

            // Generate preamble based on all 0-filled numeric to integer constants.
            int preambleLength = enc.GetByteCount(StringUtility.Format("Version:0.9\r\nStartHTML:{0:000000}\r\nEndHTML:{1:000000}\r\nStartFragment:{2:000000}\r\nEndFragment:{3:000000}\r\n", 0, 0, 0, 0));

            // The preamble is measured with zero values because each offset is padded to six
            // digits, so its length equals the final header's: 13+18+16+22+20 = 89 bytes.
            int bodyHeaderLen = enc.GetByteCount(bodyHeader);
            int bodyTailLen = enc.GetByteCount(bodyTail);

            // tableLen covers everything between the two markers, which is the fragment that paste
            // targets take.
            int tableLen = enc.GetByteCount(html) - bodyHeaderLen - bodyTailLen;

            // Example: an 89-byte preamble, a 60-byte header, a 500-byte table and a 20-byte tail
            // give StartHTML 000089, StartFragment 000149, EndFragment 000649 and EndHTML 000669.
            html = StringUtility.Format("Version:0.9\r\nStartHTML:{0:000000}\r\nEndHTML:{1:000000}\r\nStartFragment:{2:000000}\r\nEndFragment:{3:000000}\r\n", preambleLength, preambleLength + bodyHeaderLen + tableLen + bodyTailLen, preambleLength + bodyHeaderLen, preambleLength + bodyHeaderLen + tableLen) + html;
            try
            {
                var dataObject = new System.Windows.Forms.DataObject();

                // The HTML format carries the offset header, while the Text format gets the
                // unprefixed markup kept in textHtml.
                dataObject.SetData(DataFormats.Html, html);
                dataObject.SetData(DataFormats.Text, textHtml);

                // Passing true keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(dataObject, true);
            }
            catch (Exception ex)
            {
                // Failures while setting the clipboard are logged and not rethrown, so the caller
                // gets no error.
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Gets a row for the table in HTML code.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="rowNumber">The row number.</param>
        /// <param name="bldr">The string builder.</param>
        /// <param name="writer">The text writer.</param>
        private static void GetTableRow(DataRow row, int rowNumber, StringBuilder bldr, StreamWriter writer)
        {
            // Even-numbered rows take the grey style and odd rows the white one.
            WriteString(bldr, writer, StringUtility.Format("\t\t<tr style=\"{0}\">\r\n", (rowNumber % 2 == 0) ? HTML_ROW_CLASS : HTML_ALT_ROW_CLASS));
            foreach (object obj in row.ItemArray)
            {
                WriteString(bldr, writer, GetTableCell(obj));
            }
            WriteString(bldr, writer, "\t\t</tr>\r\n");
        }

        /// <summary>
        /// Zero-pads the invariant-culture digits to the given length: 7 gives '07', and 5 with
        /// length 3 gives '005'. Longer values are left as they are.
        /// </summary>
        private static string GetFormattedValue(int value, int length = 2)
        {
            string formattedValue = value.ToString(CultureInfo.InvariantCulture);
            if (formattedValue.Length < length)
            {
                formattedValue = formattedValue.PadLeft(length, '0');
            }
            return formattedValue;
        }

        /// <summary>
        /// Gets the HTML formatted table cell.
        /// </summary>
        /// <param name="obj">The cell object to format.</param>
        private static string GetTableCell(object obj)
        {
            string str = "\t\t\t<td style=\"{1}\">{0}</td>\r\n";
            string value;
            // Both DBNull and null show as the literal text {NULL}.
            if (obj == DBNull.Value || obj == null)
            {
                value = "{NULL}";
            } else if (obj is Array)
            {
                string hex;

                //is byte array
                StringBuilder bldr = new StringBuilder();
                // Any Array is cast to byte[], so other array types throw InvalidCastException. At
                // most the first 49 bytes are written, each as two hex digits.
                for (int i = 0; i < Math.Min(49, ((byte[])obj).Length); i++)
                {
                    hex = StringUtility.Format("{0:x}", ((byte[])obj)[i]);
                    bldr.Append(((hex.Length == 1) ? "0" : string.Empty) + hex);
                }
                // The hex is upper-cased, and '...' is appended when the array holds more than 50
                // bytes. For example, {0x0A, 0xFF} renders as 0x0AFF.
                value = "0x" + bldr.ToString().ToUpper(CultureInfo.CurrentCulture) + ((50 < ((byte[])obj).Length) ? "..." : string.Empty);
            } 
            else if (obj is DateTime)
            {
                DateTime val = (DateTime)obj;
                // The value is built by hand so the output does not depend on culture: month 3,
                // day 9 and 14:05:07.042 give -03-09 14:05:07.042 after the year, which is not
                // padded.
                value = val.Year + "-" + GetFormattedValue(val.Month) + "-" + GetFormattedValue(val.Day) + " " +
                        GetFormattedValue(val.Hour) + ":" + GetFormattedValue(val.Minute) + ":" + GetFormattedValue(val.Second) + "." +
                        GetFormattedValue(val.Millisecond, 3);
            }
            else if (obj is string)
            {
                string strObj = obj.ToString().ToLower(CultureInfo.InvariantCulture);

                if (StringUtility.StartsWith(strObj, "http://") ||
                    StringUtility.StartsWith(strObj, "www.") ||
                    StringUtility.StartsWith(strObj, "mailto://") ||
                    StringUtility.StartsWith(strObj, "ftp://") ||
                    StringUtility.StartsWith(strObj, "file://"))
                {
                    // The href is attribute-encoded and the visible text is HTML-encoded.
                    value = StringUtility.Format("<a href=\"{0}\">{1}</a>", HttpUtility.HtmlAttributeEncode(obj.ToString()), HttpUtility.HtmlEncode(obj.ToString()));
                }
                else if (strObj.StartsWith("<a href="))
                {
                    // Text that already starts with an anchor tag is emitted unencoded, as markup.
                    value = obj.ToString();
                }
                else
                {
                    value = HttpUtility.HtmlEncode(obj.ToString());
                }
            } 
            else
            {
                value = HttpUtility.HtmlEncode(obj.ToString());
            }
            // {0} receives the value and {1} the cell style.
            str = StringUtility.Format(str, value, HTML_TD_CLASS);
            return str;
        }

        /// <summary>
        /// Gets the cell value from an object based on its TSQL data type
        /// </summary>
        /// <param name="tempObj">uncasted datatabale cell object</param>
        /// <returns>TSQL value of the object, e.g. 'aaa' for string type object or 1 for boolean type object</returns>
        private static string GetCellValueForTsql(Object tempObj)
        {
            Type type = tempObj.GetType();
            var isNullProperty = type.GetProperty("IsNull");
            bool isNull = false;

            if (isNullProperty != null)
            {
                // Types from System.Data.SqlTypes expose IsNull. Reading it through reflection
                // lets SQL nulls render as NULL along with null and DBNull.
                isNull = Convert.ToBoolean(isNullProperty.GetValue(tempObj, null));
            }

            if (tempObj == null | tempObj == DBNull.Value | isNull)
                return "NULL";
            
            //try to get CLR type name + fall back to full type name if necessary
            string clrFullType = type.FullName;
            string clrShortType = SqlTypesHelper.GetClrTypeName(clrFullType);
            // The switch key is the helper's short name, or the full type name when the helper
            // returns null or empty.
            if (string.IsNullOrEmpty(clrShortType))
            {
                clrShortType = clrFullType;
            }

            string value = "";
            string prefix = "";
            string postfix = "";

            switch (clrShortType)
            {
                case "byte[]":
                    // The 'byte[]', 'DateTime' and 'bool' cases cast to SqlBinary, SqlDateTime and
                    // SqlBoolean, so any other object reaching them throws InvalidCastException.
                    // Bytes become an unquoted hex literal, so {0x0A, 0xFF} gives 0x0AFF.
                    var binaryValue = (SqlBinary)tempObj;
                    value = "0x" + BitConverter.ToString(binaryValue.Value).Replace("-", "");
                    break;
                case "System.DateTimeOffset":
                    var dateTimeOffsetValue = (DateTimeOffset)tempObj;
                    // zzz appends the UTC offset, as in +02:00. Date values are quoted as string
                    // literals.
                    value = dateTimeOffsetValue.ToString("yyyy-MM-dd HH:mm:ss.fff zzz");
                    prefix = postfix = "'";
                    break;
                case "System.DateTime":
                    var dateTimevalue = (DateTime)tempObj;
                    value = dateTimevalue.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    prefix = postfix = "'";
                    break;
                case "DateTime":
                    var dateValue = (SqlDateTime)tempObj;
                    value = dateValue.Value.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    prefix = postfix = "'";
                    break;
                case "bool":
                    var boolValue = (SqlBoolean)tempObj;
                    // Booleans become an unquoted 1 or 0, matching T-SQL bit values.
                    value = (boolValue.Value) ? "1" : "0";
                    break;
                case "int":
                case "decimal":
                case "long":
                    value = tempObj.ToString();
                    break;
                case "string":
                    value = tempObj.ToString();
                    // Apostrophes are doubled and the N prefix makes a Unicode literal, so O'Brien
                    // becomes N'O''Brien'.
                    if (value.Contains("'"))
                    {
                        //replace single apostrophe with two apostrophes
                        value = value.Replace("'", "''");
                    }
                    prefix = "N'";
                    postfix = "'";
                    break;
                default:
                    // Unlisted types fall back to ToString without quotes.
                    value = tempObj.ToString();
                    break;
            }

            return prefix + value + postfix;
        }


        /// <summary>
        /// Gets tsql IN clause from a datatable
        /// </summary>
        /// <param name="dtData">table</param>
        /// <returns>IN clause string</returns>
        public static string GetTableAsInClause(DataTable dtData)
        {
            // Only the first column of each row is used. Duplicates are dropped by comparing the
            // rendered literals, keeping first-seen order, so values 1, 2, 1 give 'In (1, 2)' and
            // an empty table gives 'In ()'.
            List<string> selectedElements = new List<string>();
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string toSelect = GetCellValueForTsql(dtData.Rows[i][0]);

                if (!selectedElements.Contains(toSelect))
                {
                    selectedElements.Add(toSelect);
                }
            }

            string[] lstToSelect = selectedElements.ToArray();

            return "In (" + String.Join(", ", lstToSelect) + ")";
        }


        /// <summary>
        /// Renders all rows as INSERT ... VALUES statements into the fixed table name TestTable,
        /// one statement per batch of rows. An empty table yields an empty string.
        /// </summary>
        public static string GetTableAsInsertStatement(DataTable dtData)
        {
            StringBuilder sbFirstRow = new StringBuilder();
            bool firstRow = true;
            
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                // A new INSERT header starts at rows 0, 999, 1998 and so on, so each VALUES list
                // holds at most 999 rows, under SQL Server's limit of 1000 row value expressions
                // per INSERT.
                if (i == 0 || i % 999 == 0)
                {
                    sbFirstRow.Append("\r\n");
                    sbFirstRow.Append("Insert Into TestTable (");

                    // write the header
                    int colNumber = 0;
                    foreach (DataColumn column in dtData.Columns)
                    {
                        // Uses the same suffix stripping as the other exports, and each name is
                        // wrapped in square brackets.
                        string columnName = column.ColumnName.Remove(column.ColumnName.Length - colNumber.ToString().Length, colNumber.ToString().Length);
                        colNumber++;
                        sbFirstRow.Append("[");
                        sbFirstRow.Append(columnName);
                        sbFirstRow.Append("]");
                        sbFirstRow.Append(",");
                    }
                    // Drops the comma after the last column name.
                    sbFirstRow.Remove(sbFirstRow.Length - 1, 1);
                    
                    sbFirstRow.Append(")");
                    sbFirstRow.Append("\r\n");
                    sbFirstRow.Append("Values ");
                    // Resetting firstRow keeps the first row of each batch from getting a leading
                    // comma.
                    firstRow = true;
                }

                // Every later row in a batch starts on a new line with a leading comma.
                if (!firstRow)
                {
                    sbFirstRow.Append("\r\n");
                    sbFirstRow.Append(",");
                }

                sbFirstRow.Append("(");

                DataRow row = dtData.Rows[i];

                if (row != null)
                {
                    foreach (object obj in row.ItemArray)
                    {
                        // Each cell is turned into a T-SQL literal, so strings arrive quoted and
                        // nulls as NULL.
                        string value = GetCellValueForTsql(obj);

                        sbFirstRow.Append(value);
                        sbFirstRow.Append(",");
                    }
                    firstRow = false;
                }
                // Drops the comma after the last value before the row tuple is closed.
                sbFirstRow.Remove(sbFirstRow.Length - 1, 1);
                sbFirstRow.Append(")");

            }
            
            // The statements have no terminating semicolons, and each batch begins on a new line.
            return sbFirstRow.ToString();
        }
    }

}
