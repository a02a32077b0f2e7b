using System;
using System.Globalization;

namespace SelsaRen.Common.GrammarParser
{
    /// <summary>
    /// Represents the location in a text file or stream.
    /// </summary>
    public class Location
    {
        /// <summary>
        /// All three fields start at zero and are zero-based; ToString adds one to line and column.
        /// </summary>
        public Location()
            : this(0, 0, 0)
        {
        }

        /// <summary>
        /// Copies the three values, so moving either location later does not affect the other.
        /// </summary>
        public Location(Location location)
        {
            if (location == null)
                throw new ArgumentNullException("location");
            this.Position = location.Position;
            this.Line = location.Line;
            this.Column = location.Column;
        }

        public Location(Int32 position, Int32 lineNumber, Int32 columnNumber)
        {
            this.Position = position;
            this.Line = lineNumber;
            this.Column = columnNumber;
        }

        /// <summary>
        /// Gets the column number.
        /// </summary>
        /// <value>
        /// A 32-bit signed integer.
        /// </value>
        public Int32 Column { get; private set; }

        /// <summary>
        /// Gets the line number.
        /// </summary>
        /// <value>
        /// A 32-bit signed integer.
        /// </value>
        public Int32 Line { get; private set; }

        /// <summary>
        /// Gets the position in text or stream.
        /// </summary>
        /// <value>
        /// A 32-bit signed integer.
        /// </value>
        public Int32 Position { get; private set; }

        /// <summary>
        /// Clears this location.
        /// </summary>
        public void Clear()
        {
            this.Position = 0;
            this.Line = 0;
            this.Column = 0;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="location">The location.</param>
        public void Initialize(Location location)
        {
            if (location == null)
                throw new ArgumentNullException("location");
            this.Position = location.Position;
            this.Line = location.Line;
            this.Column = location.Column;
        }

        /// <summary>
        ///     Increments the position and column number.
        /// </summary>
        public void NextColumn()
        {
            ++this.Position;
            ++this.Column;
        }

        /// <summary>
        ///     Increments the position and line number and sets column number to zero.
        /// </summary>
        public void NextLine()
        {
            ++this.Position;
            ++this.Line;
            this.Column = 0;
        }

        /// <summary>
        /// Increments the position.
        /// </summary>
        public void NextPosition()
        {
            ++this.Position;
        }

        /// <summary>
        ///     Processes the text. Only processes the '\n' and '\r' characters.
        /// </summary>
        /// <param name="text">The text.</param>
        public void ProcessText(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            // Remembers the previous character so that a '\n' right after '\r' is not counted as a
            // second line.
            char lastChar = '\0';
            foreach (char character in text)
            {
                switch (character)
                {
                    case '\n':
                        if (lastChar == '\r')
                        {
                            // CRLF is one single line break
                            this.NextPosition();
                        }
                        else
                        {
                            this.NextLine();
                        }
                        break;
                    case '\r':
                        // A lone '\r' also counts as a line break.
                        this.NextLine();
                        break;
                    default:
                        // Every other character, tab included, counts as one column.
                        this.NextColumn();
                        break;
                }
                lastChar = character;
            }
        }

        /// <summary>
        ///     Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        ///     A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {

            // Line and column are printed one-based; the position stays zero-based.
            return String.Format(CultureInfo.InvariantCulture, Properties.Resources.LOCATIONPRINT, this.Position, this.Line + 1, this.Column + 1);
        }
    }
}
