/*
 * Splits the tokens of an UNPIVOT data source into three lists: those before a depth-zero FOR,
 * those between it and a depth-zero IN, and those after. The constructor sets a template that
 * places the source after "SELECT * FROM a". InternalInitializeChilds first applies
 * TerminalsHelper.RemoveTerminalsBefore with the UNPIVOT symbol and RemoveRoundBrackets, then
 * enumerates Terminals once, switching its target list.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class UnpivotDataSource : DataSource
    {
        /// <summary>
        /// Each token lands in exactly one of these three lists. The FOR and IN tokens that switch
        /// lists are skipped by continue, so they appear in none.
        /// </summary>
        private readonly List<TerminalToken> column1 = new List<TerminalToken>();
        private readonly List<TerminalToken> column2 = new List<TerminalToken>();
        private readonly List<TerminalToken> columnList = new List<TerminalToken>();

        internal UnpivotDataSource(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation)
        {
            SqlTemplate = "SELECT * FROM a {0}";
        }

        /// <summary>
        /// Overload that wraps a GrammarParser location in the other Location type before
        /// delegating.
        /// </summary>
        internal UnpivotDataSource(SplitByGoResult splitByGoResult, GrammarParser.Location beginLocation)
            : this(splitByGoResult, new Location(beginLocation))
        {
        }

        protected override void InternalInitializeChilds()
        {
            TerminalsHelper.RemoveRoundBrackets(TerminalsHelper.RemoveTerminalsBefore(Terminals, SymbolType.UNPIVOT.GetHashCode()));

            List<TerminalToken> list = column1;
            IEnumerator<TerminalToken> terminalTokensEnumerator = Terminals.GetEnumerator();
            terminalTokensEnumerator.Reset();

            // level is the bracket depth, so FOR or IN inside parentheses stays in the current
            // list, and a stray close bracket never takes it below zero. For x FOR y IN (a, b):
            // column1 is [x], column2 is [y], and columnList is [(, a, ",", b, )].
            var level = 0;
            while (terminalTokensEnumerator.MoveNext())
            {
                if (terminalTokensEnumerator.Current != null)
                {

                    switch(terminalTokensEnumerator.Current.Symbol.Index)
                    {
                        case (int)SymbolType.OC_PAREN:
                            level++;
                            break;
                        case (int)SymbolType.CC_PAREN:
                            if (level > 0)
                            {
                                level--;
                            }
                            break;
                        case (int)SymbolType.FOR:
                        {
                            if (level == 0)
                            {
                                list = column2;
                                continue;
                            }
                            break;
                        }
                        case (int)SymbolType.IN:
                        {
                            if (level == 0)
                            {
                                list = columnList;
                                continue;
                            }
                            break;
                        }
                    }

                    if (list != null)
                    {
                        list.Add(terminalTokensEnumerator.Current);
                    }
                }
            }
        }
    }
}
