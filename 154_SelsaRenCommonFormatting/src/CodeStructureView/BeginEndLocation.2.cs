/*
 * Holds a start and an end Location for one span of script text, and forwards edits, base offsets
 * and range tests to both ends. Ordering uses only the start, and ToString formats the pair
 * through a resource string with the invariant culture.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System;
using System.Globalization;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    public class BeginEndLocation
    {
        private readonly Location m_locationBegin;
        private readonly Location m_locationEnd;
        internal BeginEndLocation(Location locationBegin,Location locationEnd)
        {
            m_locationBegin = locationBegin;
            m_locationEnd = locationEnd;
        }
        public Location LocationBegin
        {
            get
            {
                return m_locationBegin;
            }
        }
        public Location LocationEnd
        {
            get
            {
                return m_locationEnd;
            }
        }
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                Resource.BEGIN_END_LOCATION_FORMAT,
                m_locationBegin,
                m_locationEnd);
        }
        /// <summary>
        /// True when either end lies inside the range, so a span that overlaps the range at only
        /// one side still counts as in range.
        /// </summary>
        internal bool IsInRange(Location startRange, Location endRange)
        {
            return
                m_locationBegin.InRange(startRange, endRange)
                || m_locationEnd.InRange(startRange, endRange);
        }
        /// <summary>
        /// The fields are readonly references, but the Location objects they point to are shifted
        /// in place by the text change.
        /// </summary>
        internal void Change(TextRange range)
        {
            m_locationBegin.Change(range);
            m_locationEnd.Change(range);
        }
        internal void AddBaseLocation(Location baseLocation)
        {
            GoBlockChangesTrackerSingle.AddBaseLocation(
                m_locationBegin,
                baseLocation);
            GoBlockChangesTrackerSingle.AddBaseLocation(
                m_locationEnd,
                baseLocation);
        }
        /// <summary>
        /// Compares start locations only, so two spans with the same start and different ends
        /// compare as 0.
        /// </summary>
        internal int CompareTo(BeginEndLocation other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            return this.m_locationBegin.CompareTo(other.m_locationBegin);
        }
    }
}
