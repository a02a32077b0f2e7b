/*
 * Indents the first terminal of a join statement from the keyword of its enclosing clause, using a
 * keyword-length or fixed offset chosen by JoinsJoinStatementsIndentType. Format gets the first
 * terminal, then has GetKeywordToken walk up to a 2253 or 2370 ancestor and take its 775 or 1565
 * child. It places a NewLineRelativeIndentTag before that terminal and a DecrementIndentTag after
 * the whole token. If any of these pieces is missing, the method ends with no change.
 */
using System;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Joins
{
    #region internal class SqlFormatterJoinStatementPlacement

    /// <summary>
    /// Formatter for join statement
    /// </summary>
    internal class SqlFormatterJoinStatementPlacement : Formatter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlFormatterJoinStatementPlacement"/> class.
        /// </summary>
        /// <param name="options">Formatting options.</param>
        /// <param name="logger">Logger instance</param>
        public SqlFormatterJoinStatementPlacement(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Performs formatting for the given token
        /// </summary>
        /// <param name="token">The token to format.</param>
        /// <param name="formattingContext">The formatting context.</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!SqlFormatterHelper.IsAllowFormatJoinStatement(token, options))
            {
                return;
            }

            Token firstTerminal = null;
            // The first terminal is looked up only when the token's grandparent is not symbol
            // 2343; for that grandparent firstTerminal stays null, and the next check ends the
            // method without any tag.
            if (((Token)((Token)token.Parent).Parent).Symbol.Index != 2343)
            {
                firstTerminal = SqlFormatterHelper.GetFirstTerminal(token, false);
            }

            if (firstTerminal == null)
            {
                return;
            }

            // Without a keyword from an enclosing 2253 or 2370 ancestor there is nothing to
            // measure the indent from.
            Token keywordToken = GetKeywordToken(token);

            if (keywordToken == null)
            {
                return;
            }

            IndentTagBase indentTag = null;
            switch (options.JoinsJoinStatementsIndentType)
            {
                case JoinStatementsIndentType.AlignWithKeyword:
                    // The offset is the keyword length plus one, so a four-character keyword gives
                    // an indent of 5 relative to that keyword.
                    indentTag = new NewLineRelativeIndentTag(firstTerminal, keywordToken, keywordToken.Text.Length + 1, options, IndentApplyType.Before, false);
                    break;
                case JoinStatementsIndentType.Fixed:
                    indentTag = new NewLineRelativeIndentTag(firstTerminal, keywordToken, options.JoinsJoinStatementsFixedIndentSize, options, IndentApplyType.Before, false);
                    break;
                default:
                    // Any other indent type leaves the statement untouched.
                    return;
            }

            SqlFormatterHelper.SetIndentTag(firstTerminal, indentTag);
            // The DecrementIndentTag after the whole token is set together with the indent before
            // its first terminal, so both tags are added or neither is.
            SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
        }

        /// <summary>
        /// Walks up the tree to the enclosing clause and returns its keyword.
        /// </summary>
        /// <param name="token">Token to start from.</param>
        /// <returns><c>Token</c> if found, otherwise <c>null</c>.</returns>
        private static Token GetKeywordToken(Token token)
        {
            int[] searchParent = new[]
            {
                2253,
                2370
            };
            // This is the nearest ancestor with either symbol, or null when the token has none.
            Token parent = ParsedTreeHelper.FindParent(token, searchParent);
            if (parent == null)
            {
                return null;
            }

            int[] searchFirst = new[]
            {
                775,
                1565
            };
            // Only direct children of that ancestor are searched, so a 775 or 1565 deeper in the
            // clause is not returned.
            return parent.AsNonterminal.FindTokenNonRecursive(searchFirst);
        }
    }

    #endregion
}
