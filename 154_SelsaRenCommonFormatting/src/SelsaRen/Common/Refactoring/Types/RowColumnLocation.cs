using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Refactoring.Types
{
    /// <summary>
    /// Represents location using row and column in the sql document
    /// </summary>
    public class RowColumnLocation : Location
    {
        private int line;
        private int column;

        /// <summary>
        /// Instantiates <see cref="RowColumnLocation"/>
        /// </summary>
        /// <param name="line">Line in the sql document</param>
        /// <param name="column">Column in the sql document</param>
        public RowColumnLocation(int line, int column)
        {
            this.line = line;
            this.column = column;
        }

        /// <summary>
        /// Clones this location
        /// </summary>
        /// <returns>Cloned location</returns>
        internal override Location Clone()
        {
            return new RowColumnLocation(line, column);
        }

        /// <summary>
        /// Compares this location to another location
        /// </summary>
        /// <param name="other">Location to which this location should be compared</param>
        /// <returns>Less than zero - this location is before the other location; Zero - this and other locations are at the same point; Greater than zero - this location is after the other location;</returns>
        internal override int CompareTo(Location other)
        {
            RowColumnLocation otherRowColumn = other as RowColumnLocation;

            // Line decides first and column only breaks ties, so (2, 9) comes before (3, 0).
            int lineCanCompare = this.line.CompareTo(otherRowColumn.line);
            if (lineCanCompare == 0)
            {
                lineCanCompare = this.column.CompareTo(otherRowColumn.column);
            }

            return lineCanCompare;
        }

        /// <summary>
        /// Compares this location to another location
        /// </summary>
        /// <param name="other">Location to which this location should be compared</param>
        /// <returns>Less than zero - this location is before the other location; Zero - this and other locations are at the same point; Greater than zero - this location is after the other location;</returns>
        internal override int CompareTo(SelsaRen.Common.GrammarParser.Location other)
        {
            int lineCanCompare = this.line.CompareTo(other.Line);
            if (lineCanCompare == 0)
            {
                lineCanCompare = this.column.CompareTo(other.Column);
            }

            return lineCanCompare;
        }

        /// <summary>
        /// Processes text at this location
        /// </summary>
        /// <param name="text">Text to be processed</param>
        /// <param name="linesLengthList">Lengths of the rows</param>
        internal override void ProcessText(string text, List<int> linesLengthList)
        {
            // The column at entry, restored if the first line break is refused.
            int innerColumn = this.column;

            char previousChar = char.MinValue;

            bool firstLineBreak = true;

            foreach (char chr in text)
            {
                switch (chr)
                {
                    case '\n':
                        // A "\n" directly after "\r" belongs to the same break and is skipped,
                        // while a lone "\r" or "\n" is one break. From (0, 0) with no row lengths,
                        // "a\r\nb" ends at (1, 1).
                        if ((previousChar != '\r') && (!NextLine(ref firstLineBreak, linesLengthList, innerColumn)))
                        {
                            return;
                        }
                        break;
                    case '\r':
                        if (!NextLine(ref firstLineBreak, linesLengthList, innerColumn))
                        {
                            return;
                        }
                        break;
                    default:
                        NextColumn();
                        break;
                }

                previousChar = chr;
            }
        }

        /// <summary>
        /// Moves to the next line
        /// </summary>
        /// <param name="firstLineBreak">Specifies if this line break is a first line break</param>
        /// <param name="linesLengthList">Lengths of the rows</param>
        /// <param name="innerColumn">Place where we found that we should go to the next line. Needed for some obscure features</param>
        /// <returns>True if successful, otherwise we should stop processing this string</returns>
        private bool NextLine(ref bool firstLineBreak, List<int> linesLengthList, int innerColumn)
        {
            if (firstLineBreak)
            {
                // Only the first break checks the row length. If the column has not yet reached
                // the end of its row, the column goes back to its entry value, the line stays, and
                // processing of the text stops.
                int lineLength = GetLineLength(this.line, linesLengthList);

                if (this.column < lineLength)// Occurs when refactoring HTML character entities in sub-items and some items after.
                {
                    this.column = innerColumn;
                    return false;
                }
            }
            // Every later break in the same text moves to the next line without the check.
            firstLineBreak = false;

            this.line++;
            this.column = 0;

            return true;
        }

        /// <summary>
        /// Moves to the next column
        /// </summary>
        private void NextColumn()
        {
            this.column++;
        }

        /// <summary>
        /// Returns line length
        /// </summary>
        /// <param name="lineNumber">Line number in the sql document</param>
        /// <param name="linesLengthList">Lengths of the rows</param>
        /// <returns>Line length</returns>
        private static int GetLineLength(int lineNumber, List<int> linesLengthList)
        {
            // A missing list, or a line beyond it, gives -1, which is below any column of 0 or
            // more, so the first break then always moves on.
            if ((linesLengthList == null) || (linesLengthList.Count <= lineNumber))
            {
                return -1;
            }

            return linesLengthList[lineNumber];
        }

        /// <summary>
        /// Returns string representation of the location
        /// </summary>
        /// <returns>Location in the string representation</returns>
        public override string ToString()
        {
            // For example "(3, 7)".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1})", this.line, this.column);
        }
    }
}
