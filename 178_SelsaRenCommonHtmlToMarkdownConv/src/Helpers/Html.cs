/*
 * Holds the fixed tag names, attribute names and values, ids, classes, file extensions and path
 * fragments that the converter matches HTML against, each exposed through a read-only static
 * property. Keeping the literals private behind properties lets callers such as Helper, Files,
 * Document and NavigationItem share one spelling of each value. Most are compile-time constants;
 * the two file-name values are built at type initialisation because they depend on the platform
 * directory separator.
 */
using System;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Helpers
{
    public static class Html
    {
        private const string ALIGN = "align";
        private const string ALTERNATE_TEXT = "alt";
        /// <summary>
        /// NavigationItem repeats this once per separator in a page key to climb back to the
        /// documentation root; for example, two separators give ../../.
        /// </summary>
        private const string BACK_FOLDER = "../";
        /// <summary>
        /// A char, not a string, so it feeds the Replace(char, char) overload that turns Windows
        /// separators into the markdown slash.
        /// </summary>
        private const char   BACKSLASH = '\\';
        /// <summary>
        /// An XPath expression rather than a tag name: the leading double slash makes
        /// SelectSingleNode find the first body element at any depth.
        /// </summary>
        private const string BODY = "//body";
        private const string BR = "br";
        private const string CENTER = "center";
        private const string CLASS = "class";
        private const string DDL_CLASS = "ddl";
        private const string DIV = "div";
        /// <summary>
        /// Compared by exact, case-sensitive Equals against Path.GetExtension, so only files ending
        /// .htm are treated as pages; a .html or .HTM file is not.
        /// </summary>
        private const string EXTENSION = ".htm";
        private const string FONT = "font";
        private const string FOUR_SPACES = "    ";
        /// <summary>
        /// Files keeps only files with this and the other two image extensions; any other extension
        /// that is not .htm, .jpg included, is deleted.
        /// </summary>
        private const string GIF_EXTENSION = ".gif";
        private const string H_2 = "h2";
        /// <summary>
        /// NavigationItem replaces this with its markdown counterpart in the link text it shows.
        /// </summary>
        private const string HTTP = "http:";
        private const string HYPERTEXT_REFERENCE = "href";
        private const string IMAGE = "img";
        private const string IMAGE_CLASS = "vmiddle";
        /// <summary>
        /// Leading directory separator lets these be appended to or matched at the end of a full
        /// path.
        /// </summary>
        private static readonly string INDEX_FILE = System.IO.Path.DirectorySeparatorChar + "index.htm";
        private const string JPEG_EXTENSION = ".jpeg";
        private const string LINK = "a";
        private const string LIST = "ul";
        private const string LIST_ITEM = "li";
        private const string MIDDLE = "middle";
        /// <summary>
        /// Matched with EndsWith, so a page in any subfolder with this file name is taken as the
        /// navigation file.
        /// </summary>
        private static readonly string NAVIGATION_FILE = System.IO.Path.DirectorySeparatorChar + "apexdoc.htm";
        /// <summary>
        /// Matched by substring through the non-strict HasAttribute, so it is found inside a longer
        /// class list.
        /// </summary>
        private const string NESTED_SECTION_CLASS = "inner-colapsible-section";
        /// <summary>
        /// A fixed CRLF pair, independent of Environment.NewLine, which the converters use for the
        /// line breaks they write.
        /// </summary>
        private const string NEW_LINE = "\r\n";
        private const string NON_BREAKING_SPACE = "&nbsp;";
        private const string NULL = "\0";
        /// <summary>
        /// Id of the element whose first ul child Navigation reads as the root of the table of
        /// contents.
        /// </summary>
        private const string PAGE_BODY_ID = "pagebody";
        private const string PAGE_HEADER_CLASS = "apexdoc-header";
        private const string PAGE_HEADER_ID = "pagetop";
        private const string PARAGRAPH = "p";
        private const string PNG_EXTENSION = ".png";
        private const string PREFORMATTED_TEXT = "pre";
        /// <summary>
        /// Matched by HasClassName only as the exact, whole class value.
        /// </summary>
        private const string SECTION_BODY_CLASS = "section";
        private const string SECTION_HEADER = "apexdoc-section-header";
        private const string SOURCE = "src";
        /// <summary>
        /// The URL-encoded space; NavigationItem substitutes it for spaces in generated link
        /// targets.
        /// </summary>
        private const string SPACE = "%20";
        private const string SPAN = "span";
        private const string SQL_COMMENT_PROBLEM_MAKER = "##]";
        private const string SQUARE_BRACKET_CLOSED = "]";
        private const string SQUARE_BRACKET_OPEN = "[";
        private const string TABLE = "table";
        private const string TABLE_CELL = "td";
        private const string TABLE_CLASS = "property-table";
        private const string TABLE_OF_CONTENTS = "Table of contents";
        private const string TABLE_ROW = "tr";
        private const string TABULATOR = "\t";
        private const string TEXT_CLASS = "apexdoc-total-counter";
        private const string TITLE = "title";

        /// <summary>
        /// Each property only returns its constant, so callers cannot reassign any value.
        /// </summary>
        public static string Align { get { return ALIGN; } }
        public static string AlternateText { get { return ALTERNATE_TEXT; } }
        public static string BackFolder { get { return BACK_FOLDER; } }
        public static char Backslash { get { return BACKSLASH; } }
        public static string Body { get { return BODY; } }
        public static string Br { get { return BR; } }
        public static string Center { get { return CENTER; } }
        public static string Class { get { return CLASS; } }
        public static string DdlClass { get { return DDL_CLASS; } }
        public static string Div { get { return DIV; } }
        public static string Extension { get { return EXTENSION; } }
        public static string Font { get { return FONT; } }
        public static string FourSpaces { get { return FOUR_SPACES; } }
        public static string GifExtension { get { return GIF_EXTENSION; } }
        public static string H2 { get { return H_2; } }
        public static string Http { get { return HTTP; } }
        public static string HypertextReference { get { return HYPERTEXT_REFERENCE; } }
        public static string Image { get { return IMAGE; } }
        public static string ImageClass { get { return IMAGE_CLASS; } }
        public static string IndexFile { get { return INDEX_FILE; } }
        public static string JpegExtension { get { return JPEG_EXTENSION; } }
        public static string Link { get { return LINK; } }
        public static string List { get { return LIST; } }
        public static string ListItem { get { return LIST_ITEM; } }
        public static string Middle { get { return MIDDLE; } }
        public static string NavigationFile { get { return NAVIGATION_FILE; } }
        public static string NestedSectionClass { get { return NESTED_SECTION_CLASS; } }
        public static string NewLine { get { return NEW_LINE; } }
        public static string NonBreakingSpace { get { return NON_BREAKING_SPACE; } }
        public static string Null { get { return NULL; } }
        public static string PageBodyId { get { return PAGE_BODY_ID; } }
        public static string PageHeaderClass { get { return PAGE_HEADER_CLASS; } }
        public static string PageHeaderId { get { return PAGE_HEADER_ID; } }
        public static string Paragraph { get { return PARAGRAPH; } }
        public static string PngExtension { get { return PNG_EXTENSION; } }
        public static string PreformattedText { get { return PREFORMATTED_TEXT; } }
        public static string SectionBodyClass { get { return SECTION_BODY_CLASS; } }
        public static string SectionHeader { get { return SECTION_HEADER; } }
        public static string Source { get { return SOURCE; } }
        public static string Space { get { return SPACE; } }
        public static string Span { get { return SPAN; } }
        public static string SqlComment { get { return SQL_COMMENT_PROBLEM_MAKER; } }
        public static string SquareBracketClosed { get { return SQUARE_BRACKET_CLOSED; } }
        public static string SquareBracketOpen { get { return SQUARE_BRACKET_OPEN; } }
        public static string Table { get { return TABLE; } }
        public static string TableCell { get { return TABLE_CELL; } }
        public static string TableClass { get { return TABLE_CLASS; } }
        public static string TableOfContents { get { return TABLE_OF_CONTENTS; } }
        public static string TableRow { get { return TABLE_ROW; } }
        public static string Tabulator { get { return TABULATOR; } }
        public static string TextClass { get { return TEXT_CLASS; } }
        public static string Title { get { return TITLE; } }
    }
}
