using System;
using System.Diagnostics;


namespace SelsaRen.Common.Logging.Logging
{
    /// <summary>
    /// Base for plug-ins. Each subclass logs through the shared static Logger under its own Header,
    /// while the configuration stays process-wide rather than per subclass.
    /// </summary>
    public abstract class AddinLogger
    {
        #region AddinLogger variables
        /// <summary>
        /// Static, so it is shared by every subclass. Only the first Initialize call in the
        /// application domain configures Logger.
        /// </summary>
        private static bool m_addinLoggerInitialized = false;
        private static object m_lock = new object();
        #endregion

        #region AddinLogger properties
        /// <summary>
        /// Passed with every call, so the static Logger.Header is not used here.
        /// </summary>
        protected abstract string Header { get; set; }
        #endregion

        #region AddinLogger methods
        /// <summary>
        /// Logs messages with "debug" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        [Conditional("DEBUG")]
        public void Debug(string format, params object[] arguments)
        {
            // Calls are removed, arguments included, from code compiled without the DEBUG symbol.
            // Where they remain, the level filter still applies.
            Logger.LogMessage(LoggingLevel.Debug, Header, format, arguments);
        }

        /// <summary>
        /// Logs messages with "error" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public void Error(string format, params object[] arguments)
        {
            Logger.LogMessage(LoggingLevel.Error, Header, format, arguments);
        }

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public void Exception(Exception exception)
        {
            // Write exception message as error message
            string message = Logger.GetExceptionMessage(exception);
            // These three arguments bind to the overload that takes a header, with an empty
            // argument list, so braces in the exception text are written literally.
            Logger.LogMessage(LoggingLevel.Error, Header, message);
        }
        /// <summary>
        /// Logs messages with "fatal" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public void Fatal(string format, params object[] arguments)
        {
            Logger.LogMessage(LoggingLevel.Fatal, Header, format, arguments);
        }

        /// <summary>
        /// Logs messages with "info" level.
        /// </summary>
        public void Info(string format, params object[] arguments)
        {
            Logger.LogMessage(LoggingLevel.Information, Header, format, arguments);
        }

        /// <summary>
        /// Initializes Logging mechanism
        /// </summary>
        /// <param name="folderName">Folder name on which messages are logged</param>
        /// <param name="fileName">File name on which messages are logged</param>
        /// <param name="level">Logging level which will be logged</param>
        /// <param name="maxSize">Maximum file size of log file</param>
        /// <returns>Boolean flag - decides if logging mechanism was properly initialized</returns>
        public bool Initialize(string folderName, string fileName, LoggingLevel level = LoggingLevel.All, int maxSize = 20 * 1024 * 1024)
        {
            // Unlocked fast path; the check is repeated under the lock.
            if (m_addinLoggerInitialized)
            {
                return false;
            }

            lock (m_lock)
            {
                if (m_addinLoggerInitialized)
                {
                    return false;
                }
                // Later calls return false and change nothing, even with different arguments.
                m_addinLoggerInitialized = true;

                // The folder is set before the file name, and each setter recomputes the path and
                // the mutex name.
                Logger.LogFolder = folderName;
                Logger.LogFileName = fileName;
                Logger.Level = level;
                // Values under 20 KB make this setter throw ArgumentException.
                Logger.MaxLogSize = maxSize;
                return true;
            }
            
        }

        /// <summary>
        /// Logs messages with "trace" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        [Conditional("TRACE")]
        public void Trace(string format, params object[] arguments)
        {
            // Removed from callers compiled without the TRACE symbol.
            Logger.LogMessage(LoggingLevel.Trace, Header, format, arguments);
        }

        /// <summary>
        /// Logs messages with "warn" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public void Warning(string format, params object[] arguments)
        {
            Logger.LogMessage(LoggingLevel.Warning, Header, format, arguments);
        }
        #endregion
    }
}
