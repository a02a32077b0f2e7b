using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    /// <summary>
    /// Provides terminal enumerator capabilities, allowing backtracking (rollback and commit) of T-SQL grammar parser.
    /// This is essential for the contextual analysis to recover and parse again (from beginning) ambiguous expressions.
    /// </summary>
    internal abstract class BaseTerminalEnumerator : System.Collections.Generic.IEnumerator<TerminalToken>
    {
        #region Fields

        private TerminalToken m_currentTerminal;
        /// <summary>
        /// Each stack entry records every terminal returned since its recovery point was added, so
        /// a rollback can push them back into the buffer in order. Nested points form a stack; only
        /// the top one receives new terminals.
        /// </summary>
        private readonly Stack<LinkedList<TerminalToken>> m_recoveryPoints = new Stack<LinkedList<TerminalToken>>();

        #endregion

        #region Properties

        /// <summary>
        /// Reads next token and returns true if it is in the stream, false if stream has reached end, and null if more buffered data is required.
        /// </summary>
        protected internal abstract bool? ReadNext();

        /// <summary>
        /// Gets or sets the current terminal.
        /// </summary>
        /// <value>The current terminal.</value>
        protected internal virtual TerminalToken CurrentTerminal
        {
            get { return m_currentTerminal; }
            set { m_currentTerminal = value; }
        }

        /// <summary>
        /// Buffer of terminals (tokens) that have been read but haven't been returned via MoveNext() function.
        /// </summary>
        protected internal LinkedList<TerminalToken> Buffer { get; } = new LinkedList<TerminalToken>();

        /// <summary>
        /// Gets or sets a value indicating whether the same terminal should be returned on the next read.
        /// </summary>
        internal bool GetSameTerminalOnNextRead { get; set; }

        #endregion

        #region IEnumerator members

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the <see cref="BaseTerminalEnumerator"/>
        /// is reclaimed by garbage collection.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        object System.Collections.IEnumerator.Current
        {
            get { return m_currentTerminal; }
        }

        /// <summary>
        /// Advances the enumerator to the next terminal of the enumeration, if one is currently available.
        /// </summary>
        /// <returns>
        /// True if the enumerator was successfully advanced to the next terminal, or false if the enumerator has reached the end
        /// of the enumeration.
        /// </returns>
        public virtual bool MoveNext()
        {
            // Set after a rollback or by a caller so the parser sees the current terminal again;
            // no new terminal is read, and the recovery log is not extended because this terminal
            // was already recorded.
            if (GetSameTerminalOnNextRead)
            {
                GetSameTerminalOnNextRead = false;
                return true;
            }

            // means that there isn't terminal available in the result buffer.
            if (Buffer.First == null)
            {
                // ReadNext sets CurrentTerminal itself when it returns null; true or false ends
                // the call without logging anything to the recovery point.
                var readNextResult = ReadNext();
                if (readNextResult != null)
                    return readNextResult.Value;    // true or false - stream is empty
            }
            // terminal is available, returning it as the next stream item and removing it from the buffer.
            else
            {
                var terminal = Buffer.First.Value;
                CurrentTerminal = terminal;
                Buffer.RemoveFirst();
            }

            // Terminals read from the stream and from the buffer are both logged, so replayed
            // terminals are recorded again if a rollback is followed by a new recovery point.
            TokenReadPostProcess(CurrentTerminal);
            return true;
        }

        /// <summary>
        /// Initializes the enumerator.
        /// </summary>
        public virtual void Reset()
        {
            m_currentTerminal = null;
        }

        /// <summary>
        /// Gets the current terminal in the T-SQL stream.
        /// </summary>
        public virtual TerminalToken Current { get { return m_currentTerminal; } }

        #endregion

        #region Methods

        /// <summary>
        /// Releases unmanaged resources, and optionally managed resources.
        /// </summary>
        /// <param name="disposing">True to release managed resources.</param>
        protected internal virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Buffer.Clear();
                m_recoveryPoints.Clear();
            }
        }

        /// <summary>
        /// Token read find.
        /// </summary>
        /// <param name="terminalToken">The terminal token.</param>
        protected internal void TokenReadPostProcess(TerminalToken terminalToken)
        {
            if (m_recoveryPoints.Count > 0)
                m_recoveryPoints.Peek().AddLast(terminalToken);
        }

        /// <summary>
        /// Adds the recovery point.
        /// </summary>
        internal virtual void AddRecoveryPoint()
        {
            // The current terminal is logged as the first entry, so a rollback restores it as the
            // current terminal rather than the one after it.
            m_recoveryPoints.Push(new LinkedList<TerminalToken>());
            TokenReadPostProcess(m_currentTerminal);
        }

        /// <summary>
        /// Commits to recovery point (completely).
        /// </summary>
        internal virtual void CommitToRecoveryPoint()
        {
            // Committing the outermost point simply discards its log; a nested commit merges its
            // log into the enclosing point so an outer rollback still replays these terminals.
            if (m_recoveryPoints.Count > 0)
            {
                var lastRecoveryPoint = m_recoveryPoints.Pop();
                if (m_recoveryPoints.Count > 0)
                {
                    var currRecoveryPoint = m_recoveryPoints.Peek();
                    // The first entry is the terminal that was current when the nested point was added,
                    // which the enclosing point has already logged.
                    if (lastRecoveryPoint.First != null)
                        lastRecoveryPoint.RemoveFirst();
                    foreach (var terminal in lastRecoveryPoint)
                        currRecoveryPoint.AddLast(terminal);
                }
            }
        }

        /// <summary>
        /// Rollbacks to recovery point.
        /// </summary>
        internal virtual void RollbackToRecoveryPoint()
        {
            if (m_recoveryPoints.Count > 0)
            {
                var lastRecoveryPoint = m_recoveryPoints.Pop();

                // An empty log only pops the point and leaves the current terminal and buffer
                // untouched.
                if (lastRecoveryPoint.Last != null)
                {
                    // rolls back to the recovery point.
                    for (LinkedListNode<TerminalToken> node = lastRecoveryPoint.Last; node != null; node = node.Previous)
                        Buffer.AddFirst(node.Value);

                    // The first replayed terminal becomes current again and is taken out of the
                    // buffer, so the next MoveNext returns the terminal that followed it.
                    m_currentTerminal = Buffer.First.Value;
                    Buffer.RemoveFirst();
                }
            }
        }

        #endregion
    }
}
