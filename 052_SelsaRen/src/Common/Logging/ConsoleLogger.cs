using System;

namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// Represents a logger that logs the output text to the console. All the methods of the ConsoleLogger class are static
    /// </summary>
    public class ConsoleLogger
    {
		/// <summary>
		/// Logs a message with error logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
		public static void Error(string format, params object[] arguments)
        {
            // The text goes to the console before Logger is called, so it is echoed whatever
            // Logger.Level is set to; only the file write is filtered by level.
            Console.WriteLine(format, arguments);
            Logger.Error(format, arguments);
        }

		/// <summary>
		/// Logs an exception
		/// </summary>
		/// <param name="ex">The exception to be logged</param>
		public static void Exception(Exception ex)
        {
            // The console shows the exception's own ToString text, while Logger writes its own
            // indented layout of message, type and stack trace.
            Console.WriteLine(@"Exception: {0}", ex);
            Logger.Exception(ex);
        }

		/// <summary>
		/// Logs a message with fatal logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
		public static void Fatal(string format, params object[] arguments)
        {
            Console.WriteLine(format, arguments);
            Logger.Fatal(format, arguments);
        }

		/// <summary>
		/// Logs a message with info logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
		public static void Info(string format, params object[] arguments)
        {
            Console.WriteLine(format, arguments);
            Logger.Info(format, arguments);
        }

		/// <summary>
		/// Logs a message with warning logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
		public static void Warning(string format, params object[] arguments)
        {
            Console.WriteLine(format, arguments);
            Logger.Warning(format, arguments);
        }
    }
}
