/*
 * Post-indent step that pads a group of tokens so they all start at the column of the one furthest
 * right. At construction each token is reduced to a terminal, a nonterminal by its first
 * non-comment terminal. Execute does nothing for an empty group or when any listed terminal shares
 * a line with the listed one before it in text order. Otherwise it prepends whitespace to each
 * terminal and records the widths in AppliedIndents.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Nonterminals.Misc;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class SamrtIndentPostIndentTask : PostProcessIndentTask
    {
        private readonly TerminalToken m_lastTerminalInParent;
        private readonly Token m_parentToken;

        private readonly List<TerminalToken> m_terminals;
        private readonly List<Token> m_tokens;

        internal SamrtIndentPostIndentTask(Token parentToken, IEnumerable<Token> tokens)
        {
            m_tokens = new List<Token>(tokens);
            m_parentToken = parentToken;
            m_lastTerminalInParent = m_parentToken.IsNonterminal
                ? m_parentToken.AsNonterminal.RightmostTerminalNonComment
                : m_parentToken.AsTerminal;


            m_terminals = new List<TerminalToken>();
            foreach (Token token in tokens)
            {
                var terminal = token as TerminalToken;
                if (terminal != null) m_terminals.Add(terminal);
                else
                {
                    m_terminals.Add(token.AsNonterminal.LeftmostTerminalNonComment);
                }
            }
        }

        /// <summary>
        /// Stays null until Execute gets past both checks; then holds one padding width per
        /// terminal, in list order.
        /// </summary>
        internal List<int> AppliedIndents { get; private set; }

        /// <summary>
        /// To apply smart indent all of SearchState parameters must be on a new lines
        /// </summary>
        internal override void Execute(FormattingOptions options)
        {
            if (m_tokens.Count == 0)
            {
                return;
            }

            // If any two neighbouring listed terminals sit on one line, no padding is added to any
            // of them.
            if (!CheckTerminals(m_terminals))
            {
                return;
            }

            AppliedIndents = new List<int>();
            List<int> oldTerminalSizes = new List<int>();
            int maxSize = 0;
            foreach (var terminal in m_terminals)
            {
                int currentTerminalSize = SqlFormatterHelper.GetLengthFromBeginStringWithTab(terminal, options.GeneralSpaceCountInTab);
                oldTerminalSizes.Add(currentTerminalSize);
                maxSize = Math.Max(currentTerminalSize, maxSize);
            }

            for (int i = 0; i < m_terminals.Count; i++)
            {
                // Padding is appended to the existing preceding garbage; with columns 7, 4 and 4
                // the widths are 0, 3 and 3, so the widest terminal gets an empty whitespace run.
                m_terminals[i].PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.Whitespace, maxSize - oldTerminalSizes[i]));
                AppliedIndents.Add(maxSize - oldTerminalSizes[i]);
            }
        }

        /// <summary>
        /// Sorts a copy by text position, then walks terminal by terminal from the one after the
        /// first. A line start seen on any terminal since the last listed one, including the listed
        /// one itself, marks that gap as broken; reaching a listed terminal without one fails the
        /// check.
        /// </summary>
        private bool CheckTerminals(List<TerminalToken> terminalTokens)
        {
            if (terminalTokens.Count > 0)
            {
                List<TerminalToken> terminalCopy = new List<TerminalToken>(terminalTokens);
                terminalCopy.Sort(new TerminalComparerByPosition());
                TerminalToken curr = terminalCopy[0].NextTerminal;
                bool notOnNewLine = true;
                terminalCopy.RemoveAt(0);
                while (curr != null && terminalCopy.Count > 0)
                {
                    if (SqlFormatterHelper.IsTerminalOnNewLine(curr))
                    {
                        notOnNewLine = false;
                    }
                    if (terminalCopy.Remove(curr))
                    {
                        if (notOnNewLine)
                        {
                            return false;
                        }
                        notOnNewLine = true;
                    }
                    curr = curr.NextTerminal;
                }
            }
            // An empty list passes, and so does running out of terminals before every listed one
            // is reached.
            return true;
        }

        private class TerminalComparerByPosition : IComparer<TerminalToken>
        {
            public int Compare(TerminalToken x, TerminalToken y)
            {
                if (x == null) throw new ArgumentNullException(nameof(x));
                if (y == null) throw new ArgumentNullException(nameof(y));
                return x.Location.Position.CompareTo(y.Location.Position);
            }
        }
    }
}
