using System;
using System.Globalization;
using System.Security.Permissions;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace SelsaRen.Common.Formatting.Helpers 
{
	/// <summary>
	/// Class that provides a set static helper methods related to logging.
	/// </summary>
	public static class LoggerHelper 
	{
		/// <summary>
		/// Method for returning formatted message.
		/// </summary>
		/// <remarks>
		/// Similar to the <see cref="String.Format(IFormatProvider, string, object[])"/>, but it returns
		/// message formatted for the log i.e. message is formatted like
		/// this date and time: message.
		/// </remarks>
		/// <param name="message">The message to format.</param>
		/// <param name="objects">Any parameters specific to the message.</param>
		/// <returns>Formatted message.</returns>
		[EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
		public static string GetFormattedMessage(string message, params object[] objects) 
		{
			string messageFormatted;
			
			// Format with parameters.
			try 
			{
				// Falls back to the raw message if it is null, the format is invalid or arguments
				// are missing.
				messageFormatted = string.Format(
					CultureInfo.InvariantCulture,
					message,
					objects);
			} 
			catch (ArgumentNullException) 
			{
				// There is no message to format.
				messageFormatted = message;
			} 
			catch (FormatException) 
			{
				messageFormatted = message;
			}
			catch (NullReferenceException) 
			{
				messageFormatted = message;
			}
			// Add date and time information.
			return String.Format(
				CultureInfo.InvariantCulture,
				"{0} {1,6} {2,6} {3}",
				GetTime(), Process.GetCurrentProcess().Id, 
				Thread.CurrentThread.ManagedThreadId, 
				messageFormatted);
		}

		private static string GetTime() 
		{
			StringBuilder time = new StringBuilder(16);
			
			DateTime now = DateTime.Now;
			// Fixed-width local time with milliseconds, e.g. 9 May, 7:05:03.042 becomes "-05-09
			// 07:05:03.042" after the year.
			time.AppendFormat(CultureInfo.CurrentCulture, "{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}.{6:000}", 
				now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
			
			return time.ToString();
		}
	}
}
