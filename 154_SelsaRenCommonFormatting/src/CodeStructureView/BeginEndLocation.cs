/*
 * Pairs a begin and an end Location for one span of script text and forwards each operation to
 * both ends: rebasing onto a base location, shifting by a changed TextRange, and range checks.
 * Ordering looks at the begin location only, so two spans that start at the same place compare as
 * equal whatever their ends are.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    public class BeginEndLocation
    {
        internal BeginEndLocation(Location locationBegin, Location locationEnd)
        {
            LocationBegin = locationBegin;
            LocationEnd = locationEnd;
        }

        public Location LocationBegin { get; }

        public Location LocationEnd { get; }

        /// <summary>
        /// Formats both ends through a resource format string with the invariant culture, so the
        /// text is the same under any thread culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,
                Resource.BEGIN_END_LOCATION_FORMAT, LocationBegin, LocationEnd);
        }

        internal void AddBaseLocation(Location baseLocation)
        {
            GoBlockChangesTrackerSingle.AddBaseLocation(LocationBegin, baseLocation);
            GoBlockChangesTrackerSingle.AddBaseLocation(LocationEnd, baseLocation);
        }

        internal void Change(TextRange range)
        {
            LocationBegin.Change(range);
            LocationEnd.Change(range);
        }

        /// <summary>
        /// Compares begin locations only and ignores the end; Statement ordering, equality and the
        /// binary search in StatementsCollection all rest on this start-position order.
        /// </summary>
        internal int CompareTo(BeginEndLocation other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            return LocationBegin.CompareTo(other.LocationBegin);
        }

        /// <summary>
        /// True when either end falls inside the range, so a span that only partly overlaps the
        /// range still counts as affected.
        /// </summary>
        internal bool IsInRange(Location startRange, Location endRange)
        {
            return LocationBegin.InRange(startRange, endRange) || LocationEnd.InRange(startRange, endRange);
        }
    }
}
