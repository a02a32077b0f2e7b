/*
 * Holds the formatted text of one statement with its position in the script. Ordering compares
 * Index alone, so sorting a list restores statement order whatever order the workers finished in.
 */
using System;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Helpers
{
    internal class StatementResult : IComparable<StatementResult>
    {
        public StatementResult(int index, string text)
        {
            Index = index;
            Text = text;
        }

        internal int Index { get; }

        internal string Text { get; }

        public int CompareTo(StatementResult other)
        {
            if (Index < other.Index)
            {
                return -1;
            }
            else if (Index > other.Index)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public override string ToString()
        {
            // Shows at most the first ten characters of Text; a null Text prints as empty.
            return string.Format(CultureInfo.InvariantCulture, "Index {0}, Text '{1} ...'", Index, Text?.Substring(0, Math.Min(10, Text.Length)));
        }
    }
}
