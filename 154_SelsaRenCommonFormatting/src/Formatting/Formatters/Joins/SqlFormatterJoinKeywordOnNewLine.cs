/*
 * Moves the first join operator of a join onto its own line and indents it relative to an anchor
 * chosen by JoinsJoinKeywordAlignment. Format stops early when the helper does not allow join
 * formatting, when the join has no select_expression_or_variable_name child, when that table
 * already holds a join_on child, or when the non-comment terminal before the table is flagged in
 * SqlFormatterHelper.JoinTypes. Otherwise it picks the anchor, shifts the operator to a new line
 * and gives it a RelativeIndentTag.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Joins
{
    internal class SqlFormatterJoinKeywordOnNewLine : Formatter
    {
        public SqlFormatterJoinKeywordOnNewLine(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!SqlFormatterHelper.IsAllowFormatJoinStatement(token, m_options))
            {
                return;
            }

            Token fromTable = token.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.select_expression_or_variable_name); 
            if (fromTable is null)
            { 
                return;
            }

            // A table that already carries its own join_on child is left unchanged.
            if (!(fromTable.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.join_on) is null)) 
            { 
                return;
            }

            // The symbol index of the non-comment terminal just before the table is looked up in
            // the JoinTypes bit set; a set bit ends formatting here.
            if (SqlFormatterHelper.JoinTypes.GetBit(fromTable.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment.Symbol.Index))
            {
                return;
            }

            Token firstJoinOperator = SqlFormatterHelper.FindFirstJoinOperator(token);
            Token headTokenInLine = null;

            // Alignment values without a case leave headTokenInLine null, so the check further
            // down skips the whole change.
            switch (m_options.JoinsJoinKeywordAlignment)
            {
                case JoinKeywordAlignment.AlignWithKeyword:
                { 
                    // The nearest opt_from_clause ancestor is tried first; from_table_list is the
                    // fallback when no such ancestor exists.
                    headTokenInLine = token.FindParent((int)Enums.NonTerminalId.opt_from_clause);
                    if(headTokenInLine is null)
                    {
                        headTokenInLine = token.FindParent((int)Enums.NonTerminalId.from_table_list);
                    }
                }
                break;

                case JoinKeywordAlignment.AlignWithTable:
                {
                    headTokenInLine = token.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.select_expression_or_variable_name);
                }
                break;
            }

            // Both the anchor and the operator must exist, since the indent tag is relative to the
            // anchor and is set on the operator.
            if (!(headTokenInLine is null) && !(firstJoinOperator is null))
            {
                // With JoinsPlaceJoinKeywordIndent on and a fixed size of 4, the operator sits 4
                // columns past the anchor; with the option off the offset is 0 and it lines up
                // with the anchor exactly.
                int changeIndentSize = m_options.JoinsPlaceJoinKeywordIndent ? m_options.JoinsPlaceJoinKeywordFixedIndentSize : 0;

                SqlFormatterHelper.ShiftTokenOnNewLine(firstJoinOperator);
                SqlFormatterHelper.SetIndentTag(firstJoinOperator, new RelativeIndentTag(
                    headTokenInLine, changeIndentSize, m_options, IndentApplyType.Before));
            }
        }
    }
}
