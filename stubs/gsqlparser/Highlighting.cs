// Stand-in for the SQL highlighting of the gsqlparser SQL parser (not served): a T-SQL tokenizer that writes HTML spans coloured by the global format options.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using gudusoft.gsqlparser.Units.lzbasetype;

namespace gudusoft.gsqlparser.Units.lzbasetype
{
    public enum TLzHighlightingElement
    {
        Default, Comment, Symbol, Parenthesis, Variable, Keyword, Operator, Identifier, DataType, String,
        UnicodeString, QuotedIdentifier, BracketedIdentifier, Comma, Semicolon, Function, Label, Schema, Table, Column,
        Alias, Parameter, Placeholder, Hint, Whitespace, Number, SystemVariable, TempTable, TableVariable, Cursor
    }
}

namespace gudusoft.gsqlparser
{
    public enum TDbVendor { DbVMssql }

    public enum TOutputFmt { ofhtml }

    public enum TAlignStyle { asStacked, asWrapped }

    public enum TLinefeedsCommaOption { lfAfterComma, lfBeforeComma, lfBeforeCommaWithSpace, lfNoLineBreakComma }

    public enum TCaseOption { coUppercase, coLowercase, coInitCap, coNoChange }

    public class TLzHighlightingElementStyle
    {
        public string Foreground { get; private set; } = "#000000";
        public bool StyleBold { get; set; }
        public bool StyleItalic { get; set; }
        public bool StyleStrikeout { get; set; }
        public bool StyleUnderline { get; set; }

        public void SetForegroundInRGB(string rgb)
        {
            Foreground = rgb;
        }
    }

    public static class gFmtOpt
    {
        public static TAlignStyle Select_Columnlist_Style;
        public static TLinefeedsCommaOption Select_Columnlist_Comma;
        public static bool SelectItemInNewLine;
        public static bool AlignAliasInSelectList;
        public static bool TreatDistinctAsVirtualColumn;
        public static bool linenumber_enabled;
        public static string HighlightingFontname = "Courier New";
        public static int HighlightingFontsize = 10;
        public static TCaseOption case_alias_name, case_builtinfunc, case_column_alias, case_column_name, case_datatype, case_funcname,
            case_identifier, case_keywords, case_prefix_identitfer, case_quoted_identifier, case_table_name, case_variable_name;

        public static readonly TLzHighlightingElementStyle[] HighlightingElements = CreateElements();

        private static TLzHighlightingElementStyle[] CreateElements()
        {
            var elements = new TLzHighlightingElementStyle[Enum.GetValues(typeof(TLzHighlightingElement)).Length];
            for (int i = 0; i < elements.Length; i++)
            {
                elements[i] = new TLzHighlightingElementStyle();
            }
            return elements;
        }
    }

    public class TSqlText
    {
        public string Text { get; set; }
    }

    public partial class TGSqlParser
    {
        private static readonly HashSet<string> s_keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "BEGIN", "BETWEEN", "BY", "CASE", "CROSS", "CREATE", "DECLARE", "DELETE",
            "DESC", "DISTINCT", "DROP", "ELSE", "END", "EXEC", "EXECUTE", "EXISTS", "FROM", "FULL", "GROUP", "HAVING", "IF", "IN",
            "INNER", "INSERT", "INTO", "IS", "JOIN", "LEFT", "LIKE", "NOT", "NULL", "ON", "OR", "ORDER", "OUTER", "OVER", "PARTITION",
            "PROCEDURE", "RETURN", "RIGHT", "SELECT", "SET", "TABLE", "THEN", "TOP", "UNION", "UPDATE", "VALUES", "VIEW", "WHEN",
            "WHERE", "WHILE", "WITH", "NOLOCK", "OPTION", "APPLY", "MERGE", "USING", "OUTPUT", "FUNCTION", "TRIGGER", "INDEX"
        };

