using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Refactoring.Types
{
    /// <summary>
    /// Represents location using position number in the sql document
    /// </summary>
    public class PositionLocation : Location
    {
        private int position;

        /// <summary>
        /// Instantiates <see cref="PositionLocation"/>
        /// </summary>
        /// <param name="position">location in the sql document</param>
        public PositionLocation(int position)
        {
            this.position = position;
        }

        /// <summary>
        /// Processes text at this location
        /// </summary>
        /// <param name="text">Text to be processed</param>
        /// <param name="rowsLengthList">Lengths of the rows</param>
        internal override void ProcessText(string text, List<int> rowsLengthList)
        {
            // Moves forward by the full text length, line breaks included; the row lengths are not
            // used. Position 10 with "abc" gives 13.
            this.position += text.Length;
        }

        /// <summary>
        /// Clones this location
        /// </summary>
        /// <returns>Cloned location</returns>
        internal override Location Clone()
        {
            // A separate instance, so processing text on the clone leaves this one unchanged.
            return new PositionLocation(position);
        }

        /// <summary>
        /// Compares this location to another location
        /// </summary>
        /// <param name="other">Location to which this location should be compared</param>
        /// <returns>Less than zero - this location is before the other location; Zero - this and other locations are at the same point; Greater than zero - this location is after the other location;</returns>
        internal override int CompareTo(Location other)
        {
            // other must also be a PositionLocation; any other kind gives null here and the next
            // line throws.
            PositionLocation otherPosition = other as PositionLocation;

            return this.position.CompareTo(otherPosition.position);
        }

        /// <summary>
        /// Compares this location to another location
        /// </summary>
        /// <param name="other">Location to which this location should be compared</param>
        /// <returns>Less than zero - this location is before the other location; Zero - this and other locations are at the same point; Greater than zero - this location is after the other location;</returns>
        internal override int CompareTo(SelsaRen.Common.GrammarParser.Location other)
        {
            // Only the parser location's Position is compared.
            return this.position.CompareTo(other.Position);
        }

        /// <summary>
        /// Returns string representation of the location
        /// </summary>
        /// <returns>Location in the string representation</returns>
        public override string ToString()
        {
            return this.position.ToString(CultureInfo.InvariantCulture);
        }
    }
}
