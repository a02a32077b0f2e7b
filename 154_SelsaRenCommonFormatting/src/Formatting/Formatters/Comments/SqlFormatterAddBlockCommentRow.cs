/*
 * Rewrites a block comment so its first and last lines become rows of a configured character.
 * Format reads the two optional row characters from the options. AddRowCharForMultilineComment
 * strips the delimiters, splits the body into lines and measures the longest, and
 * GenerateCommentRow builds each row, dropping an existing edge line that already matches it. The
 * rebuilt text is trimmed and written back into the terminal.
 */
using SelsaRen.Common.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Comments
{
    internal class SqlFormatterAddBlockCommentRow : Formatter
    {
        public SqlFormatterAddBlockCommentRow(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            CommentToken currToken = token as CommentToken;
            // Only block comments are rewritten; line comments and non-comment tokens pass through
            // untouched.
            if (currToken == null || !currToken.IsBlock)
                return;

            string text = token.Text;
            char? first = null;
            char? last = null;
            if (m_options.CommentsAddRowOfCharacterToFirstLine)
                first = m_options.CommentsAddRowToFirstLineCharacter;
            if (m_options.CommentsAddRowOfCharacterToLastLine)
                last = m_options.CommentsAddRowToLastLineCharacter;

            text = AddRowCharForMultilineComment(text, first, last);
            // Trim removes the line break that AppendLine leaves after the closing row.
            ParsedTreeHelper.ModifyTerminalText(token.AsTerminal, text.Trim());
        }

        #region Private
        /// <summary>
        ///     Add rows of characters to the first and last line of a multiline comment
        /// </summary>
        /// <param name="commentText">Comment text</param>
        /// <returns></returns>
        private static string AddRowCharForMultilineComment(string commentText, char? beforeChar, char? afterChar)
        {
            int maxLength;
            List<string> lines;
            // Two characters are cut from each end, dropping the opening and closing delimiters
            // that GenerateCommentRow writes back.
            using (StringReader reader = new StringReader(commentText.Substring(2, commentText.Length - 4)))
            {
                maxLength = 0;
                lines = new List<string>();
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                        break;
                    lines.Add(line);
                    if (line.Length > maxLength)
                        maxLength = line.Length;
                }
            }

            string beforeString = GenerateCommentRow(true, beforeChar, maxLength, lines);
            string afterString = GenerateCommentRow(false, afterChar, maxLength, lines);
            // A blank edge line is replaced by the row instead of leaving an empty line beside it;
            // otherwise the row is inserted.
            if (lines.Count > 0 && string.IsNullOrEmpty(lines[0].TrimEnd()))
                lines[0] = beforeString;
            else
                lines.Insert(0,beforeString);
            if (lines.Count > 0 && string.IsNullOrEmpty(lines[lines.Count - 1].TrimEnd()))
                lines[lines.Count - 1] = afterString;
            else
                lines.Add(afterString);
            
            
            StringBuilder result = new StringBuilder(commentText.Length);
            foreach (var line in lines)
            {
                result.AppendLine(line);
            }
            return result.ToString();
        }

        private static string GenerateCommentRow(bool firstRow, char? character, int maxLength, List<string> lines)
        {
            // Rows are built only when a character is set and the longest line exceeds two
            // characters. The row is two shorter than that line, so together with the two
            // delimiter characters it matches the longest line's width.
            if (character != null && maxLength > 2)
            {
                string row = new string((char)character, maxLength - 2);

                string line = null;
                if (lines.Count > 0)
                {
                    line = firstRow ? lines[0] : lines[lines.Count - 1];
                }
                // If the current first line is a prefix of the row, or starts with the row, that
                // line is dropped so a row already there is replaced rather than stacked.
                if (firstRow)
                    if (row.StartsWith(line.Trim()) || line.StartsWith(row.Trim()))
                        lines.RemoveAt(firstRow ? 0 : lines.Count - 1);
                // An empty last line yields a one-character row; the empty line is kept, and
                // AddRowCharForMultilineComment later replaces it with that row.
                if (!firstRow)
                    if (string.IsNullOrEmpty(line) || string.IsNullOrEmpty(row))
                        return $"{character}*/";
                // Same removal as for the first row, but matching on the end of the row and of the
                // line.
                if (!firstRow)
                    if (row.EndsWith(line.Trim()) || line.EndsWith(row.Trim()))
                        lines.RemoveAt(firstRow ? 0 : lines.Count - 1);
                
                

                return string.Format(CultureInfo.InvariantCulture, firstRow ? "/*{0}" : "{0}*/", row);
            }
            return firstRow ? "/*" : "*/";
        }
        #endregion
    }
}
