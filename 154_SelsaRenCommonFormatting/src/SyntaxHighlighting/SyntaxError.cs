using System;
using System.Globalization;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Represents an error found during parsing
    /// </summary>
    public class SyntaxError : IEquatable<SyntaxError>
    {
        /// <summary>
        /// Copies the locations so changes to either error do not affect the other, while keeping
        /// the same Id.
        /// </summary>
        internal SyntaxError(SyntaxError error)
        {
            Id = error.Id;
            Message = error.Message;
            BeginLocation = new Location(error.BeginLocation);
            EndLocation = new Location(error.EndLocation);
        }

        /// <summary>
        /// Constructor with all the given parameters: message, locations
        /// </summary>
        /// <param name="message">The message of the parse error</param>
        /// <param name="beginLocation">The begin location of where the error occurred</param>
        /// <param name="endLocation">The end location of where the error occurred</param>
        public SyntaxError(string message, Location beginLocation, Location endLocation)
        {
            // Each new error gets a fresh Id; Equals ignores it and compares only locations and
            // message.
            Id = new Formatting.Metadata.UniqueId();
            Message = message;
            BeginLocation = beginLocation;
            EndLocation = endLocation;
        }

        internal SyntaxError(string message, Common.GrammarParser.Tokens.Token errorToken)
        {
            Id = new Formatting.Metadata.UniqueId();
            Message = message;
            // A terminal spans its own text, while a nonterminal spans its leftmost to rightmost
            // terminals, skipping comments.
            if (errorToken is Common.GrammarParser.Tokens.TerminalToken)
                InitializeLocationForTerminal(errorToken.AsTerminal);
            else
                InitializeLocationForNonterminal(errorToken.AsNonterminal);
        }

        /// <summary>
        /// The message is a format string filled with the invariant culture.
        /// </summary>
        internal SyntaxError(string message, object arg0, Common.GrammarParser.Tokens.Token errorToken)
            : this(string.Format(CultureInfo.InvariantCulture, message, arg0), errorToken)
        {
        }

        internal SyntaxError(string message, object arg0, object arg1,
            Common.GrammarParser.Tokens.Token errorToken)
            : this(string.Format(CultureInfo.InvariantCulture, message, arg0, arg1), errorToken)
        {
        }


        /// <summary>
        /// The begin location of parse error
        /// </summary>
        public Location BeginLocation { get; private set; }

        /// <summary>
        /// The end location of parse error
        /// </summary>
        public Location EndLocation { get; private set; }

        internal Formatting.Metadata.UniqueId Id { get; }

        /// <summary>
        /// The message of parse error
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Indicates if objects are the same
        /// </summary>
        public bool Equals(SyntaxError other)
        {
            // Passing null throws rather than returning false.
            if (other is null)
                throw new ArgumentNullException("other");

            return BeginLocation.Equal(other.BeginLocation) && EndLocation.Equal(other.EndLocation)
                && string.Equals(Message, other.Message, StringComparison.Ordinal);
        }

        /// <summary>
        /// Shows error message
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Error {0} from location {1} to {2}",
                Message, BeginLocation, EndLocation);
        }

        private void InitializeLocationForNonterminal(GrammarParser.Tokens.NonterminalToken errorToken)
        {
            BeginLocation = new Location(errorToken.LeftmostTerminalNonComment.Location);
            var terminalToken = errorToken.RightmostTerminalNonComment;
            // The end is the rightmost terminal's start advanced over its text, so it points just
            // past the token.
            var location = new GrammarParser.Location(terminalToken.Location);
            location.ProcessText(terminalToken.Text);
            EndLocation = new Location(location);
        }

        private void InitializeLocationForTerminal(Common.GrammarParser.Tokens.Token errorToken)
        {
            BeginLocation = new Location(errorToken.Location);
            // A copy is advanced so the token's own location is left unchanged.
            GrammarParser.Location location = new GrammarParser.Location(errorToken.Location);
            location.ProcessText(errorToken.Text);
            EndLocation = new Location(location);
        }
    }
}
