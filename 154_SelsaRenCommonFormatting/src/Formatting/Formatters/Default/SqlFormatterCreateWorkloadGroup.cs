/*
 * Lays out a CREATE or ALTER WORKLOAD GROUP node in the same steps as the resource pool formatter,
 * with USING accepted besides WITH. The WITH or USING token goes on a new line and, when a token
 * of grammar symbol 353 exists, is indented relative to it. A matched pair of parentheses gets a
 * leading space and an indent scope opened after ( and closed before ). Each WITH_PARMS item then
 * starts a new line, and a comma just before one has its garbage cleared.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.MsSQL.Shared.Symbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateWorkloadGroup : Formatter
    {
        /// <summary>
        /// Grammar symbol used as the anchor for the WITH or USING indent; it has the same value as
        /// in SqlFormatterCreateResourcePool.
        /// </summary>
        private const int KeywordSymbol = 353;

        public SqlFormatterCreateWorkloadGroup(FormattingOptions options, FormattingLogger logger) : base(options, logger) { }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var tokenNonTerminal = token.AsNonterminal;

            //Set the keyword indent
            var optionsKeyword = tokenNonTerminal.FindTokenNonRecursive(KeywordSymbol);
            // The search returns a single token, so only one of the two keywords is handled per
            // call.
            var optionsList = tokenNonTerminal.FindTokenNonRecursive(SqlSymbol.WITH,
                SqlSymbol.USING);
            if (optionsList != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(optionsList);
                // Without the anchor the keyword is still shifted, but it gets neither the
                // relative indent nor the decrement.
                if (optionsKeyword != null)
                {
                    SqlFormatterHelper.SetIndentTag(optionsList, new RelativeIndentTag(
                        optionsKeyword, m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));

                    SqlFormatterHelper.SetIndentTag(optionsList,
                            new DecrementIndentTag(IndentApplyType.After));
                }
            }
            var leftParen = tokenNonTerminal.FindTokenNonRecursive(SqlSymbol.LPAREN);
            var rightParen = tokenNonTerminal.FindTokenNonRecursive(SqlSymbol.RPAREN);
            if (leftParen != null && rightParen != null)
            {
                //If there is no space before the bracket, add space
                if (leftParen.PrecedingGarbage.Empty)
                    leftParen.PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.Space, 1));
                //Keep the indent by, don't disturb the inner elements
                SqlFormatterHelper.SetIndentTag(leftParen, new RelativeIndentTag(leftParen,
                    0, m_options, IndentApplyType.After));

                SqlFormatterHelper.SetIndentTag(rightParen,
                    new DecrementIndentTag(IndentApplyType.Before));
            }

            var withParameterList = tokenNonTerminal.FindTokens(new[] { SqlSymbol.WITH_PARMS },
                new[] { SqlSymbol.USING_PARMS }, null);
            foreach (var item in withParameterList)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(item);

                // The comma is found by stepping back over comments, so a comment between the
                // comma and the parameter does not stop the cleanup.
                var previousComma = item.PreviousNonComment();
                if (previousComma != null && previousComma.Symbol.Index == MyLanguageConstants.Tokens.COMMA)
                {
                    previousComma.GarbageClear();
                }
            }
        }
    }
}
