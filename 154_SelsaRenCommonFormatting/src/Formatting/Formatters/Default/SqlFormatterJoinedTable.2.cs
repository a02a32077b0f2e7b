/*
 * Normalizes the spacing after the qualified part of a joined table. It finds the direct child of
 * symbol 2674 and takes its rightmost terminal. It then sets the text before the next terminal to
 * a single space, and does the same for the next non-comment terminal unless that terminal follows
 * a parenthesis. Without the 2674 child nothing changes.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Tokens;
using SqlGrammarSymbols = SelsaRen.Common.GrammarParser.SqlGrammarSymbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of the algorithm of formatting joined_table token
    /// </summary>
    internal class SqlFormatterJoinedTable : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterJoinedTable(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            Token qualifiedImplementation =
                token.AsNonterminal.FindTokenNonRecursive(new int[] { 2674 });
            if (qualifiedImplementation == null)
            {
                return;
            }

            TerminalToken tqualifiedImplementation = qualifiedImplementation.AsNonterminal.RightmostTerminal;

            TerminalToken leftTerminal = tqualifiedImplementation.NextTerminal;
            // Looks at the very next terminal, comments included. Its preceding garbage becomes
            // one space only when it has a comment view whose IsComment is false.
            if ((leftTerminal != null) && (leftTerminal.AsComment != null) && (!leftTerminal.AsComment.IsComment))
            {
                leftTerminal.PrecedingGarbage.Initialize(" ");
            }

            leftTerminal = tqualifiedImplementation.NextTerminalNonComment;
            // The next real terminal gets one space before it unless the terminal just before it
            // is ( or ). In that case the existing spacing around the parenthesis is kept.
            if ((leftTerminal != null) && (leftTerminal.PreviousTerminal.Symbol.Index != (int)SqlGrammarSymbols.SqlGrammarSymbols.LPAREN) &&
                (leftTerminal.PreviousTerminal.Symbol.Index != (int)SqlGrammarSymbols.SqlGrammarSymbols.RPAREN))
            {
                leftTerminal.PrecedingGarbage.Initialize(" ");
            }
        }
    }
}
