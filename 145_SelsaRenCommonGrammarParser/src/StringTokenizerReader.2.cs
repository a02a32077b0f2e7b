/*
 * Reads characters from an in-memory string by index alone. The token text is the slice from the
 * start position to the last accepted position. StartTokenRead rewinds to the last accept, so
 * characters read beyond it are dropped.
 */
using System;

namespace SelsaRen.Common.GrammarParser
{
	internal class StringTokenizerReader : ITokenizerReader
	{
		private int m_currentPosition;
		private string m_data;
		private int m_startTokenPosition;
		private int m_acceptTokenPosition;

		public StringTokenizerReader(string data)
		{
			m_data = data;
		}

		public long TextLength => m_data.Length;

		public long CurrentPosition => m_currentPosition;

		public string Text => m_data.Substring(m_startTokenPosition, m_acceptTokenPosition - m_startTokenPosition);

		public char Read()
		{
			if (m_currentPosition >= m_data.Length)
			{
				return Tokenizer.END_OF_TEXT;
			}

			char ch = m_data[m_currentPosition];
			m_currentPosition++;
			return ch;
		}
		public char Peek()
		{
			if (m_currentPosition >= m_data.Length)
			{
				return Tokenizer.END_OF_TEXT;
			}
			return m_data[m_currentPosition];
		}
		public void StartTokenRead()
		{
			// Rewinding re-reads characters that went past the accept point. For example, accept
			// at 5 and current at 8 restarts both positions at 5.
			m_currentPosition = m_acceptTokenPosition;
			m_startTokenPosition = m_currentPosition;
		}
		public void AcceptTokenRead()
		{
			m_acceptTokenPosition = m_currentPosition;
		}
		public void Close()
		{
			m_data = null;
		}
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
	}
}
