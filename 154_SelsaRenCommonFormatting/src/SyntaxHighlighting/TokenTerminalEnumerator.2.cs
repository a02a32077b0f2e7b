/*
 * Walks a linked chain of terminal tokens through NextTerminal, from a start token to an end
 * token, both included. The first ReadNext yields the start token. Reading ends after the end
 * token, or earlier if the chain runs out, and Reset makes the next read begin again at the start
 * token.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.GrammarParser.Interface;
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

        protected internal override bool? ReadNext()
        {
            // A null current terminal means nothing has been read yet or Reset was called, so the
            // start token is returned as the first item.
            if (CurrentTerminal == null)
            {
                CurrentTerminal = m_beginTerminal;
                return true;
            }

            // Compared by reference. If the end token is never reached, the walk continues until
            // NextTerminal returns null.
            if (CurrentTerminal == m_endTerminal)
                return false;

            CurrentTerminal = CurrentTerminal.NextTerminal;
            return CurrentTerminal != null;
        }
    }
}
