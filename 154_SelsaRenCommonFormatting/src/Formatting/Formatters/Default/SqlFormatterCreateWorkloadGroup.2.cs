using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Formats create workload group statement.
    /// </summary>
    internal class SqlFormatterCreateWorkloadGroup : Formatter
    {
        /// <summary>
        /// Creates an instance of class. 
        /// </summary>
        /// <param name="options">Formatting options.</param>
        /// <param name="logger">Formatting logger.</param>
        public SqlFormatterCreateWorkloadGroup(FormattingOptions options, FormattingLogger logger) :
            base(options, logger)
        {
        }

        /// <summary>
        /// Formats the token.
        /// </summary>
        /// <param name="token">Token for format.</param>
        /// <param name="formattingContext">Formatting context.</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            NonterminalToken createWorkloadGroupToken = token.AsNonterminal;

            // Used only as the indent anchor for the options; the options are found independently
            // of it.
            Token withToken = createWorkloadGroupToken.FindTokenNonRecursive(new[] { (int)SqlSymbolsWithoutEB.SqlSymbol_WITH });
            Token settingsStartToken = createWorkloadGroupToken.FindTokenNonRecursive(new[] { (int)SqlNonterminalSymbols.workloadGroupOptionCommalist, 
                                                                                      (int)SqlNonterminalSymbols.workloadGroupOptions });

            if (settingsStartToken != null)
            {
                // Options start on their own line, indented one general step from WITH; the
                // decrement after the options undoes that step.
                settingsStartToken.ShiftTokenOnNewLine();
                settingsStartToken.SetIndentTag(new RelativeIndentTag(withToken, options.GeneralIndentSpacesCount, options, IndentApplyType.Before));
                settingsStartToken.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
            }

            // add one indent level for lines inside brackets
            Token openBracket = createWorkloadGroupToken.FindTokenNonRecursive(new[] { (int)SqlSymbolsWithoutEB.SqlSymbol_Open_Bracket });
            Token closeBracket = createWorkloadGroupToken.FindTokenNonRecursive(new[] { (int)SqlSymbolsWithoutEB.SqlSymbol_Close_Bracket });

            // Both brackets are needed, since the increment after the open bracket must be
            // balanced by the decrement before the close bracket.
            if (openBracket!= null && closeBracket != null)
            {
                // add one empty space before open bracket if it is not exist
                if (openBracket.PrecedingGarbage.Empty)
                {
                    // A single space keeps "WITH(" from being printed without a gap before the
                    // bracket.
                    GarbageCharSequence space = new GarbageCharSequence(GarbageType.WHITESPACE, 1); 
                    openBracket.PrecedingGarbage.Garbages.Add(space);
                }
                // indent tokens after open bracket
                openBracket.SetIndentTag(new RelativeIndentTag(openBracket, 0, options, IndentApplyType.After));

                // remove one indent level before close bracket
                closeBracket.SetIndentTag(new DecrementIndentTag(IndentApplyType.Before));
            }

            foreach (Token optionToken in 
                createWorkloadGroupToken.FindTokens(
                                                    new[] { (int)SqlNonterminalSymbols.workloadGroupOption },
                                                    new[] { (int)SqlNonterminalSymbols.externalPoolOption }
                                                    )
                                        )
            {
                // Each option goes on its own line, so the comma before it is left trailing the
                // previous option.
                optionToken.ShiftTokenOnNewLine();

                // Needed because "option" token pass garbages to "workloadGroupOption" or "externalPoolOption" token
                Token commaToken = optionToken.PreviousNonComment();
                // Only a real comma is cleared; the first option follows the open bracket, which
                // keeps its garbage.
                if (commaToken != null && commaToken.Symbol.Index == (uint)SqlSymbols.SqlSymbol_Comma)
                {
                    // Clearing the comma's garbage stops stray whitespace from appearing between
                    // the previous option and the comma.
                    commaToken.GarbageClear();
                }
            }
        }
    }
}
