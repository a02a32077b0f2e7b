/*
 * Severity levels ordered by value; a message is written when its level is at least the configured
 * one.
 */
using System;

namespace SelsaRen.Comply.Service.Core.Logging
{
	public enum LoggingLevel
	{
		NoLogging = Int32.MaxValue,
		All = 0,
		Trace = 1,
		Debug = 2,
		Information = 3,
		Warning = 4,
		Error = 5,
		Fatal = 6
	}
}
