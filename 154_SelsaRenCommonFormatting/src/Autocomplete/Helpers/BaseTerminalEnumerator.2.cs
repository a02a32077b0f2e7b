using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	/// <summary>
	/// BaseTerminalEnumerator to peek next terminals through MoveNext
	/// </summary>
	internal abstract class BaseTerminalEnumerator :
		IEnumerator<TerminalToken>
	{
		#region Public members

		/// <summary>
		/// Current terminal
		/// </summary>
		public virtual TerminalToken Current
		{
			get { return m_currentTerminal; }
		}
		/// <summary>
		/// Current, we seem to not use it, but in base returning m_currentTerminal
		/// </summary>
		object IEnumerator.Current
		{
			get { return m_currentTerminal; }
		}
		#endregion

		#region Private, internal and protected members

		/// <summary>
		/// True if current terminal should be returned on next read
		/// </summary>
		internal bool GetSameTerminalOnNextRead
		{
			get { return m_getSameTerminalOnNextRead; }
			set { m_getSameTerminalOnNextRead = value; }
		}

		/// <summary>
		/// Same as Current, but allows setting.
		/// </summary>
		protected internal virtual TerminalToken CurrentTerminal
		{
			get { return m_currentTerminal; }
			set { m_currentTerminal = value; }
		}

		/// <summary>
		/// Used by Ctrl+Space functionality, to possibly recover from a case where we teared
		/// the grammar parser in an invalid state
		/// </summary>
		protected internal LinkedList<TerminalToken> Buffer
		{
			get { return m_buffer; }
		}

		private bool m_getSameTerminalOnNextRead;
		private TerminalToken m_currentTerminal;
		private readonly LinkedList<TerminalToken> m_buffer = new LinkedList<TerminalToken>();
		private readonly Stack<LinkedList<TerminalToken>> m_recoveryPoints = new Stack<LinkedList<TerminalToken>>();

		#endregion

		#region Public methods

		/// <summary>
		/// See <see cref="IEnumerator&lt;T&gt;.MoveNext"/>
		/// </summary>
		public virtual bool MoveNext()
		{
			// A pending re-read hands back the terminal already in Current without touching the
			// buffer or recording it again at the open recovery point.
			if (GetSameTerminalOnNextRead)
			{
				GetSameTerminalOnNextRead = false;
				return true;
			}

			// Buffered terminals come from a rollback and are replayed before anything new is read
			// from the source.
			if (Buffer.First == null)
			{
				var readResult = ReadNext();

				// A non-null result from ReadNext is returned as is, and the terminal is then not
				// recorded at any recovery point.
				if (readResult.HasValue)
				{
					return readResult.Value;
				}
			}
			else
			{
				var first = Buffer.First.Value;
				
				CurrentTerminal = first;
				Buffer.RemoveFirst();
			}

			// Every terminal taken from the buffer or read fresh is appended to the innermost
			// recovery point, so a rollback can replay it.
			TokenReadPostProcess(CurrentTerminal);

			return true;
		}

		/// <summary>
		/// See <see cref="IEnumerator&lt;T&gt;.Reset"/>
		/// </summary>
		public virtual void Reset()
		{
			// Only the current terminal is cleared; the buffer and the recovery points are kept.
			m_currentTerminal = null;
		}

		/// <summary>
		/// See <seealso cref="IDisposable"/>
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Adds a recovery point for this collection
		/// </summary>
		internal virtual void AddRecoveryPoint()
		{
			m_recoveryPoints.Push(new LinkedList<TerminalToken>());
			// The current terminal is recorded first, so rolling back to this point makes it
			// current again.
			TokenReadPostProcess(m_currentTerminal);
		}

		/// <summary>
		/// Rollback to a recovery point for this collection
		/// </summary>
		internal virtual void RollbackToRecoveryPoint()
		{
			if (m_recoveryPoints.Count > 0)
			{
				var recoveryPoint = m_recoveryPoints.Pop();

				// An empty recovery point leaves the buffer and the current terminal unchanged.
				if (recoveryPoint.Last != null)
				{
					var node = recoveryPoint.Last;

					// Walking from the last node to the first while adding each at the front keeps
					// the read order. For example, recorded A,B,C with buffer D gives A,B,C,D, and
					// then A becomes current with B,C,D left.
					while (node != null)
					{
						m_buffer.AddFirst(node.Value);
						node = node.Previous;
					}

					m_currentTerminal = m_buffer.First.Value;
					m_buffer.RemoveFirst();
				}
			}
		}

		/// <summary>
		/// Commit to a recovery point for this collection
		/// </summary>
		internal virtual void CommitToRecoveryPoint()
		{
			if (m_recoveryPoints.Count > 0)
			{
				var recoveryPoint = m_recoveryPoints.Pop();

				// Terminals of a committed inner point move to the enclosing point so an outer
				// rollback still replays them; with no enclosing point they are dropped.
				if (m_recoveryPoints.Count > 0)
				{
					var nextRecoveryPoint = m_recoveryPoints.Peek();

					// The first terminal of the inner point is already recorded in the enclosing point.
					if (recoveryPoint.First != null) recoveryPoint.RemoveFirst();

					foreach (var terminal in recoveryPoint)
					{
						nextRecoveryPoint.AddLast(terminal);
					}
				}
			}
		}

		/// <summary>
		/// Derived classes may override it if they need something to be disposed
		/// when disposing them. This method is needed so that the final Dispose may
		/// be accessed from many different places. As a rule of thumb just keep
		/// overriding it.
		/// </summary>
		/// <param name="disposing">Derived classes may peek whether the enumerator is
		/// being disposed or finalized. If disposing is false, they will not
		/// need to call Dispose() on their member items</param>
		protected internal virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_buffer.Clear();
				m_recoveryPoints.Clear();
			}
		}

		/// <summary>
		/// Custom processing when reading a token through MoveNext 
		/// </summary>
		/// <param name="terminalToken">Token read</param>
		protected internal void TokenReadPostProcess(TerminalToken terminalToken)
		{
			// Without an open recovery point nothing is recorded.
			if (m_recoveryPoints.Count > 0) m_recoveryPoints.Peek().AddLast(terminalToken);
		}

		#endregion

		#region Abstract methods

		/// <summary>
		/// Reads the next terminal from the collection
		/// </summary>
		/// <returns>
		/// Null if reading should be performed. If not null, it is returned
		/// </returns>
		protected internal abstract bool? ReadNext();

		#endregion
	}
}
