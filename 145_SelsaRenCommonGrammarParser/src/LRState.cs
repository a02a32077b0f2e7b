/*
 * A parser state whose indexer maps a symbol index through the transition vector to a position in
 * the action list. Grammar puts a default no-action entry at position 0, so symbols without an
 * entry, left at zero in the vector, get that default.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.GrammarParser
{
    public class LRState
    {
        private readonly short[] m_transitionVector;

        public LRState(short[] transitionVector, IList<LRStateAction> lrStateActions, int index)
        {
            m_transitionVector = transitionVector;
            this.LRStateActions = lrStateActions;
            this.Index = index;
        }

        public int Index { get; private set; }

        public LRStateAction this[int index]
        {
            get
            {
                short transitionIndex = m_transitionVector[index];
                return this.LRStateActions[transitionIndex];
            }
        }

        public IList<LRStateAction> LRStateActions { get; private set; }
    }
}
