/*
 * Thin front over LogHelper that gives alerting code one logging entry point per level. Info goes
 * to LogHelper.Log and Warning goes to LogHelper.Warn, so the names do not match one to one.
 */
using System;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Shared.Alerts
{
	public static class AlertsLogger
	{
		public static void Debug(string format, params object[] arguments)
		{
			LogHelper.Debug(format, arguments);
		}

		public static void Error(string format, params object[] arguments)
		{
			LogHelper.Error(format, arguments);
		}

		public static void Exception(Exception exception)
		{
			LogHelper.Log(exception);
		}

		public static void Info(string format, params object[] arguments)
		{
			LogHelper.Log(format, arguments);
		}

		public static void Trace(string format, params object[] arguments)
		{
			LogHelper.Trace(format, arguments);
		}

		public static void Warning(string format, params object[] arguments)
		{
			LogHelper.Warn(format, arguments);
		}
	}
}
