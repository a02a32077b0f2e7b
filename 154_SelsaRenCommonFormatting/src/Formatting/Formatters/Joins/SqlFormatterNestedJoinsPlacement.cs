/*
 * Puts a join operator that sits inside a nested join on its own line and indents it according to
 * the nested-join indent option. Format locates the table reference (symbol 2674) and its inner
 * child (symbol 2343). When that child is missing, it continues only if join-type keywords sit
 * both before and after the table reference, and then uses the following sibling in place of the
 * child. It then needs a first join operator and an enclosing FROM search clause or symbol 2709
 * parent. Finally it shifts the operator to a new line and, per option, anchors a relative indent
 * tag on a chosen token, balanced by a decrement after the operator.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Joins
{
    internal class SqlFormatterNestedJoinsPlacement : Formatter
    {
        public SqlFormatterNestedJoinsPlacement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!SqlFormatterHelper.IsAllowFormatJoinStatement(token, m_options))
            {
                return;
            }

            // isMatchedParentTokens is true only when the table reference is wrapped by join
            // keywords on both sides; it later changes how the anchor is chosen in the
            // AlignWithPreviousJoinKeyword and AlignWithFirstTable cases.
            var isMatchedParentTokens = false;
            Token parentToken = null;
            var tokenJoinTableRef = token.AsNonterminal.FindTokenNonRecursive(2674);
            if (tokenJoinTableRef == null)
            {
                return;
            }

            var joinTableRef = tokenJoinTableRef.AsNonterminal.FindTokenNonRecursive(2343);
            //in case of nested JOIN operators
            if (joinTableRef == null)
            {
                // Tests whether the non-comment terminal just before the table reference is in the
                // JoinTypes bit set; this also decides whether parentToken is taken from that
                // keyword below.
                var isPreviousOperatorWithNestedJoin =
                    SqlFormatterHelper.JoinTypes.GetBit(
                        tokenJoinTableRef.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment.Symbol
                            .Index);
                var nextTerminal = tokenJoinTableRef.AsNonterminal.RightmostTerminalNonComment.NextTerminalNonComment;
                if (nextTerminal == null)
                {
                    // The table ends the statement, so no join operator can follow it.
                    return;
                }
                var isNextOperatorWithNestedJoin =
                    SqlFormatterHelper.JoinTypes.GetBit(nextTerminal.Symbol.Index);

                // When the terminal right after the table reference is not a join keyword, the
                // code looks forward from the table's first terminal. If the second terminal is AS
                // and the fourth is a join keyword (as in "t AS x JOIN"), or the third terminal is
                // a join keyword (as in "t x JOIN"), the next operator still counts as a join.
                if (!isNextOperatorWithNestedJoin)
                {
                    if (tokenJoinTableRef.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment.Symbol
                            .Index == SqlGrammarConstants.AS &&
                        tokenJoinTableRef.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment
                            .NextTerminalNonComment != null &&
                        tokenJoinTableRef.AsNonterminal.LeftmostTerminalNonComment
                            .NextTerminalNonComment.NextTerminalNonComment.NextTerminalNonComment != null &&
                        SqlFormatterHelper.JoinTypes.GetBit(tokenJoinTableRef.AsNonterminal
                            .LeftmostTerminalNonComment.NextTerminalNonComment.NextTerminalNonComment
                            .NextTerminalNonComment
                            .Symbol.Index))
                    {
                        isNextOperatorWithNestedJoin = true;
                    }
                    else if (tokenJoinTableRef.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment.NextTerminalNonComment != null &&
                             SqlFormatterHelper.JoinTypes.GetBit(tokenJoinTableRef.AsNonterminal.LeftmostTerminalNonComment.NextTerminalNonComment.NextTerminalNonComment.Symbol.Index))
                    {
                        isNextOperatorWithNestedJoin = true;
                    }
                }
                if (isPreviousOperatorWithNestedJoin)
                {
                    // parentToken becomes the parent of the preceding join keyword; it is kept as
                    // the anchor only in the matched case, because any other case returns before
                    // it is used.
                    if (tokenJoinTableRef.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment.Parent != null)
                    {
                        parentToken = tokenJoinTableRef.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment.Parent;
                    }
                }
                
                isMatchedParentTokens = isPreviousOperatorWithNestedJoin && isNextOperatorWithNestedJoin;
                
                // Only a table reference enclosed by join keywords continues; the sibling after it
                // stands in for the missing 2343 child, and every other case stops formatting
                // here.
                if(isMatchedParentTokens)
                {
                    joinTableRef = tokenJoinTableRef.NextNonComment();
                    if (joinTableRef == null)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            var joinOperatorToken = SqlFormatterHelper.FindFirstJoinOperator(token);
            if (joinOperatorToken == null)
            {
                return;
            }

            // The join must sit under a FROM search clause or, failing that, a symbol 2709 parent;
            // this token is also the anchor for AlignWithPreviousKeyword.
            var fromSearchParent = token.FindParent(SqlGrammarConstants.FromSearchClause);

            if (fromSearchParent == null)
            {
                fromSearchParent = token.FindParent(2709);
                if (fromSearchParent == null)
                {
                    return;
                }
            }

            // The operator moves to a new line even when no option case below produces an indent
            // tag.
            SqlFormatterHelper.ShiftTokenOnNewLine(joinOperatorToken);

            IndentTagBase indentTag = null;

            switch (m_options.JoinsPlaceNestedJoinStatementsIndentType)
            {
                case NestedJoinStatementsIndentType.AlignWithPreviousJoinKeyword:
                    Token previousJoin = null;
                    Token tokenJoinOn = null;

                    // Outside the matched case the anchor is searched inside joinTableRef: its
                    // join condition, or for a cross apply with none, the join condition of its
                    // symbol 2343 child. The boolean search-condition group inside that condition
                    // then yields the first of the listed symbol indexes found.
                    if (!isMatchedParentTokens)
                    {
                        tokenJoinOn = joinTableRef.AsNonterminal.FindTokenNonRecursive(SqlGrammarConstants.JoinCondition);

                        //empty cross apply in nested join
                        if (tokenJoinOn == null)
                        {
                            tokenJoinOn = joinTableRef.AsNonterminal.FindTokenNonRecursive(2343);

                            if (tokenJoinOn != null)
                            {
                                previousJoin = tokenJoinOn.AsNonterminal.FindTokenNonRecursive(SqlGrammarConstants.JoinCondition);
                            }
                        }

                        if (previousJoin != null)
                        {
                            tokenJoinOn = previousJoin;
                        }

                        var tokenSearchCondition = tokenJoinOn?.AsNonterminal.FindTokenNonRecursive(SqlGrammarConstants.BooleanValueExpressionGroup55);

                        if (tokenSearchCondition != null)
                        {
                            parentToken = tokenSearchCondition.AsNonterminal.FindTokenNonRecursive(876, 857, 905, 1289, 779, 416, 1114, 939, 806, 986, 1244);
                        }
                    }

                    if (parentToken != null)
                    {
                        // The fixed indent size is added only when the fixed-indent flag is set;
                        // otherwise the shift is 0 and the operator lines up exactly with the
                        // anchor.
                        indentTag = new RelativeIndentTag(parentToken, m_options.JoinsPlaceNestedJoinStatementsFixedIndent ? m_options.JoinsPlaceNestedJoinStatementsFixedIndentSize : 0, m_options, IndentApplyType.Before);
                    }
                    break;
                case NestedJoinStatementsIndentType.AlignWithFirstTable:
                    Token parent = null;

                    // In the matched case the anchor is the terminal just before the sibling,
                    // which may be a comment, since PreviousTerminal is used here; otherwise it is
                    // the symbol 2674 token that FindToken returns for these arguments.
                    if (isMatchedParentTokens)
                    {
                        parent = joinTableRef.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminal;
                    }
                    else
                    {
                        parent = joinTableRef.AsNonterminal.FindToken(new[] { 2674 }, new[] { 2343 }, null);
                    }

                    if (parent != null)
                    {
                        indentTag = new RelativeIndentTag(parent, m_options.JoinsPlaceNestedJoinStatementsFixedIndent ? m_options.JoinsPlaceNestedJoinStatementsFixedIndentSize : 0, m_options, IndentApplyType.Before);
                    }

                    break;
                case NestedJoinStatementsIndentType.AlignWithPreviousKeyword:
                    // fromSearchParent cannot be null here because of the earlier return, so this
                    // option always yields a tag.
                    if (fromSearchParent != null)
                    {
                        indentTag = new RelativeIndentTag(fromSearchParent, m_options.JoinsPlaceNestedJoinStatementsFixedIndent ? m_options.JoinsPlaceNestedJoinStatementsFixedIndentSize : 0, m_options, IndentApplyType.Before);
                    }
                    break;
            }
            // The relative tag applies before the operator and the decrement after it, keeping the
            // pushed indent balanced.
            if (indentTag != null)
            {
                SqlFormatterHelper.SetIndentTag(joinOperatorToken, indentTag);
                SqlFormatterHelper.SetIndentTag(joinOperatorToken, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
