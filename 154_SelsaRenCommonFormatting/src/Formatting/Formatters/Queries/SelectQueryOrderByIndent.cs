using System;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    #region internal class SqlFormatterOrderByIndent : Formatter

    /// <summary>
    /// Indent order by for view,select,update,insert
    /// </summary>
    internal class SqlFormatterOrderByIndent : Formatter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlFormatterOrderByIndent" /> class.
        /// </summary>
        /// <param name="options">Formatting options.</param>
        /// <param name="logger">Logger instance</param>
        public SqlFormatterOrderByIndent(FormattingOptions options, FormattingLogger logger)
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
            if (!SqlFormatterHelper.IsAllowFormatDataStatement(token, options))
            {
                return;
            }

            switch (token.Symbol.Index)
            {
                case 2242:
                case 2429:
                case 2431:
                    // The FROM-clause parent is tried first, then the select query. A token
                    // outside both would make the casts below fail on null.
                    Token parent = token.FindParent(2486);
                    if (parent == null)
                        parent = token.FindParent(2568);
                    Token clause = ((NonterminalToken)parent).FindToken(new[] { 1341 });
                    Token where = ((NonterminalToken)parent).FindToken(new[] { 1591 });
                    PerformIndentForOrderByClauseInSelect(token, clause, where);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Performs the indentation for the 'order by' clause in select statement.
        /// </summary>
        /// <param name="token">Order by nonterminal.</param>
        /// <param name="selectToken">Select token.</param>
        /// <param name="whereToken">Where token.</param>
        private void PerformIndentForOrderByClauseInSelect(Token token, Token selectToken, Token whereToken)
        {
            Token leftMost = token.AsNonterminal.LeftmostTerminalNonComment;

            if (leftMost != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(leftMost);

                // The ORDER BY line break is still applied for cursor FOR READ/UPDATE options, but
                // indent tags are skipped.
                if (IsCursorForOption(token))
                {
                    return;
                }
                IndentTagBase tag = CreateBeforeIndentTag(selectToken, whereToken);
                if (tag != null)
                {
                    SqlFormatterHelper.SetIndentTag(token, tag);
                    // Before and after tags go in as a pair so the ORDER BY indent ends with the
                    // clause.
                    SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }

        /// <summary>
        /// Creates the indentation tag before the 'order by' clause.
        /// </summary>
        /// <param name="selectToken">Select token.</param>
        /// <param name="whereToken">Where token.</param>
        /// <returns>Indent tag or <code>null</code> if formatter option for indent type is not set properly.</returns>
        private IndentTagBase CreateBeforeIndentTag(Token selectToken, Token whereToken)
        {
            Token relativeToken;
            int textLength;
            switch (options.QueriesPlaceOrderByIndentType)
            {
                case OrderByIndentType.AlignWithKeyword:
                    relativeToken = selectToken;
                    // AlignWithKeyword adds the keyword length plus one space; for SELECT that is
                    // 6 + 1 = 7.
                    textLength = selectToken.Text.Length + 1;
                    break;
                case OrderByIndentType.AlignWithWhere:
                    // AlignWithWhere uses a zero offset. When there is no WHERE, the null check
                    // below returns no tag, so the clause only gets its line break.
                    relativeToken = whereToken;
                    textLength = 0;
                    break;
                case OrderByIndentType.Fixed:
                    relativeToken = selectToken;
                    textLength = options.QueriesPlaceOrderByFixedIndentSize;
                    break;
                default:
                    return null;
            }

            if (relativeToken == null)
            {
                return null;
            }

            return new RelativeIndentTag(relativeToken, textLength, options, IndentApplyType.Before);
        }

        /// <summary>
        /// Performs the indentation the 'order by' clause in update statement.
        /// </summary>
        /// <param name="token">Order by nonterminal.</param>
        private void PerformIndentForOrderByClauseInUpdate(Token token)
        {
            Token update =
                token.AsNonterminal.FindTokenNonRecursive(new[] { 1111, 259 });
            if (update != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(update);

                Token keySetTokens = token.Parent.FindTokenNonRecursive(new int[]
                    {
                        1543,
                        557
                    });
                if (keySetTokens == null)
                {
                    return;
                }

                Token set = token.AsNonterminal.FindTokenNonRecursive(new[] { 775 });
                IndentTagBase tag = CreateBeforeIndentTag(keySetTokens, set);
                if (tag != null)
                {
                    SqlFormatterHelper.SetIndentTag(update, tag);
                    SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }

        /// <summary>
        /// Determines whether statement is for <c>cursor for option</c>.
        /// </summary>
        /// <param name="token">Token to be checked.</param>
        /// <returns><c>true</c> if token is for <c>cursor for option</c>, otherwise <c>false</c>.</returns>
        private static bool IsCursorForOption(Token token)
        {
            // Only the symbol checked first counts as a cursor option here, and only when it holds
            // one of the read/update symbols directly.
            return token != null && (token.Symbol.Index == 2242 &&
                token.AsNonterminal.FindTokenNonRecursive(readUpdateArray) != null);
        }

        /// <summary>
        /// The indent symbol for the 'READ UPDATE'.
        /// </summary>
        private static readonly int[] readUpdateArray = new int[]
            {
                1213,
                1543
            };
    }

    #endregion
}
