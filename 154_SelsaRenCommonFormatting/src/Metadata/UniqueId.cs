/*
 * Identifies an object by its construction time plus a sequence number from a static counter.
 * CompareTo orders instances by the DateTime.Now captured at construction and falls back to Id
 * when the times are equal.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Metadata
{
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    internal class UniqueId : IComparable<UniqueId>
    {
        private readonly DateTime m_createdDateTime = DateTime.Now;

        internal long Id { get; } = GenerateUniqueId();

        private static long s_lastIndex;

        public int CompareTo(UniqueId other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            // Two instances created within the same clock tick compare equal on time, so the
            // smaller Id sorts first.
            int compareResult = m_createdDateTime.CompareTo(other.m_createdDateTime);

            if (compareResult == 0)
            {
                compareResult = Id.CompareTo(other.Id);
            }

            return compareResult;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}", Id);
        }

        private static long GenerateUniqueId()
        {
            // At long.MaxValue the counter resets to long.MinValue, and the pre-increment then
            // yields long.MinValue + 1.
            if (s_lastIndex >= long.MaxValue)
            {
                s_lastIndex = long.MinValue;
            }

            return ++s_lastIndex;
        }
    }
}
