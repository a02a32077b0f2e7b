using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.Formatting.Properties;
using System;
using System.Globalization;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
	/// <summary>
	/// Location in sql text.
	/// </summary>
	public class Location : IComparable<Location>
	{
		private int m_position;

		private int m_line;

		private int m_column;

		private LocationType m_locationType;

		/// <summary>
		/// Initializes an instance of the Location class.
		/// </summary>
		public Location()
			: this(0,0,0)
		{
		}

		/// <summary>
		/// Initializes an instance of the Location class referring to another object.
		/// </summary>
		/// <param name="location">Location.</param>
		public Location(Location location)
			: this(location.m_position, location.Line, location.Column)
		{
			// The null check runs only after the chained constructor has already read the
			// argument, so a null location fails there first.
			if (location == null)
			{
				throw new ArgumentNullException("location");
			}
            m_locationType = location.LocationType;
		}

        /// <summary>
        /// Initializes an instance of the Location class referring to another object.
        /// </summary>
        /// <param name="location">Location.</param>
        public Location(GrammarParser.Location location)
            : this(location.Position ,location.Line, location.Column)
        {
            if (location == null)
            {
                throw new ArgumentNullException("location");
            }
        }

		/// <summary>
		/// Initializes an instance of the Location class for position, line and column.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="lineNumber">Line.</param>
		/// <param name="columnNumber">Column.</param>
		public Location(
			int position,
			int lineNumber,
			int columnNumber)
		{
			m_position = position;
			m_line = lineNumber;
			m_column = columnNumber;
            m_locationType = LocationType.All;
		}

		/// <summary>
		/// Initializes an instance of the Location class for line and column.
		/// </summary>
		/// <param name="lineNumber">Line.</param>
		/// <param name="columnNumber">Column.</param>
		public Location(int lineNumber, int columnNumber)
		{
			m_line = lineNumber;
			m_column = columnNumber;
            m_locationType = LocationType.LineColumn;
		}

		/// <summary>
		/// Initializes an instance of the Location class for position.
		/// </summary>
		/// <param name="position">Position.</param>
		public Location(int position)
		{
			m_position = position;
			m_locationType = LocationType.Position;
		}

		/// <summary>
		/// Gets or set the position.
		/// </summary>
		public int Position
		{
			get { return m_position; }
			set { m_position = value; }
		}

		/// <summary>
		/// Gets or set the line.
		/// </summary>
		public int Line
		{
			get { return m_line; }
			set { m_line = value; }
		}

		/// <summary>
		/// Gets the column.
		/// </summary>
		public int Column
		{
			get { return m_column; }
			set { m_column = value; }
		}

		/// <summary>
		/// Gets the type of the location.
		/// </summary>
		internal LocationType LocationType
		{
			get { return m_locationType; }
		}

		/// <summary>
		/// Equally operator(==).
		/// </summary>
		/// <param name="location1">First location.</param>
		/// <param name="location2">Second location</param>
		/// <returns>True, if equal; otherwise false.</returns>
		public static bool operator ==(
			Location location1,
			Location location2)
		{
			// Reference comparison through object avoids calling this operator again; two nulls
			// are equal, and a null on the left alone is unequal.
			if ((object)location1 == (object)location2)
			{
				return true;
			}

			if ((object)location1 == null)
			{
				return false;
			}

			return location1.Equals(location2);
		}

		/// <summary>
		/// Not equal operator(!=).
		/// </summary>
		/// <param name="location1">First location.</param>
		/// <param name="location2">Second location</param>
		/// <returns>True, if not equal; otherwise false.</returns>
		public static bool operator !=(
			Location location1,
			Location location2)
		{
			return !(location1 == location2);
		}

		/// <summary>
		/// Smaller operator(&lt;).
		/// </summary>
		/// <param name="location1">First location.</param>
		/// <param name="location2">Second location</param>
		/// <returns>True, if first location is smaller; otherwise false.</returns>
		public static bool operator <(
			Location location1,
			Location location2)
		{
			if (location1 == null)
			{
				throw new ArgumentNullException("location1");
			}

			return location1.CompareTo(location2) < 0;
		}

		/// <summary>
		/// Bigger operator(&gt;).
		/// </summary>
		/// <param name="location1">First location.</param>
		/// <param name="location2">Second location</param>
		/// <returns>True, if first location is bigger; otherwise false.</returns>
		public static bool operator >(
			Location location1,
			Location location2)
		{
			if (location1 == null)
			{
				throw new ArgumentNullException("location1");
			}

			return location1.CompareTo(location2) > 0;
		}

		/// <summary>
		/// Smaller or equal operator(&lt;=).
		/// </summary>
		/// <param name="location1">First location.</param>
		/// <param name="location2">Second location</param>
		/// <returns>True, if first location is smaller or equal; otherwise false.</returns>
		public static bool operator <=(
			Location location1,
			Location location2)
		{
			// A null left operand throws from the < operator before equality is checked.
			return (location1 < location2) || (location1 == location2);
		}

		/// <summary>
		/// Bigger or equal operator(&gt;=).
		/// </summary>
		/// <param name="location1">First location.</param>
		/// <param name="location2">Second location</param>
		/// <returns>True, if first location is bigger or equal; otherwise false.</returns>
		public static bool operator >=(
			Location location1,
			Location location2)
		{
			return (location1 > location2) || (location1 == location2);
		}

		/// <summary>
		/// Compares this one with the specified one.
		/// </summary>
		/// <param name="location">Location.</param>
		/// <returns>True, if locations are equal; otherwise false.</returns>
		public bool Equal(Location location)
		{
			if (location == null)
			{
				throw new ArgumentNullException("location");
			}

			return CompareTo(location) == 0;
		}

		/// <summary>
		/// Compare this one with the specified one.
		/// </summary>
		/// <param name="other">Location.</param>
		/// <returns>Returns 0 if equal, smaller than 0 if this one is
		/// smaller, greater than 0 if this one is greater.</returns>
		public int CompareTo(Location other)
		{
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}

			// Only flags set on both sides take part; line and column win over position when both
			// are present, and a pair sharing neither throws.
			LocationType commonLocationType = LocationType & other.LocationType;
			if ((commonLocationType & LocationType.LineColumn) ==
				LocationType.LineColumn)
			{
				int temp = m_line.CompareTo(other.m_line);
				if (temp != 0)
				{
					return temp;
				}
				else
				{
					return m_column.CompareTo(other.m_column);
				}
			}

			if ((commonLocationType & LocationType.Position) ==
				LocationType.Position)
			{
				return m_position.CompareTo(other.m_position);
			}

			throw new InvalidArgumentException(
				"Cannot compare location of different types");
		}

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">Location to compare with the current object.</param>
        /// <returns>True, if the specified Location is equal to the current object; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            Location location = obj as Location;
            if (location == null)
            {
                // A non-Location argument falls back to reference equality.
                return base.Equals(obj);
            }

            // Locations with no common comparison type are not equal.
            if ((LocationType & location.LocationType) == 0)
            {
                return false;
            }

            return Equal(location);
        }

		/// <summary>
		/// Verifies the specified <paramref name="character"/>
		/// </summary>
		/// <param name="character">Character in text.</param>
        /// <param name="previousChar">Previous character in text.</param>
		public void ProcessSymbol(char character, ref char previousChar)
		{
			ProcessSymbol(character, ref previousChar, null);
		}

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// <see cref="System.Object.GetHashCode"/>.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // The hash is per instance while Equals compares values, so equal locations can hash
            // differently and must not be used as dictionary keys.
            return base.GetHashCode();
        }

		/// <summary>
		/// Location information.
		/// </summary>
		/// <returns>Location information.</returns>
		public override string ToString()
		{
			// Line and column are printed one-based, so line 0 column 4 shows as 1 and 5.
			return string.Format(CultureInfo.InvariantCulture,
				Resource.LOCATIONPRINT , m_position,
				m_line + 1, m_column + 1);
		}

		internal void Initialize(Location location)
		{
			m_position = location.m_position;
			m_line = location.m_line;
			m_column = location.m_column;
            m_locationType = location.LocationType;
		}

        internal void Change(TextRange range)
        {
            switch (range.OperationType)
            {
                case Enum.OperationTypes.Add:
                    {
                        Add(range);
                    } break;
                case Enum.OperationTypes.Remove:
                    {
                        Delete(range);
                    } break;
                default:                   
                    break;
            }
        }

		/// <summary>
		/// Advances past one character; "\r\n" counts as a single line break because a '\n' right
		/// after '\r' does not start another line.
		/// </summary>
		internal void ProcessSymbol(
			char character,
            ref char previousChar,
			ScriptChangeTracking.LineCollection lineCollection)
		{
			// Position always advances, even for the '\n' of a "\r\n" pair.
			m_position++;
            switch (character)
			{
				case '\n':
					if (previousChar != '\r')
					{
						if (lineCollection != null)
						{
							lineCollection.SetEndLine(m_position - 1);
							lineCollection.StartNewLine(m_position);
						}
						NextLine();
					}
					break;
				case '\r':
					if (lineCollection != null)
					{
						lineCollection.SetEndLine(m_position);
						lineCollection.StartNewLine(m_position + 1);
					}
					NextLine();
					break;
				default:
					if (lineCollection != null)
					{
						lineCollection.StartNewLine(m_position);
					}
					NextColumn();
					break;
			}
            previousChar = character;
		}

		internal void ProcessText(string text,
            ref char previousChar)
		{
			foreach (char c in text)
			{
				ProcessSymbol(c, ref previousChar);
			}
		}

		internal Location Clone()
		{
			return new Location(this);
		}

		internal void NextLine()
		{
			m_line++;
			m_column = 0;
		}

		internal void NextColumn()
		{
			m_column++;
		}

		internal void NextPosition()
		{
			m_position++;
		}

		/// <summary>
		/// Both range ends are inclusive.
		/// </summary>
		internal bool InRange(TextRange textRange)
		{
			return CompareTo(textRange.Start) >= 0 &&
				CompareTo(textRange.End) <= 0;
		}

		internal bool InRange(Location rangeBegin,
			Location rangeEnd)
		{
			return CompareTo(rangeBegin) >= 0 &&
				CompareTo(rangeEnd) <= 0;
		}

        /// <summary>
        /// Add symbols in line.
        /// </summary>
        /// <param name="lineNumber">Event line number.</param>
        /// <param name="firstColumn">First event column</param>
        /// <param name="symbolsCount">Symbols count.</param>
		private void AddSymbols(int lineNumber, int firstColumn, int symbolsCount)
		{
            // Only locations at or after the insertion column on the same line shift right; after
            // any shift the location is compared by line and column only, since its position is
            // now out of date.
            if (m_line == lineNumber &&
				firstColumn <= m_column)
			{
                m_column += symbolsCount;
                m_locationType = LocationType.LineColumn;
			}
		}

        /// <summary>
        /// Delete symbols in line.
        /// </summary>
        /// <param name="lineNumber">Event line number.</param>
        /// <param name="firstColumn">First event column</param>
        /// <param name="symbolsCount">Symbols count.</param>
		private void DeleteSymbols(int lineNumber, int firstColumn, int symbolsCount)
		{
			// A location inside the deleted span is left unchanged; only locations at or past its
			// end move left.
			if (m_line == lineNumber &&
				firstColumn + symbolsCount <= m_column)
			{
				m_column -= symbolsCount;
				m_locationType = LocationType.LineColumn;
			}
		}

        /// <summary>
        /// Add line.
        /// </summary>
        /// <param name="lineCount">Add count line.</param>
		private void Add(int lineCount)
		{
			if (lineCount > 0)
			{
				m_line += lineCount;
				m_locationType = LocationType.LineColumn;
			}
		}

		/// <summary>
		/// Inserting line breaks on this location's line moves text at or after the insertion
		/// column to the new last line. Example: column 10, insert at column 4 ending 3 characters
		/// into the new line gives column 10 - 4 + 3 = 9.
		/// </summary>
		private void Add(
			int lineCount,
			int firstLineNumber,
            int countSymbolLastLine,
            int firstColumn)
		{
			if (lineCount < 0 || countSymbolLastLine < 0)
			{
				return;
			}

			if (m_line == firstLineNumber)
			{
				if (lineCount == 0)
				{
                    m_column += countSymbolLastLine;
                    m_locationType = LocationType.LineColumn;
					return;
				}

				if (m_column >= firstColumn)
				{
                    // Column measured from the insert point plus the length of the inserted text
                    // on its last line.
                    m_column = (m_column - firstColumn) + countSymbolLastLine;
                    m_line += lineCount;
                    m_locationType = LocationType.LineColumn;
					return;
				}
				return;
			}

            if (m_line > firstLineNumber)
			{
				m_line += lineCount;
				m_locationType = LocationType.LineColumn;
			}
		}

		/// <summary>
		/// Locations on lines before the change are untouched; a single-line change shifts columns
		/// only, a multi-line one shifts lines and maybe the column.
		/// </summary>
		private void Add(TextRange range)
		{
			if (m_line < range.FirstLineNumber)
			{
				return;
			}

			if (range.LineCount == 0)
			{
				AddSymbols(
                    range.FirstLineNumber, 
                    range.FirstSymbolNumber,
					range.SymbolsCount);
			}
			else
			{
				// The location sits below the last changed line, so only the line number moves.
				if (range.EndLineNumber < m_line)
				{
					Add(range.LineCount);
				}
				else
				{
					Add(
						range.LineCount,
						range.FirstLineNumber,
						range.EndSymbolNumber,
						range.FirstSymbolNumber);
				}
			}
            m_locationType = LocationType.LineColumn;
		}

        /// <summary>
        /// Delete line.
        /// </summary>
        /// <param name="lineCount">Delete count line.</param>
		private void Delete(int lineCount)
		{
			if (lineCount > 0)
			{
				m_line -= lineCount;
				m_locationType = LocationType.LineColumn;
			}
		}

		private void Delete(
			int lineCount,
			int lastLineNumber,
			int countSymbolLastLine,
            int firstColumn)
		{
			if (lineCount < 0 || countSymbolLastLine < 0)
			{
				return;
			}

			// On the last line of the removed text, the remainder of the line joins the first line
			// at the start column. Example: column 8, deletion ending at column 5 and starting at
			// column 2 gives 8 - 5 + 2 = 5.
			if (m_line == lastLineNumber)
			{
                m_column = (m_column - countSymbolLastLine) + firstColumn;
				m_locationType = LocationType.LineColumn;
			}

			if (m_line >= lastLineNumber)
			{
				m_line -= lineCount;
				m_locationType = LocationType.LineColumn;
			}
		}

		private void Delete(TextRange range)
		{
			if (m_line < range.FirstLineNumber)
			{
				return;
			}

			if (range.LineCount == 0)
			{
				DeleteSymbols(
                    range.FirstLineNumber,
                    range.FirstSymbolNumber,
					range.SymbolsCount);
			}
			else
			{
				if (range.EndLineNumber < m_line)
				{
					Delete(range.LineCount);
				}
				else
				{
					Delete(
						range.LineCount,
						range.EndLineNumber,
						range.EndSymbolNumber,
                        range.FirstSymbolNumber);
				}
			}
		}
	}
}
