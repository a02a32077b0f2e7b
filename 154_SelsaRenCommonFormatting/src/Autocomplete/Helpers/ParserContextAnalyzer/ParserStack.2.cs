/*
 * Takes a parser's Stack of ParserStackItem and snapshots it into two parallel arrays, state
 * indexes and items, ordered from bottom to top, while keeping the stack itself. Tokens walks the
 * live stack from top to bottom and yields each item's token. Clone rebuilds from the same stack
 * and then copies the arrays. TrimEnd removes entries from the top of both arrays and pops the
 * shared stack.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
    /// <summary>
    /// Container for Parsers Stack
    /// </summary>
    internal class ParserStack
    {
        internal ParserStack(Stack<ParserStackItem> stack)
        {
            // A null stack leaves OriginallyStack and both arrays null, so GetStateIds and
            // GetStates return null, while Tokens, Clone and a positive TrimEnd throw.
            if (null == stack)
            {
                return;
            }

            OriginallyStack = stack;
            m_stateIds = new int[stack.Count];
            m_states = new ParserStackItem[stack.Count];

            // Stack enumeration starts at the top, so filling from the last slot downward puts the
            // bottom item at index 0; for example, pushing A, B and C gives states [A, B, C].
            int index = GetStates().Length - 1;

            foreach (ParserStackItem item in stack)
            {
                m_stateIds[index] = item.State.Index;
                m_states[index] = item;
                index--;
            }
        }

        public Stack<ParserStackItem> OriginallyStack { get; }

        private int[] m_stateIds;
        private ParserStackItem[] m_states;

        /// <summary>
        /// Each read builds a new enumerator over the stack's current contents; the returned object
        /// serves as its own enumerator, so every foreach over one Tokens value shares the same
        /// position.
        /// </summary>
        internal IEnumerable<Token> Tokens => new ParserTokenCollection(OriginallyStack.GetEnumerator());

		class ParserTokenCollection : IEnumerator<Token>, IEnumerable<Token>
        {
            private readonly IEnumerator<ParserStackItem> m_source;

            internal ParserTokenCollection(IEnumerator<ParserStackItem> source)
            {
                m_source = source;
            }

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
			}

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this;
            }

            public IEnumerator<Token> GetEnumerator()
            {
                return this;
            }

            #endregion

            #region IEnumerator<Token> Members

            public Token Current
            {
                get
                {
                    return m_source.Current?.Token;
                }
            }

            #endregion

            #region IEnumerator Members

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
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

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    m_source?.Dispose();
                }
            }
        }
        public int[] GetStateIds()
        {
            return m_stateIds;
        }

        public ParserStackItem[] GetStates()
        {
            return m_states;
        }

        internal ParserStack Clone()
        {
            // The new instance shares OriginallyStack with this one, so a TrimEnd on either pops
            // the same stack. The arrays the constructor built are replaced with copies of this
            // instance's arrays, so trimming already applied here is kept.
            var stack = new ParserStack(OriginallyStack);
            stack.m_stateIds = new int[m_stateIds.Length];
            Array.Copy(m_stateIds, stack.GetStateIds(), m_stateIds.Length);
            stack.m_states = new ParserStackItem[m_states.Length];
            Array.Copy(m_states, stack.m_states, m_states.Length);
            return stack;
        }

        internal void TrimEnd(int count)
        {
            // A count of zero or less does nothing, and a count above the array length makes
            // Array.Resize throw on the negative size; for example, with 5 states, TrimEnd(2)
            // keeps indexes 0 to 2 and pops the two top stack items.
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
    }
}
