/*
 * Lays out CREATE/ALTER RESOURCE POOL. WITH starts a new line, indented one general step from
 * CREATE when present. A parenthesised option block, when both parentheses exist, opens an indent
 * level anchored at the opening parenthesis and closes it at the closing one. Each resource pool
 * option inside starts its own line, and a comma just before an option has its garbage cleared.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.SqlGrammar;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateResourcePool : Formatter
    {
        public SqlFormatterCreateResourcePool(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // The token is treated as a nonterminal without checking its kind first.
            NonterminalToken nonterminal = token.AsNonterminal;

            var createKeyword = nonterminal.FindTokenNonRecursive((int)SqlSymbols.CREATE);
            var withKeyword = nonterminal.FindTokenNonRecursive((int)SqlSymbols.WITH);
            if (withKeyword != null)
            {
                withKeyword.ShiftTokenOnNewLine();
                // createKeyword can be null, as in ALTER forms; the indent tags are skipped then.
                if (createKeyword != null)
                {
                    withKeyword.SetIndentTag(new RelativeIndentTag(createKeyword, options.GeneralIndentSpacesCount, options, IndentApplyType.Before));
                    withKeyword.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
                }
            }

            var openingParenthesis = nonterminal.FindTokenNonRecursive((int)SqlSymbols.LEFTPAREN);
            var closingParenthesis = nonterminal.FindTokenNonRecursive((int)SqlSymbols.RIGHTPAREN);
            // The parenthesis tags are set only when both parentheses are found, so an opened
            // level always has its matching decrement.
            if (openingParenthesis != null && closingParenthesis != null)
            {
                // An opening parenthesis with no preceding garbage gets a single space, so it
                // never touches the word before it; existing spacing is left alone.
                if (openingParenthesis.PrecedingGarbage.Empty)
                {
                    openingParenthesis.PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.Space, 1));
                }

                // A zero-offset level anchored on the opening parenthesis and applied after it
                // puts the wrapped options at the parenthesis column. The decrement applied before
                // the closing parenthesis returns to the outer level.
                openingParenthesis.SetIndentTag(new RelativeIndentTag(openingParenthesis, 0, options, IndentApplyType.After));
                closingParenthesis.SetIndentTag(new DecrementIndentTag(IndentApplyType.Before));
            }

            // Collects option nodes, searching down through option list nodes; no symbols are
            // passed as the third argument.
            foreach (var option in nonterminal.FindTokens(new[] { (int)SqlSymbols.NonterminalResourcePoolOption },
                                                          new[] { (int)SqlSymbols.NonterminalResourcePoolOptionList },
                                                          null))
            {
                option.ShiftTokenOnNewLine();

                var previous = option.PreviousNonComment();
                // Only a comma directly before the option, ignoring comments, is cleared, so no
                // spacing left on that comma sits next to the new line break.
                if (previous != null && previous.Symbol.Index == (int)SqlSymbols.COMMA)
                {
                    previous.GarbageClear();
                }
            }
        }
    }
}
