/*
 * A scanner state holding its accepted symbol, or null if it accepts none, and its outgoing edges.
 * GetNextIndex follows the first edge whose character set, looked up by index in the grammar's bit
 * set table, contains the character; int.MinValue means no edge matches.
 */
namespace SelsaRen.Common.GrammarParser
{
    internal class DfaState
    {
        private readonly DfaEdge[] m_edges;
        private readonly Grammar m_grammar;

        public DfaState(Symbol acceptSymbol, DfaEdge[] edges, Grammar grammar)
        {
            this.AcceptSymbol = acceptSymbol;
            m_edges = edges;
            m_grammar = grammar;
        }

        public Symbol AcceptSymbol
        {
            get;
            private set;
        }

        internal int GetNextIndex(char character)
        {
            foreach (DfaEdge edge in m_edges)
            {
                if (m_grammar.GetBitSetTable()[edge.CharSetIndex].GetBit(character))
                {
                    return edge.TargetIndex;
                }
            }
            return int.MinValue;
        }
    }
}
