/*
 * Puts each ON keyword that is a direct child of the join token on a new line and indents it
 * relative to an anchor chosen by JoinsPlaceOnKeywordIndentType. For every ON position it clears
 * the keyword's garbage, shifts it to a new line, finds the join keyword and the enclosing FROM
 * node, and builds a RelativeIndentTag. The extra offset is JoinsPlaceOnKeywordFixedIndentSize
 * when JoinsPlaceOnKeywordFixedIndent is set, and 0 otherwise. Whenever a tag is set, a
 * DecrementIndentTag applied after the join token closes that indent.
 */
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Joins
{
    internal class SqlFormatterJoinOnNewLine : Formatter
    {
        public SqlFormatterJoinOnNewLine(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!SqlFormatterHelper.IsAllowFormatJoinStatement(token, m_options))
            {
                return;
            }

            // The returned values are positions in the join token's own Tokens list, which is how
            // the loop below indexes them.
            int[] onPositions = token.AsNonterminal.FindIndexesBySymbolId((int)Enums.TerminalId.T_ON_KEYWORD);
            if (onPositions.Length == 0)
            {
                // A join with no ON keyword is left unchanged.
                return;
            }

            foreach (int tokenIndex in onPositions)
            {
                Token onToken = token.AsNonterminal.Tokens[tokenIndex];

                // A nonterminal at an ON position means the tree is not shaped as expected, and it
                // is reported as an InvalidArgumentException.
                if (!onToken.IsTerminal)
                {
                    throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
                }

                onToken.GarbageClear();
                SqlFormatterHelper.ShiftTokenOnNewLine(onToken);

                // The join keyword is searched from the parent, not from the join token, and the
                // same anchors are found on every pass because none of them depend on onToken.
                Token joinKeyword = SqlFormatterHelper.FindFirstJoinOperator(token.Parent);
                // The nearest opt_from_clause ancestor is preferred, and from_table_list is the
                // fallback.
                Token firstTable = token.FindParent((int)Enums.NonTerminalId.opt_from_clause); 
                if (firstTable is null)
                {
                    firstTable = token.FindParent((int)Enums.NonTerminalId.from_table_list);
                }

                IndentTagBase indentTag = null;
                switch (m_options.JoinsPlaceOnKeywordIndentType)
                {
                    case OnKeywordIndentType.AlignWithFirstTable:
                        {
                            // This case aligns with the first table expression under the parent;
                            // when there is none, no tag is made and the ON keyword is moved
                            // without being indented.
                            Token tableToken = token.Parent.FindTokenNonRecursive(Enums.NonTerminalId.select_expression_or_variable_name);
                            if (!(tableToken is null))
                            {
                                indentTag = new RelativeIndentTag(tableToken, m_options.JoinsPlaceOnKeywordFixedIndent ? m_options.JoinsPlaceOnKeywordFixedIndentSize : 0, m_options, IndentApplyType.Before);
                            }
                        }
                        break;

                    case OnKeywordIndentType.AlignWithJoinKeyword:
                        {
                            indentTag = new RelativeIndentTag(joinKeyword, m_options.JoinsPlaceOnKeywordFixedIndent ? m_options.JoinsPlaceOnKeywordFixedIndentSize : 0, m_options, IndentApplyType.Before);
                        }
                        break;

                    case OnKeywordIndentType.AlignWithBeginningOfPreviousKeyword:
                        {
                            indentTag = new RelativeIndentTag(firstTable, m_options.JoinsPlaceOnKeywordFixedIndent ? m_options.JoinsPlaceOnKeywordFixedIndentSize : 0, m_options, IndentApplyType.Before);
                        }
                        break;
                }

                // Option values without a case leave indentTag null, so the ON keyword is still on
                // a new line but gets no indent or decrement tags.
                if (!(indentTag is null))
                {
                    SqlFormatterHelper.SetIndentTag(onToken, indentTag);
                    SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }
    }
}
