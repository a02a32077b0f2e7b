/*
 * Static entry point for alert logging that passes messages on to the shared Logger. Error,
 * Exception, Fatal, Info and Warning each assign Logger.Level first and then pass their arguments
 * on unchanged.
 */
#region Directives
using System;
using SelsaRen.Common.Logging;

#endregion

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Class logging some debug information in trace (if provided) and in 
    /// alerts logger file.
    /// </summary>
    public static class AlertsLogger
    {
        #region Methods      

        public static void Debug(string format, params object[] arguments)
        {
        }

        public static void Error(string format, params object[] arguments)
        {
            // Logger.Level is assigned through the type, so the new level is shared state that
            // every other user of Logger sees, not only this call.
            Logger.Level = LoggingLevel.None;
            // The format string and arguments are passed through as given; any formatting happens
            // inside Logger.
            Logger.Error(format, arguments);
        }

        public static void Exception(Exception exception)
        {
            Logger.Level = LoggingLevel.None;
            Logger.Exception(exception);
        }

        public static void Fatal(string format, params object[] arguments)
        {
            Logger.Level = LoggingLevel.None;
            Logger.Fatal(format, arguments);
        }

        public static void Info(string format, params object[] arguments)
        {
            Logger.Level = LoggingLevel.None;
            Logger.Info(format, arguments);
        }

        public static void Trace(string format, params object[] arguments)
        {
            Logger.Level = LoggingLevel.None;
        }

        public static void Warning(string format, params object[] arguments)
        {
            Logger.Level = LoggingLevel.None;
            Logger.Warning(format, arguments);
        }
        #endregion
    }
}
