using System;
using SelsaRen.Common.Logging;

namespace SelsaRen.Manage.Shared.Classes
{
	/// <summary>
	/// Basic logger class
	/// Logs into log file and console
	/// </summary>
	public class ConsoleLogger
	{

		/// <summary>
		/// Log info data
		/// </summary>
		public static void Info(string format, params object[] arguments)
		{
			Console.WriteLine(format, arguments);
			Logger.Info(format, arguments);
		}

		/// <summary>
		/// Logs the exception
		/// </summary>
		/// <param name="ex">Exception to log</param>
		public static void Exception(System.Exception ex)
		{
			Console.WriteLine("Exception: {0}", ex.ToString());
			Logger.Exception(ex);
		}
	}
}
