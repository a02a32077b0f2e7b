/*
 * Moves the first join operator of a nested join to a new line and indents it relative to an
 * anchor chosen by JoinsPlaceNestedJoinStatementsIndentType. Format needs a 2674 child that has a
 * 2343 child. If that child is missing, the table must sit between join-type terminals, and the
 * next token after the table takes the child's place. The anchor is a token from a fixed symbol
 * list under the nested join, the first table, or the enclosing 2253 or 2709 ancestor. The
 * operator gets a RelativeIndentTag to that anchor plus a DecrementIndentTag.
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
    #region internal class SqlFormatterNestedJoinsPlacement

    /// <summary>
    /// Performs Nested Join Tables placement formatting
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
    internal class SqlFormatterNestedJoinsPlacement : Formatter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlFormatterNestedJoinsPlacement"/> class.
        /// </summary>
        /// <param name="options">Formatting options.</param>
        /// <param name="logger">Logger instance</param>
        public SqlFormatterNestedJoinsPlacement(FormattingOptions options, FormattingLogger logger)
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

            // isCrossApplyNoOnToken marks the branch where the table has no 2343 child but sits
            // between join-type terminals; it later changes how the anchors are found.
            var isCrossApplyNoOnToken = false;
            Token parent = null;

            // Only direct children are searched; a token without a 2674 child is left as is.
            Token joinTable = token.AsNonterminal.FindTokenNonRecursive(new[] { 2674 });
            if (joinTable == null)
            {
                return;
            }
            Token joinOn = joinTable.AsNonterminal.FindTokenNonRecursive(new[] { 2343 });
            if (joinOn == null)
            {
                // A terminal counts as a join operator when its symbol index has its bit set in
                // SqlFormatterHelper.JoinTypes; here the tested terminal is the one just before
                // the table.
                bool isPreviousCrossApply = SqlFormatterHelper.JoinTypes.GetBit(((Token)joinTable.AsNonterminal.LeftmostTerminalNonComment
                    .PreviousTerminalNonComment).Symbol.Index);
                var nextTerminal = joinTable.AsNonterminal.RightmostTerminalNonComment.NextTerminalNonComment;
                if (nextTerminal == null)
                {
                    // The table ends the statement, so no join operator can follow it.
                    return;
                }
                // The same test is applied to the first terminal after the table.
                var isAfterCrossApply = SqlFormatterHelper.JoinTypes.GetBit(((Token)nextTerminal).Symbol.Index);

                //HAPPENS IF WE HAVE ONLY CROSS APPLY FUNCTION NO ON CLAUSE
                if (!isAfterCrossApply)
                {
                    // When the terminal after the table is not a join type, terminals inside the
                    // table are tried. If its second terminal has symbol 156, the fourth terminal
                    // is tested; if that does not match, the third is. For terminals A, 156, B,
                    // then a join type, the first test matches; for A, B, then a join type, the
                    // second does.
                    if (((Token)joinTable.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment).Symbol.Index ==
                        156
                        && joinTable.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment.NextTerminalNonComment !=
                        null
                        && joinTable.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment.NextTerminalNonComment
                            .NextTerminalNonComment != null
                        && SqlFormatterHelper.JoinTypes.GetBit(
                            ((Token)joinTable.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment
                                .NextTerminalNonComment.NextTerminalNonComment).Symbol.Index))
                        isAfterCrossApply = true;
                    else if (joinTable.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment
                                 .NextTerminalNonComment != null &&
                             SqlFormatterHelper.JoinTypes.GetBit(
                                 ((Token)joinTable.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment
                                     .NextTerminalNonComment).Symbol.Index))
                        isAfterCrossApply = true;
                }

                // The owner of the preceding join terminal is kept as the anchor for
                // AlignWithPreviousJoinKeyword, because the search that would otherwise set parent
                // is skipped in the chained case.
                if (isPreviousCrossApply && ((Token)joinTable.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment)
                        .Parent != null)
                {
                    parent = ((Token)joinTable.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment).Parent;
                }

                // The chained case needs join-type terminals on both sides of the table.
                isCrossApplyNoOnToken = isPreviousCrossApply && isAfterCrossApply;
                if (isCrossApplyNoOnToken)
                {
                    // joinOn then stands for the next non-comment token after the table and is
                    // used in place of the missing 2343 child.
                    joinOn = joinTable.NextNonComment();
                    if (joinOn == null)
                    {
                        return;
                    }
                }
                else
                {
                    // A table with no 2343 child that is not between join types is not handled as
                    // a nested join here.
                    return;
                }
            }

            // The token that is moved and indented is the first join operator found in the token.
            Token firstJoinOperatorToken = SqlFormatterHelper.FindFirstJoinOperator(token);
            if (firstJoinOperatorToken == null)
            {
                return;
            }

            // The 2253 ancestor is preferred, with 2709 as the fallback; with neither, the method
            // stops before changing anything.
            Token previousParent = token.FindParent(2253);
            if (previousParent == null)
                previousParent = token.FindParent(2709);
            if (previousParent == null)
                return;

            // The operator is moved to a new line before the indent type is examined, so it moves
            // even when no anchor is found and no tag is set below.
            SqlFormatterHelper.ShiftTokenOnNewLine(firstJoinOperatorToken);

            IndentTagBase indentTag = null;
            switch (options.JoinsPlaceNestedJoinStatementsIndentType)
            {
                case NestedJoinStatementsIndentType.AlignWithPreviousJoinKeyword:
                    Token subJoinToken = null;
                    Token tmpToken = null;
                    if (!isCrossApplyNoOnToken)
                    {
                        // This looks for a 2668 child of joinOn. If there is none, it looks for a
                        // 2343 child and a 2668 under that, and uses that 2668 when found. If only
                        // the 2343 child exists, that child is the one searched for 2341.
                        tmpToken = joinOn.AsNonterminal.FindTokenNonRecursive(new[] { 2668 });
                        if (tmpToken == null)
                        {
                            tmpToken = joinOn.AsNonterminal.FindTokenNonRecursive(new[] { 2343 });
                            if (tmpToken != null)
                            {
                                subJoinToken = tmpToken.AsNonterminal.FindTokenNonRecursive(new[] { 2668 });
                            }
                        }

                        if (subJoinToken != null)
                        {
                            tmpToken = subJoinToken;
                        }
                        if (tmpToken != null)
                        {
                            Token tmpToken1 = tmpToken.AsNonterminal.FindTokenNonRecursive(new[] { 2341 });
                            if (tmpToken1 != null)
                            {
                                // The first direct child of the 2341 token with any listed symbol
                                // becomes the anchor; with none, parent stays null and no tag is
                                // set.
                                parent = tmpToken1.AsNonterminal.FindTokenNonRecursive(new[]
                                {
                                    876, 857,
                                    905,
                                    1289, 779,
                                    416,
                                    1114, 939,
                                    806,
                                    986, 1244
                                });
                            }
                        }
                    }
                    if (parent != null)
                    {
                        // The fixed size is added only when
                        // JoinsPlaceNestedJoinStatementsFixedIndent is on; otherwise the operator
                        // aligns with the anchor at offset 0.
                        indentTag = new RelativeIndentTag(parent,
                            options.JoinsPlaceNestedJoinStatementsFixedIndent ?
                            options.JoinsPlaceNestedJoinStatementsFixedIndentSize : 0, options, IndentApplyType.Before);
                    }
                    break;
                case NestedJoinStatementsIndentType.AlignWithFirstTable:
                    {
                        Token firstTable = null;
                        if (isCrossApplyNoOnToken)
                        {
                            // In the chained case the anchor is the terminal just before joinOn's
                            // leftmost non-comment terminal.
                            firstTable = joinOn.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminal;
                        }
                        else
                        {
                            // Otherwise FindToken looks for a 2674 in joinOn, with 2343 passed as
                            // its second symbol set.
                            firstTable = joinOn.AsNonterminal.FindToken(new[] { 2674 }, new[] { 2343 }, null);
                        }
                        if (firstTable != null)
                        {
                            indentTag = new RelativeIndentTag(firstTable,
                                options.JoinsPlaceNestedJoinStatementsFixedIndent ?
                                options.JoinsPlaceNestedJoinStatementsFixedIndentSize : 0, options, IndentApplyType.Before);
                        }
                        break;
                    }
                case NestedJoinStatementsIndentType.AlignWithPreviousKeyword:
                    if (previousParent != null)
                    {
                        // This aligns with the 2253 or 2709 ancestor found before the operator was
                        // moved.
                        indentTag = new RelativeIndentTag(previousParent,
                            options.JoinsPlaceNestedJoinStatementsFixedIndent ?
                            options.JoinsPlaceNestedJoinStatementsFixedIndentSize : 0, options, IndentApplyType.Before);
                    }
                    break;
                default:
                    break;
            }
            if (indentTag != null)
            {
                // Both the indent and the matching DecrementIndentTag go on the operator token
                // itself, and only when an anchor produced a tag.
                SqlFormatterHelper.SetIndentTag(firstJoinOperatorToken, indentTag);
                SqlFormatterHelper.SetIndentTag(firstJoinOperatorToken,
                    new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }

    #endregion
}
