/*
 * Edits the whitespace and comment garbage attached to terminal tokens for the formatter. Each
 * Token overload first reduces the token to one terminal through GetTerminal, picking the
 * leftmost, rightmost or leftmost non-comment terminal, and does nothing when none is found. The
 * TerminalToken overloads then ask the supplied ChangeGarbageDescription whether that exact
 * ChangeGarbageAction is allowed for that terminal. Only then do they change its preceding or
 * following garbage or move it to a new line, so a null description turns every operation into a
 * no-op.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using SelsaRen.Common.GrammarParser.Nonterminals.Misc;
using SelsaRen.Common.Scripting.Objects;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Helpers
{
    /// <summary>
    /// Description of changing garbages of terminals
    /// </summary>
    internal abstract class ChangeGarbageDescription
    {
        /// <summary>
        /// Decides, per terminal and per action, whether a GarbageManager operation may touch it;
        /// each mutating method below calls it just before changing anything, so returning false
        /// leaves the terminal's garbage as it was.
        /// </summary>
        internal abstract bool AllowedChangeGarbage(TerminalToken terminal, ChangeGarbageAction action);
    }

    /// <summary>
    /// Manage garbage of tokens in <see cref="SqlFormatter"/>
    /// </summary>
    internal static class GarbageManager 
    {
        /// <summary>
        /// Clear garbage
        /// </summary>
        internal static void ClearExceptLineBreak(Token token, ChangeGarbageDescription description)
        {
            // Only the leftmost terminal is affected, so for a nonterminal only the garbage in
            // front of its first terminal changes, and nothing changes if that terminal is a
            // comment; the null check matters because the callee dereferences the terminal without
            // testing it.
            var leftmostTerminal = GetTerminal(token, GetTerminalType.Leftmost);
            if (leftmostTerminal != null)
            {
                ClearTerminalGarbageExceptLineBreak(leftmostTerminal, description);
            }
        }

        /// <summary>
        /// Clear garbage before the token
        /// </summary>
        internal static void ClearPrecedingGarbage(TerminalToken terminal,
                                                 ChangeGarbageDescription description)
        {
            // A null description or terminal makes the call a no-op rather than throwing.
            if (description != null
                && terminal != null
                && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.ClearPrecedingGarbage))
            {
                terminal.PrecedingGarbage.Clear();
            }
        }

        /// <summary>
        /// Clear garbage before the terminal
        /// </summary>
        internal static void ClearPrecedingGarbage(Token token, ChangeGarbageDescription description)
        {
            var terminal = GetTerminal(token, GetTerminalType.Leftmost);
            if (terminal != null)
            {
                ClearPrecedingGarbage(terminal, description);
            }
        }

        /// <summary>
        /// Clear garbage of the terminal
        /// </summary>
        internal static void ClearTerminalGarbage(TerminalToken terminal,
                                                 ChangeGarbageDescription description)
        {
            // Comment terminals are returned early, before the description is consulted, so their
            // garbage is never cleared here.
            if (terminal.IsComment)
            {
                return;
            }

            if (description != null
                && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.ClearTerminalGarbage))
            {
                terminal.GarbageClear();
            }
        }

        /// <summary>
        /// Clear garbage of the terminal
        /// </summary>
        internal static void ClearTerminalGarbageExceptLineBreak(TerminalToken terminal,
                                                                 ChangeGarbageDescription description)
        {
            if (terminal.IsComment)
            {
                return;
            }

            if (description != null
                && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.ClearTerminalGarbageExceptLineBreak))
            {
                // even if shift token on a new line is disabled
                // we have to delete &nbsp; characters 
                string oldPrecedingGarbageText = terminal.PrecedingGarbageText;
                // Non-breaking spaces are rewritten as ordinary spaces by reinitializing the
                // preceding garbage from the text captured above, before the line-break-keeping
                // clear runs.
                if (oldPrecedingGarbageText.Contains("\u00A0"))
                {
                    terminal.PrecedingGarbage.Initialize(oldPrecedingGarbageText.Replace('\u00A0', ' '));
                }

                // A second character is swapped for a space in the same way.
                if (oldPrecedingGarbageText.Contains("슠"))
                {
                    terminal.PrecedingGarbage.Initialize(oldPrecedingGarbageText.Replace('슠', ' '));
                }

                // The clear runs after the rewrite, so it works on the reinitialized preceding
                // garbage.
                terminal.GarbageClearExceptLineBreak();
            }
        }

        /// <summary>
        /// Set garbage after the terminal
        /// </summary>
        internal static void SetFollowingGarbage(Token token, string garbage, ChangeGarbageDescription description)
        {
            // Following garbage is written on the rightmost terminal, which can be a trailing
            // comment because Rightmost does not skip comments.
            var terminal = GetTerminal(token, GetTerminalType.Rightmost);
            if (terminal != null)
            {
                SetFollowingGarbage(terminal, garbage, description);
            }
        }

        /// <summary>
        /// Set garbage before the terminal
        /// </summary>
        internal static void SetPrecedingGarbage(TerminalToken terminal,
                                                 string garbage,
                                                 ChangeGarbageDescription description)
        {
            if (description != null
                && terminal != null
                && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.SetPrecedingGarbage))
            {
                terminal.PrecedingGarbage.Initialize(garbage);
            }
        }

        /// <summary>
        /// Set garbage before the terminal
        /// </summary>
        internal static void SetPrecedingGarbage(Token token, string garbage, ChangeGarbageDescription description)
        {
            // Preceding garbage is written on the leftmost terminal, which is a leading comment if
            // the token starts with one.
            var terminal = GetTerminal(token, GetTerminalType.Leftmost);
            if (terminal != null)
            {
                SetPrecedingGarbage(terminal, garbage, description);
            }
        }

        /// <summary>
        /// Shift token on a new line if and only if token is not a comment
        /// </summary>
        /// <remarks>
        /// Means that SELECT token will be moved rather than comment above SELECT
        /// </remarks>
        internal static void ShiftNonCommentTokenOnNewLine(Token token, ChangeGarbageDescription description)
        {
            // LeftmostNonComment turns a comment terminal into the next non-comment terminal and a
            // nonterminal into its leftmost non-comment terminal, so SELECT moves and a comment
            // above it stays.
            var terminal = GetTerminal(token, GetTerminalType.LeftmostNonComment);
            if (terminal != null)
            {
                ShiftTerminalToNewLine(terminal, description);
            }
        }

        /// <summary>
        /// Shift token on a new line
        /// </summary>
        internal static void ShiftTerminalToNewLine(TerminalToken terminal,
                                                    ChangeGarbageDescription description)
        {
            if (description != null
                && terminal != null
                && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.ShiftTerminalToNewLine))
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(terminal);
            }
        }

        /// <summary>
        /// Unlike ShiftNonCommentTokenOnNewLine, this takes the plain leftmost terminal, so when
        /// the token starts with a comment it is the comment that moves to a new line.
        /// </summary>
        internal static void ShiftTokenOnNewLine(Token token,
                             ChangeGarbageDescription description)
        {
            var terminal = GetTerminal(token, GetTerminalType.Leftmost);
            if (terminal != null)
            {
                ShiftTerminalToNewLine(terminal, description);
            }
        }

        /// <summary>
        /// Get terminal of the token
        /// </summary>
        private static TerminalToken GetTerminal(Token token, GetTerminalType terminalType)
        {
            // A non-comment terminal is returned as it is for every terminal type.
            var terminal = token as TerminalToken;
            if (terminal != null)
            {
                if (terminal.IsComment)
                {
                    // For a comment terminal only the non-comment types move away from it:
                    // LeftmostNonComment steps forward and RightmostNonComment steps backward.
                    switch (terminalType)
                    {
                        case GetTerminalType.LeftmostNonComment:
                            return terminal.NextTerminalNonComment;
                        case GetTerminalType.RightmostNonComment:
                            return terminal.PreviousTerminalNonComment;
                        // Leftmost and Rightmost return the comment itself.
                        default:
                            return terminal;
                    }
                }

                return terminal;
            }

            var nonterminal = token as NonterminalToken;
            if (nonterminal != null)
            {
                // A nonterminal answers from its own leftmost or rightmost properties; callers
                // check the result for null.
                switch (terminalType)
                {
                    case GetTerminalType.Leftmost:
                        return nonterminal.LeftmostTerminal;
                    case GetTerminalType.Rightmost:
                        return nonterminal.RightmostTerminal;
                    case GetTerminalType.LeftmostNonComment:
                        return nonterminal.LeftmostTerminalNonComment;
                    case GetTerminalType.RightmostNonComment:
                        return nonterminal.RightmostTerminalNonComment;
                }
            }

            // A null token, or one that is neither terminal nor nonterminal, yields null, and
            // every caller then does nothing.
            return null;
        }

        /// <summary>
        /// Set garbage after the terminal
        /// </summary>
        private static void SetFollowingGarbage(TerminalToken terminal, string garbage, ChangeGarbageDescription description)
        {
            // Reached only through the Token overload, which passes the rightmost terminal.
            if (description != null
                && terminal != null
                && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.SetFollowingGarbage))
            {
                terminal.FollowingGarbage.Initialize(garbage);
            }
        }

        private enum GetTerminalType
        {
            Leftmost,
            Rightmost,
            LeftmostNonComment,
            RightmostNonComment
        }
    }
}
