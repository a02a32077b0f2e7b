using System;

namespace SelsaRen.Common.SourceControl.Exceptions
{
	/// <summary>
	/// Authentication exception for source control
	/// </summary>
	public class AuthenticationException : SourceControlException
	{
		/// <summary>
		/// Display message
		/// </summary>
		private readonly string m_displayMessage = null;

		/// <summary>
		/// Initialize a new instance of AuthenticationException class
		/// </summary>
		/// <param name="message">Message</param>
		/// <param name="innerException">Exception</param>
		public AuthenticationException(string message, System.Exception innerException)
			: base(message, innerException)
		{
			// Without a separate display message, the technical message is also used as the text
			// shown to the user.
			m_displayMessage = message;
		}

		/// <summary>
		/// Initialize a new instance of AuthenticationException class
		/// </summary>
		/// <param name="message">Message</param>
		/// <param name="displayMessage">Display message</param>
		/// <param name="innerException">Exception</param>
		public AuthenticationException(string message, string displayMessage, System.Exception innerException)
			: base(message, innerException)
		{
			// The display message may differ from Message, which stays the technical text passed
			// to the base exception.
			m_displayMessage = displayMessage;
		}

		/// <summary>
		/// Initialize a new instance of AuthenticationException class
		/// </summary>
		/// <param name="message">Message</param>
		public AuthenticationException(string message)
			: base(message)
		{
			// DisplayMessage equals Message here; it is null only if a null message was passed.
			m_displayMessage = message;
		}

		/// <summary>
		/// Initialize a new instance of AuthenticationException class
		/// </summary>
		/// <param name="message">Message</param>
		/// <param name="displayMessage">Display message</param>
		public AuthenticationException(string message, string displayMessage)
			: base(message, displayMessage)
		{
			// Both strings are passed to the base constructor, and displayMessage is also stored
			// here for DisplayMessage.
			m_displayMessage = displayMessage;
		}

		/// <summary>
        /// Display message
        /// </summary>
        public string DisplayMessage
		{
			get { return m_displayMessage; }
		}
	}
}
