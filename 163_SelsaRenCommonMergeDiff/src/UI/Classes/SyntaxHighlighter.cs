using System;
using System.IO;
using System.Text.RegularExpressions;
using SelsaRen.Common.UI.Classes;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.UI.Classes
{
    /// <summary>
    /// Chooses the language of the compared files from their extensions and colours the keywords of SQL text.
    /// </summary>
    public static class SyntaxHighlighter
    {
        /// <summary>
        /// Style given to keywords.
        /// </summary>
        public const int KEYWORD_STYLE = 1;

        private static readonly Regex s_keywords = new Regex(
            @"\b(SELECT|FROM|WHERE|INSERT|INTO|UPDATE|DELETE|SET|VALUES|CREATE|ALTER|DROP|TABLE|VIEW|PROCEDURE|FUNCTION|TRIGGER|INDEX|AS|BEGIN|END|IF|ELSE|RETURN|DECLARE|EXEC|EXECUTE|JOIN|INNER|LEFT|RIGHT|OUTER|ON|AND|OR|NOT|NULL|IS|IN|GROUP|BY|ORDER|HAVING|UNION|ALL|DISTINCT|TOP|PRIMARY|KEY|FOREIGN|REFERENCES|CONSTRAINT|DEFAULT|GO|USE|WITH|CASE|WHEN|THEN)\b",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public static SyntaxHighlightLanguage LeftLanguage { get; private set; } = SyntaxHighlightLanguage.Sql;

        public static SyntaxHighlightLanguage RightLanguage { get; private set; } = SyntaxHighlightLanguage.Sql;

        /// <summary>
        /// Sets the languages from the two files; a side without a file keeps SQL.
        /// </summary>
        public static void SyntaxHighlightAllTextViewers(string leftFile, string rightFile)
        {
            LeftLanguage = GetLanguage(leftFile);
            RightLanguage = GetLanguage(rightFile);
        }

        /// <summary>
        /// File dialog filter; its entries follow the order of <see cref="SyntaxHighlightLanguage"/>.
        /// </summary>
        public static string GetFilterForOpeFileDialog(bool sqlFirst)
        {
            return "All files (*.*)|*.*|SQL files (*.sql)|*.sql|SQL Server files (*.sql)|*.sql|MySQL files (*.sql)|*.sql";
        }

        public static SyntaxHighlightLanguage GetLanguage(string file)
        {
            if (string.IsNullOrWhiteSpace(file))
            {
                return SyntaxHighlightLanguage.Sql;
            }

            return string.Equals(Path.GetExtension(file), ".sql", StringComparison.OrdinalIgnoreCase) ? SyntaxHighlightLanguage.Sql : SyntaxHighlightLanguage.Default;
        }

        /// <summary>
        /// Gives the keywords of the text the keyword style.
        /// </summary>
        public static void Highlight(Scintilla scintilla, SyntaxHighlightLanguage language)
        {
            if (language == SyntaxHighlightLanguage.Default)
            {
                return;
            }

            scintilla.Styles[KEYWORD_STYLE].ForeColor = System.Drawing.Color.Blue;
            foreach (Match match in s_keywords.Matches(scintilla.Text))
            {
                scintilla.StartStyling(match.Index);
                scintilla.SetStyling(match.Length, KEYWORD_STYLE);
            }
        }
    }
}
