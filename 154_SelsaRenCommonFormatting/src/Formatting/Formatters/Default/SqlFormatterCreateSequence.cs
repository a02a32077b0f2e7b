/*
 * Puts each option of a CREATE or ALTER SEQUENCE on its own line, indented relative to the
 * statement's leftmost terminal. Options are searched only inside the property or options list
 * found under the node.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.MsSQL.Shared.Symbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateSequence : Formatter
    {
        public SqlFormatterCreateSequence(FormattingOptions options, FormattingLogger logger) : base(options, logger) { }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var tokenNonTerminal = token.AsNonterminal;

            NonterminalToken parameterList =
                tokenNonTerminal.FindTokenNonRecursive(SqlSymbol.SEQUENCE_PROPERTY_LIST,
                SqlSymbol.SEQUENCER_OPTIONS_LIST) as NonterminalToken;

            // The as cast yields null both when no list is found and when the found token is not a
            // NonterminalToken; either way nothing is formatted.
            if (parameterList != null)
            {
                //All these tokens are start token for specific sequance changes
                var sequanceParamsList = parameterList.FindTokens(
                    new[] { SqlSymbol.SEQUANCE_OPTION, SqlSymbol.SEQUANCE_OPTIONS },
                    new[] { SqlSymbol.SEQUENCE_PROPERTY_LIST, SqlSymbol.SEQUENCER_OPTIONS_LIST },
                    new int[0]);

                foreach (var item in sequanceParamsList)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(item);

                    // The anchor is LeftmostTerminal, which may be a comment, and the offset comes
                    // from GeneralSpaceCountInTab rather than the GeneralIndentSpacesCount used by
                    // the other statement formatters.
                    SqlFormatterHelper.SetIndentTag(item, new RelativeIndentTag(
                        tokenNonTerminal.LeftmostTerminal, m_options.GeneralSpaceCountInTab,
                        m_options, IndentApplyType.Before));

                    SqlFormatterHelper.SetIndentTag(item,
                            new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }
    }
}
