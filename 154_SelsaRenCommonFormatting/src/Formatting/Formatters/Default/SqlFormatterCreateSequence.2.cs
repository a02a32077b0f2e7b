/*
 * Lays out CREATE/ALTER SEQUENCE. It finds the start-declaration or non-increment-by node and puts
 * each data type and increment value under it on a new line. Each of those lines is indented from
 * the statement's leftmost terminal and closed by a decrement.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.ParseTable;
using SelsaRen.Common.GrammarParser.SqlGrammar;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateSequence : Formatter
    {
        public SqlFormatterCreateSequence(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            NonterminalToken nonterminal = token.AsNonterminal;

            // The lookup result is cast with "as", so a terminal or missing match yields null and
            // the method changes nothing.
            var mainRule = (nonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalStartDeclaration
                                                             , (int)SqlSymbols.NonterminalNonIncrementBy) as NonterminalToken);
            if (mainRule != null)
            {
                // Searches for data type and increment value nodes through nested
                // start-declaration and non-increment-by nodes, passing an empty array as the
                // third argument.
                var identifierList = mainRule.FindTokens(new[] { (int)SqlSymbols.NonterminalDataTypeId
                                                             , (int)SqlSymbols.NonterminalIncrementValue },
                                                         new[] { (int)SqlSymbols.NonterminalStartDeclaration
                                                             , (int)SqlSymbols.NonterminalNonIncrementBy },
                                                         new int[0]);

                foreach (var id in identifierList)
                {
                    id.ShiftTokenOnNewLine();

                    // The step here is options.GeneralSpaceCountInTab, anchored on the statement's
                    // leftmost terminal, which may be a comment.
                    id.SetIndentTag(
                        new RelativeIndentTag(nonterminal.LeftmostTerminal, options.GeneralSpaceCountInTab, options, IndentApplyType.Before));

                    id.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }
    }
}
