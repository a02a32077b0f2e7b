using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Refactoring.Types
{ 
    /// <summary>
    /// Parser warning result
    /// </summary>
    public class ParserWarning : Warning
    {
        private readonly int errorLine = int.MinValue;
        private readonly int errorColumn = int.MinValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParserWarning"/> class
        /// </summary>
        /// <param name="error">Parser error</param>
        public ParserWarning(ParserError error)
            : base(error.Message, MessageSeverity.Medium)
        {
            if (error == null)
            {
                throw new System.ArgumentNullException("error");
            }

            // Replaces the base description, which held the bare message, with one that adds the
            // position, e.g. "Unexpected token at Line: 3; Column: 7"; Caption keeps the bare
            // message. Invariant culture keeps the numbers free of locale formatting.
            Description = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} at Line: {1}; Column: {2}", error.Message, error.Line, error.Column);
            this.errorLine = error.Line;
            this.errorColumn = error.Column;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParserWarning"/> class
        /// </summary>
        /// <param name="error">Syntax error</param>
        /// <param name="message">Wraning message</param>
        /// <param name="messageSeverity">Message severity</param>
        public ParserWarning(
            SyntaxError error, 
            string message,
            MessageSeverity messageSeverity)
            : base(message, messageSeverity)
        {
            if (error == null)
            {
                throw new System.ArgumentNullException("error");
            }

            // Only the begin location is kept, and Description stays the message passed in,
            // without any position text.
            this.errorLine = error.BeginLocation.Line;
            this.errorColumn = error.BeginLocation.Column;
        }

        /// <summary>
        /// Error line
        /// </summary>
        public int ErrorLine
        {
            get
            {
                return this.errorLine;
            }
        }

        /// <summary>
        /// Error column
        /// </summary>
        public int ErrorColumn
        {
            get
            {
                return this.errorColumn;
            }
        }
    }
}
