using System;

namespace SelsaRen.Common.SourceControl.Exceptions
{
	/// <summary>
	/// Source control repository not available exception
	/// </summary>
	public class RepoAvailabilityException : SourceControlException
	{
		#region Fields

		private readonly string m_displayMessage = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Initialize a new instance of RepoAvailabilityException class
		/// </summary>
		/// <param name="message">Message</param>
		/// <param name="innerException">Exception</param>
		public RepoAvailabilityException(string message, System.Exception innerException)
			: base(message, innerException)
		{
			// Without a separate display message, the technical message doubles as the one shown
			// to the user.
			m_displayMessage = message;
		}

		/// <summary>
		/// Initialize a new instance of RepoAvailabilityException class
		/// </summary>
		/// <param name="message">Message</param>
		/// <param name="displayMessage">Display message</param>
		/// <param name="innerException">Exception</param>
		public RepoAvailabilityException(string message, string displayMessage, System.Exception innerException)
			: base(message, innerException)
		{
			// The display message may differ from Message, which stays the technical text passed
			// to the base exception.
			m_displayMessage = displayMessage;
		}

		/// <summary>
		/// Initialize a new instance of RepoAvailabilityException class
		/// </summary>
		/// <param name="message">Message</param>
		public RepoAvailabilityException(string message)
			: base(message)
		{
			// DisplayMessage equals Message here; it is null only if a null message was passed.
			m_displayMessage = message;
		}

		/// <summary>
		/// Initialize a new instance of RepoAvailabilityException class
		/// </summary>
		/// <param name="message">Message</param>
		/// <param name="displayMessage">Display message</param>
		public RepoAvailabilityException(string message, string displayMessage)
			: base(message)
		{
			// Only Message reaches the base class; displayMessage is kept solely for the
			// DisplayMessage property.
			m_displayMessage = displayMessage;
		}

		#endregion

		#region Properties

		/// <summary>
        /// Display message
        /// </summary>
        public string DisplayMessage
		{
			get { return m_displayMessage; }
		}

		#endregion
	}
}
