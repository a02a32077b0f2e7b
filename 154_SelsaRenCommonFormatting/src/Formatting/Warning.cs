using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Formatting
{
    /// <summary>
    /// Encapsulates a class that represents a parser message.
    /// </summary>
    /// <remarks>
    /// The parser messages may be of several types. Terminal and parser errors are common.
    /// All message types are unified in a single general class to simplify the client code, and
    /// to centralize common processing, such as getting the location of the token on which
    /// the message is reported.
    /// </remarks>
    public class Warning
    {
        /// <summary>
        /// Indicates the severity of a warning
        /// </summary>
        public enum MessageSeverity
        {
            /// <summary>
            /// High severity, show always
            /// </summary>
            High = 1,
            /// <summary>
            /// Medium severity, show depending on a user preference
            /// </summary>
            Medium = 2,
            /// <summary>
            /// Low severity, show depending on a user preference
            /// </summary>
            Low = 3,
            /// <summary>
            /// No severity, internal use
            /// </summary>
            None = 0
        }

        /// <summary>
        /// Represents warning line
        /// </summary>
        public int ErrorLine { get; } = int.MinValue;
        /// <summary>
        /// Represents warning column
        /// </summary>
        public int ErrorColumn { get; } = int.MinValue;
        /// <summary>
        /// Represents warining caption
        /// </summary>
        public string Caption { get; }
        /// <summary>
        /// Represents warning description
        /// </summary>
        public string Description { get; }
        /// <summary>
        /// Indicates how severe this warnig is
        /// </summary>
        public MessageSeverity Severity { get; }

        /// <summary>
        /// No location is known, so ErrorLine and ErrorColumn stay at int.MinValue.
        /// </summary>
        internal Warning(string text, MessageSeverity severity)
        {
            Caption = text;
            Description = text;
            Severity = severity;
        }

        /// <summary>
        /// Parser errors are always reported with Medium severity and carry the error's line and
        /// column.
        /// </summary>
        internal Warning(ParserError error)
        {
            Caption = error.Message;
            Description = error.Message;
            Severity = MessageSeverity.Medium;
            ErrorLine = error.Line;
            ErrorColumn = error.Column;
        }
    }
}
