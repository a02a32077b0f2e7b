/*
 * Gives the library static log calls without tying it to a logging framework: each method raises
 * its matching static event when a handler is attached and does nothing otherwise. The host
 * subscribes to the levels it wants, and nothing is recorded until it does.
 */
using System;

namespace SelsaRen.Activation.Helpers
{
    public static class Logging
    {
        /// <summary>
        /// Format string and arguments are passed on unformatted; building the message is left to
        /// each handler.
        /// </summary>
        public delegate void LoggingEventHandler(string format, params object[] arguments);

        public delegate void ExceptionEventHandler(Exception exception);

        public static event LoggingEventHandler DebugLogged;
        public static event LoggingEventHandler ErrorLogged;
        public static event ExceptionEventHandler ExceptionLogged;
        public static event LoggingEventHandler FatalLogged;
        public static event LoggingEventHandler InfoLogged;
        public static event LoggingEventHandler TraceLogged;
        public static event LoggingEventHandler WarningLogged;

        public static void Debug(string format, params object[] arguments)
        {
            // A null event means no subscriber, and the message is silently dropped.
            if(DebugLogged != null)
                DebugLogged(format, arguments);
        }

        public static void Error(string format, params object[] arguments)
        {
            if(ErrorLogged != null)
                ErrorLogged(format, arguments);
        }

        /// <summary>
        /// Hands handlers the exception object itself, so they keep its type, message and stack
        /// trace.
        /// </summary>
        public static void Exception(Exception exception)
        {
            if (ExceptionLogged != null)
                ExceptionLogged(exception);
        }

        public static void Fatal(string format, params object[] arguments)
        {
            if(FatalLogged != null)
                FatalLogged(format, arguments);
        }

        public static void Info(string format, params object[] arguments)
        {
            if(InfoLogged != null)
                InfoLogged(format, arguments);
        }

        public static void Trace(string format, params object[] arguments)
        {
            if(TraceLogged != null)
                TraceLogged(format, arguments);
        }

        public static void Warning(string format, params object[] arguments)
        {
            if (WarningLogged != null)
                WarningLogged(format, arguments);
        }
    }
}
