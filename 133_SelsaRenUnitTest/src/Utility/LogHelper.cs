/*
 * Writes the add-in's errors, warnings and information to the shared Logger. The Logger's folder,
 * file name, size limit and level are set on first use and again whenever LogFilename differs from
 * the Logger's file name. Each log method swallows its own exceptions, so a logging failure never
 * reaches the caller.
 */
using System;
using System.IO;
using System.Reflection;
using SelsaRen.Common.Logging;

namespace SelsaRen.UnitTest.Utility
{
    public static class LogHelper
    {
        public const string ADDIN_NAME = "SelsaRenUnitTest";
        private static readonly int s_major = Assembly.GetExecutingAssembly().GetName().Version.Major;
        /// <summary>
        /// Starts empty. Set LogFilename before logging, because InitializeLogging copies it into
        /// Logger.LogFileName.
        /// </summary>
        private static string s_logFilename = string.Empty;

        public static string LogFilename
        {
            get => s_logFilename;
            set => s_logFilename = value;
        }

        /// <summary>
        /// Returns &lt;LocalApplicationData&gt;\SelsaRen\SelsaRenUnitTest; the folder itself is not
        /// created here.
        /// </summary>
        public static string GetSettingsFolder()
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(path, string.Format("SelsaRen\\{0}", ADDIN_NAME));
        }

        public static string GetLogFolder()
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(path, string.Format("SelsaRen\\{0}", "SelsaRenAddinsLogs"));
        }

        /// <summary>
        /// Logs the exception and then recurses into InnerException, so a chain of three exceptions
        /// gives three entries, outermost first.
        /// </summary>
        internal static void LogException(Exception ex)
        {
            try
            {
                InitializeLogging();
                Logger.Error("*UnitTest: Exception: {0}\r\n{1}", ex.Message, ex.StackTrace);
                if (ex.InnerException != null)
                {
                    LogException(ex.InnerException);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks the chain the same way and repeats the message on each inner entry.
        /// </summary>
        public static void LogException(string message, Exception ex)
        {
            try
            {
                InitializeLogging();
                Logger.Error("*UnitTest: Exception: {0}: {1}\r\n{2}", message, ex.Message, ex.StackTrace);
                if (ex.InnerException != null)
                {
                    LogException(message, ex.InnerException);
                }
            }
            catch
            {
            }
        }

        public static void LogInformation(string message)
        {
            try
            {
                InitializeLogging();
                Logger.Info(StringUtility.Format("*UnitTests: {0}", message));
            }
            catch
            {
            }
        }

        public static void LogWarning(string message)
        {
            try
            {
                InitializeLogging();
                Logger.Warning(StringUtility.Format("*UnitTest: {0}", message));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The ordinal comparison with the Logger's current file name means the Logger is
        /// reconfigured only when the name has changed; 5242880 bytes is 5 × 1024 × 1024.
        /// </summary>
        private static void InitializeLogging()
        {
            if (!string.Equals(Logger.LogFileName, s_logFilename, StringComparison.Ordinal))
            {
                Logger.LogFolder = GetLogFolder();
                Logger.LogFileName = LogFilename;
                Logger.MaxLogSize = 5242880; //5MB
                Logger.Level = LoggingLevel.Information;
            }
        }
    }
}
