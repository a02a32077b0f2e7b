/*
 * Takes a snapshot of a parser's item stack as two parallel arrays ordered bottom to top: one
 * holds state indexes and the other holds the items. The source Stack is kept for token
 * enumeration. Tail analyzers read the arrays backwards from the last index, and they read Tokens,
 * which walks the source Stack from the top down. TrimEnd shortens both arrays and pops the source
 * Stack together, so both views keep the same length.
 */
using static SelsaRen.Common.Formatting.Helpers.GrammarLoader;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
    internal class ParserStack
    {
        #region Fields

        private int[] m_stateIds;
        private ParserStackItem[] m_states;

        #endregion

        #region Constructors

        /// <summary>
        /// Stack enumeration yields the top item first, so filling from the last index down puts
        /// the bottom item at index 0; pushing A, B, C gives [A, B, C]. A null stack leaves the
        /// property and both arrays null.
        /// </summary>
        internal ParserStack(Stack<ParserStackItem> stack)
        {
            if (stack == null)
            {
                return;
            }

            OriginallyStack = stack;

            m_stateIds = new int[stack.Count];
            m_states = new ParserStackItem[stack.Count];

            int i = GetStates().Length - 1;
            foreach (var state in stack)
            {
                m_stateIds[i] = state.State.Index;
                m_states[i] = state;
                i--;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the originally stack.
        /// </summary>
        /// <value>The originally stack.</value>
        public Stack<ParserStackItem> OriginallyStack { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Each read wraps a new enumerator of the source Stack, so every foreach starts again at
        /// the top. Items come out top first, each as its Token, or null when the item is null.
        /// </summary>
        internal IEnumerable<Token> Tokens
        {
            get
            {
                return new ParserTokenCollection(OriginallyStack.GetEnumerator());
            }
        }

        /// <summary>
        /// Gets the state ids.
        /// </summary>
        /// <returns></returns>
        public int[] GetStateIds()
        {
            return m_stateIds;
        }

        /// <summary>
        /// Gets the states.
        /// </summary>
        /// <returns></returns>
        public ParserStackItem[] GetStates()
        {
            return m_states;
        }

        /// <summary>
        /// The arrays are copied, but the constructor receives the same Stack object, so a TrimEnd
        /// on the clone also pops the original's source stack.
        /// </summary>
        internal ParserStack Clone()
        {
            ParserStack result = new ParserStack(OriginallyStack);
            result.m_stateIds = new int[m_stateIds.Length];
            Array.Copy(m_stateIds, result.GetStateIds(), m_stateIds.Length);
            result.m_states = new ParserStackItem[m_states.Length];
            Array.Copy(m_states, result.m_states, m_states.Length);
            return result;
        }

        /// <summary>
        /// Drops the count topmost entries from both arrays and pops the same number of items off
        /// the source Stack. count must not exceed the current length, or Array.Resize gets a
        /// negative size. A zero or negative count does nothing.
        /// </summary>
        internal void TrimEnd(int count)
        {
            if (count > 0)
            {
                Array.Resize(ref m_stateIds, m_stateIds.Length - count);
                Array.Resize(ref m_states, m_states.Length - count);
                for (int i = 1; i <= count; i++)
                {
                    OriginallyStack.Pop();
                }
            }
        }



        #endregion

        /// <summary>
        /// An enumerator that is its own enumerable: GetEnumerator returns this same instance, so
        /// each instance can be walked only once. Tokens hands out a fresh instance on every read.
        /// </summary>
        class ParserTokenCollection : IEnumerator<Token>, IEnumerable<Token>
        {
            private readonly IEnumerator<ParserStackItem> m_source;

            internal ParserTokenCollection(IEnumerator<ParserStackItem> source)
            {
                m_source = source;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }



            #region IEnumerable<Token> Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this;
            }

            public IEnumerator<Token> GetEnumerator()
            {
                return this;
            }


            #endregion

            #region IEnumerator Members

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return (Current);
                }
            }

            public bool MoveNext()
            {
                return m_source.MoveNext();
            }

            public void Reset()
            {
                m_source.Reset();
            }

            #endregion

            #region IEnumerator<Token> Members

            public Token Current => m_source.Current?.Token;

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    m_source?.Dispose();
                }
            }
            #endregion
        }
    }
}
