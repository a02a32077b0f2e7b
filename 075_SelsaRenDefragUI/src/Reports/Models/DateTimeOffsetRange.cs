/*
 * A pair of DateTimeOffset values whose length is To minus From, comparable against a TimeSpan; a
 * range of 2 hours is < TimeSpan.FromHours(3).
 */
using System;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public struct DateTimeOffsetRange
    {
        public DateTimeOffset From { get; set; }
        public DateTimeOffset To { get; set; }

        public TimeSpan TimeSpan
        {
            // Negative when To is earlier than From, so such a range is less than any non-negative
            // TimeSpan.
            get { return To - From; }
        }

        public static bool operator <(DateTimeOffsetRange range, TimeSpan timeSpan)
        {
            return range.TimeSpan < timeSpan;
        }

        public static bool operator >(DateTimeOffsetRange range, TimeSpan timeSpan)
        {
            return range.TimeSpan > timeSpan;
        }
    }
}
