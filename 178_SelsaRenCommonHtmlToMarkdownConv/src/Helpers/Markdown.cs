/*
 * Holds the Markdown strings and format templates the element classes build their output from,
 * exposed as read-only static properties over private constants; the {0}, {1} and {2} slots are
 * filled with string.Format.
 */
namespace SelsaRen.Common.HtmlToMarkdownConverter.Helpers
{
    public static class Markdown
    {
        private const string BOLD = "**{0}**";
        /// <summary>
        /// Wraps the SQL text in a fenced code block tagged SQL; Ddl supplies text that already
        /// ends in a line break, so the closing fence starts its own line.
        /// </summary>
        private const string DDL = "~~~SQL\n{0}~~~\n";
        /// <summary>
        /// Used once per column in the separator row under a table header.
        /// </summary>
        private const string EMPTY_CELL = "-|";
        private const string EMPTY_SPACE = "&#xfeff;";
        private const string EXTENSION = ".md";
        private const string HEAD_EMPTY_SPACE = "&nbsp;&nbsp;&nbsp;&nbsp;";
        private const string HEADING2 = "## ";
        private const string HEADING3 = "### ";
        private const string HOME_FOLDER_PATH_COMMENT = "[//]: <> (Back folder)";
        private const string HORIZONTAL_RULE = "---";
        private const string HTTP = "http&#58;";
        private const string IMAGE = "![{0}]({1} \"{2}\")";
        private const string INDEX_FILE = "index.md";
        private const string LINK = "[{0}]({1})";
        /// <summary>
        /// {0} is the indentation prefix from ListItem, {1} the rendered link.
        /// </summary>
        private const string LIST_ITEM = "{0}* {1}";
        /// <summary>
        /// The two trailing spaces make a Markdown hard line break.
        /// </summary>
        private const string NEW_LINE = "  \n";
        private const string PATH_DELIMITER = " > ";
        /// <summary>
        /// A char, so String.Replace in Link uses its char overload.
        /// </summary>
        private const char SLASH = '/';
        private const string SPACE = " ";
        private const string SQUARE_BRACKET_CLOSED = "\\]";
        private const string SQUARE_BRACKET_OPEN = "\\[";
        private const string TABLE_CELL_DELIMITER = "|";
        /// <summary>
        /// Matches the node name HtmlAgilityPack gives text nodes.
        /// </summary>
        private const string TEXT= "#text";

        public static string Bold => BOLD;
        public static string Ddl => DDL;
        public static string EmptyCell => EMPTY_CELL;
        public static string EmptySpace => EMPTY_SPACE;
        public static string Extension => EXTENSION;
        public static string HeadEmptySpace => HEAD_EMPTY_SPACE;
        public static string Heading2 => HEADING2;
        public static string Heading3 => HEADING3;
        public static string HomeFolderPathComment => HOME_FOLDER_PATH_COMMENT;
        public static string HorizontalRule => HORIZONTAL_RULE;
        public static string Http => HTTP;
        public static string Image => IMAGE;
        public static string IndexFile => INDEX_FILE;
        public static string Link => LINK;
        public static string ListItem => LIST_ITEM;
        public static string NewLine => NEW_LINE;
        public static string PathDelimiter => PATH_DELIMITER;
        public static char Slash => SLASH;
        public static string Space => SPACE;
        public static string SquareBracketClosed => SQUARE_BRACKET_CLOSED;
        public static string SquareBracketOpen => SQUARE_BRACKET_OPEN;
        public static string TableCellDelimiter => TABLE_CELL_DELIMITER;
        public static string Text => TEXT;
    }
}
