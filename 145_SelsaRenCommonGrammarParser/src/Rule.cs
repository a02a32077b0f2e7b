/*
 * Describes one grammar production: a left-hand nonterminal and the ordered symbols it expands to.
 * The constructor computes two flags up front, whether the right side is a single nonterminal and
 * whether the rule refers to its own nonterminal, and ToString builds and caches a readable form
 * of the rule.
 */
using System;
using System.Text;

namespace SelsaRen.Common.GrammarParser
{
    public class Rule
    {
        #region Fields

        private string m_ruleText;

        #endregion

        #region Constructors

        public Rule(int index, Symbol nonterminal, Symbol[] symbols)
        {
            if (symbols == null)
            {
                // The flags below read symbols.Length and symbols[0], so a null array is rejected
                // here, before they run.
                throw new ArgumentNullException("symbols");
            }

            Index = index;
            Nonterminal = nonterminal;
            Symbols = symbols;
            // An empty right side yields false here because the length check runs first.
            HasOneNonterminal = symbols.Length == 1 && symbols[0].SymbolType == SymbolType.Nonterminal;
            IsRecursive = RecursiveStatus;
        }

        #endregion

        #region Properties

        public bool HasOneNonterminal { get; }

        public int Index { get; }

        public bool IsRecursive { get; }

        public Symbol this[int symbolIndex] => Symbols[symbolIndex];

        public Symbol Nonterminal { get; }

        /// <summary>
        /// Scans the right side for the left-hand nonterminal's index and returns true on the first
        /// match, unless the symbol just before it has index 16. For &lt;A&gt; ::= &lt;A&gt; x the
        /// first symbol matches and the result is true; if the right side is a symbol with index 16
        /// followed by &lt;A&gt;, the flag is set when &lt;A&gt; is reached, so the result is
        /// false.
        /// </summary>
        private bool RecursiveStatus
        {
            get
            {
                bool nonterminalResult = false;

                // For all symbols of rule
                for (int index = 0; index < Symbols.Length; index++)
                {
                    Symbol symbol = Symbols[index];

                    if (symbol.Index == Nonterminal.Index && !nonterminalResult)
                    {
                        return true;
                    }

                    nonterminalResult = symbol.Index == 16;
                }

                return false;
            }
        }

        public int SymbolCount => Symbols.Length;

        public Symbol[] Symbols { get; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // The text is built once and reused, since the symbols array is not replaced after
            // construction.
            if (m_ruleText != null)
            {
                return m_ruleText;
            }

            StringBuilder ruleText = new StringBuilder(1024);
            ruleText.Append(Nonterminal);
            ruleText.Append(" ::= ");

            // Symbols are joined with single spaces and no trailing space, for example "<A> ::=
            // <B> <C>".
            for (int index = 0; index < Symbols.Length; index++)
            {
                ruleText.Append(Symbols[index]);

                if (index < Symbols.Length - 1)
                {
                    ruleText.Append(' ');
                }
            }

            m_ruleText = ruleText.ToString();

            return m_ruleText;
        }

        #endregion
    }
}
