/*
 * Writes messages to the Windows event log under one fixed source name. When a write fails, it
 * falls back to LogHelper so the message is not lost: each overload logs the failure and then the
 * message text.
 */
using System;
using System.Diagnostics;

namespace SelsaRen.Comply.Processor.Helpers
{
    internal static class EventLogHelper
    {
        internal const string SOURCE_NAME = "SelsaRen.Comply";

        internal static void WriteEntry(string message)
        {
            try
            {
                EventLog.WriteEntry(SOURCE_NAME, message);
            }
            catch (Exception eventLogWriteError)
            {
                LogHelper.Log(eventLogWriteError, Resources.EVENT_LOG_WRITE_ENTRY_ERROR, eventLogWriteError.Message);
                LogHelper.Log(Resources.EVENT_LOG_WRITE_ENTRY_MESSAGE, message);
            }
        }

        internal static void WriteEntry(EventLogEntryType type, string message)
        {
            try
            {
                EventLog.WriteEntry(SOURCE_NAME, message, type);
            }
            catch (Exception eventLogWriteError)
            {
                LogHelper.Log(eventLogWriteError, Resources.EVENT_LOG_WRITE_ENTRY_ERROR, eventLogWriteError.Message);
                LogHelper.Log(Resources.EVENT_LOG_WRITE_ENTRY_MESSAGE, message);
            }
        }

        internal static void WriteEntry(EventLogEntryType type, string format, params object[] arguments)
        {
            try
            {
                EventLog.WriteEntry(SOURCE_NAME, string.Format(format, arguments), type);
            }
            catch (Exception eventLogWriteError)
            {
                LogHelper.Log(eventLogWriteError, Resources.EVENT_LOG_WRITE_ENTRY_ERROR, eventLogWriteError.Message);
                // The raw format string is logged, not the formatted text; this also covers a
                // format error thrown by string.Format, which is caught here in the same way as a
                // failed event log write.
                LogHelper.Log(Resources.EVENT_LOG_WRITE_ENTRY_MESSAGE, format);
            }
        }
    }
}