        private static readonly HashSet<string> s_dataTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "BIGINT", "BINARY", "BIT", "CHAR", "DATE", "DATETIME", "DATETIME2", "DATETIMEOFFSET", "DECIMAL", "FLOAT", "INT", "MONEY",
            "NCHAR", "NUMERIC", "NVARCHAR", "REAL", "SMALLINT", "SYSNAME", "TIME", "TINYINT", "UNIQUEIDENTIFIER", "VARBINARY", "VARCHAR", "XML"
        };

        public TGSqlParser(TDbVendor vendor)
        {
            SqlText = new TSqlText();
        }

        public TSqlText SqlText { get; private set; }

        public string ToHtml(TOutputFmt format)
        {
            var text = SqlText.Text ?? string.Empty;
            var html = new StringBuilder();
            html.AppendFormat("<span style=\"font-family:{0};font-size:{1}pt;\">", gFmtOpt.HighlightingFontname, gFmtOpt.HighlightingFontsize);
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                int start = i;
                TLzHighlightingElement kind;
                if (c == '\r' || c == '\n')
                {
                    i += (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ? 2 : 1;
                    html.Append("<br/>\r\n");
                    continue;
                }
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    html.Append("&nbsp;");
                    continue;
                }
                if (c == '-' && Peek(text, i + 1) == '-')
                {
                    while (i < text.Length && text[i] != '\r' && text[i] != '\n') i++;
                    kind = TLzHighlightingElement.Comment;
                }
                else if (c == '/' && Peek(text, i + 1) == '*')
                {
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? text.Length : end + 2;
                    kind = TLzHighlightingElement.Comment;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && Peek(text, i + 1) == '\''))
                {
                    kind = c == '\'' ? TLzHighlightingElement.String : TLzHighlightingElement.UnicodeString;
                    i = ReadQuoted(text, c == '\'' ? i : i + 1, '\'');
                }
                else if (c == '[')
                {
                    i = ReadQuoted(text, i, ']');
                    kind = TLzHighlightingElement.BracketedIdentifier;
                }
                else if (c == '"')
                {
                    i = ReadQuoted(text, i, '"');
                    kind = TLzHighlightingElement.QuotedIdentifier;
                }
                else if (char.IsDigit(c))
                {
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '.')) i++;
                    kind = TLzHighlightingElement.Number;
                }
                else if (IsWordChar(c) || c == '@' || c == '#')
                {
                    i++;
                    while (i < text.Length && (IsWordChar(text[i]) || text[i] == '@' || text[i] == '#')) i++;
                    var word = text.Substring(start, i - start);
                    if (word.StartsWith("@@")) kind = TLzHighlightingElement.SystemVariable;
                    else if (word.StartsWith("@")) kind = TLzHighlightingElement.Variable;
                    else if (word.StartsWith("#")) kind = TLzHighlightingElement.TempTable;
                    else if (s_keywords.Contains(word)) kind = TLzHighlightingElement.Keyword;
                    else if (s_dataTypes.Contains(word)) kind = TLzHighlightingElement.DataType;
                    else if (NextNonSpace(text, i) == '(') kind = TLzHighlightingElement.Function;
                    else kind = TLzHighlightingElement.Identifier;
                }
                else
                {
                    i++;
                    kind = c == '(' || c == ')' ? TLzHighlightingElement.Parenthesis
                        : c == ',' ? TLzHighlightingElement.Comma
                        : c == ';' ? TLzHighlightingElement.Semicolon
                        : "=<>+-*/%!&|^~".IndexOf(c) >= 0 ? TLzHighlightingElement.Operator
                        : TLzHighlightingElement.Symbol;
                }
                AppendToken(html, text.Substring(start, i - start), kind);
            }
            html.Append("</span>");
            return html.ToString();
        }

        private static void AppendToken(StringBuilder html, string token, TLzHighlightingElement kind)
        {
            var style = gFmtOpt.HighlightingElements[(int)kind];
            html.AppendFormat("<span style=\"color:{0};", style.Foreground);
            if (style.StyleBold) html.Append("font-weight:bold;");
            if (style.StyleItalic) html.Append("font-style:italic;");
            if (style.StyleUnderline || style.StyleStrikeout)
            {
                html.AppendFormat("text-decoration:{0};", style.StyleUnderline ? "underline" : "line-through");
            }
            html.Append("\">");
            var lines = token.Replace("\r\n", "\n").Split('\n');
            for (int l = 0; l < lines.Length; l++)
            {
                if (l > 0) html.Append("<br/>\r\n");
                html.Append(WebUtility.HtmlEncode(lines[l]));
            }
            html.Append("</span>");
        }

        private static int ReadQuoted(string text, int i, char close)
        {
            i++;
            while (i < text.Length)
            {
                if (text[i] == close)
                {
                    if (Peek(text, i + 1) == close) { i += 2; continue; }
                    return i + 1;
                }
                i++;
            }
            return i;
        }

        private static char Peek(string text, int i) => i < text.Length ? text[i] : '\0';

        private static char NextNonSpace(string text, int i)
        {
            while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
            return Peek(text, i);
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';
    }
}
