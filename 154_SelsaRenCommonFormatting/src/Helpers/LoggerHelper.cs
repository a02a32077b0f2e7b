/*
 * Prefixes a message with the local time as year-month-day hour:minute:second.milliseconds, then
 * the process id and the managed thread id, each right-aligned in six characters.
 */
using System;
using System.Threading;
using System.Diagnostics;

namespace SelsaRen.Common.Formatting.Helpers
{
    public static class LoggerHelper
    {
        public static string GetFormattedMessage(string message)
        {
            DateTime now = DateTime.Now;
            return String.Format(@"{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}.{6:000} {7,6} {8,6} {9}",
                   now.Year, now.Month, now.Day,
                   now.Hour, now.Minute, now.Second, now.Millisecond,
                   Process.GetCurrentProcess().Id,
                   Thread.CurrentThread.ManagedThreadId,
                   message);
        }
    }
}
