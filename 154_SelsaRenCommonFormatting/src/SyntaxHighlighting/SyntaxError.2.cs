/*
 * Describes a syntax error as a message with begin and end Locations and a UniqueId. Built from a
 * parser Token, a terminal spans its own text and a nonterminal spans from its leftmost to its
 * rightmost non-comment terminal. The end comes from running that terminal's text through a parser
 * Location that starts where the terminal starts. Equality looks only at message and locations, so
 * two errors with different ids can be equal.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using ParserLocation = SelsaRen.Common.GrammarParser.Location;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public class SyntaxError : IEquatable<SyntaxError>
    {
        private readonly UniqueId m_id;
        private readonly string m_message;
        private Location m_beginLocation;
        private Location m_endLocation;

        /// <summary>
        /// The copy shares the id and message and gets new Location instances built from the
        /// source's locations.
        /// </summary>
        internal SyntaxError(SyntaxError error)
        {
            m_id = error.m_id;
            m_message = error.m_message;
            m_beginLocation = new Location(error.m_beginLocation);
            m_endLocation = new Location(error.m_endLocation);
        }

        /// <summary>
        /// A public error gets a fresh id, and the given locations are stored as they are.
        /// </summary>
        public SyntaxError(string message, Location beginLocation, Location endLocation)
        {
            m_id = new UniqueId();
            m_message = message;
            m_beginLocation = beginLocation;
            m_endLocation = endLocation;
        }

        internal SyntaxError(string message, Token errorToken)
        {
            m_id = new UniqueId();
            m_message = message;

            // A terminal token spans its own text; any other token is handled as a nonterminal.
            TerminalToken tt = errorToken as TerminalToken;

            if (tt != null)
            {
                InitializeLocationForTerminal(errorToken.AsTerminal);
            }
            else
            {
                InitializeLocationForNonterminal(errorToken.AsNonterminal);
            }
        }

        private void InitializeLocationForTerminal(Token errorToken)
        {
            m_beginLocation = new Location(errorToken.Location);

            // Starting from the token's location, ProcessText advances over the token text to give
            // the end.
            ParserLocation endLocation = new ParserLocation(errorToken.Location);
            endLocation.ProcessText(errorToken.Text);

            m_endLocation = new Location(endLocation);
        }

        private void InitializeLocationForNonterminal(NonterminalToken errorToken)
        {
            m_beginLocation = new Location(errorToken.LeftmostTerminalNonComment.Location);

            TerminalToken rightMostTerminal = errorToken.RightmostTerminalNonComment;

            ParserLocation endLocation = new ParserLocation(rightMostTerminal.Location);
            endLocation.ProcessText(rightMostTerminal.Text);

            m_endLocation = new Location(endLocation);
        }

        /// <summary>
        /// Formats the message with the invariant culture before the error is built.
        /// </summary>
        internal SyntaxError(string message, object arg0, Token errorToken) :
            this(string.Format(CultureInfo.InvariantCulture, message, arg0), errorToken)
        { }

        internal SyntaxError(string message, object arg0, object arg1, Token errorToken) :
            this(string.Format(CultureInfo.InvariantCulture, message, arg0, arg1), errorToken)
        { }

        public string Message
        {
            get
            {
                return m_message;
            }
        }

        public Location BeginLocation
        {
            get
            {
                return m_beginLocation;
            }
        }

        public Location EndLocation
        {
            get
            {
                return m_endLocation;
            }
        }

        internal UniqueId Id
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// Ignores the id, and throws on null instead of returning false.
        /// </summary>
        public bool Equals(SyntaxError other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(paramName: nameof(other));
            }

            return
                m_beginLocation.Equal(other.m_beginLocation) &&
                m_endLocation.Equal(other.m_endLocation) &&
                string.Equals(m_message, other.m_message, StringComparison.Ordinal);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Error {0} from location {1} to {2}",
                m_message, m_beginLocation, m_endLocation);
        }
    }
}
