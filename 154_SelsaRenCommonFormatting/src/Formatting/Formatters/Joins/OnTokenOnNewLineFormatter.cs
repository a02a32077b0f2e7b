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
    #region internal class SqlFormatterJoinOnNewLine : Formatter

    /// <summary>
    /// Put ON token to new line
    /// </summary>
    /// <remarks>
    /// Sql example
    ///     SELECT
    ///         *
    ///     FROM
    ///         [Sales].[SalesOrderHeader]
    ///         INNER JOIN [Sales].[SalesOrderDetail]
    ///             INNER JOIN [Sales].[SpecialOfferProduct]
    ///                 INNER JOIN [Sales].[SpecialOffer]
    ///                     ON [SalesOrderDetail].[SpecialOfferID]=[SpecialOffer].[SpecialOfferID]
    ///                 ON [SpecialOfferProduct].[SpecialOfferID]=[SpecialOffer].[SpecialOfferID] AND [SpecialOfferProduct].[ProductID]=[SalesOrderDetail].[ProductID]
    ///             ON [SalesOrderDetail].[ProductID]=[SpecialOfferProduct].[ProductID]
    ///             INNER JOIN [Production].[Product]
    ///                 ON [SpecialOfferProduct].[ProductID]=[Product].[ProductID]
    ///         ON [SalesOrderHeader].[SalesOrderID]=[SalesOrderDetail].[SalesOrderID]
    /// </remarks>
    /// <remarks>This formatter is skipped if in Join statement we have ONLY joins no ON clause</remarks>
    internal class SqlFormatterJoinOnNewLine : Formatter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlFormatterJoinOnNewLine"/> class.
        /// </summary>
        /// <param name="options">Formatting options.</param>
        /// <param name="logger">Logger instance</param>
        public SqlFormatterJoinOnNewLine(FormattingOptions options, FormattingLogger logger)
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
            // Same gate as the other join formatters: option and token checks come before any
            // change.
            if (!SqlFormatterHelper.IsAllowFormatJoinStatement(token, options))
            {
                return;
            }

            // Every ON directly under this join rule is handled, because one rule may hold several
            // ON keywords.
            int[] searchOn = token.AsNonterminal.FindIndexesBySymbolId(1090);
            // if there is no 'ON' in JoinOn rule then it is CROSS JOIN statement
            // that has no 'ON' clause
            if (searchOn.Length == 0)
            {
                return;
            }

            foreach (int index in searchOn)
            {
                Token on = token.AsNonterminal.Tokens[index];

                if (!on.IsTerminal)
                {
                    // A nonterminal at an ON position means the tree shape is unexpected, so
                    // formatting stops with an exception rather than misplacing tokens.
                    throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + 1);
                }

                // Existing garbage before ON is cleared so the new line and indent replace it
                // instead of adding to it.
                on.GarbageClear();

                SqlFormatterHelper.ShiftTokenOnNewLine(on);

                // Join operator and keyword are looked up for each ON. Only the selected indent
                // type uses them.
                Token joinToken = SqlFormatterHelper.FindFirstJoinOperator(token.Parent);
                Token keywordToken = token.FindParent(2253);
                // The two clause symbols are tried in order. The result may still be null, which
                // AlignWithBeginningOfPreviousKeyword passes on to the tag unchecked.
                if (keywordToken == null)
                {
                    keywordToken = token.FindParent(2709);
                }
                
                IndentTagBase indentTag = null;
                switch (options.JoinsPlaceOnKeywordIndentType)
                {
                    case OnKeywordIndentType.AlignWithFirstTable:
                        Token firstTable = token.Parent.FindTokenNonRecursive(new[] { 2674 });
                        if (firstTable != null)
                        {
                            indentTag = new RelativeIndentTag(firstTable, 
                                options.JoinsPlaceOnKeywordFixedIndent ?
                                options.JoinsPlaceOnKeywordFixedIndentSize : 0, options, IndentApplyType.Before);
                        }
                        break;
                    case OnKeywordIndentType.AlignWithJoinKeyword:
                        indentTag = new RelativeIndentTag(joinToken, 
                            options.JoinsPlaceOnKeywordFixedIndent ?
                            options.JoinsPlaceOnKeywordFixedIndentSize : 0, options, IndentApplyType.Before);
                        break;
                    case OnKeywordIndentType.AlignWithBeginningOfPreviousKeyword:
                        indentTag = new RelativeIndentTag(keywordToken, 
                            options.JoinsPlaceOnKeywordFixedIndent ? 
                            options.JoinsPlaceOnKeywordFixedIndentSize : 0, options, IndentApplyType.Before);
                        break;
                }
                // The decrement is set on the whole join token after it, which ends the ON indent
                // at the end of the join.
                if (indentTag != null)
                {
                    SqlFormatterHelper.SetIndentTag(on, indentTag);
                    SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }
    }

    #endregion
}
