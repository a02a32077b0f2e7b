#region

using System;

#endregion

namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Exception that occurs when an issue of repo availability arises.
    /// </summary>
    public class RepoAvailabilityException : SourceControlException
    {
        #region Properties

        /// <summary>
        /// Holds the text shown to the user. Constructors that take no separate display message
        /// copy the full message here, so that message is what the user sees.
        /// </summary>
        private readonly string m_displayMessage;

        /// <summary>
        /// This message is safe to show to the user.
        /// </summary>
        public string DisplayMessage
        {
            get
            {
                // Read-only and set once in a constructor, so it never differs from the value
                // passed at construction.
                return m_displayMessage;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RepoAvailabilityException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The inner exception.</param>
        public RepoAvailabilityException(string message, Exception innerException)
            : base(message, innerException)
        {
            // Without a separate display message, the full message doubles as the user-facing
            // text, so it must be written with the user in mind.
            m_displayMessage = message;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RepoAvailabilityException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="displayMessage">Message that is safe to show to the user.</param>
        /// <param name="innerException">The inner exception.</param>
        public RepoAvailabilityException(string message, string displayMessage, Exception innerException)
            : base(message, innerException)
        {
            // The detailed message goes to the base class and the trace log, while only this text
            // is meant for the user.
            m_displayMessage = displayMessage;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RepoAvailabilityException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public RepoAvailabilityException(string message)
            : base(message)
        {
            m_displayMessage = message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepoAvailabilityException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="displayMessage">Message that is safe to show to the user.</param>
        public RepoAvailabilityException(string message, string displayMessage)
            : base(message)
        {
            // No inner exception here, so the base logs only the message.
            m_displayMessage = displayMessage;
        }
    }
}
