/*
 * Splits a block comment into one line comment per non-blank line when the all-to-line option is
 * on. The parent's children are copied into a new array with the block comment replaced by the new
 * comments. ParsedTreeHelper.ReplaceTokens then puts that array back into the parent.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Comments
{
    internal class SqlFormatterChangeCommentsToSingleLineComments : Formatter
    {
        private const int LineCommentSymbolIndex = 4;

        public SqlFormatterChangeCommentsToSingleLineComments(
            FormattingOptions options,
            FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            CommentToken comment = token as CommentToken;
            NonterminalToken parent = comment?.Parent;

            if (parent == null)
                return;

            // Line comments, tokens without a parent, and every call with the option off are left
            // alone.
            if (!m_options.CommentsAllCommentsToLineEx || !comment.IsBlock)
                return;

            SimpleArray<Token> parentTokens = parent.Tokens;
            SimpleArray<Token> newParentTokens = new SimpleArray<Token>(parent.Tokens.Length);

            // Parsing
            for (int i = 0; i < parentTokens.Length; i++)
            {
                Token currToken = parentTokens[i];
                // Replace tokens with tokens and text in generator (keep same token instances)
                if (currToken == comment)
                {
                    CommentToken newComment = null;
                    // Keep also garbage e.g. /* comment */   /* comment */
                    using (StringReader reader = new StringReader(
                        currToken.Text.Substring(2, currToken.Text.Length - 4)
                        .TrimEnd(SqlFormatterHelper.WhitespaceChars)))
                    {
                        // Keep preceded garbage e.g. /* comment */<===>       /*comment*/
                        StringBuilder garbageText = new StringBuilder(comment.PrecedingGarbageText);

                        string currText = reader.ReadLine();

                        while (currText != null)
                        {
                            currText = currText.TrimEnd(SqlFormatterHelper.WhitespaceChars);

                            // ignore blank lines
                            if (string.IsNullOrEmpty(currText))
                            {
                                // append only one line break
                                if (newComment != null)
                                    garbageText.AppendLine();
                            }
                            else
                            {
                                // new comment text
                                StringBuilder newCommentText = new StringBuilder("--").AppendLine(currText);

                                // create single line comment
                                newComment = new CommentToken(
                                    new Symbol(LineCommentSymbolIndex, "internal_Comment_Line",
                                        SymbolType.CommentLine),
                                    newCommentText.ToString(),
                                    new Location(),
                                    new GarbageContainer(garbageText.ToString()));

                                // Clears the garbage so the next comment starts with only the
                                // breaks of blank lines that follow this one.
                                garbageText.Length = 0;
                                newParentTokens.Add(newComment);
                            }

                            currText = reader.ReadLine();
                        }
                    }

                    // Single line comments already end with a line break
                    if (newComment != null)
                        SqlFormatterHelper.RemoveLeadingLineBreak(comment.FollowingGarbage);

                    // If the block comment was the last token, its following garbage moves to the
                    // last new comment, or to the previous terminal when no comment was created.
                    if (comment.IsLastToken)
                    {
                        TerminalToken previousTerminal = newComment ?? comment.PreviousTerminal;

                        previousTerminal?.SetFollowingGarbage(comment.FollowingGarbage);
                    }
                }
                else
                {
                    newParentTokens.Add(currToken);
                }
            }

            ParsedTreeHelper.ReplaceTokens(parent, newParentTokens);
        }
    }
}
