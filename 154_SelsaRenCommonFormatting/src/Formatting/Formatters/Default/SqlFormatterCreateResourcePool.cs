/*
 * Lays out a CREATE or ALTER RESOURCE POOL node. The WITH is moved to a new line and, only when a
 * token of grammar symbol 353 is present, indented relative to that token. The parenthesised
 * option list gets a space before its opening bracket and an indent scope that opens after ( and
 * closes before ). Each RESOURCE_PARAMETER found is then put on its own line, and the comma before
 * it is stripped of its garbage.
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
    internal class SqlFormatterCreateResourcePool : Formatter
    {
        /// <summary>
        /// Grammar symbol whose token serves as the anchor for the WITH indent.
        /// </summary>
        private const int KeywordSymbol = 353;

        public SqlFormatterCreateResourcePool(FormattingOptions options, FormattingLogger logger) : base(options, logger) { }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var tokenNonTerminal = token.AsNonterminal;
            //Set the keyword indent
            var optionsKeyword = tokenNonTerminal.FindTokenNonRecursive(KeywordSymbol);
            var optionsList = tokenNonTerminal.FindTokenNonRecursive(SqlSymbol.WITH);
            if (optionsList != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(optionsList);
                // If no token with KeywordSymbol is found, as in ALTER forms, the indent tags are
                // skipped.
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

            // Both brackets must exist, since tagging only one would leave the relative tag after
            // ( without the decrement before ), or the reverse.
            if (leftParen != null && rightParen != null)
            {
                //If there is no space before the bracket, add space
                if (leftParen.PrecedingGarbage.Empty)
                    leftParen.PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.Space, 1));

                //Keep the indent by, don't disturb the inner elements
                SqlFormatterHelper.SetIndentTag(leftParen, new RelativeIndentTag(leftParen, 0,
                    m_options, IndentApplyType.After));

                // Closes the scope opened after ( with offset 0 relative to the bracket itself;
                // applying the decrement before ) lets the closing bracket fall back out of it.
                SqlFormatterHelper.SetIndentTag(rightParen,
                    new DecrementIndentTag(IndentApplyType.Before));
            }

            var resourceParametersList = tokenNonTerminal.FindTokens(
                new[] { SqlSymbol.RESOURCE_PARAMETER },
                new[] { SqlSymbol.RESOURCE_PARAMETER_AFFINITY },
                null);

            foreach (var item in resourceParametersList)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(item);

                // Only a comma directly before the parameter, found by skipping comments, has its
                // garbage cleared; any other preceding token keeps its spacing.
                var previousComma = item.PreviousNonComment();
                if (previousComma != null && previousComma.Symbol.Index == MyLanguageConstants.Tokens.COMMA)
                {
                    previousComma.GarbageClear();
                }
            }
        }
    }
}
