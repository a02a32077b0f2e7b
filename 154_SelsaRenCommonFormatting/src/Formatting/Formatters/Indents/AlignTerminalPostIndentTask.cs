/*
 * Pads a group of terminal tokens with leading whitespace so that all of them reach the largest
 * tab-expanded length found in the group. Execute first asks the helper for each token's
 * tab-expanded length, keeps the maximum, and then appends whitespace of (maximum − own length) to
 * each token's preceding garbage. Before any padding, CheckTerminals walks the token chain in
 * source order. It cancels the whole alignment when two consecutive group members are not
 * separated by a terminal reported as on a new line.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class AlignTerminalPostIndentTask : PostProcessIndentTask
    {
        #region Fields

        /// <summary>
        /// Kept in constructor order; Execute pairs entry i with lengths[i], so the order must not
        /// change between the two loops.
        /// </summary>
        private readonly List<TerminalToken> terminals;

        #endregion // Fields

        #region  Constructors

        internal AlignTerminalPostIndentTask(IEnumerable<TerminalToken> tokens)
        {
            terminals = new List<TerminalToken>(tokens);
        }

        #endregion Constructors

        #region Methods

        internal override void Execute(FormattingOptions options)
        {
            // An empty group needs no work, and CheckTerminals would otherwise index list[0].
            if (terminals.Count == 0)
            {
                return;
            }

            // If any two group members share a line, nothing is padded at all; alignment is never
            // partial.
            Boolean canProceed = CheckTerminals();
            if (! canProceed)
            {
                return;
            }

            var lengths = new List<int>();
            var maxSize = 0;
            foreach (TerminalToken token in terminals)
            {
                // Example: lengths 4 and 10 give maxSize 10, so the first token gets 6 spaces and
                // the second gets a zero-width whitespace entry.
                int length = SqlFormatterHelper.GetLengthFromBeginStringWithTab(token, options.GeneralSpaceCountInTab);
                lengths.Add(length);
                maxSize = Math.Max(length, maxSize);
            }

            for (int i = 0; i < terminals.Count; i++)
            {
                terminals[i].PrecedingGarbage.Garbages.Add(
                    new GarbageCharSequence(
                        GarbageType.WhiteSpace,
                        maxSize - lengths[i]
                        )
                    );
            }
        }

        /// <summary>
        /// Check if terminals list is valid
        /// </summary>
        /// <returns>true if terminals is valid</returns>
        private Boolean CheckTerminals()
        {
            // Works on a sorted copy so that the order Execute relies on stays unchanged.
            if (terminals.Count > 0)
            {
                var list = new List<TerminalToken>(terminals);
                list.Sort(new TerminalComparerByPosition());
                // The walk starts after the earliest group member; that member needs no line break
                // before it.
                TerminalToken terminal = list[0].NextTerminal;
                // True means no line break has been seen since the last group member was matched.
                Boolean wasOneInDifferentLine = true;
                list.RemoveAt(0);
                while (terminal != null && list.Count > 0)
                {
                    // The new-line test runs before the membership test, so a member that itself
                    // starts a line counts as separated.
                    if (SqlFormatterHelper.IsTerminalOnNewLine(terminal))
                    {
                        wasOneInDifferentLine = false;
                    }
                    if (list.Remove(terminal))
                    {
                        if (wasOneInDifferentLine)
                        {
                            // Two members with no line break between them: alignment is refused.
                            return false;
                        }
                        wasOneInDifferentLine = true;
                    }
                    // The loop stops when the chain ends or every member has been found; members
                    // never reached leave the result true.
                    terminal = terminal.NextTerminal;
                }
            }
            return true;
        }

        #endregion Methods

        #region Comparer

        private class TerminalComparerByPosition : IComparer<TerminalToken>
        {
            public int Compare(TerminalToken x, TerminalToken y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException("x");
                }

                if (y == null)
                {
                    throw new ArgumentNullException("y");
                }

                // Orders only by Location.Position; null tokens are rejected instead of being
                // sorted to one end.
                return x.Location.Position.CompareTo(y.Location.Position);
            }
        }

        #endregion Comparer
    }
}
