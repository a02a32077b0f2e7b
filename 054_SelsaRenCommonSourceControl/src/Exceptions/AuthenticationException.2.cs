#region

using System;

#endregion

namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Exception that occurs when an authentication problem is encountered while
    /// trying to connect to the source control repo.
    /// </summary>
    public class AuthenticationException : SourceControlException
    {
        #region Properties

        /// <summary>
        /// Set once in a constructor. Where no display message is passed, it is the same string as
        /// Message and is shown to the user unchanged.
        /// </summary>
        private readonly string m_displayMessage;

        /// <summary>
        /// This message is safe to show to the user.
        /// </summary>
        public string DisplayMessage
        {
            get
            {
                // Callers that show errors to the user should read this rather than Message, since
                // the two differ only when a display message was given.
                return m_displayMessage;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The inner exception.</param>
        public AuthenticationException(string message, Exception innerException)
            : base(message, innerException)
        {
            // Falls back to the full message. Any connection detail in it becomes user-visible
            // through DisplayMessage.
            m_displayMessage = message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="displayMessage">Message that is safe to show to the user.</param>
        /// <param name="innerException">The inner exception.</param>
        public AuthenticationException(string message, string displayMessage, Exception innerException)
            : base(message, innerException)
        {
            // Keeps the detailed message for logging and the base Message, and keeps this separate
            // text for the user.
            m_displayMessage = displayMessage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public AuthenticationException(string message) : base(message)
        {
            m_displayMessage = message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="displayMessage">Message that is safe to show to the user.</param>
        public AuthenticationException(string message, string displayMessage) : base(message)
        {
            // As above but without an inner exception, so the base writes the single-message trace
            // entry.
            m_displayMessage = displayMessage;
        }
    }
}
