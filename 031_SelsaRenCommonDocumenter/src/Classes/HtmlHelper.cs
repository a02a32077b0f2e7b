/*
 * Builds HTML fragments for generated documentation pages: table rows and cells, image tags, links
 * to documented database and server objects, and edits to page templates. Templates carry HTML
 * comment markers. DisableBlock and SelectBlock cut marked regions out of a StringBuilder, while
 * ReplaceExtTemplate and PrepareMainExtPropertyString swap a marker for a rendered fragment whose
 * image path is read from the marker or derived. Object links come from looking an object up,
 * checking that it is analyzable or selected, passing its Url through
 * HtmlFilesRelations.Instance.GetNestedPath and wrapping it with MakeHref. The static options
 * field is assigned only by GetImageDir, and the image helpers that read it depend on that call
 * having happened first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Controls.Classes.Msmq;
using SelsaRen.Common.Documenter.Controls.Classes.Sql2005;
using SelsaRen.Common.Scripting;
using SqlObject = SelsaRen.Common.Documenter.Classes.Objects.SqlObject;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Holds no state of its own apart from m_options; each method returns a new string or edits
    /// the StringBuilder it is handed.
    /// </summary>
    public static class HtmlHelper
    {
        // Names the object list pages use: page template placeholders and file names.
        public const string TemplateImageDir = "<!--IMAGE_DIR-->";
        public const string TemplateImageDir32 = "<!--IMAGE_DIR_32-->";
        public const string TemplateOwnerName = "<!--OWNERNAME-->";
        public const string TemplateHrefDbOverview = "<!--HREF_DBOVERVIEW-->";
        public const string TemplateHrefTablesStatisticsSummary = "<!--HREF_TABLES_STATISTICS_SUMMARY-->";
        public const string DboverviewFile = "dboverview.htm";
        public const string TablesFile = "tables.htm";
        public const string TablesStatisticsFileName = "tables_statistics.htm";
        public const string TemplateRowList = "<!--ROW_LIST-->";
        public const string TemplateTotalRows = "<!--TOTAL_ROWS-->";

        /// <summary>
        /// One value shared by every caller in the process. GetImageDir is its only writer.
        /// MakeImageString(string) reads it directly, and the other image helpers and both
        /// ReplaceExtTemplate overloads pass it back into GetImageDir. Until some GetImageDir call
        /// has run, those members dereference a null field and throw NullReferenceException.
        /// </summary>
        private static SelsaRen.Common.Documenter.Classes.Options.DocOptions m_options;

        /// <summary>
        /// Both delimiters end in a newline, so each assembled row sits on its own lines in the
        /// emitted HTML source.
        /// </summary>
        public const string TABLE_ROW_END = "</TR>\n";
        public const string TABLE_ROW_START = "<TR>\n";

        /// <summary>
        /// Fragments are delimited by two identical markers, "&lt;!--FRAGMENT_name--&gt;". With
        /// disable set, the text from the start of the first marker up to the start of the second
        /// is removed, and the second marker stays behind as an inert HTML comment. For example,
        /// "a&lt;!--FRAGMENT_X--&gt;b&lt;!--FRAGMENT_X--&gt;c" becomes "a&lt;!--FRAGMENT_X--&gt;c".
        /// If either marker is missing nothing changes, and only the first pair is handled. With
        /// disable false, every marker of that name is deleted and the content between them stays.
        /// </summary>
        public static void DisableBlock(StringBuilder template, string blockName, bool disable)
        {
            int first, last;
            string startTag = "<!--FRAGMENT_" + blockName + "-->";

            if (disable)
            {
                // The search runs on a string copy. Its indexes stay valid for the builder because
                // nothing changes the builder before Remove. The comparison is ordinal, so the
                // marker's case must match exactly.
                string search = template.ToString();

                first = search.IndexOf(startTag, 0, StringComparison.Ordinal);
                if (first < 0)
                    return;

                // Searching from first + 1 skips the opening marker itself, so the hit is the
                // closing one.
                last = search.IndexOf(startTag, first + 1, StringComparison.Ordinal);
                if (last < 0)
                    return;

                template.Remove(first, last - first);
            }
            else
            {
                template.Replace(startTag, string.Empty);
            }
        }

        /// <summary>
        /// Removes the number-th cell (1-based) from every row of an HTML table when that column is
        /// blank, and returns (true, new table); otherwise it returns (false, original table). Any
        /// of these aborts with the untouched input: a number below 1, a row with fewer than number
        /// "&lt;TD&gt;" cells, a missing "&lt;/TD&gt;", or a cell closing past its row's
        /// "&lt;/TR&gt;". When takeIntoHeader is false, the first row's cell is cut whatever it
        /// holds, so a header label does not keep the column. A table without any "&lt;TR" is
        /// returned unchanged but reported as true.
        /// </summary>
        public static Tuple<bool, string> ExcludeEmptyColumn(string table, bool takeIntoHeader, int number)
        {
            if (number < 1)
                return Tuple.New(false, table);

            var firstRow = 0;
            var rowNumber = 1;
            // Each entry is an int[2] holding inclusive start and end positions in the original
            // string, from the "<" of "<TD>" to the ">" of "</TD>".
            var cutIndexes = new ArrayList();
            while (firstRow != -1)
            {
                // Row and cell tags are matched with a culture-aware, case-insensitive search.
                // Only cells written exactly as "<TD>" are counted, so a cell with attributes such
                // as "<TD CLASS=...>" is not seen and the count moves on to the next plain cell.
                firstRow = table.IndexOf("<TR", firstRow, StringComparison.CurrentCultureIgnoreCase);
                if (firstRow == -1)
                    break;

                var lastRow = table.IndexOf("</TR>", firstRow, StringComparison.CurrentCultureIgnoreCase);
                if (firstRow == -1 || lastRow == -1)
                    break;

                var start = firstRow;
                var cellCounter = 0;
                // Searching from start + 1 steps past the current match. On the first pass start
                // is the "<TR" position, so the first hit is the row's first cell. A hit beyond
                // lastRow means this row has too few cells, and the whole call aborts.
                do
                {
                    start = table.IndexOf("<TD>", start + 1, StringComparison.CurrentCultureIgnoreCase);
                    if (start > lastRow || start == -1)
                        return Tuple.New(false, table);

                    cellCounter++;
                }
                while (cellCounter < number);

                var last = table.IndexOf("</TD>", start, StringComparison.CurrentCultureIgnoreCase);
                if (last == -1)
                    return Tuple.New(false, table);

                if (last > lastRow)
                    return Tuple.New(false, table);

                // Finds the ">" that closes the "<TD>" tag, which is start + 3. The cell's content
                // then runs from first + 1 to last - 1.
                var first = table.IndexOf(">", start, StringComparison.CurrentCultureIgnoreCase);
                if (first == -1)
                    return Tuple.New(false, table);

                // && binds tighter than ||, so this reads as (header row and header not
                // considered) or the cell is blank. Worked example with number 2 on
                // "<TR><TD>a</TD><TD> </TD></TR>": the row runs from 0 to the "</TR>" at 24, the
                // second "<TD>" is at 14, and its "</TD>" is at 19. Index 18 holds a space, so the
                // range {14, 23} is recorded.
                if (rowNumber == 1 && !takeIntoHeader || IsEmptyString(table, first + 1, last - 1))
                {
                    // last + 4 is the final ">" of "</TD>", which makes the stored range
                    // inclusive.
                    cutIndexes.Add(new[] { start, last + "</TD>".Length - 1 });
                }
                else
                {
                    return Tuple.New(false, table);
                }

                // The next row search begins at this row's "</TR>". Since "</TR" does not match
                // "<TR", the search lands on the following row.
                firstRow = lastRow;
                rowNumber++;
            }

            // Cuts are applied from the last range backwards, so the earlier ranges, measured on
            // the original string, still point at the right characters. Continuing the example,
            // Substring(0, 14) plus the text from 24 on yields "<TR><TD>a</TD></TR>".
            for (var i = cutIndexes.Count - 1; i >= 0; i--)
            {
                table = table.Substring(0, ((int[])(cutIndexes[i]))[0]) +
                        table.Substring(((int[])(cutIndexes[i]))[1] + 1, table.Length - ((int[])(cutIndexes[i]))[1] - 1);
            }

            return Tuple.New(true, table);
        }

        /// <summary>
        /// Builds the image tag from the file name BaseDocDatabase picks for this database name;
        /// MakeImageString needs m_options to be set already.
        /// </summary>
        public static string GetDatabaseImage(string name)
        {
            return MakeImageString(Classes.DbSnapshots.BaseDocDatabase.GetDatabaseImage(name));
        }

        /// <summary>
        /// Renders the permissions fragment of a user or role page. Compatibility level 90 and
        /// above, or Azure, uses the 2005 template; anything lower uses the older one. When
        /// isShowPerm is false, or the permission text is empty and ShowEmptySections is off, the
        /// PERMISSIONS fragment is cut out. Otherwise SelectBlock keeps the first alternative for
        /// empty text and the second for non-empty text, and the text then fills the
        /// "&lt;!--PERMISSIONS--&gt;" marker. permissions must not be null, because its Length is
        /// read directly.
        /// </summary>
        public static string GetFullUserRolePermissions(bool isShowPerm, SqlVersion compatibility, string permissions, DocFiles files, SelsaRen.Common.Documenter.Classes.Options.DocOptions options)
        {
            StringBuilder result;
            // The enum is compared by its numeric value, so any level from 90 up qualifies;
            // SqlAzure is accepted separately whatever its numeric value.
            if ((int)compatibility >= 90 || compatibility == SqlVersion.SqlAzure)
            {
                result = new StringBuilder(Templates.Instance["fragment_permissions2005_user.htm"]);
            }
            else
            {
                result = new StringBuilder(Templates.Instance["fragment_permissions_user.htm"]);
            }

            // "<!--IMAGE_DIR-->" is not part of "<!--IMAGE_DIR_32-->", so either replacement order
            // gives the same result. The GetImageDir call also stores options in m_options as a
            // side effect.
            result.Replace("<!--IMAGE_DIR_32-->", GetImageDir32(options));
            result.Replace("<!--IMAGE_DIR-->", GetImageDir(options));

            if (!isShowPerm)
            {
                DisableBlock(result, "PERMISSIONS", true);
            }
            else
            {
                if (permissions.Length == 0 && !options.ShowEmptySections)
                {
                    DisableBlock(result, "PERMISSIONS", true);
                }
                else
                {
                    SelectBlock(result, "PERMISSIONS", permissions.Length == 0);
                }

                result.Replace("<!--PERMISSIONS-->", permissions);
            }

            return result.ToString();
        }

        /// <summary>
        /// Returns the image folder name for the chosen style. Its only other effect is to remember
        /// options in m_options, which MakeImageString and the path helpers read later; each call
        /// overwrites the field with the latest options.
        /// </summary>
        public static string GetImageDir(SelsaRen.Common.Documenter.Classes.Options.DocOptions options)
        {
            HtmlHelper.m_options = options;
            if (options.StyleFormat == StyleOptionType.MetroStyle)
            {
                return "ImagesMetro";
            }
            return "Images";
        }

        /// <summary>
        /// Same style switch for the 32-pixel image folder, but unlike GetImageDir it leaves
        /// m_options untouched.
        /// </summary>
        public static string GetImageDir32(SelsaRen.Common.Documenter.Classes.Options.DocOptions options)
        {
            if (options.StyleFormat == StyleOptionType.MetroStyle)
            {
                return "Images32x32Metro";
            }
            return "Images32x32";
        }

        /// <summary>
        /// Returns an image tag for an object type, using the file name from
        /// GetObjectImageOnlyName; it needs m_options to be set.
        /// </summary>
        public static string GetObjectImage(ObjectType type)
        {
            return MakeImageString(GetObjectImageOnlyName(type));
        }

        /// <summary>
        /// Maps each object type to its icon file name. Index, Key and Permission use FILTER_
        /// icons. Any ObjectType value without a case here throws ArgumentException rather than
        /// falling back to Unknown.gif, so a type needs a case before pages showing its icon are
        /// built.
        /// </summary>
        public static string GetObjectImageOnlyName(ObjectType type)
        {
            string name;
            switch (type)
            {
                case ObjectType.Database:
                    name = "DATABASE.gif";
                    break;
                case ObjectType.Login:
                    name = "LOGIN.gif";
                    break;
                case ObjectType.Credential:
                    name = "CREDENTIAL.gif";
                    break;
                case ObjectType.Unknown:
                    name = "Unknown.gif";
                    break;
                case ObjectType.Trigger:
                    name = "TRIGGER.gif";
                    break;
                case ObjectType.Procedure:
                    name = "PROC_NEW.gif";
                    break;
                case ObjectType.Datatype:
                    name = "DATATYPE.gif";
                    break;
                case ObjectType.Function:
                    name = "FUNCTION.gif";
                    break;
                case ObjectType.Rule:
                    name = "RULE.gif";
                    break;
                case ObjectType.Role:
                    name = "ROLE.gif";
                    break;
                case ObjectType.View:
                    name = "VIEW.gif";
                    break;
                case ObjectType.Table:
                    name = "TABLE.gif";
                    break;
                case ObjectType.User:
                    name = "USER.gif";
                    break;
                case ObjectType.Default:
                    name = "DEFAULT.gif";
                    break;
                case ObjectType.Assembly:
                    name = "Assembly.gif";
                    break;
                case ObjectType.Synonym:
                    name = "Synonym.gif";
                    break;
                case ObjectType.PartitionFunction:
                    name = "PartitionFunction.gif";
                    break;
                case ObjectType.PartitionScheme:
                    name = "PartitionScheme.gif";
                    break;
                case ObjectType.FullTextCatalog:
                    name = "FullTextCatalog.gif";
                    break;
                case ObjectType.FullTextStopList:
                    name = "FullTextStopList.gif";
                    break;
                case ObjectType.Schema:
                    name = "Schema.gif";
                    break;
                case ObjectType.XMLSchemaCollection:
                    name = "XmlSchemaCollection.gif";
                    break;
                case ObjectType.DDLTrigger:
                    name = "DDLTRIGGER.gif";
                    break;
                case ObjectType.Route:
                    name = "Route.gif";
                    break;
                case ObjectType.EventNotification:
                    name = "EventNotification.gif";
                    break;
                case ObjectType.RemoteServiceBinding:
                    name = "RemoteServiceBinding.gif";
                    break;
                case ObjectType.Service:
                    name = "Service.gif";
                    break;
                case ObjectType.Queue:
                    name = "Queue.gif";
                    break;
                case ObjectType.Contract:
                    name = "Contract.gif";
                    break;
                case ObjectType.MessageType:
                    name = "MessageType.gif";
                    break;
                case ObjectType.Index:
                    name = "FILTER_index.gif";
                    break;
                case ObjectType.Key:
                    name = "FILTER_FK.gif";
                    break;
                case ObjectType.ServerRole:
                    name = "ServerRole.gif";
                    break;
                case ObjectType.BackupDevice:
                    name = "BackupDevice.gif";
                    break;
                case ObjectType.LinkedServer:
                    name = "LinkedServer.gif";
                    break;
                case ObjectType.SqlServer:
                    name = "SERVER.gif";
                    break;
                case ObjectType.Job:
                    name = "JOB.gif";
                    break;
                case ObjectType.Alert:
                    name = "Alert.gif";
                    break;
                case ObjectType.Operator:
                    name = "Operator.gif";
                    break;
                case ObjectType.Permission:
                    name = "FILTER_PERMISSION.gif";
                    break;
                case ObjectType.Certificate:
                    name = "CERTIFICATE.gif";
                    break;
                case ObjectType.AsymmetricKey:
                    name = "ASYMMETRIC.gif";
                    break;
                case ObjectType.SymmetricKey:
                    name = "SYMMETRIC.gif";
                    break;
                case ObjectType.Sequence:
                    name = "Sequence.gif";
                    break;
                case ObjectType.SearchPropertyList:
                    name = "Search_Property_List.gif";
                    break;
                default:
                    throw new ArgumentException("There is no image for type '" + type + "'");
            }

            return name;
        }

        /// <summary>
        /// Always produces exactly three cells, in insert, update and delete order, so trigger rows
        /// keep the same column layout. An event the trigger does not fire on gets an empty image
        /// string, which TableCell turns into "&amp;nbsp;". The alt text reads "For Insert", "For
        /// Update" or "For Delete".
        /// </summary>
        public static string GetTriggerImageString(SqlTrigger trigger)
        {
            var alt = "For ";
            string image = string.Empty;
            if (trigger.IsInsert)
                image = MakeImageString("AUDIT_trigger_insert.gif", alt + "Insert");
            var ret = new StringBuilder(TableCell(image));
            image = string.Empty;
            if (trigger.IsUpdate)
                image = MakeImageString("AUDIT_trigger_update.gif", alt + "Update");
            ret.Append(TableCell(image));
            image = string.Empty;
            if (trigger.IsDelete)
                image = MakeImageString("AUDIT_trigger_delete.gif", alt + "Delete");
            ret.Append(TableCell(image));
            return ret.ToString();
        }

        /// <summary>
        /// Tests whether value holds only spaces, tabs, CR, LF or "&amp;nbsp;" from fromIndex to
        /// toIndex, both inclusive. If fromIndex is greater than toIndex the loop does not run and
        /// the result is true. That happens for an empty "&lt;TD&gt;&lt;/TD&gt;", where
        /// ExcludeEmptyColumn passes from = last and to = last - 1. Indexes outside the string
        /// throw IndexOutOfRangeException.
        /// </summary>
        public static bool IsEmptyString(string value, int fromIndex, int toIndex)
        {
            // "&nbsp;" is six characters and becomes six spaces. This keeps the length the same,
            // so the caller's indexes still point at the same positions.
            value = value.Replace("&nbsp;", "      ");
            for (var i = fromIndex; i <= toIndex; i++)
            {
                if (value[i] != ' ' && value[i] != '\t' && value[i] != '\r' && value[i] != '\n')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a centered cell holding a check or cross image. Its CLASS attribute means
        /// ExcludeEmptyColumn does not count this cell as a "&lt;TD&gt;".
        /// </summary>
        public static string MakeBoolImageRow(bool value)
        {
            return string.Format(CultureInfo.InvariantCulture, "        <TD CLASS=\"centered\">{0}</TD>\n", MakeBoolImageString(value));
        }

        /// <summary>
        /// Same as MakeBoolImageRow, with the cell aligned left.
        /// </summary>
        public static string MakeBoolImageRowLeft(bool value)
        {
            return string.Format(CultureInfo.InvariantCulture, "        <TD CLASS=\"left\" alignment=\"left\">{0}</TD>\n", MakeBoolImageString(value));
        }

        /// <summary>
        /// False maps to RED_CROSS.gif and true to CHECK_OUT.png. Both go through MakeImageString,
        /// so m_options must already be set.
        /// </summary>
        public static string MakeBoolImageString(bool value)
        {
            if (!value)
                return MakeImageString("RED_CROSS.gif");
            return MakeImageString("CHECK_OUT.png");
        }

        /// <summary>
        /// Builds a two-cell row: a text label and a centered boolean image. With spaces, the label
        /// is padded by "&amp;nbsp;" on both sides, so even an empty label gives visible padding.
        /// Without spaces, TableCell replaces an empty label with "&amp;nbsp;". The label is
        /// inserted as is, without HTML encoding.
        /// </summary>
        public static string MakeBoolRow2(string text1, bool value, bool spaces)
        {
            var ret = new StringBuilder(TABLE_ROW_START);
            if (spaces)
            {
                ret.Append(string.Format(CultureInfo.InvariantCulture, "  <TD>&nbsp;{0}&nbsp;</TD>\n", text1));
                ret.Append(MakeBoolImageRow(value));
            }
            else
            {
                ret.Append(TableCell(text1));
                ret.Append(MakeBoolImageRow(value));
            }
            ret.Append(TABLE_ROW_END);
            return ret.ToString();
        }

        /// <summary>
        /// Same as MakeBoolRow2, with the boolean image aligned left instead of centered.
        /// </summary>
        public static string MakeBoolRow2Left(string text, bool value, bool spaces)
        {
            var ret = new StringBuilder(TABLE_ROW_START);
            if (spaces)
            {
                ret.Append(string.Format(CultureInfo.InvariantCulture, "  <TD>&nbsp;{0}&nbsp;</TD>\n", text));
                ret.Append(MakeBoolImageRowLeft(value));
            }
            else
            {
                ret.Append(TableCell(text));
                ret.Append(MakeBoolImageRowLeft(value));
            }
            ret.Append(TABLE_ROW_END);
            return ret.ToString();
        }

        /// <summary>
        /// Wraps script text in a one-cell, fixed-layout table of class "ddl". The content is
        /// inserted unchanged, so any HTML encoding is the caller's job.
        /// </summary>
        public static string MakeDdlBlock(string content)
        {
            var result = new StringBuilder("<TABLE style=\"table-layout: fixed;\" class=\"ddl\" ALIGN=\"center\"><TR><TD CLASS=\"ddl\">");
            result.Append(content);
            result.Append("</TD></TR></TABLE>");
            return result.ToString();
        }

        /// <summary>
        /// Fills the extended-properties fragment with the given rows. SelectBlock then keeps the
        /// first EXT_PROPERTIES alternative when tableBody is empty and the second when it has
        /// rows; tableBody must not be null.
        /// </summary>
        public static string MakeExtPropBlock(string tableBody, DocFiles files)
        {
            var result = new StringBuilder(Templates.Instance["fragment_extended_properties.htm"]);
            result.Replace("<!--EXT_PROPERTIES-->", tableBody);
            SelectBlock(result, "EXT_PROPERTIES", tableBody.Length == 0);
            return result.ToString();
        }

        /// <summary>
        /// Emits one row per entry, in the sorted list's key order: the key in a top-aligned cell
        /// and the HTML-encoded value in a plain cell. Keys are not encoded. A key that is not a
        /// string becomes null through the as cast and renders as "&amp;nbsp;". A null list gives
        /// an empty string.
        /// </summary>
        public static string MakeExtPropTableRows(SortedList list)
        {
            int i;
            string key;
            string value;
            var ret = new StringBuilder();
            if (null != list)
            {
                for (i = 0; i < list.Count; i++)
                {
                    key = list.GetKey(i) as string;
                    value = DocCommon.HtmlEncode(list.GetByIndex(i).ToString());
                    var row = new StringBuilder(TABLE_ROW_START);
                    row.Append(TableCellVerticalAlign(key, "top"));
                    row.Append(TableCell(value));
                    row.Append(TABLE_ROW_END);
                    ret.Append(row);
                }
            }
            return ret.ToString();
        }

        /// <summary>
        /// Builds the same rows from a list of pairs, kept in list order rather than sorted. First
        /// is the unencoded key and Second is the encoded value.
        /// </summary>
        public static string MakeExtPropTableRows(List<Tuple<string, string>> list)
        {
            string key;
            string value;
            var ret = new StringBuilder();
            if (null != list)
            {
                foreach (var item in list)
                {
                    key = item.First;
                    value = DocCommon.HtmlEncode(item.Second);

                    var row = new StringBuilder(TABLE_ROW_START);
                    row.Append(TableCellVerticalAlign(key, "top"));
                    row.Append(TableCell(value));
                    row.Append(TABLE_ROW_END);
                    ret.Append(row);
                }
            }
            return ret.ToString();
        }

        /// <summary>
        /// Builds an anchor tag. Angle brackets in the text are escaped unless the text contains
        /// "&lt;IMG" in any case, which lets an image tag serve as the link content; such text then
        /// passes through whole. Only &lt; and &gt; are changed, and the path is inserted as given.
        /// Null or empty text gives an empty link body.
        /// </summary>
        public static string MakeHref(string filePath, string name)
        {
            if (!string.IsNullOrEmpty(name) && !name.ToUpperInvariant().Contains("<IMG"))
            {
                name = name.Replace("<", "&lt;");
                name = name.Replace(">", "&gt;");
            }
            return string.Format(CultureInfo.InvariantCulture, "<A HREF=\"{0}\">{1}</A>", filePath, name);
        }

        /// <summary>
        /// Returns an image tag for a file in the style's image folder, for example
        /// "Images/TABLE.gif", or "ImagesMetro/TABLE.gif" for the Metro style, with the path passed
        /// through GetNestedPath. It reads m_options directly rather than through GetImageDir, so
        /// it relies on an earlier GetImageDir call.
        /// </summary>
        public static string MakeImageString(string image)
        {
            var imagesDir = "Images";
            if (m_options.StyleFormat == StyleOptionType.MetroStyle)
            {
                imagesDir = "ImagesMetro";
            }

            return string.Format(CultureInfo.InvariantCulture, "<IMG CLASS=\"vmiddle\" border=\"0\" SRC=\"{0}\">",
                                 HtmlFilesRelations.Instance.GetNestedPath(string.Format(CultureInfo.InvariantCulture,
                                                                                         "{0}/{1}",
                                                                                         imagesDir, image)));
        }

        /// <summary>
        /// Same tag with an ALT attribute, and the alt text is inserted unescaped. Getting the
        /// folder through GetImageDir(m_options) writes the field back to itself.
        /// </summary>
        public static string MakeImageString(string image, string alter)
        {
            return string.Format(CultureInfo.InvariantCulture, "<IMG CLASS=\"vmiddle\" ALT=\"{0}\" border=\"0\" SRC=\"{1}\">", alter,
                                 HtmlFilesRelations.Instance.GetNestedPath(string.Format(CultureInfo.InvariantCulture, "{0}/{1}", GetImageDir(m_options),
                                     image)));
        }

        /// <summary>
        /// Variant that skips GetNestedPath and puts pathToRootDir in front verbatim, so the caller
        /// supplies any trailing slash. For example, "../" with "x.gif" gives "../Images/x.gif".
        /// </summary>
        public static string MakeImageString2(string image, string pathToRootDir)
        {
            return string.Format(CultureInfo.InvariantCulture, "<IMG CLASS=\"vmiddle\" border=\"0\" SRC=\"{0}\">",
                                 string.Format(CultureInfo.InvariantCulture, "{2}{0}/{1}", GetImageDir(m_options), image, pathToRootDir));

        }

        /// <summary>
        /// Shortcut to the four-argument overload with no custom text and no anchor.
        /// </summary>
        public static string MakeObjectHref(SqlObject obj, bool defaultFormat)
        {
            return MakeObjectHref(obj, defaultFormat, string.Empty, string.Empty);
        }

        /// <summary>
        /// Shortcut to the four-argument overload with custom text and no anchor.
        /// </summary>
        public static string MakeObjectHref(SqlObject obj, bool defaultFormat, string customText)
        {
            return MakeObjectHref(obj, defaultFormat, customText, string.Empty);
        }

        /// <summary>
        /// Links to an object, naming it with the owner shown according to ShowDefaultOwner, or
        /// with customText when that is non-empty. A non-empty anchor is appended as "#anchor".
        /// Objects that are not analyzable get no link, and emptyIsNotInSelection chooses between
        /// an empty string and the bare name. A null object always gives an empty string;
        /// customText and anchor must not be null.
        /// </summary>
        public static string MakeObjectHref(SqlObject obj, string customText, string anchor, bool emptyIsNotInSelection, SelsaRen.Common.Documenter.Classes.Options.DocOptions options)
        {
            string objectName;
            string url = string.Empty;

            if (obj == null)
                return string.Empty;

            objectName = customText.Length == 0 ? SqlObjectUtil.ObjectName(options.DbOptions.OptionalItems.ShowDefaultOwner, obj.Owner, obj.Name) : customText;
            if (anchor.Length != 0)
                url = "#" + anchor;

            if (obj.Analyzable)
            {
                string _url = obj.Url;
                _url = HtmlFilesRelations.Instance.GetNestedPath(_url);
                return MakeHref(_url + url, objectName);
            }
            else
            {
                if (emptyIsNotInSelection)
                    return string.Empty;
                else
                    return objectName;
            }
        }

        /// <summary>
        /// Links to a sub-object such as an index, key or permission. A full-text index without
        /// custom text is named by DocCreator.GetFullTextIndexName instead of its own Name. The
        /// link is made only when database.IsObjectOptionSet accepts the object, and its target
        /// comes from MakeObjectPath in URL form. No anchor can be passed, so url stays empty.
        /// </summary>
        public static string MakeObjectHref(ISqlSubObject obj, string customText, BaseDocDatabase database, DocFiles files)
        {
            string objectName;
            string url = string.Empty;

            if (obj == null)
                return string.Empty;

            if (customText.Length == 0)
            {
                var fullTextIndex = obj as Sql2005FulltextIndex;
                objectName = fullTextIndex != null ? DocCreator.GetFullTextIndexName(fullTextIndex) : obj.Name;
            }
            else
            {
                objectName = customText;
            }

            if (database.IsObjectOptionSet(obj))
            {
                var objectUrl = HtmlHelper.MakeObjectPath(obj, true, files);
                objectUrl = HtmlFilesRelations.Instance.GetNestedPath(objectUrl);
                return MakeHref(objectUrl + url, objectName);
            }
            else
            {
                return objectName;
            }
        }

        /// <summary>
        /// The main SqlObject overload. Unlike the options overload, a null object returns
        /// customText rather than an empty string. The owner comes from SqlObjectUtil.GetOwner and
        /// is shown according to defaultFormat. Names of objects whose runtime class is named
        /// exactly "ServerRole" are wrapped in square brackets, custom text included; a subclass
        /// with another class name is not. Non-analyzable objects return the plain name.
        /// </summary>
        public static string MakeObjectHref(SqlObject obj, bool defaultFormat, string customText, string anchor)
        {
            string url = string.Empty;
            if (obj == null) return customText;
            var objectName = obj.Name;
            objectName = customText.Length == 0 ? SqlObjectUtil.ObjectName(defaultFormat, SqlObjectUtil.GetOwner(obj), objectName) : customText;
            if (obj.GetType().Name == "ServerRole")
                objectName = "[" + objectName + "]";

            if (anchor.Length != 0)
                url = "#" + anchor;
            if (obj.Analyzable)
            {
                string _url = obj.Url;
                _url = HtmlFilesRelations.Instance.GetNestedPath(_url);
                return MakeHref(_url + url, objectName);
            }
            return objectName;
        }

        /// <summary>
        /// Looks an object up by name and type in the collection. An empty name returns an empty
        /// string even when refText is set. A found analyzable object is linked with refText, or
        /// with the name when refText is empty; otherwise that same text is returned without a
        /// link.
        /// </summary>
        public static string MakeObjectHrefByName(string name, ObjectType objectType, ObjectSelection selections, IBaseCollection collection, string refText = "")
        {
            var objectName = refText.Length == 0 ? name : refText;
            if (name.Length == 0)
                return string.Empty;
            SqlObject item = Utilities.GetObject(name, objectType, selections, collection);
            if (item != null && item.Analyzable)
            {
                string _objectUrl = item.Url;
                _objectUrl = HtmlFilesRelations.Instance.GetNestedPath(_objectUrl);
                return MakeHref(_objectUrl, refText.Length == 0 ? name : refText);
            }
            return objectName;
        }

        /// <summary>
        /// Owner-qualified lookup. Unlike the overload above, the unlinked result is always the
        /// plain name and ignores refText.
        /// </summary>
        public static string MakeObjectHrefByName(string name, string owner, ObjectType objectType, ObjectSelection selection,
           IBaseCollection collection, string refText)
        {
            string objectName = name;
            if (name.Length == 0)
                return string.Empty;
            SqlObject item = Utilities.GetObject(name, owner, objectType, selection, collection);
            if (item != null && item.Analyzable)
            {
                string _objectUrl = item.Url;
                _objectUrl = HtmlFilesRelations.Instance.GetNestedPath(_objectUrl);
                return MakeHref(_objectUrl, refText.Length == 0 ? name : refText);
            }
            return objectName;
        }

        /// <summary>
        /// Looks the name up across all type collections. Any found object is linked, with no
        /// Analyzable check, and its type is reported through objectType. When nothing is found,
        /// objectType stays Unknown and the plain name is returned.
        /// </summary>
        public static string MakeObjectHrefByName(string name, string owner, ObjectSelection selections,
            SortedList<ObjectType, IBaseCollection> collections, string refText, out ObjectType objectType)
        {
            objectType = ObjectType.Unknown;
            string objectName = name;
            if (name.Length == 0)
                return string.Empty;
            SqlObject item = Utilities.GetObject(name, owner, selections, collections);
            if (item != null)
            {
                string _objectUrl = item.Url;
                _objectUrl = HtmlFilesRelations.Instance.GetNestedPath(_objectUrl);
                objectType = item.Type;
                return MakeHref(_objectUrl, refText.Length == 0 ? name : refText);
            }
            return objectName;
        }

        /// <summary>
        /// Resolves a scripting object to its documented SqlObject by id and key. The
        /// owner-qualified name is the fallback when nothing matches. A match goes through
        /// MakeObjectHref, which still returns plain text for non-analyzable objects. A null object
        /// gives an empty string.
        /// </summary>
        public static string MakeObjectHrefByScriptingObject(ISqlObject obj, BaseDocDatabase db, bool defaultFormat)
        {
            string result = string.Empty;
            if (obj != null)
            {
                result = SqlObjectUtil.ObjectName(defaultFormat, SqlObjectUtil.GetOwner(obj), obj.Name);
                SqlObject item = Utilities.GetObjectByKeyId(db, obj.Id, obj.Key);
                if (item != null)
                {
                    result = MakeObjectHref(item, defaultFormat);
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the overload above, with customText passed on as the link text. When no match is
        /// found, the qualified name is returned and customText is not used.
        /// </summary>
        public static string MakeObjectHrefByScriptingObject(ISqlObject obj, BaseDocDatabase db, bool defaultFormat, string customText)
        {
            string result = string.Empty;
            if (obj != null)
            {
                result = SqlObjectUtil.ObjectName(defaultFormat, SqlObjectUtil.GetOwner(obj), obj.Name);
                SqlObject item = Utilities.GetObjectByKeyId(db, obj.Id, obj.Key);
                if (item != null)
                {
                    result = MakeObjectHref(item, defaultFormat, customText);
                }
            }
            return result;
        }

        /// <summary>
        /// Links a database name to its object index page, "&lt;encoded
        /// name&gt;/db_object_index.htm" resolved by files.GetServerUrl, but only when the server
        /// snapshot holds that database. Otherwise it returns the name, or an empty string for
        /// null.
        /// </summary>
        public static string MakeObjectHrefDatabase(string name, Objects.Instance server, DocFiles files)
        {
            if (name == null)
                name = string.Empty;
            if (server.Databases.ContainsKey(name))
            {
                var objectUrl = files.GetServerUrl(DocFiles.EncodeFileName(name) + "/db_object_index.htm");
                objectUrl = HtmlFilesRelations.Instance.GetNestedPath(objectUrl);
                return MakeHref(objectUrl, name);
            }
            return name;
        }

        /// <summary>
        /// Builds the location of a sub-object page, using "/" for URLs and "\" for file system
        /// paths, then resolves it with GetDbUrl or GetDbPath. Indexes go under "Tables" or "Views"
        /// depending on the parent's class; an index of a table with Id 42 becomes
        /// "Tables/Indexes/42_" plus the encoded index name plus ".htm". Keys go to
        /// "Tables/Relationships/relationship_&lt;FK table Id&gt;_&lt;encoded name&gt;.htm" and
        /// permissions to "Permissions/&lt;encoded name&gt;.htm". Any other type throws
        /// ArgumentException.
        /// </summary>
        public static string MakeObjectPath(ISqlSubObject obj, bool isUrl, DocFiles files)
        {
            char letter = isUrl ? '/' : '\\';
            var sb = new StringBuilder(string.Empty);
            var sqlObjectType = SqlObjectUtil.GetObjectTypeByScriptingSubObject(obj);

            switch (sqlObjectType)
            {
                case ObjectType.Index:
                    sb.Append(obj.Parent.ObjectClass == SqlObjClass.Table ? "Tables" : "Views");

                    string name;
                    var fulltextIndex = obj as Sql2005FulltextIndex;
                    name = fulltextIndex != null ? DocCreator.GetFullTextIndexName(fulltextIndex) : obj.Name;

                    sb.AppendFormat(@"{0}Indexes{0}{1}_{2}", letter, obj.Parent.Id, DocFiles.EncodeFileName(name));
                    break;

                case ObjectType.Key:
                    ISqlObject fkTable;
                    // A key is read as a SqlForeignKey if it is one, otherwise as a SqlReference.
                    // Either way, the id in the file name is the FK table's id.
                    var sqlForeignKey = obj as SqlForeignKey;
                    if (sqlForeignKey == null)
                    {
                        fkTable = (obj as SqlReference).FKTable;
                    }
                    else
                    {
                        fkTable = sqlForeignKey.FKTable;
                    }
                    sb.AppendFormat(@"Tables{0}Relationships{0}relationship_{1}_{2}", letter, fkTable.Id, DocFiles.EncodeFileName(obj.Name));
                    break;

                case ObjectType.Permission:
                    sb.Append("Permissions");
                    sb.Append(letter);
                    sb.Append(DocFiles.EncodeFileName(obj.Name));
                    break;

                default:
                    throw new ArgumentException("Object type '" + obj.ObjectClassName + "' is unknown");
            }

            sb.Append(".htm");
            return isUrl ? files.GetDbUrl(sb.ToString()) : files.GetDbPath(sb.ToString());
        }

        /// <summary>
        /// Returns a relative path to a database's object index, "&lt;encoded
        /// name&gt;/db_object_index.htm" (with "\" for file paths), built without any DocFiles
        /// resolution.
        /// </summary>
        public static string MakeObjectPathDatabase(string name, bool isUrl)
        {
            char letter = isUrl ? '/' : '\\';
            var sb = new StringBuilder(string.Empty);

            sb.Append(DocFiles.EncodeFileName(name));
            sb.Append(letter);
            sb.Append("db_object_index.htm");
            return sb.ToString();
        }

        /// <summary>
        /// Resolves a schema and object name inside one database. A null or empty object name
        /// returns refText as is. If the object is missing, objectType stays Unknown and the result
        /// is refText, or the name qualified per ShowDefaultOwner when refText is empty. A found
        /// object sets objectType whether or not it is analyzable, but only analyzable ones get a
        /// link.
        /// </summary>
        public static string MakeObjectRefByName(BaseDocDatabase database, string schemaName, string objectName, string refText, out ObjectType objectType)
        {
            objectType = ObjectType.Unknown;
            if (string.IsNullOrEmpty(objectName))
                return refText;
            string name = SqlObjectUtil.ObjectName(database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner, schemaName, objectName);

            SqlObject obj = database.GetObject(objectName, schemaName);
            if (obj == null)
            {
                if (refText.Length != 0)
                    return refText;
                else
                    return name;
            }
            else
                objectType = obj.Type;
            if (obj != null && obj.Analyzable)
            {
                string _objectUrl = obj.Url;
                _objectUrl = HtmlFilesRelations.Instance.GetNestedPath(_objectUrl);
                return MakeHref(_objectUrl, refText.Length == 0 ? name : refText);
            }
            if (refText.Length != 0)
                return refText;
            else
                return name;
        }

        /// <summary>
        /// Server-wide form that finds the database by exact key and delegates to the
        /// single-database overload. An empty or unknown database name falls back to refText or the
        /// qualified name, with objectType Unknown. The qualified name is built before these
        /// checks, using the server's options.
        /// </summary>
        public static string MakeObjectRefByName(Objects.Instance server, string database, string schemaName, string objectName, string refText, out ObjectType objectType)
        {
            objectType = ObjectType.Unknown;
            string name = SqlObjectUtil.ObjectName(server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner, schemaName, objectName);

            if (string.IsNullOrEmpty(database))
            {
                if (refText.Length != 0)
                    return refText;
                else
                    return name;
            }

            if (!server.Databases.ContainsKey(database))
            {
                if (refText.Length != 0)
                    return refText;
                else
                    return name;
            }

            return MakeObjectRefByName(server.Databases[database], schemaName, objectName, refText, out objectType);
        }

        /// <summary>
        /// Links to a list page only when its object type, or the matching option, is part of the
        /// documentation run. The path is matched case-sensitively against fixed file names.
        /// Server-level lists check IsServerObjectTypeOptionSet, database-level lists check
        /// IsObjectTypesOptionSet, and the overview and statistics pages check their own flags. The
        /// index pages and any unlisted path always link.
        /// </summary>
        public static string MakeOptionalHref(string path, string name, SelsaRen.Common.Documenter.Classes.Options.DocOptions options)
        {
            bool inSelection;

            switch (path)
            {
                case "Alerts.htm":
                    inSelection = options.IsServerObjectTypeOptionSet(ObjectType.Alert);
                    break;
                case "BackupDevices.htm":
                    inSelection = options.IsServerObjectTypeOptionSet(ObjectType.BackupDevice);
                    break;
                case "Credentials.htm":
                    inSelection = options.IsServerObjectTypeOptionSet(ObjectType.Credential);
                    break;
                case "Logins.htm":
                    inSelection = options.IsServerObjectTypeOptionSet(ObjectType.Login);
                    break;
                case "LinkedServers.htm":
                    inSelection = options.IsServerObjectTypeOptionSet(ObjectType.LinkedServer);
                    break;
                case "Jobs.htm":
                    inSelection = options.IsServerObjectTypeOptionSet(ObjectType.Job);
                    break;
                case "Operators.htm":
                    inSelection = options.IsServerObjectTypeOptionSet(ObjectType.Operator);
                    break;
                case "ServerRoles.htm":
                    inSelection = options.IsServerObjectTypeOptionSet(ObjectType.ServerRole);
                    break;

                case "dboverview.htm":
                    inSelection = options.DbOptions.Info;
                    break;
                case "serveroverview.htm":
                    inSelection = options.SvrOptions.Properties;
                    break;

                case "tables.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Table);
                    break;
                case "views.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.View);
                    break;
                case "triggers.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Trigger);
                    break;
                case "procedures.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Procedure);
                    break;
                case "defaults.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Default);
                    break;
                case "rules.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Rule);
                    break;
                case "datatypes.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Datatype);
                    break;

                case "roles.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Role);
                    break;
                case "users.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.User);
                    break;

                case "functions.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Function);
                    break;
                case "assemblies.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Assembly);
                    break;

                case "synonyms.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Synonym);
                    break;

                case "partitionfunctions.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.PartitionFunction);
                    break;
                case "partitionschemes.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.PartitionScheme);
                    break;

                case "FullTextCatalogs.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.FullTextCatalog);
                    break;
                case "FullTextStoplists.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.FullTextStopList);
                    break;

                case "Schemas.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Schema);
                    break;
                case "XmlSchemaCollections.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.XMLSchemaCollection);
                    break;
                case "DDLTriggers.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.DDLTrigger);
                    break;

                case "MessageTypes.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.MessageType);
                    break;
                case "Contracts.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Contract);
                    break;
                case "Queues.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Queue);
                    break;
                case "Services.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Service);
                    break;
                case "Routes.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.Route);
                    break;
                case "RemoteServiceBindings.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.RemoteServiceBinding);
                    break;
                case "EventNotifications.htm":
                    inSelection = options.IsObjectTypesOptionSet(ObjectType.EventNotification);
                    break;

                case "tables_statistics.htm":
                    inSelection = options.DbOptions.PerformanceIntensive.StatisticalDataAnalysis;
                    break;

                case "db_object_index.htm":
                    inSelection = true; // exist both server and database
                    break;

                case "db_index.htm":
                    inSelection = true; // exist both server and database
                    break;

                default:
                    inSelection = true;
                    break;
            }

            // When linked, < and > in the text are escaped. Otherwise ShowEmptyNodes decides
            // between hiding the entry with an empty string and showing the text unlinked, exactly
            // as passed in.
            if (inSelection)
            {
                name = name.Replace("<", "&lt;");
                name = name.Replace(">", "&gt;");
                return string.Format(CultureInfo.InvariantCulture, "<A HREF=\"{0}\">{1}</A>", path, name);
            }
            else
            {
                if (!options.ShowEmptyNodes)
                    return string.Empty;
                else
                    return name;
            }
        }

        /// <summary>
        /// Emits one cell per argument, in order; empty or null values become "&amp;nbsp;" cells.
        /// With no arguments the result is just "&lt;TR&gt;\n&lt;/TR&gt;\n".
        /// </summary>
        public static string MakeRow(params string[] rowValues)
        {
            var row = new StringBuilder(TABLE_ROW_START);

            foreach (string value in rowValues)
            {
                row.Append(TableCell(value));
            }

            row.Append(TABLE_ROW_END);
            return row.ToString();
        }

        /// <summary>
        /// Builds a two-cell row. With spaces, both values are padded with "&amp;nbsp;", so neither
        /// cell is ever empty.
        /// </summary>
        public static string MakeRow(string text1, string text2, bool spaces)
        {
            var row = new StringBuilder(TABLE_ROW_START);

            if (spaces)
            {
                row.Append(TableCell(string.Format(CultureInfo.InvariantCulture, "&nbsp;{0}&nbsp;", text1)));
                row.Append(TableCell(string.Format(CultureInfo.InvariantCulture, "&nbsp;{0}&nbsp;", text2)));
            }
            else
            {
                row.Append(TableCell(text1));
                row.Append(TableCell(text2));
            }
            row.Append(TABLE_ROW_END);
            return row.ToString();
        }

        /// <summary>
        /// Replaces the first "&lt;!--EXT_PROPERTY_MAIN ... --&gt;" marker with the description
        /// fragment. An empty description is skipped unless the content contains the text
        /// "procedures" anywhere, checked case-sensitively. The trimmed text between the marker
        /// name and "--&gt;" is the image path. When that is empty, the path defaults to
        /// "../../../" plus the image folder plus "/", with one more "../" when deeper is set, for
        /// example "../../../../Images/". The marker search ignores case.
        /// </summary>
        public static void PrepareMainExtPropertyString(StringBuilder content, string description, DocFiles files, bool deeper = true)
        {
            if (description.Length == 0 && !content.ToString().Contains("procedures"))
                return;

            var tagValue = new StringBuilder(Templates.Instance["fragment_description.htm"]);
            tagValue.Replace("<!--DESCRIPTION-->", description);

            string contentStr = content.ToString();
            int startTag = contentStr.IndexOf("<!--EXT_PROPERTY_MAIN", StringComparison.CurrentCultureIgnoreCase);
            if (startTag == -1)
                return;

            int endTag = contentStr.IndexOf("-->", startTag, StringComparison.CurrentCultureIgnoreCase);
            if (endTag != -1)
            {
                string imagePath = string.Empty;
                // The inner text is read only when something lies between the marker name and
                // "-->". For "<!--EXT_PROPERTY_MAIN-->", endTag equals the end of the name and the
                // path stays empty.
                if (endTag > startTag + "<!--EXT_PROPERTY_MAIN".Length)
                    imagePath = contentStr.Substring(startTag + "<!--EXT_PROPERTY_MAIN".Length, endTag - (startTag + "<!--EXT_PROPERTY_MAIN".Length)).Trim();
                if (imagePath.Length == 0)
                {
                    imagePath = "../../../" + GetImageDir(m_options) + "/";
                    if (deeper)
                        imagePath = "../" + imagePath;
                }
                tagValue.Replace("<!--IMAGEPATH-->", imagePath);
                // endTag + 3 reaches just past "-->", so the whole marker, including any image
                // path inside it, is removed before the fragment is inserted at the same position.
                content.Remove(startTag, endTag + 3 - startTag);
                content.Insert(startTag, tagValue.ToString());
            }
        }

        /// <summary>
        /// Clears the see-also and is-new markers by replacing them with empty strings, and always
        /// returns true.
        /// </summary>
        public static bool ReplaceExtParametersTemplate(StringBuilder content)
        {
            var seeAlso = string.Empty;

            content.Replace("<!--CUSTOM_TAGS_SEE_ALSO-->", seeAlso);

            var isNew = string.Empty;

            content.Replace("<!--CUSTOM_TAGS_IS_NEW-->", isNew);

            return true;
        }

        /// <summary>
        /// Puts the extended-properties block into a page. With ShowEmptySections off and no rows,
        /// the "&lt;!--FRAGMENT_EXTENDED_PROPERTIES--&gt;" region is cut instead. Otherwise the
        /// rows are wrapped by MakeExtPropBlock and replace the first "&lt;!--EXTENDED_PROPERTIES
        /// ... --&gt;" marker, whose inner text is the image path. The default path is four levels
        /// up, for example "../../../../Images/". The marker search is ordinal and case-sensitive.
        /// The method returns true even when no marker is found.
        /// </summary>
        public static bool ReplaceExtTemplate(StringBuilder content, string extendedPropertyBody, SelsaRen.Common.Documenter.Classes.Options.DocOptions options, DocFiles files)
        {
            if (!options.ShowEmptySections && extendedPropertyBody.Length == 0)
                DisableBlock(content, "EXTENDED_PROPERTIES", true);
            else
            {
                extendedPropertyBody = MakeExtPropBlock(extendedPropertyBody, files);

                string contentStr = content.ToString();
                int startTag = contentStr.IndexOf("<!--EXTENDED_PROPERTIES", StringComparison.Ordinal);
                if (startTag != -1)
                {
                    int endTag = contentStr.IndexOf("-->", startTag, StringComparison.Ordinal);
                    if (endTag != -1)
                    {
                        string imagePath = string.Empty;
                        if (endTag > startTag + "<!--EXTENDED_PROPERTIES".Length)
                            imagePath = contentStr.Substring(startTag + "<!--EXTENDED_PROPERTIES".Length, endTag - (startTag + "<!--EXTENDED_PROPERTIES".Length)).Trim();
                        if (imagePath.Length == 0)
                            imagePath = "../../../../" + GetImageDir(m_options) + "/";
                        extendedPropertyBody = extendedPropertyBody.Replace("<!--IMAGEPATH-->", imagePath);

                        content.Remove(startTag, endTag + 3 - startTag);
                        content.Insert(startTag, extendedPropertyBody);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Same as the overload above, except that a non-empty imagePath argument takes precedence
        /// over both the path in the marker and the default.
        /// </summary>
        public static bool ReplaceExtTemplate(StringBuilder content, string extendedPropertyBody, SelsaRen.Common.Documenter.Classes.Options.DocOptions options,
           DocFiles files, string imagePath)
        {
            if (!options.ShowEmptySections && extendedPropertyBody.Length == 0)
                DisableBlock(content, "EXTENDED_PROPERTIES", true);
            else
            {
                extendedPropertyBody = MakeExtPropBlock(extendedPropertyBody, files);

                string contentStr = content.ToString();
                int startTag = contentStr.IndexOf("<!--EXTENDED_PROPERTIES", StringComparison.Ordinal);
                if (startTag != -1)
                {
                    int endTag = contentStr.IndexOf("-->", startTag, StringComparison.Ordinal);
                    if (endTag != -1)
                    {
                        string imagesPath = string.Empty;
                        if (endTag > startTag + "<!--EXTENDED_PROPERTIES".Length)
                            imagesPath = contentStr.Substring(startTag + "<!--EXTENDED_PROPERTIES".Length, endTag - (startTag + "<!--EXTENDED_PROPERTIES".Length)).Trim();
                        if (imagesPath.Length == 0)
                        {
                            imagesPath = "../../../../" + GetImageDir(m_options) + "/";
                        }
                        if (!string.IsNullOrEmpty(imagePath))
                        {
                            imagesPath = imagePath;
                        }
                        extendedPropertyBody = extendedPropertyBody.Replace("<!--IMAGEPATH-->", imagesPath);

                        content.Remove(startTag, endTag + 3 - startTag);
                        content.Insert(startTag, extendedPropertyBody);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Picks one of two alternatives marked by three identical "&lt;!--SEL_name--&gt;" markers:
        /// A lies between the first two markers and B between the last two. selectFirst removes
        /// from the second marker to the third, keeping A; otherwise it removes from the first to
        /// the second, keeping B. The remaining markers are then deleted. For
        /// "x&lt;!--SEL_N--&gt;A&lt;!--SEL_N--&gt;B&lt;!--SEL_N--&gt;y" with selectFirst true, the
        /// result is "xAy". If a needed marker is missing, nothing changes and the markers stay.
        /// </summary>
        public static void SelectBlock(StringBuilder template, string blockName, bool selectFirst)
        {
            string searchString;
            string startTag = "<!--SEL_" + blockName + "-->";

            int first, last;
            if (selectFirst)
            {
                searchString = template.ToString();
                // The search ignores case under the current culture, but the final Replace deletes
                // only markers written in exactly this case.
                first = searchString.IndexOf(startTag, 0, StringComparison.CurrentCultureIgnoreCase);
                if (first < 0)
                    return;

                first = searchString.IndexOf(startTag, first + 1, StringComparison.CurrentCultureIgnoreCase);
                if (first < 0)
                    return;

                last = searchString.IndexOf(startTag, first + 1, StringComparison.CurrentCultureIgnoreCase);
                if (last < 0)
                    return;

                template.Remove(first, last - first);
                template.Replace(startTag, string.Empty);
            }
            else
            {
                searchString = template.ToString();
                first = searchString.IndexOf(startTag, 0, StringComparison.CurrentCultureIgnoreCase);
                if (first < 0)
                    return;

                last = searchString.IndexOf(startTag, first + 1, StringComparison.CurrentCultureIgnoreCase);
                if (last < 0)
                    return;

                template.Remove(first, last - first);
                template.Replace(startTag, string.Empty);
            }
        }

        /// <summary>
        /// Wraps a value in a "&lt;TD&gt;" cell. Null or empty becomes "&amp;nbsp;", so no cell is
        /// ever truly empty. The value is not encoded.
        /// </summary>
        public static string TableCell(string value)
        {
            return string.Format(CultureInfo.InvariantCulture, "  <TD>{0}</TD>\n", !string.IsNullOrEmpty(value) ? value : "&nbsp;");
        }

        /// <summary>
        /// Same as TableCell with a valign attribute; align is inserted unquoted, for example
        /// valign=top.
        /// </summary>
        public static string TableCellVerticalAlign(string value, string align)
        {
            return string.Format(CultureInfo.InvariantCulture, "  <TD valign={1}>{0}</TD>\n", !string.IsNullOrEmpty(value) ? value : "&nbsp;", align);
        }
    }
}
