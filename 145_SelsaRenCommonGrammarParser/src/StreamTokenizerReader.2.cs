/*
 * Reads characters from a stream for the tokenizer and lets it retry past a token's end.
 * Characters read since StartTokenRead collect in a buffer, and AcceptTokenRead moves them into
 * the token text. Anything read but not accepted is queued for rollback and replayed by later Read
 * and Peek calls before the stream is read again.
 */
using SelsaRen.Common.GrammarParser.Helpers;
using System;
using System.IO;
using System.Text;

namespace SelsaRen.Common.GrammarParser
{
	internal class StreamTokenizerReader : ITokenizerReader
	{
		private StreamReader m_textReader;
		private readonly SimpleArray<char> m_rollbackChars = new SimpleArray<char>(1024);
		private readonly SimpleArray<char> m_buffer = new SimpleArray<char>(1024);
		private readonly SimpleArray<char> m_acceptTokenText = new SimpleArray<char>();
		private bool m_isRollbackCharsUsed;

		internal StreamTokenizerReader(StreamReader stream)
		{
			m_textReader = stream;
			m_isRollbackCharsUsed = false;
		}

		public string Text => StringHelper.GetString(m_acceptTokenText);

		public long TextLength => m_textReader.BaseStream.Length;

		public long CurrentPosition => m_textReader.BaseStream.Position;

		public char Read()
		{
			char ch;
			if (m_isRollbackCharsUsed && m_rollbackChars.Length > 0)
			{
				ch = m_rollbackChars[0];
				m_rollbackChars.RemoveAt(0);
				// The flag clears once the queue is empty, which sends later reads back to the
				// stream.
				m_isRollbackCharsUsed = m_rollbackChars.Length > 0;
			}
			else
			{
				int intch = m_textReader.Read();
				if (intch == -1)
				{
					return Tokenizer.END_OF_TEXT;
				}
				ch = (char)intch;
			}
			// Characters from the rollback queue are buffered too, so they can be rolled back
			// again.
			m_buffer.Add(ch);
			return ch;
		}
		public char Peek()
		{
			char ch;
			if (m_isRollbackCharsUsed && m_rollbackChars.Length > 0)
			{
				ch = m_rollbackChars[0];
			}
			else
			{
				int intch = m_textReader.Peek();
				if (intch == -1)
				{
					return Tokenizer.END_OF_TEXT;
				}
				ch = (char)intch;
			}
			return ch;
		}
		public void StartTokenRead()
		{
			// Unaccepted characters are pushed back, and pending rollback characters are appended
			// behind them to keep input order. For example, buffer "ab" and pending "c" give
			// rollback "abc".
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
		public void AcceptTokenRead()
		{
			// Appends, so text from several accepts within one token accumulates.
			m_acceptTokenText.Add(m_buffer);
			m_buffer.QuickClear();
		}
		public void Close()
		{
			m_textReader.Close();
			m_textReader = null;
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
				if (m_textReader != null)
				{
					m_textReader.Dispose();
				}
			}
		}
	}
}
