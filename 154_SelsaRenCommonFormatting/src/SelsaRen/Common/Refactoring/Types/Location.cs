using System.Collections.Generic;

namespace SelsaRen.Common.Refactoring.Types
{
    /// <summary>
    /// Base location in the sql query
    /// </summary>
    public abstract class Location
    {
        /// <summary>
        /// Compares this location to another location
        /// </summary>
        /// <param name="other">Location to which this location should be compared</param>
        /// <returns>Less than zero - this location is before the other location; Zero - this and other locations are at the same point; Greater than zero - this location is after the other location;</returns>
        internal abstract int CompareTo(Location other);

        /// <summary>
        /// Compares this location to another location
        /// </summary>
        /// <param name="other">Location to which this location should be compared</param>
        /// <returns>Less than zero - this location is before the other location; Zero - this and other locations are at the same point; Greater than zero - this location is after the other location;</returns>
        internal abstract int CompareTo(SelsaRen.Common.GrammarParser.Location other);

        /// <summary>
        /// Processes text at this location
        /// </summary>
        /// <param name="text">Text to be processed</param>
        /// <param name="rowsLengthList">Lengths of the rows</param>
        internal abstract void ProcessText(string text, List<int> rowsLengthList);

        /// <summary>
        /// Clones this location
        /// </summary>
        /// <returns>Cloned location</returns>
        internal abstract Location Clone();
    }
}
