/*
 * Base for all document section generators. Each subclass implements Generate against a
 * DocumentGenerator, and this class supplies shared helpers for SQL script output and for "see
 * also" link lists. SQL text is reduced to ASCII and, if enabled, syntax-highlighted into HTML by
 * a single lazily created exporter. The HTML is wrapped in a span that uses the generator's
 * current font, then written inline or inside a one-column table. See-also entries are SeeAlsoData
 * subclasses that compare and sort by their text. InsertSeeAlsoItem checks the entry's concrete
 * type to decide whether to write a hyperlink, plain text or nothing.
 */
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Documenter.CodeHighlighting;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Documenter.Generators
{

    /// <summary>
    /// Base class for generating output
    /// </summary>
    internal abstract class Generator
    {
        /// <summary>
        /// Writes this generator's section into the document; subclasses set styles, bookmarks and
        /// tables on the generator they are given.
        /// </summary>
        internal abstract void Generate(DocumentGenerator generator);


        /// <summary>
        /// See-also entry for the database overview; whether it becomes a link depends on the
        /// DatabaseSummaryInfo option when it is inserted.
        /// </summary>
        protected class DataForInsertDatabaseOverview : SeeAlsoData
        {
            internal DataForInsertDatabaseOverview()
                : base("Database overview")
            {
            }

            internal static string Suffix => "DatabaseOverview";
        }

        /// <summary>
        /// Entry that becomes a link only when IsLink is set and either Count is above zero or
        /// empty nodes are shown; otherwise nothing is written for it.
        /// </summary>
        protected class DataForInsertLinkOrNothing : SeeAlsoData
        {
            internal DataForInsertLinkOrNothing(string linkText, bool isLink, int count)
                : base(linkText)
            {
                IsLink = isLink;
                Count = count;
            }

            internal int Count { get;  }
            internal bool IsLink { get;  }
        }

        /// <summary>
        /// Follows the same rule as its base but links to Suffix instead of using the item text as
        /// the bookmark name.
        /// </summary>
        protected class DataForInsertLinkOrNothingWithSuffix : DataForInsertLinkOrNothing
        {
            internal DataForInsertLinkOrNothingWithSuffix(string linkText, bool isLink, string suffix, int count)
                : base(linkText, isLink, count)
            {
                Suffix = suffix;
            }

            public string Suffix { get;  }
        }

        /// <summary>
        /// Entry that always becomes a link to the given object's bookmark.
        /// </summary>
        protected class DataForInsertLinkWithObject : SeeAlsoData
        {
            internal DataForInsertLinkWithObject(string text, SqlObject obj)
                : base(text)
            {
                Object = obj;
            }

            internal SqlObject Object { get;  }
        }

        /// <summary>
        /// Entry that always becomes a link to the named bookmark.
        /// </summary>
        protected class DataForInsertLinkWithSuffix : SeeAlsoData
        {
            internal DataForInsertLinkWithSuffix(string text, string suffix)
                : base(text)
            {
                Suffix = suffix;
            }

            internal string Suffix { get; }
        }

        /// <summary>
        /// Entries compare by ItemText using ordinal, case-insensitive comparison, so "Tables" and
        /// "TABLES" are equal and sort together; a null other always compares as smaller.
        /// </summary>
        protected abstract class SeeAlsoData : IComparable<SeeAlsoData>, IEquatable<SeeAlsoData>
        {
            protected SeeAlsoData(string itemText)
            {
                ItemText = itemText;
            }

            internal string ItemText { get;  }

            public int CompareTo(SeeAlsoData other)
            {
                if (other == null)
                {
                    return 1;
                }

                // string.Compare treats a null ItemText as less than any non-null text and equal
                // to another null.
                return string.Compare(ItemText, other.ItemText, StringComparison.OrdinalIgnoreCase);
            }

            public bool Equals(SeeAlsoData other)
            {
                return CompareTo(other) == 0;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                var other = obj as SeeAlsoData;
                return other != null && Equals(other);
            }

            public override int GetHashCode()
            {
                if (ItemText == null)
                {
                    return 0;
                }

                return ItemText.GetHashCode();
            }

            /// <summary>
            /// Operands that are the same reference, including two nulls, are equal without calling
            /// Equals.
            /// </summary>
            public static bool operator ==(SeeAlsoData first, SeeAlsoData second)
            {
                if (ReferenceEquals(first, second))
                {
                    return true;
                }

                return first.Equals(second);
            }

            /// <summary>
            /// Defined through == and &lt;, so "greater" means neither equal nor less under the
            /// same case-insensitive order.
            /// </summary>
            public static bool operator >(SeeAlsoData first, SeeAlsoData second)
            {
                return !(first == second) && !(first < second);
            }

            public static bool operator !=(SeeAlsoData first, SeeAlsoData second)
            {
                return !(first == second);
            }

            /// <summary>
            /// A null left operand is less than any non-null right operand, but not less than
            /// another null.
            /// </summary>
            public static bool operator <(SeeAlsoData first, SeeAlsoData second)
            {
                if (first != null)
                {
                    return first.CompareTo(second) < 0;
                }

                return second != null;
            }
        }

        /// <summary>
        /// Shared by all generators; GetSqlScript or InsertSqlScript creates it on first use, and
        /// it is then kept for the life of the process.
        /// </summary>
        private static CodeHighlighting.SqlToHtmlExporter s_sqlToHtmlExporter;

        /// <summary>
        /// Encodes the text as UTF-16 bytes and converts them to ASCII. By default,
        /// Encoding.Convert replaces characters outside ASCII with '?', so "café" becomes "caf?".
        /// Any exception, including the one raised for a null input, returns the fixed fallback
        /// text instead.
        /// </summary>
        public static string UnicodeToASCII(string unicodeString)
        {
            try
            {
                Encoding asciiEncoding = Encoding.ASCII;
                Encoding unicodeEncoding = Encoding.Unicode;

                // Convert the string into a byte array.
                byte[] unicodeBytes = unicodeEncoding.GetBytes(unicodeString);

                // Perform the conversion from one encoding to the other.
                byte[] asciiBytes = Encoding.Convert(unicodeEncoding, asciiEncoding, unicodeBytes);

                // Convert the new byte[] into a char[] and then into a string.
                var asciiChars = new char[asciiEncoding.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
                asciiEncoding.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);

                return new string(asciiChars);
            }
            catch
            {
                return "Unparsable Unicode String";
            }
        }

        /// <summary>
        /// Writes a SQL subheading and then the script in a table; a null or empty script is shown
        /// as NA so the table cell is never blank.
        /// </summary>
        protected static void GenerateSqlScript(DocumentGenerator generator, string script)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("SQL");

            if (string.IsNullOrEmpty(script))
            {
                script = "NA";
            }

            InsertScriptTable(generator, script);
        }

        /// <summary>
        /// The script highlighted with inline styles.
        /// </summary>
        protected static string GetSqlScript(DocumentGenerator generator, string script)
        {
            return GetSqlScript(generator, script, HtmlExportType.InlineStyles);
        }


        /// <summary>
        /// Builds the highlighted HTML without writing it, using the same ASCII step and font span
        /// as InsertSqlScript.
        /// </summary>
        protected static string GetSqlScript(DocumentGenerator generator, string script, HtmlExportType exportType)
        {
            if (s_sqlToHtmlExporter == null)
            {
                s_sqlToHtmlExporter = new SqlToHtmlExporter();
            }

            script = UnicodeToASCII(script);

            string highlightedSql = s_sqlToHtmlExporter.ExportToString(script, exportType, string.Empty);


            // The font size is truncated to a whole number, so a 9.5 pt font gives 9pt; the span
            // also makes black the default text colour.
            highlightedSql = string.Format(CultureInfo.InvariantCulture,
                "<span style=\"color:#000000; font-family:'{1}'; font-size:{2}pt\">\r\n" +
                "{0}\r\n" +
                "</span>",
                highlightedSql, generator.CurrentFont.Name, (int)generator.CurrentFont.Size);

            return highlightedSql;
        }

        /// <summary>
        /// Writes nothing unless isLink is true and either the options show empty nodes or count is
        /// positive.
        /// </summary>
        protected static void InsertLinkOrNothing(string linkText, bool isLink,
            DocumentGenerator generator, OnlineDatabaseContext context, string suffix, int count)
        {
            if (isLink)
            {
                if (generator.Options.ShowEmptyNodes || count > 0)
                {
                    generator.InsertHyperlinkNewLine(linkText, (IDatabaseContext<IDatabaseDatasource>)context, suffix);
                }
            }
        }

        protected static void InsertLinkOrNothing(string linkText, bool isLink,
            DocumentGenerator generator, OnlineDatabaseContext context, int count)
        {
            // Uses the link text itself as the bookmark suffix.
            InsertLinkOrNothing(linkText, isLink, generator, context, linkText, count);
        }

        /// <summary>
        /// Follows the same rule as the database overload but links into a server data source.
        /// </summary>
        protected static void InsertLinkOrNothing(string linkText, bool isLink,
            DocumentGenerator generator, ServerDataSource dataSource, string suffix, int count)
        {
            if (isLink)
            {
                if (generator.Options.ShowEmptyNodes || count > 0)
                {
                    generator.InsertHyperlinkNewLine(linkText, dataSource, suffix);
                }
            }
        }

        protected static void InsertScriptTable(DocumentGenerator generator, string script)
        {
            InsertScriptTable(generator, script, true);
        }

        /// <summary>
        /// Puts the script in a single-cell table spanning the given width. The highlighting flag
        /// can turn highlighting off but cannot turn it on against the options.
        /// </summary>
        protected static void InsertScriptTable(DocumentGenerator generator, string script, bool highlighting)
        {
            generator.SetStyle(StyleTypes.DdlTable);

            var desc = new WidthDescription[1]; //Only one column
            generator.StartTable(desc, new WidthDescription(100, true));

            //Insert a script into cell
            generator.InsertCell();
            // Uses the TableLayout export type here, while script fragments use InlineStyles.
            InsertSqlScript(generator, script, HtmlExportType.TableLayout, highlighting);
            generator.EndRow();
            generator.EndTable();
        }

        /// <summary>
        /// The heading links to the server overview only when server properties are documented;
        /// otherwise it is plain text.
        /// </summary>
        protected static void InsertServerOverview(DocumentGenerator generator, ServerContext context)
        {
            generator.SetStyle(StyleTypes.Section);
            if (generator.Options.ServerOptions.Properties)
            {
                generator.InsertHyperlinkNewLine("Server overview", context, "ServerOverview");
            }
            else
            {
                generator.WriteLine("Server overview");
            }
        }

        protected static void InsertSqlScript(DocumentGenerator generator, string script,
            HtmlExportType exportType)
        {
            InsertSqlScript(generator, script, exportType, true);
        }

        protected static void InsertSqlScript(DocumentGenerator generator, string script,
            HtmlExportType exportType, bool highlighting)
        {
            // Highlights only when both the highlighting argument and the SyntaxHighlighting
            // option are true; otherwise the script is written as plain text, without the ASCII
            // step.
            if (highlighting ? generator.Options.DbOptions.PerfomanceIntensive.SyntaxHighlighting : false)
            {
                if (s_sqlToHtmlExporter == null)
                {
                    s_sqlToHtmlExporter = new SqlToHtmlExporter();
                }

                script = UnicodeToASCII(script);

                string highlightedSql = s_sqlToHtmlExporter.ExportToString(script, exportType,
                    string.Empty);

                highlightedSql = string.Format(CultureInfo.InvariantCulture,
                    "<span style=\"color:#000000; font-family:'{1}'; font-size:{2}pt\">\r\n" +
                    "{0}\r\n" +
                    "</span>",
                    highlightedSql, generator.CurrentFont.Name, (int)generator.CurrentFont.Size);

                generator.InsertHtml(highlightedSql);
            }
            else
            {
                generator.Write(script);
            }
        }

        internal static void InsertSqlScriptFragment(DocumentGenerator generator, string script)
        {
            InsertSqlScript(generator, script, HtmlExportType.InlineStyles);
        }

        /// <summary>
        /// Chooses the output by the entry's concrete type. The subclass with a suffix must be
        /// tested first, because the DataForInsertLinkOrNothing cast would also match it. An entry
        /// of none of these types writes nothing.
        /// </summary>
        private static void InsertSeeAlsoItem(DocumentGenerator generator, SeeAlsoData itemData, OnlineDatabaseContext databaseContext)
        {
            var dataWithSuffix = itemData as DataForInsertLinkOrNothingWithSuffix;
            if (dataWithSuffix != null)
            {
                InsertLinkOrNothing(dataWithSuffix.ItemText, dataWithSuffix.IsLink, generator, databaseContext, dataWithSuffix.Suffix, dataWithSuffix.Count);
                return;
            }

            var data = itemData as DataForInsertLinkOrNothing;
            if (data != null)
            {
                InsertLinkOrNothing(data.ItemText, data.IsLink, generator, databaseContext, data.Count);
                return;
            }

            var databaseOverview = itemData as DataForInsertDatabaseOverview;
            if (databaseOverview != null)
            {
                if (generator.Options.DbOptions.DbDetails.DatabaseSummaryInfo)
                {
                    generator.InsertHyperlinkNewLine(databaseOverview.ItemText, (IDatabaseContext<IDatabaseDatasource>)databaseContext, DataForInsertDatabaseOverview.Suffix);
                }
                else
                {
                    generator.WriteLine(databaseOverview.ItemText);
                }

                return;
            }

            var link = itemData as DataForInsertLinkWithSuffix;
            if (link != null)
            {
                generator.InsertHyperlinkNewLine(link.ItemText, (IDatabaseContext<IDatabaseDatasource>)databaseContext, link.Suffix);
                return;
            }

            var linkWithObject = itemData as DataForInsertLinkWithObject;
            if (linkWithObject != null)
            {
                generator.InsertHyperlinkNewLine(linkWithObject.ItemText, databaseContext, linkWithObject.Object);
            }
        }

        /// <summary>
        /// The server version handles only entries that carry a suffix and writes nothing for any
        /// other entry type.
        /// </summary>
        protected static void InsertSeeAlsoItem(DocumentGenerator generator, SeeAlsoData itemData, ServerDataSource serverDataSource)
        {
            var data = itemData as DataForInsertLinkOrNothingWithSuffix;
            if (data != null)
            {
                InsertLinkOrNothing(data.ItemText, data.IsLink, generator, serverDataSource, data.Suffix, data.Count);
            }
        }
    }
}
