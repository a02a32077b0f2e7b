/*
 * Gives the tokenizer character access to a StreamReader with a way to give characters back. Read
 * adds every character to m_buffer; AcceptTokenRead moves m_buffer into m_acceptTokenText, which
 * marks the end of the current match. StartTokenRead turns whatever was read after the last accept
 * into rollback characters, which Read and Peek serve before touching the stream again. Text
 * returns the accepted characters of the current token, and the end of the stream is reported as
 * '\0'.
 */
using System.IO;
using System.Text;
using SelsaRen.Common.GrammarParser.Helpers;

namespace SelsaRen.Common.GrammarParser
{
    internal class StreamTokenizerReader : ITokenizerReader, System.IDisposable
    {
        #region Fields

        /// <summary>
        /// Characters of the current token up to the last AcceptTokenRead call.
        /// </summary>
        private readonly SimpleArray<char> m_acceptTokenText = new SimpleArray<char>();
        /// <summary>
        /// Characters read since the last accept or start; they form the rollback when the next
        /// token starts.
        /// </summary>
        private readonly SimpleArray<char> m_buffer = new SimpleArray<char>(1024);
        /// <summary>
        /// Characters given back by StartTokenRead, served front to back before the stream is read
        /// again.
        /// </summary>
        private readonly SimpleArray<char> m_rollbackChars = new SimpleArray<char>(1024);
        private bool m_isRollbackCharsUsed;
        private StreamReader m_textReader;

        #endregion

        #region Constructors

        internal StreamTokenizerReader(StreamReader stream)
        {
            m_textReader = stream;
            m_isRollbackCharsUsed = false;
        }

        #endregion

        #region Methods

        #region ITokenizerReader implementation

        public void AcceptTokenRead()
        {
            m_acceptTokenText.Add(m_buffer);
            m_buffer.QuickClear();
        }

        public void Close()
        {
            m_textReader.Close();
            m_textReader = null;
        }

        /// <summary>
        /// This is the byte position of the underlying stream, which StreamReader buffering can put
        /// ahead of the characters handed out so far.
        /// </summary>
        public long CurrentPosition => m_textReader.BaseStream.Position;

        public char Peek()
        {
            char value;

            if (m_isRollbackCharsUsed && m_rollbackChars.Length > 0)
            {
                value = m_rollbackChars[0];
            }
            else
            {
                int charCode = m_textReader.Peek();
                if (charCode == -1)
                {
                    return '\x0000';
                }

                value = (char)charCode;
            }

            return value;
        }

        public char Read()
        {
            char value;

            // A rollback character is also added to m_buffer below, so it can be accepted or
            // rolled back again like a fresh one.
            if (m_isRollbackCharsUsed && m_rollbackChars.Length > 0)
            {
                value = m_rollbackChars[0];
                m_rollbackChars.RemoveAt(0);
                m_isRollbackCharsUsed = m_rollbackChars.Length > 0;
            }
            else
            {
                int charCode = m_textReader.Read();
                if (charCode == -1)
                {
                    return '\x0000';
                }
                else
                {
                    value = (char)charCode;
                }
            }

            m_buffer.Add(value);

            return value;
        }

        public void StartTokenRead()
        {
            // Example: the scan reads "abc" but accepts after "ab", so m_buffer still holds "c".
            // The old rollback is appended after it, giving "c" followed by any earlier pending
            // characters, and that becomes the new rollback, so the next Read returns 'c' first.
            if (m_buffer.Length > 0)
            {
                m_isRollbackCharsUsed = true;
                m_buffer.Add(m_rollbackChars);
                m_rollbackChars.QuickClear();
                m_rollbackChars.Add(m_buffer);
            }

            m_acceptTokenText.QuickClear();
            m_buffer.QuickClear();
        }

        public string Text => StringHelper.GetString(m_acceptTokenText);

        public long TextLength => m_textReader.BaseStream.Length;

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposed)
        {
            if (disposed && m_textReader != null)
            {
                m_textReader.Dispose();
            }
        }

        #endregion

        #endregion

    }
}
