using System.Globalization;
using SelsaRen.Common.GrammarParser.Properties;

namespace SelsaRen.Common.GrammarParser
{
    /// <summary>
    /// A parse error with its message and a location kept zero-based; Line and Column convert to
    /// one-based on read, Position does not.
    /// </summary>
    public class ParserError
    {
        #region Fields

        private readonly Location m_location;

        #endregion

        #region Constructors

        public ParserError(string message, Location location)
        {
            Message = message;
            this.m_location = location;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The column number in the input text.
        /// </summary>
        public int Column => this.m_location.Column + 1;

        /// <summary>
        /// The line in the input text.
        /// </summary>
        public int Line => this.m_location.Line + 1;

        /// <summary>
        /// A detailed message of this ParserError.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// The position of the error in the input text.
        /// </summary>
        public int Position => this.m_location.Position;

        #endregion

        #region Methods

        /// <summary>
        /// Returns a string representation of the location of the error and
        /// the error message.
        /// </summary>
        /// <returns>
        /// A string representation of this object.
        /// </returns>
        public override string ToString()
        {
            // The raw location is passed to the format string, so its own ToString decides how
            // position is printed.
            return string.Format(CultureInfo.InvariantCulture, Resources.PARSERMESSAGEPRINT, Message, this.m_location);
        }

        #endregion
    }
}
