using System;

namespace SelsaRen.Common.Activation
{
  /// <summary>
  /// Activation Exception
  /// </summary>
  public class ActivationException : Exception
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="error">Activation error</param>
    public ActivationException(string error) : base(error)
    {
    }
  }

	/// <summary>
	/// Manages SelsaRen product activation
	/// </summary>
	public abstract class ActivationManager
	{
		/// <summary>
		/// Current state of activation manager
		/// </summary>
		public abstract ActivationState State { get; }
		/// <summary>
		/// Product name
		/// </summary>
		public abstract string ProductName { get; }
		/// <summary>
		/// Product ID
		/// </summary>
		public abstract int ProductId { get; }
		/// <summary>
		/// Product version - value is major build version (first 4 digits in ProdVersion).
		/// Always without '.' (e.g. '1136')
		/// </summary>
		public abstract string MajorBuildVersion { get; }
		/// <summary>
		/// Number of trial days
		/// </summary>
		public abstract int TotalTrialDays { get; }
		/// <summary>
		/// Number of trial days left
		/// </summary>
		public abstract int TrialDaysLeft { get; }
		/// <summary>
		/// Unique hardware identifier
		/// </summary>
		public abstract string HardwareId { get; }
		/// <summary>
		/// Entered product key
		/// </summary>
		public abstract string ProductKey { get; }
		/// <summary>
		/// Entered activation information
		/// </summary>
		public abstract string ActivationInformation { get; }
		/// <summary>
		/// Expiration date for key and number of seats
		/// </summary>
		public abstract System.DateTime ExpirationDate { get; }
		/// <summary>
		/// Expiration date for key only
		/// </summary>
		public abstract System.DateTime KeyExpirationDate { get; }
		/// <summary>
		/// Gets whether activation code is valid for current hardware ID
		/// </summary>
		public abstract bool ActivationCodeIsValid { get; }
		/// <summary>
		/// Specifies whether activation information has been deleted
		/// </summary>
		public abstract bool ActivationDataWasDeleted { get; }

		/// <summary>
		/// Only the EvaluationEnded state blocks running, so any other state, including a trial
		/// with days left, counts as runnable.
		/// </summary>
		public bool IsRunnable {get{return (State != ActivationState.EvaluationEnded);}}

		/// <summary>
		/// Writes activation information
		/// </summary>
		/// <param name="productKey">Product key</param>
		/// <param name="activationCode">Activation code</param>
		public abstract void WriteActivationInformation(string productKey, string activationCode);

		/// <summary>
		/// Raised when activation manager wants to log something
		/// </summary>
		public static event MessageLoggedEventHandler OnMessageLogged;

		/// <summary>
		/// Raises OnMessageLogged event
		/// </summary>
		/// <param name="sender">Source object</param>
		/// <param name="level">Level of log message</param>
		/// <param name="message">Log message</param>
		protected static void RaiseMessageLogged(object sender, LogMessageLevel level, string message)
		{
			// The handler is copied into a local first, so a listener removed on another thread
			// between the null check and the call cannot cause a null reference.
			MessageLoggedEventHandler handler = OnMessageLogged;
			if (handler != null)
				handler(sender, level, message);
		}

		/// <summary>
		/// Signature for handlers of OnMessageLogged event
		/// </summary>
		/// <param name="sender">Source object</param>
		/// <param name="level">Level of log message</param>
		/// <param name="message">Log message</param>
		public delegate void MessageLoggedEventHandler(object sender, LogMessageLevel level, string message);

		/// <summary>
		/// Logs message
		/// </summary>
		/// <param name="level">Level of log message</param>
		/// <param name="format">Message format</param>
		/// <param name="arguments">Message arguments</param>
		public void LogMessage(LogMessageLevel level, string format, params object[] arguments)
		{
			// A format that names an index beyond the given arguments makes string.Format throw a
			// FormatException before any listener is called.
			RaiseMessageLogged(this, level, string.Format(format, arguments));
		}

		/// <summary>
		/// Shortcut for an Info level message. Arguments are formatted exactly as in LogMessage.
		/// </summary>
		public void LogInfoMessage(string format, params object[] arguments)
		{
			LogMessage(LogMessageLevel.Info, format, arguments);
		}
		/// <summary>
		/// Shortcut for a Warn level message.
		/// </summary>
		public void LogWarnMessage(string format, params object[] arguments)
		{
			LogMessage(LogMessageLevel.Warn, format, arguments);
		}
		/// <summary>
		/// Shortcut for an Error level message.
		/// </summary>
		public void LogErrorMessage(string format, params object[] arguments)
		{
			LogMessage(LogMessageLevel.Error, format, arguments);
		}
		/// <summary>
		/// Shortcut for a Fatal level message.
		/// </summary>
		public void LogFatalMessage(string format, params object[] arguments)
		{
			LogMessage(LogMessageLevel.Fatal, format, arguments);
		}
	}
}
