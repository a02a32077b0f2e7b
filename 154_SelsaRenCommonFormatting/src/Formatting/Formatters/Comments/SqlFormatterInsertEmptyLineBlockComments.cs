/*
 * Adds empty lines around block comments when the before and after options are on. Before the
 * comment, a blank line is added to its preceding garbage. Only a single line break is ensured
 * when the comment opens the first statement or directly follows a single-line comment. After the
 * comment, line breaks are added at the start of the following garbage until it holds at least
 * two; when the comment is its parent's last token, the next terminal's preceding garbage is used
 * instead.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Globalization;
using static SelsaRen.Common.GrammarParser.Tokens.TerminalToken;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Comments
{
    internal class SqlFormatterInsertEmptyLineBlockComments : Formatter
    {
        public SqlFormatterInsertEmptyLineBlockComments(
            FormattingOptions options,
            FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!(token is CommentToken comment) || !comment.IsBlock)
                return;

            var previousTerminal = comment.PreviousTerminal;
            var prevCommToken = previousTerminal as CommentToken;
            var startWithNewLineIndex = comment.PrecedingGarbage.Text.IndexOf(Environment.NewLine, StringComparison.Ordinal);

            if (m_options.CommentsInsertLineBeforeBlockCommentEx)
            {
                // With no line break yet, one break is appended at the start of a script or after
                // a line comment, and two otherwise; preceding garbage "  " thus becomes "  "
                // followed by two line breaks.
                if (startWithNewLineIndex == -1)
                {
                    if ((formattingContext.IsFirstStatementLocal && previousTerminal == null) ||
                         prevCommToken != null && prevCommToken.IsSingleline)
                    {
                        comment.PrecedingGarbage.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}",
                                    comment.PrecedingGarbage.Text, Environment.NewLine));
                    }
                    else
                    {
                        comment.PrecedingGarbage.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}",
                                    comment.PrecedingGarbage.Text, Environment.NewLine, Environment.NewLine));
                    }
                }
                else if (!(formattingContext.IsFirstStatementLocal && previousTerminal == null) &&
                           !(prevCommToken != null && prevCommToken.IsSingleline))
                {
                    if (comment.PrecedingGarbage.Text.IndexOf(Environment.NewLine, startWithNewLineIndex + Environment.NewLine.Length, StringComparison.Ordinal) == -1)
                    {
                        comment.PrecedingGarbage.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}",
                                    comment.PrecedingGarbage.Text, Environment.NewLine));
                    }
                }
            }

            GarbageContainer garbage = null;

            var nextToken = comment.NextTerminal;
            // A comment that is not last uses its own following garbage. A last comment uses the
            // next terminal's preceding garbage, and nothing is done if there is none.
            if (!comment.IsLastToken)
            {
                garbage = comment.FollowingGarbage;
            }
            else if (nextToken != null)
            {
                garbage = nextToken.PrecedingGarbage;
            }

            if (garbage == null) return;

            var endWithNewLineIndex = garbage.Text.IndexOf(Environment.NewLine, StringComparison.OrdinalIgnoreCase);
            if (m_options.CommentsInsertLineAfterBlockCommentEx)
            {
                // No break adds two at the front and a single break adds one, so the comment is
                // followed by a blank line; two or more breaks are left as they are.
                if (endWithNewLineIndex == -1)
                {
                    garbage.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}",
                                Environment.NewLine, Environment.NewLine, garbage.Text));
                }
                else
                {
                    if (garbage.Text.IndexOf(Environment.NewLine, endWithNewLineIndex + Environment.NewLine.Length, StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        garbage.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}",
                                    Environment.NewLine, garbage.Text));
                    }
                }
            }
        }
    }
}
