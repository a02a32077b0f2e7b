using System;
using System.Diagnostics;
using System.Globalization;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Implement class Location.
    /// </summary>
    public class Location :
        IComparable<Location>
    {
        /// <summary>
        /// Constructs empty location instance.
        /// </summary>
        public Location()
            : this(0, 0, 0)
        { }

        /// <summary>
        /// Constructs instance from other location instance.
        /// </summary>
        /// <param name="location">Should be non-null.</param>
        [DebuggerStepThrough]
        public Location(Location location)
            : this(location.Position, location.Line, location.Column)
        {
            // The check runs after the chained constructor has already read location.Position, so
            // a null argument throws NullReferenceException before this line.
            if (location == null)
            {
                throw new ArgumentNullException("location");
            }
            LocationType = location.LocationType;
        }

        /// <summary>
        /// Constructs instance from scriptDOM location.
        /// </summary>
        /// <param name="location">Should be non-null.</param>
        [DebuggerStepThrough]
        public Location(GrammarParser.Location location)
            : this(location.Position, location.Line, location.Column)
        {
            // The cast to object avoids any == operator of the parser's Location type.
            if ((object)location == null)
            {
                throw new ArgumentNullException("location");
            }
        }

        /// <summary>
        /// Constructs instance from position and line and column numbers.
        /// </summary>
        /// <param name="position">Location.</param>
        /// <param name="lineNumber">Line number.</param>
        /// <param name="columnNumber">Column number.</param>
        [DebuggerStepThrough]
        public Location(int position, int lineNumber, int columnNumber)
        {
            Position = position;
            Line = lineNumber;
            Column = columnNumber;
            // A location built with all three values can be compared by line and column or by
            // position.
            LocationType = LocationType.All;
        }

        /// <summary>
        /// Constructs instance from line and column numbers.
        /// </summary>
        /// <param name="lineNumber">Line number.</param>
        /// <param name="columnNumber">Column number.</param>
        [DebuggerStepThrough]
        public Location(int lineNumber, int columnNumber)
        {
            // Position stays 0 and the type allows only line and column comparison.
            Line = lineNumber;
            Column = columnNumber;
            LocationType = LocationType.LineColumn;
        }

        /// <summary>
        /// Constructs instance from position.
        /// </summary>
        /// <param name="position">Location.</param>
        [DebuggerStepThrough]
        public Location(int position)
        {
            // Line and Column stay 0 and the type allows only position comparison.
            Position = position;
            LocationType = LocationType.Position;
        }

        /// <summary>
        /// Gets or sets the column number.
        /// </summary>
        /// <value>The new column number.</value>
        public int Column { get; set; }

        /// <summary>
        /// Gets or sets the line number.
        /// </summary>
        /// <value>The line number.</value>
        public int Line { get; set; }

        /// <summary>
        /// Gets or sets the operation type of location.
        /// </summary>
        /// <value>The operation type of location.</value>
        internal LocationType LocationType { get; private set; }

        /// <summary>
        /// Gets or sets the location of location (position).
        /// </summary>
        /// <value>The location of location.</value>
        public int Position { get; set; }

        /// <summary>
        /// Compares the current instance with other location and returns an
        /// integer. Are compared Position or Line and Column.
        /// </summary>
        /// <param name="other">An location of location to compare with this
        /// instance, not allowed null</param>
        /// <returns>
        /// A signed number indicating the relative values of this instance
        /// and the location parameter.
        /// </returns>
        public int CompareTo(Location other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            //Search common bits.
            var mask = LocationType & other.LocationType;

            //Try compare Line and Column.
            if ((mask & LocationType.LineColumn) == LocationType.LineColumn)
            {
                int result = Line.CompareTo(other.Line);
                if (result != 0)
                {
                    return result;
                }
                return Column.CompareTo(other.Column);
            }
            //Try compare Position.
            if ((mask & LocationType.Position) == LocationType.Position)
            {
                return Position.CompareTo(other.Position);
            }

            // For example, a Position-only location against a LineColumn-only location has no
            // common bits and throws here.
            throw new InvalidArgumentException(
                "Cannot compare location of different types");
        }

        /// <summary>
        /// Indicates whether the current location is equal to another location.
        /// </summary>
        /// <param name="location">A location of location to compare with this
        /// instance.</param>
        /// <returns>true if the current instance is equal to the other
        /// parameter; otherwise, false.</returns>
        public bool Equal(Location location)
        {
            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            return CompareTo(location) == 0;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>
        /// true if obj and this instance are the same type and represent the
        /// same value; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            var thatLocation = obj as Location;
            if ((object)thatLocation == null)
            {
                // For a non-Location argument this falls back to reference equality.
                return base.Equals(obj);
            }

            // Locations with no common comparison type are not equal.
            if ((LocationType & thatLocation.LocationType) == 0)
            {
                return false;
            }

            return Equal(thatLocation);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // This is a reference hash, so two equal locations can hash differently; they do not
            // work as keys in hashed collections.
            return base.GetHashCode();
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="location1">The first location of location.</param>
        /// <param name="location2">The second location of location.</param>
        /// <returns>true if the values of its operands are equal; otherwise,
        /// false.</returns>
        public static bool operator ==(Location location1, Location location2)
        {
            if (ReferenceEquals(location1, location2))
            {
                return true;
            }
            if ((object)location1 == null)
            {
                return false;
            }

            // A null right operand reaches Equals, which returns false.
            return location1.Equals(location2);
        }

        /// <summary>
        /// Implements the operator &gt.
        /// </summary>
        /// <param name="location1">The first location of location.</param>
        /// <param name="location2">The second location of location.</param>
        /// <returns>true if the values of its operands are equal; otherwise,
        /// false.</returns>
        public static bool operator >(Location location1, Location location2)
        {
            if (location1 == null)
            {
                throw new ArgumentNullException("location1");
            }

            return location1.CompareTo(location2) > 0;
        }

        /// <summary>
        /// Implements the operator &gt;=.
        /// </summary>
        /// <param name="location1">The first location of location.</param>
        /// <param name="location2">The second location of location.</param>
        /// <returns>true if the values of its operands are equal; otherwise,
        /// false.</returns>
        [DebuggerStepThrough]
        public static bool operator >=(Location location1, Location location2)
        {
            // Each operator uses its own path: > goes through CompareTo and == through Equals, so
            // both must agree on the same fields.
            return location1 > location2 || location1 == location2;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="location1">The first location of location.</param>
        /// <param name="location2">The second location of location.</param>
        /// <returns>true if the values of its operands are not equal; otherwise,
        /// false.</returns>
        [DebuggerStepThrough]
        public static bool operator !=(Location location1, Location location2)
        {
            return (!(location1 == location2));
        }

        /// <summary>
        /// Implements the operator &lt;.
        /// </summary>
        /// <param name="location1">The first location of location.</param>
        /// <param name="location2">The second location of location.</param>
        /// <returns>true if the values of its operands are equal; otherwise,
        /// false.</returns>
        public static bool operator <(Location location1, Location location2)
        {
            if (location1 == null)
            {
                throw new ArgumentNullException("location1");
            }

            return location1.CompareTo(location2) < 0;
        }

        /// <summary>
        /// Implements the operator &lt;=.
        /// </summary>
        /// <param name="location1">The first location of location.</param>
        /// <param name="location2">The second location of location.</param>
        /// <returns>true if the values of its operands are equal; otherwise,
        /// false.</returns>
        [DebuggerStepThrough]
        public static bool operator <=(Location location1, Location location2)
        {
            return location1 < location2 || location1 == location2;
        }

        public void ProcessSymbol(char character, ref char previousChar)
        {
            ProcessSymbol(character, ref previousChar, null);
        }

        /// <summary>
        /// Return description of location.
        /// </summary>
        /// <returns>
        /// A string that represents the current location.
        /// </returns>
        public override string ToString()
        {
            // Line and column are stored from 0 and printed from 1.
            return string.Format(CultureInfo.InvariantCulture,
                Common.Formatting.Properties.Resource.LOCATIONPRINT, Position, Line + 1, Column + 1);
        }

        /// <summary>
        /// Extension method for execute method Add or Delete, depending at operation type.
        /// </summary>
        /// <param name="range">Range contains operation information.</param>
        internal void Change(TextRange range)
        {
            switch (range.OperationType)
            {
                case Enum.OperationTypes.Add:
                    Add(range);
                    break;
                case Enum.OperationTypes.Remove:
                    Delete(range);
                    break;
            }
        }

        /// <summary>
        /// Returns clone of this location.
        /// </summary>
        /// <returns>Clone of current of location.</returns>
        internal Location Clone()
        {
            return new Location(this);
        }

        /// <summary>
        /// Initialize location.
        /// </summary>
        /// <param name="location">Initialize value for location.</param>
        internal void Initialize(Location location)
        {
            // LocationType is copied too, so the target compares the same way as the source.
            Position = location.Position;
            Line = location.Line;
            Column = location.Column;
            LocationType = location.LocationType;
        }

        internal bool InRange(TextRange textRange)
        {
            // Both ends are inclusive.
            return CompareTo(textRange.Start) >= 0 && (CompareTo(textRange.End) <= 0);
        }

        internal bool InRange(Location rangeBegin, Location rangeEnd)
        {
            return CompareTo(rangeBegin) >= 0 && (CompareTo(rangeEnd) <= 0);
        }
       
        internal void NextColumn()
        {
            Column++;
        }

        internal void NextLine()
        {
            Line++;
            Column = 0;
        }

        internal void NextPosition()
        {
            Position++;
        }

        internal void ProcessSymbol(
            char character, ref char previousChar, ScriptChangeTracking.LineCollection lineCollection)
        {
            // Position moves first, so after a symbol it points to that symbol's index; a start of
            // -1 makes the first symbol land on 0.
            Position++;
            switch (character)
            {
                case '\n':
                    // After "\r" the "\n" of a CRLF pair only advances Position; the line was
                    // already ended at the "\r".
                    if (previousChar != '\r')
                    {
                        //Linux based.
                        lineCollection?.SetEndLine(Position - 1/*the line to be finished*/);
                        lineCollection?.StartNewLine(Position/*the position of LF of this line*/);
                        NextLine();
                    }
                    break;
                case '\r':
                    //Mac or Windows based
                    lineCollection?.SetEndLine(Position);
                    lineCollection?.StartNewLine(Position + 1 /*(default) for Mac, in windows is rewritten by '\n'*/);
                    NextLine();
                    break;
                default:
                    // StartNewLine adds a line only when the last one has an end, so for ordinary
                    // symbols it does nothing after the first one.
                    lineCollection?.StartNewLine(Position);
                    NextColumn();
                    break;
            }

            previousChar = character;
        }

        internal void ProcessText(string text, ref char previousChar)
        {
            foreach (var c in text)
            {
                ProcessSymbol(c, ref previousChar);
            }
        }

        /// <summary>
        /// Add numbers of lines to location.
        /// </summary>
        /// <param name="lineCount">Number of added lines.</param>
        private void Add(int lineCount)
        {
            if (lineCount > 0)
            {
                Line += lineCount;
                // Once shifted by an edit, Position is stale, so the location compares only by
                // line and column from here on.
                LocationType = LocationType.LineColumn;
            }
        }

        /// <summary>
        /// Add numbers of lines and symbols to location.
        /// </summary>
        /// <param name="lineCount">Number of added lines.</param>
        /// <param name="firstLineNumber">Line which is starting to add first column.</param>
        /// <param name="countSymbolLastLine">Number of added symbols to last line.</param>
        /// <param name="firstColumn">Column which is stating(!) changing.</param>
        private void Add(int lineCount, int firstLineNumber, int countSymbolLastLine, int firstColumn)
        {
            // Negative counts are ignored, so nothing moves.
            if (lineCount < 0
                || countSymbolLastLine < 0)
            {
                return;
            }

            if (Line == firstLineNumber)
            {
                // For example, inserting 3 symbols at column 2 moves column 5 to 8 on the same
                // line.
                if (lineCount == 0)
                {
                    Column += countSymbolLastLine;
                    LocationType = LocationType.LineColumn;
                }
                else if (Column >= firstColumn)
                {
                    // For example, inserting two lines at column 4 that end with 6 symbols moves
                    // line 0 column 10 to line 2 column 6 - 4 + 10 = 12.
                    Column = Column - firstColumn + countSymbolLastLine;
                    Line += lineCount;
                    LocationType = LocationType.LineColumn;
                }
                return;
            }
            
            if (Line > firstLineNumber)
            {
                Line += lineCount;
                LocationType = LocationType.LineColumn;
            }
        }

        private void Add(TextRange range)
        {
            // Locations on lines before the insertion never move.
            if (Line < range.FirstLineNumber)
            {
                return;
            }
            if (range.LineCount == 0)
            {
                AddSymbols(range.FirstLineNumber, range.FirstSymbolNumber, range.SymbolsCount);
            }
            else if (range.EndLineNumber < Line)
            {
                Add(range.LineCount);
            }
            else
            {
                Add(range.LineCount, range.FirstLineNumber, range.EndSymbolNumber, range.FirstSymbolNumber);
            }

            // This is set even when nothing moved, so Position is never used again for this
            // location.
            LocationType = LocationType.LineColumn;
        }

        /// <summary>
        /// Add symbols to first line.
        /// </summary>
        /// <param name="lineNumber">Line which include first column.</param>
        /// <param name="firstColumn">First column.</param>
        /// <param name="symbolsCount">Count of added or deleted symbols.</param>
        private void AddSymbols(int lineNumber, int firstColumn, int symbolsCount)
        {
            // Symbols inserted at or before this column push it right.
            if (Line == lineNumber && firstColumn <= Column)
            {
                Column += symbolsCount;
                LocationType = LocationType.LineColumn;
            }
        }

        /// <summary>
        /// Delete numbers of lines to location.
        /// </summary>
        /// <param name="lineCount">Number of added lines.</param>
        private void Delete(int lineCount)
        {
            if (lineCount > 0)
            {
                Line -= lineCount;
                LocationType = LocationType.LineColumn;
            }
        }

        /// <summary>
        /// Delete numbers of lines and symbols to location.
        /// </summary>
        /// <param name="lineCount">Number of added lines.</param>
        /// <param name="lastLineNumber">Line which is starting to add first column.</param>
        /// <param name="countSymbolLastLine">Number of added symbols to last line.</param>
        /// <param name="firstColumn">Column which is stating(!) changing.</param>
        private void Delete(int lineCount, int lastLineNumber, int countSymbolLastLine, int firstColumn)
        {
            if (lineCount < 0 || countSymbolLastLine < 0)
            {
                return;
            }
            if (Line == lastLineNumber)
            {
                // The column maps back onto the first line: for example, deleting from line 1
                // column 3 to line 4 column 7 moves line 4 column 10 to column 10 - 7 + 3 = 6.
                Column = Column - countSymbolLastLine + firstColumn;
                LocationType = LocationType.LineColumn;
            }
            if (Line >= lastLineNumber)
            {
                Line -= lineCount;
                LocationType = LocationType.LineColumn;
            }
        }

        /// <summary>
        /// Delete Location with ElementRangeParameter.
        /// Delete symbols in first line or symbols and lines in last line.
        /// </summary>
        /// <param name="range">ElementRangeParameter which contains information about removing symbols.</param>
        private void Delete(TextRange range)
        {
            //This location less then deleted symbols. Then nothing do.
            if (Line < range.FirstLineNumber)
            {
                return;
            }
            if (range.LineCount == 0)
            {
                DeleteSymbols(range.FirstLineNumber, range.FirstSymbolNumber, range.SymbolsCount);
            }
            else if (range.EndLineNumber < Line)
            {
                Delete(range.LineCount);
            }
            else
            {
                Delete(range.LineCount, range.EndLineNumber, range.EndSymbolNumber, range.FirstSymbolNumber);
            }
        }
        /// <summary>
        /// Delete symbols in first line.
        /// </summary>
        /// <param name="lineNumber">Line which include first column.</param>
        /// <param name="firstColumn">First column.</param>
        /// <param name="symbolsCount">Count of deleted symbols.</param>
        private void DeleteSymbols(int lineNumber, int firstColumn, int symbolsCount)
        {
            // Only columns after the whole deleted run shift; columns inside the deleted run stay
            // where they are.
            if (Line == lineNumber && (firstColumn + symbolsCount) <= Column)
            {
                Column -= symbolsCount;
                LocationType = LocationType.LineColumn;
            }
        }
    }
}
