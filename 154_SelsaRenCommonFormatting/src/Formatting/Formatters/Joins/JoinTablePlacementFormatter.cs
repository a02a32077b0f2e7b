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
    #region internal class SqlFormatterJoinTableOnNewLine : Formatter

    /// <summary>
    /// Put object in JOIN statement to new line
    /// </summary>
    /// <remarks>
    /// Sql example
    ///     SELECT
    ///         *
    ///     FROM
    ///         [Sales].[SalesOrderHeader]
    ///         INNER JOIN [Sales].[SalesOrderDetail]
    ///         ON [SalesOrderHeader].[SalesOrderID] = [SalesOrderDetail].[SalesOrderID]
    ///         INNER JOIN [Sales].[SpecialOfferProduct]
    ///         ON [SalesOrderDetail].[ProductID] = [SpecialOfferProduct].[ProductID]
    /// </remarks>
    internal class SqlFormatterJoinTableOnNewLine : Formatter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlFormatterJoinTableOnNewLine"/> class.
        /// </summary>
        /// <param name="options">Formatting options.</param>
        /// <param name="logger">Logger instance</param>
        public SqlFormatterJoinTableOnNewLine(FormattingOptions options, FormattingLogger logger)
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

            Token joinToken = SqlFormatterHelper.FindFirstJoinOperator(token);
            // The table is taken from a join-source child when one exists. Otherwise the code
            // falls back to object-like children in a fixed order of preference.
            Token tableToken = token.AsNonterminal.FindTokenNonRecursive(new [] { 2668, 2669 });
            if (tableToken != null)
            {
                tableToken = tableToken.AsNonterminal.FindTokenNonRecursive(new[] { 2674 });
            }
            else
            {
                Token tblToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 876 }) ?? token.AsNonterminal.FindTokenNonRecursive(new[] { 153 });
                tableToken = tblToken ?? token.AsNonterminal.FindTokenNonRecursive(new[] { 1114 });
            }
            // Nothing moves unless both a table and a join operator are found, since the indent is
            // relative to the operator.
            if (tableToken != null && joinToken != null)
            {
                // The extra indent is added only when the secondary object-indent option is on;
                // otherwise the table aligns exactly with the join operator.
                int additionalIndentation = options.JoinsPlaceJoinObjectIndent2 ? options.JoinsPlaceJoinObjectFixedIndentSize2 : 0;

                SqlFormatterHelper.ShiftTokenOnNewLine(tableToken);
                SqlFormatterHelper.SetIndentTag(tableToken, new RelativeIndentTag(joinToken, additionalIndentation, options, IndentApplyType.Before));
            }
        }
    }

    #endregion
}
