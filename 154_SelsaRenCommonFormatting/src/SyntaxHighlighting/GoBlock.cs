/*
 * Describes one region of script between a begin Location and an end Location, together with its
 * GoBlockState. The begin is fixed, while the end and the status can change.
 */
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class GoBlock : IComparable<GoBlock>
    {
        #region Constructor

        internal GoBlock(Location beginLocation, Location endLocation)
            : this(beginLocation, endLocation, GoBlockState.Unmodified)
        {
        }

        internal GoBlock(Location beginLocation, Location endLocation, GoBlockState state)
        {
            BeginLocation = beginLocation;
            EndLocation = endLocation;
            Status = state;
        }

        #endregion

        #region Public properties

        public Location BeginLocation { get; }

        public Location EndLocation { get; set; }

        public GoBlockState Status { get; set; }

        #endregion

        #region IComparable implementation

        /// <summary>
        /// Ordering uses only the begin line, so sorting or binary-searching blocks goes by start
        /// line. Two blocks that start on the same line compare as equal, whatever their columns.
        /// </summary>
        public int CompareTo(GoBlock other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            return BeginLocation.Line.CompareTo(other.BeginLocation.Line);
        }
        #endregion

        public override String ToString()
        {
            return BeginLocation.ToString();
        }
    }
}
