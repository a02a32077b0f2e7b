/*
 * Deletes comments from the parsed tree, with line comments and block comments each under their
 * own removal option.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Comments
{
    internal class SqlFormatterRemoveAllComments : Formatter
    {
        public SqlFormatterRemoveAllComments(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!(token is CommentToken comment))
                return;

            if (m_options.CommentsRemoveLineCommentsEx && comment.IsSingleline ||
                m_options.CommentsRemoveBlockCommentsEx && comment.IsBlock)
            {
                // If single line comment is removed it must have line break in removed garbage
                if (comment.IsSingleline && comment.NextTerminal != null)
                {
                    SqlFormatterHelper.InsertLeadingLineBreak(comment.NextTerminal.PrecedingGarbage);
                }

                ParsedTreeHelper.RemoveToken(comment, false);
            }
        }
    }
}
