/*
 * Lays out CREATE/ALTER PROCEDURE. The parameter list and WITH each start a new line, indented one
 * general step from the statement's first non-comment terminal. AS gets its own line. The
 * initialization list is raised one keyword level and split one element per comma.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.ParseTable;
using SelsaRen.Common.GrammarParser.SqlGrammar;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateAlterProcedure : Formatter
    {
        public SqlFormatterCreateAlterProcedure(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Anchor for the indents below. When it is null, the parameter list and WITH are left
            // as they are, but AS and the initialization list are still handled.
            var stProc = token.AsNonterminal.LeftmostTerminalNonComment;

            if (stProc != null)
            {
                foreach (var mem in token.AsNonterminal.FindTokensNonRecursive((int)SqlSymbols.NonterminalProcedureParameterList
                                                                       , (int)SqlSymbols.WITH))
                {
                    mem.SetIndentTag(
                        new RelativeIndentTag(stProc, options.GeneralIndentSpacesCount, options, IndentApplyType.Before));

                    mem.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
                    
                    // Each matched child gets the indent pair and a line break, so the parameter
                    // list and WITH clause start at the same column.
                    mem.ShiftTokenOnNewLine();
                }
            }

            var asKeyword = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.AS);
            asKeyword?.ShiftTokenOnNewLine();

            var listOption = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalInitialization);
            if (listOption != null)
            {
                // A keyword-level indent of 1 before the list and a decrement after it keep the
                // raised level confined to the list's elements.
                listOption.SetIndentTag(new KeywordIndentTag(1, IndentApplyType.Before));
                listOption.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
                listOption.AsNonterminal.ShiftListElementByComma();
            }
        }
    }
}
