using System;
using System.Diagnostics;

namespace SelsaRen.Common.Logging.Logging
{
	/// <summary>
	/// All subclasses write through the one static Logger. Header tags each of their lines.
	/// </summary>
	public abstract class AddinLogger
	{
		private static object s_lock = new object();
		private static bool s_addinLoggerInitialized = false;

		protected abstract string Header { get; set; }

		/// <summary>
		/// Calls are dropped at compile time unless the caller defines DEBUG. When compiled in, the
		/// Level filter still applies.
		/// </summary>
		[Conditional("DEBUG")]
		public void Debug(string format, params object[] arguments)
		{
			Logger.LogMessage(LoggingLevel.Debug, Header, format, arguments);
		}

		public void Error(string format, params object[] arguments)
		{
			Logger.LogMessage(LoggingLevel.Error, Header, format, arguments);
		}

		public void Exception(Exception exception)
		{
			string message = Logger.GetExceptionMessage(exception);
			Logger.LogMessage(LoggingLevel.Error, Header, message);
		}

		public void Fatal(string format, params object[] arguments)
		{
			Logger.LogMessage(LoggingLevel.Fatal, Header, format, arguments);
		}

		public void Info(string format, params object[] arguments)
		{
			Logger.LogMessage(LoggingLevel.Information, Header, format, arguments);
		}

		/// <summary>
		/// Initializes the logger.
		/// </summary>
		/// <param name="folderName">Path to to the log file location.</param>
		/// <param name="fileName">Name of log file.</param>
		/// <param name="level">Type of logging.</param>
		/// <param name="maxSize">Maximum log file size.</param>
		/// <returns>Is the Logger initialized.</returns>
		public bool Initialize(string folderName, string fileName, LoggingLevel level = LoggingLevel.All, int maxSize = 20 * 1024 * 1024)
		{
			// First check is without lock
			// If the initialization is second time do not lock the code
			if (s_addinLoggerInitialized)
				return false;

			lock (s_lock)
			{
				// Second check is with lock to ensure initialization is done once
				if (s_addinLoggerInitialized)
					return false;

				// Set before the settings are applied. If MaxLogSize throws, the earlier settings
				// stay applied and no later call can retry.
				s_addinLoggerInitialized = true;

				// Folder first, then file name. Each setter recomputes the full path and mutex
				// name.
				Logger.LogFolder = folderName;
				Logger.LogFileName = fileName;
				Logger.Level = level;
				Logger.MaxLogSize = maxSize;
				return true;
			}
		}

		/// <summary>
		/// Calls are dropped at compile time unless the caller defines TRACE.
		/// </summary>
		[Conditional("TRACE")]
		public void Trace(string format, params object[] arguments)
		{
			Logger.LogMessage(LoggingLevel.Trace, Header, format, arguments);
		}

		public void Warning(string format, params object[] arguments)
		{
			Logger.LogMessage(LoggingLevel.Warning, Header, format, arguments);
		}
	}
}
