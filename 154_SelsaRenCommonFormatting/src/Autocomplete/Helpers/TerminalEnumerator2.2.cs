/*
 * Extends TerminalEnumerator with a flag telling whether the current terminal begins a new line.
 * MoveNext sets it from the token being left. A line comment (index 4) sets it, and a block
 * comment (index 2) sets it only when it contains CR or LF. Any other token, whitespace included,
 * clears it. The flag starts true. Each recovery point pushes it on a stack that commit pops and
 * rollback restores from, so every AddRecoveryPoint must be matched by exactly one commit or
 * rollback.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal class TerminalEnumerator2 : TerminalEnumerator
    {
        private bool terminalOnNewLine;
        private readonly Stack<bool> terminalOnNewLineStack = new Stack<bool>();

        internal TerminalEnumerator2(string text, Location baseLocation)
            : base(text, baseLocation)
        {
            terminalOnNewLine = true;
        }

        internal bool TerminalOnNewLine
        {
            get
            {
                return terminalOnNewLine;
            }
        }

        public override void Reset()
        {
            base.Reset();
            terminalOnNewLine = true;
        }

        internal override void AddRecoveryPoint()
        {
            base.AddRecoveryPoint();
            terminalOnNewLineStack.Push(terminalOnNewLine);
        }

        internal override void CommitToRecoveryPoint()
        {
            base.CommitToRecoveryPoint();
            terminalOnNewLineStack.Pop();
        }

        internal override void RollbackToRecoveryPoint()
        {
            base.RollbackToRecoveryPoint();
            terminalOnNewLine = terminalOnNewLineStack.Pop();
        }

        public override bool MoveNext()
        {
            // With no current terminal the flag is left unchanged.
            if (Current != null)
            {
                var symbolIndex = Current.Symbol.Index;
                switch (symbolIndex)
                {
                    case 2: // TK_Comment
                        if (Current.Text.IndexOfAny(new[] { '\r', '\n' }) >= 0)
                        {
                            terminalOnNewLine = true;
                        }
                        break;
                    case 4: // TK_LineComment
                        terminalOnNewLine = true;
                        break;
                    default:
                        terminalOnNewLine = false;
                        break;
                }
            }

            return base.MoveNext();
        }
    }
}
