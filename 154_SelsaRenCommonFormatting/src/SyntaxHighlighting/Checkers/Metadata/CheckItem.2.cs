using System;
using System.Collections.Generic;

using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Represent a change item to be checked
    /// </summary>
    internal abstract class CheckItem : IComparable<CheckItem>
    {
        #region Properties

        /// <summary>
        /// Contains list of errors that are added during check.
        /// They can be added or removed from the main list.
        /// </summary>
        internal List<SyntaxError> Errors
        {
            // Errors, TempErrors and VisibleErrors are handed out live, so callers change the
            // item's own lists.
            get { return m_errors; }
        }

        /// <summary>
        /// Contains list of errors that are added but can't be moved to main error list
        /// because they can change in next check.
        /// <note type="important">Used only for sql 2000</note>
        /// </summary>
        internal List<SyntaxError> TempErrors
        {
            get { return m_tempErrors; }
        }

        /// <summary>
        /// Location where check item occurred
        /// </summary>
        internal Location BaseLocation
        {
            get { return m_baseLocation; }
            set { m_baseLocation = value; }
        }

        /// <summary>
        /// End location of check item
        /// </summary>
        internal Location EndLocation
        {
            get { return m_endLocation; }
            set { m_endLocation = value; }
        }

        /// <summary>
        /// Contains check errors plus visible offline errors
        /// </summary>
        internal List<SyntaxError> VisibleErrors
        {
            get { return m_visibleErrors; }
        }
        #endregion

        #region Variables

        readonly UniqueId m_uniqueId = new UniqueId();
        /// <summary>
        /// Collection of current syntax errors in the item check.
        /// </summary>
        readonly List<SyntaxError> m_errors = new List<SyntaxError>();

        readonly List<SyntaxError> m_visibleErrors = new List<SyntaxError>();

        readonly List<SyntaxError> m_tempErrors = new List<SyntaxError>();
        /// <summary>
        /// Location where the check item occurred
        /// </summary>
        Location m_baseLocation;

        /// <summary>
        /// End location of the check item
        /// </summary>
        Location m_endLocation;
        #endregion

        #region IComparable Members
        /// <summary>
        /// Compares based on <see cref="BaseLocation"/> and <see cref="m_uniqueId"/>
        /// </summary>
        /// <param name="other">Other check item to compare with</param>
        /// <returns>Returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.</returns>
        public int CompareTo(CheckItem other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            // The unique id breaks ties so that two items at the same location are never equal,
            // which keeps BinarySearch and Insert in sorted lists from treating them as
            // duplicates.
            int compareResult = m_baseLocation.CompareTo(other.BaseLocation);
            if (compareResult == 0)
            {
                compareResult = m_uniqueId.CompareTo(other.m_uniqueId);
            }
            return compareResult;
        }
        #endregion

        #region Public methods

        #region Abstract
        internal abstract CheckResult Check(MetadataHelper metadataHelper);

        #endregion

        /// <summary>
        /// Turns an absolute location into an offset from baseLocation. The column is shifted only
        /// on the same line. For example, base (line 5, column 10) and location (line 5, column 14)
        /// give line 0, column 4, while location (line 7, column 3) gives line 2, column 3.
        /// </summary>
        internal static void UpdateLocation(Location location, Location baseLocation)
        {
            location.Position -= baseLocation.Position;
            location.Line -= baseLocation.Line;
            if (location.Line == 0)
            {
                location.Column -= baseLocation.Column;
            }
        }

        /// <summary>
        /// Returns true when the edit may touch this item's text, meaning it needs rechecking. An
        /// insert counts when it starts at or before the end; a removal counts when the base is at
        /// or past the removed end.
        /// </summary>
        internal virtual bool UpdatePosition(TextRange range)
        {
            switch (range.OperationType)
            {
                case OperationTypes.Add:
                    m_baseLocation.Change(range);
                    m_endLocation.Change(range);
                    if (range.Start.CompareTo(m_endLocation) <= 0)
                    {
                        return true;
                    }
                    break;
                case OperationTypes.Remove:
                    m_baseLocation.Change(range);
                    m_endLocation.Change(range);
                    if (BaseLocation.CompareTo(range.End) >= 0)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        internal virtual void AddError(SyntaxError syntaxError)
        {
            // Duplicate errors are skipped according to SyntaxError's Equals.
            if (!m_tempErrors.Contains(syntaxError))
            {
                m_tempErrors.Add(syntaxError);
            }
        }
        #endregion
    }
}
