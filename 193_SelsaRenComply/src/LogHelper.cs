using System;
using System.IO;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply
{
	public static class LogHelper
	{
		static LogHelper ()
		{
			LogToConsole = false;

#if DEBUG
			LogToConsole = true;
#endif
		}

		/// <summary>
		/// Path to log file defined in this application
		/// </summary>
		public static string LogFilePath
		{
			get;
			set;
		}

		/// <summary>
		/// Formats message and logs exception
		/// </summary>
		/// <param name="ex">Exception to log</param>
		/// <param name="message">Message to log</param>
		/// <param name="formatArguments">Format arguments for message to log</param>
		public static void Log (this Exception ex, string message = null, params object[] formatArguments)
		{
			string logMessage = "";
			if (message != null)
				logMessage = MiscFormatting.FormatAuto (message, formatArguments);

			Log (LogMessageTypes.Error, logMessage, ex);
		}

		/// <summary>
		/// Formats message and logs information
		/// </summary>
		/// <param name="message">Message to log</param>
		/// <param name="formatArguments">Format arguments for message to log</param>
		public static void Log (this string message, params object[] formatArguments)
		{
			Log (LogMessageTypes.Information, message, formatArguments);
		}

		/// <summary>
		/// Formats message and logs warning
		/// </summary>
		/// <param name="message">Message to log</param>
		/// <param name="formatArguments">Format arguments for message to log</param>
		public static void Warn (this string message, params object[] formatArguments)
		{
			Log (LogMessageTypes.Warning, message, formatArguments);
		}

		/// <summary>
		/// Formats message and logs error
		/// </summary>
		/// <param name="message">Message to log</param>
		/// <param name="formatArguments">Format arguments for message to log</param>
		public static void Error (this string message, params object[] formatArguments)
		{
			Log (LogMessageTypes.Error, message, formatArguments);
		}

        /// <summary>
        /// Gets or sets whether logging to console is enabled
        /// </summary>
        public static bool LogToConsole { get; set; }

        public static void Log(LogMessageTypes logMessageType, string message, params object[] formatArguments)
        {
            message = message.Replace(Environment.NewLine, Environment.NewLine + "\t");
            string logMessage = MiscFormatting.FormatAuto(message, formatArguments);

            string logEntry = MiscFormatting.FormatWith("{0} {1}\t {2}",
                                                             DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"),
                                                             logMessageType.ToString().Substring(0, 3).ToUpperInvariant(),
                                                             logMessage);
            
            if (LogToConsole && Environment.UserInteractive && (Console.OpenStandardOutput(1) != Stream.Null))
                Console.WriteLine(logEntry);
            switch (logMessageType)
            {
                case LogMessageTypes.Information:
                    Logger.Info(logMessage);
                    break;
                case LogMessageTypes.Warning:
                    Logger.Warning(logMessage);
                    break;
                case LogMessageTypes.Error:
                    Logger.Error(logMessage);
                    break;
            }
        }
    }
}
