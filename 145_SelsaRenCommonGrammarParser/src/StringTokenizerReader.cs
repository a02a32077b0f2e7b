/*
 * Gives the tokenizer character access to an in-memory string through three indexes. Read moves
 * m_currentPosition forward, AcceptTokenRead records it as the end of the current match, and
 * StartTokenRead moves back to that point so characters read past the match are read again. Text
 * is the slice between the token's start and its accepted end, and reading past the end returns
 * '\0'.
 */
using System;

namespace SelsaRen.Common.GrammarParser
{
    internal class StringTokenizerReader : ITokenizerReader, IDisposable
    {
        #region Fields

        private int m_acceptTokenPosition;
        private int m_currentPosition;
        private string m_data;
        private int m_startTokenPosition;

        #endregion

        #region Constructors

        public StringTokenizerReader(string data)
        {
            m_data = data;
        }

        #endregion

        #region Methods

        #region ITokenizerReader implementation

        public void AcceptTokenRead()
        {
            // Marks the end of the match; the tokenizer calls this at each accepting DFA state, so
            // the last call wins.
            m_acceptTokenPosition = m_currentPosition;
        }

        public void Close()
        {
            m_data = null;
        }

        public long CurrentPosition => m_currentPosition;

        public char Peek()
        {
            if (m_currentPosition >= m_data.Length)
            {
                return '\x0000';
            }

            return m_data[m_currentPosition];
        }

        public char Read()
        {
            if (m_currentPosition >= m_data.Length)
            {
                return '\x0000';
            }

            char value = m_data[m_currentPosition];
            ++m_currentPosition;

            return value;
        }

        public void StartTokenRead()
        {
            // Example: with data "ab+", the scan reads all three characters but accepts after "ab"
            // (position 2); here the position goes back to 2, so '+' starts the next token.
            m_currentPosition = m_acceptTokenPosition;
            m_startTokenPosition = m_currentPosition;
        }

        /// <summary>
        /// Stays empty until AcceptTokenRead is called after StartTokenRead, because both indexes
        /// are then equal.
        /// </summary>
        public string Text => m_data.Substring(m_startTokenPosition, m_acceptTokenPosition - m_startTokenPosition);

        public long TextLength => m_data.Length;

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposed)
        {
            if (disposed)
            {
                m_data = null;
            }
        }

        #endregion

        #endregion
    }
}
