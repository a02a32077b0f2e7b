/*
 * Enumerates terminal tokens from a begin token to an end token inclusive by following
 * NextTerminal links.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class TokenTerminalEnumerator : BaseTerminalEnumerator
    {
        private readonly TerminalToken m_beginTerminal;

        private readonly TerminalToken m_endTerminal;

        internal TokenTerminalEnumerator(TerminalToken beginTerminal, TerminalToken endTerminal)
        {
            m_beginTerminal = beginTerminal;
            m_endTerminal = endTerminal;
        }

        public override void Reset()
        {
            CurrentTerminal = null;
        }

        /// <summary>
        /// The first call yields the begin token. Reading stops after the end token, matched by
        /// reference, or when the chain runs out. If the end token is never reached, the walk
        /// continues to the last terminal.
        /// </summary>
        protected internal override bool? ReadNext()
        {
            if ((object)CurrentTerminal == null)
            {
                CurrentTerminal = m_beginTerminal;
                return true;
            }

            if (ReferenceEquals(CurrentTerminal, m_endTerminal))
            {
                return false;
            }

            CurrentTerminal = CurrentTerminal.NextTerminal;
            return (object)CurrentTerminal != null;
        }
    }
}
