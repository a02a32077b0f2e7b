/*
 * Splits a PIVOT data source into three token lists: the aggregate function, the FOR column and
 * the IN column list. It first applies the helpers that trim tokens before PIVOT and remove round
 * brackets, then walks Terminals while tracking bracket depth. Top-level FOR and IN move the
 * target list and are not stored themselves. The lists are private fields filled by
 * InternalInitializeChilds.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents datasource of 'Pivot' keyword.
    /// </summary>
    internal class PivotDataSource : DataSource
    {
        #region Fields

        /// <summary>
        /// Represents terminals of column.
        /// </summary>
        private readonly List<TerminalToken> column = new List<TerminalToken>();

        /// <summary>
        /// Represents terminals of column list.
        /// </summary>
        private readonly List<TerminalToken> columnList = new List<TerminalToken>();

        /// <summary>
        /// Represents terminals of qualifed function.
        /// </summary>
        private readonly List<TerminalToken> qualifiedFunction = new List<TerminalToken>();

        #endregion

        #region C'tor

        /// <summary>
        /// Uses the same FROM-clause template as other data sources.
        /// </summary>
        internal PivotDataSource(SplitByGoResult splitByGoResult, SyntaxHighlighting.Location beginLocation)
            : base(splitByGoResult, beginLocation)
        {
            SqlTemplate = "SELECT * FROM a {0}";
        }

        /// <summary>
        /// Converts a grammar Location into the SyntaxHighlighting location and reuses the other
        /// constructor.
        /// </summary>
        internal PivotDataSource(SplitByGoResult splitByGoResult, Location beginLocation)
            : this(splitByGoResult, new SyntaxHighlighting.Location(beginLocation))
        {
        }

        #endregion

        #region Overrides

        protected override void InternalInitializeChilds()
        {
            // The helpers are applied in sequence, and the loop below enumerates Terminals.
            TerminalsHelper.RemoveRoundBrackets(
                TerminalsHelper.RemoveTerminalsBefore(
                    Terminals, Keywords.PIVOT));

            // Tokens start in the function list. Given the tokens "SUM ( x ) FOR c IN ( [a] , [b]
            // )", the lists become [SUM, (, x, )], [c] and [(, [a], ,, [b], )].
            var currentList = qualifiedFunction;

            IEnumerator<TerminalToken> terminalTokensEnumerator = Terminals.GetEnumerator();
            terminalTokensEnumerator.Reset();
            var countOpenBrackets = 0;

            while (terminalTokensEnumerator.MoveNext())
            {
                if (terminalTokensEnumerator.Current != null)
                {
                    var symbolIndex = terminalTokensEnumerator.Current.Symbol.Index;
                    switch (symbolIndex)
                    {
                        case Symbols.LParenthesis:
                            countOpenBrackets++;
                            break;
                        case Symbols.RParenthesis:
                            // Depth never drops below zero, so an unmatched ')' does not hide
                            // later top-level keywords.
                            if (countOpenBrackets > 0)
                            {
                                countOpenBrackets--;
                            }
                            break;
                        case Keywords.FOR:
                            if (countOpenBrackets == 0)
                            {
                                currentList = column;
                                // The continue keeps FOR out of every list; IN is handled the same
                                // way.
                                continue;
                            }
                            break;
                        case Keywords.IN:
                            if (countOpenBrackets == 0)
                            {
                                currentList = columnList;
                                continue;
                            }
                            break;
                    }
                    currentList?.Add(terminalTokensEnumerator.Current);
                }
            }
        }

        #endregion
    }
}
