/*
 * Merges a run of consecutive line comments into one block comment when the all-to-block option is
 * on. Format is called with a single-line comment and copies its parent's children into a new
 * array. In that array, the comment and every line comment right after it are replaced by one new
 * block comment, and the array is swapped into the parent with ParsedTreeHelper.ReplaceTokens. The
 * block keeps the first comment's preceding garbage, while garbage between merged comments goes
 * inside the comment text.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Comments
{
    internal class SqlFormatterChangeCommentsToBlockComments : Formatter
    {
        private const int LineCommentSymbolIndex = 4;
        private const int BlockCommentSymbolIndex = 5;

        public SqlFormatterChangeCommentsToBlockComments(
            FormattingOptions options,
            FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var comment = token as CommentToken;
            var parent = comment?.Parent;

            if (parent == null)
                return;

            // Block comments and tokens without a parent are ignored, as is every call while the
            // option is off.
            if (!m_options.CommentsAllCommentsToBlockEx || !comment.IsSingleline)
                return;

            var parentTokens = parent.Tokens;
            var newParentTokens = new SimpleArray<Token>(parent.Tokens.Length);

            // Collect the current comment and the single line comments that follow it
            var firstToken = false;
            var blockCommentString = string.Empty;
            CommentToken newCommentToken = null;
            CommentToken blockCommentToken = null;
            for (var i = 0; i < parentTokens.Length; i++)
            {
                var currToken = parentTokens[i];
                // Replace tokens with tokens and text in generator (keep same token instances)
                if (currToken == comment)
                {
                    newCommentToken = comment;
                    firstToken = true;
                }

                // firstToken stays true while the run of line comments lasts, and tokens in the
                // run are not copied. The first token that is not a line comment ends the run, so
                // the block is built before that token is copied.
                if (firstToken)
                {
                    var isLastToken = i == parentTokens.Length - 1;
                    // ReSharper  disable once PossibleNullReferenceException
                    if (currToken.Symbol.Index == LineCommentSymbolIndex)
                    {
                        newCommentToken = currToken.AsComment;
                        blockCommentString += (currToken == comment
                            ? string.Empty
                            : currToken.PrecedingGarbage.Text) + currToken.Text.Remove(0, 2);

                        // A run that reaches the parent's last token is closed here too, since no
                        // later token would end it.
                        if (!isLastToken)
                            continue;
                    }
                    else
                        firstToken = false;

                    blockCommentString = GetBlockCommentText(blockCommentString);
                    // generate new block comment
                    blockCommentToken = new CommentToken(
                        new Symbol(BlockCommentSymbolIndex, "internal_Comment_Start",
                            SymbolType.CommentBlock),
                        blockCommentString,
                        new Location(),
                        comment.PrecedingGarbage);

                    newParentTokens.Add(blockCommentToken);

                    // Add block comment interspaces
                    SqlFormatterHelper.InsertLeadingLineBreak(newCommentToken.FollowingGarbage);
                }

                if (!firstToken)
                    newParentTokens.Add(currToken);
            }

            // When the last merged comment was marked as last token, its following garbage is
            // moved to the block comment, or to the previous terminal when no block was built.
            if (newCommentToken != null && newCommentToken.IsLastToken)
            {
                TerminalToken previousTerminal = blockCommentToken ?? newCommentToken.PreviousTerminal;

                previousTerminal?.SetFollowingGarbage(newCommentToken.FollowingGarbage);
            }

            ParsedTreeHelper.ReplaceTokens(parent, newParentTokens);
        }

        private static string GetBlockCommentText(string commentText)
        {
            // Only one trailing Environment.NewLine is removed, compared ordinally.
            if (commentText.EndsWith(Environment.NewLine, StringComparison.Ordinal))
                commentText = commentText.Substring(0, commentText.Length - Environment.NewLine.Length);

            commentText = string.Format(CultureInfo.InvariantCulture, "{0}", $"/*{commentText}*/");
            return commentText;
        }
    }
}
