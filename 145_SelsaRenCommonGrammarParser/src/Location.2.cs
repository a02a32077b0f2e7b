namespace SelsaRen.Common.GrammarParser
{
    using System;
    using System.Globalization;

    using SelsaRen.Common.GrammarParser.Properties;

    /// <summary>
    /// Structure Location.
    /// </summary>
    public class Location
    {
        #region Private members

        private int m_position;
        private int m_line;
        private int m_column;

        #endregion Private members

        #region Constructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Location"/> class.
        /// </summary>
        public Location()
            : this(0, 0, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Location"/> class.
        /// </summary>
        /// <param name="location">The location.</param>
        public Location(Location location)
        {
            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            m_position = location.m_position;
            // Copies the three values, so the new instance is independent of the source.
            m_line = location.Line;
            m_column = location.Column;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Location"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="lineNumber">The line number.</param>
        /// <param name="columnNumber">The column number.</param>
        public Location(int position, int lineNumber, int columnNumber)
        {
            m_position = position;
            m_line = lineNumber;
            m_column = columnNumber;
        }
        #endregion Constructors and destructor

        #region Public methods

        /// <summary>
        /// Gets Position.
        /// </summary>
        public int Position
        {
            get
            {
                return m_position;
            }
        }

        /// <summary>
        /// Gets Line.
        /// </summary>
        public int Line
        {
            get
            {
                return m_line;
            }
        }

        /// <summary>
        /// Gets Column.
        /// </summary>
        public int Column
        {
            get
            {
                return m_column;
            }
        }

        /// <summary>
        /// Initializes the specified location.
        /// </summary>
        /// <param name="location">The location.</param>
        public void Initialize(Location location)
        {
            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            // Overwrites this instance in place, so existing references see the new location.
            m_position = location.m_position;
            m_line = location.m_line;
            m_column = location.m_column;
        }

        /// <summary>
        /// Processes text which is read from text source.
        /// </summary>
        /// <param name="text">Source text.</param>
        /// <exception cref="ArgumentNullException">
        /// Argument null exception is thrown if argument <value>text</value> is <value>null</value>.
        /// </exception>
        public void ProcessText(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            // prev holds the previous character so that a "\r\n" pair counts as one line break.
            char prev = (char)0;
            foreach (char cur in text)
            {
                switch (cur)
                {
                    case '\n':
                        // A lone '\n' starts a new line. After '\r' it only advances the position,
                        // because '\r' already started the line. For example, starting from
                        // (0,0,0), "a\r\nb" ends at position 4, line 1, column 1.
                        if (prev != '\r')
                        {
                            NextLine();
                        }
                        else
                        {
                            NextPosition();
                        }

                        break;
                    case '\r':
                        // '\r' always starts a new line, whether or not a '\n' follows.
                        NextLine();
                        break;
                    default:
                        NextColumn();
                        break;
                }

                prev = cur;
            }
        }

        /// <summary>
        /// Nexts the line.
        /// </summary>
        public void NextLine()
        {
            // Position counts every character, including line breaks. Line and column are
            // zero-based.
            m_position++;
            m_line++;
            m_column = 0;
        }

        /// <summary>
        /// Nexts the column.
        /// </summary>
        public void NextColumn()
        {
            m_position++;
            m_column++;
        }

        /// <summary>
        /// Nexts the position.
        /// </summary>
        public void NextPosition()
        {
            m_position++;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            m_position = 0;
            m_line = 0;
            m_column = 0;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Line and column are shown one-based, while the position stays zero-based.
            return string.Format(CultureInfo.InvariantCulture, Resources.LOCATIONPRINT, m_position, m_line + 1, 
                m_column + 1);
        }
        #endregion Public methods
    }
}
