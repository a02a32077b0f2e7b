/*
 * Routes messages of five kinds through one formatting method into the shared Logger. The entry
 * points are extension methods on string and Exception. Each overload maps to a LogMessageTypes
 * value and calls the core Log, which indents continuation lines, formats the arguments and picks
 * the Logger call by type. Debug and trace output is filtered here against Logger.Level, while
 * information, warnings and errors are passed on without any check. ManageLogLevel ties
 * Logger.Level to a watcher so that level changes take effect while the program runs.
 */
using System;
using SelsaRen.Comply.Shared;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply
{
    /// <summary>
    /// Helper class for all logging
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// Sets LogToConsole to true before any member of the class is first used.
        /// </summary>
        static LogHelper()
        {
            LogToConsole = true;
        }

        /// <summary>
        /// The message is formatted here only when one is given. The exception is then passed as
        /// the single format argument to the core overload, which formats the already formatted
        /// text a second time.
        /// </summary>
        public static void Log(this Exception ex, string message = null, params object[] formatArguments)
        {
            string fullMessage = "";
            if (message != null)
            {
                fullMessage = message.FormatAuto(formatArguments);
            }
            Log(LogMessageTypes.Error, fullMessage, ex);
        }

        public static void Log(this string message, params object[] formatArguments)
        {
            Log(LogMessageTypes.Information, message, formatArguments);
        }

        public static void Warn(this string message, params object[] formatArguments)
        {
            Log(LogMessageTypes.Warning, message, formatArguments);
        }

        public static void Error(this string message, params object[] formatArguments)
        {
            Log(LogMessageTypes.Error, message, formatArguments);
        }

        public static void Debug(this string message, params object[] formatArguments)
        {
            Log(LogMessageTypes.Debug, message, formatArguments);
        }

        public static void Trace(this string message, params object[] formatArguments)
        {
            Log(LogMessageTypes.Trace, message, formatArguments);
        }

        /// <summary>
        /// Use this to monitor changes to the logger.LogLevel setting
        /// </summary>
        public static LoggerLevelWatcher LoggerLevelWatcher { get; private set; }

        /// <summary>
        /// LoggerLevelWatcher stays null until this runs. The watcher is assigned before the change
        /// handler is registered because the handler reads the static property. The current level
        /// is applied and logged once before changes are watched.
        /// </summary>
        public static void ManageLogLevel()
        {
            LoggerLevelWatcher = new LoggerLevelWatcher();
            SelsaRen.Common.Logging.Logger.Level = LoggerLevelWatcher.CurrentLevel;
            Log("Logging level set to: {0}", LoggerLevelWatcher.CurrentLevel);
            LoggerLevelWatcher.Property(p => p.CurrentLevel).WhenChangedExecute((a, b) =>
            {
                Log("Updating logging level to: {0}", LoggerLevelWatcher.CurrentLevel);
                SelsaRen.Common.Logging.Logger.Level = LoggerLevelWatcher.CurrentLevel;
            }, false);
        }

        public static void Log(LogMessageTypes logMessageType, string message, params object[] formatArguments)
        {
            // The message must not be null. A tab is added after each line break so that
            // continuation lines of a multi-line entry are indented under it.
            message = message.Replace(Environment.NewLine, Environment.NewLine+"\t");
            var formattedMessage = message.FormatAuto(formatArguments);

            "{0} {1}\t {2}".With(DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"), logMessageType.ToString().Substring(0, 3).ToUpperInvariant(), formattedMessage);
            // Any message type not handled in this switch produces no output.
            switch (logMessageType)
            {
                case LogMessageTypes.Information:
                    SelsaRen.Common.Logging.Logger.Info(formattedMessage);
                    break;
                case LogMessageTypes.Warning:
                    SelsaRen.Common.Logging.Logger.Warning(formattedMessage);
                    break;
                case LogMessageTypes.Error:
                    SelsaRen.Common.Logging.Logger.Error(formattedMessage);
                    break;
                case LogMessageTypes.Debug:
                    // Debug text is written only when Logger.Level is at or below Debug, and then
                    // through Info with a [DEB] prefix. Trace works the same way with Trace and
                    // [TRC].
                    if (SelsaRen.Common.Logging.Logger.Level <= LoggingLevel.Debug)
                    {
                        SelsaRen.Common.Logging.Logger.Info("[DEB] "+formattedMessage);
                    }
                    break;
                case LogMessageTypes.Trace:
                    if (SelsaRen.Common.Logging.Logger.Level <= LoggingLevel.Trace)
                    {
                        SelsaRen.Common.Logging.Logger.Info("[TRC] "+formattedMessage);
                    }
                    break;
            }
        }

        public static bool LogToConsole { get; set; }
    }
}
