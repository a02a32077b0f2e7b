/*
 * Suppresses repeats of the same log text. Each level keeps its own map from message text to the
 * time that text was last written, so a message reaches Logger once and then only again after more
 * than 24 hours.
 */
using System;
using System.Collections.Concurrent;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Shared {
    /// <summary>
    /// Used for the logging that shouldn't overwhelm the log with repeated messages
    /// </summary>
    public class LazyLogger {
        private readonly ConcurrentDictionary<string, DateTime> m_loggedExceptions = 
            new ConcurrentDictionary<string, DateTime>();
        private readonly ConcurrentDictionary<string, DateTime> m_loggedWarnings = 
            new ConcurrentDictionary<string, DateTime>();
        private readonly ConcurrentDictionary<string, DateTime> m_loggedErrors =
            new ConcurrentDictionary<string, DateTime>();
        private readonly ConcurrentDictionary<string, DateTime> m_loggedInfo = 
            new ConcurrentDictionary<string, DateTime>();

        /// <summary>
        /// The message text serves only as the repeat key; what gets written is the exception
        /// itself.
        /// </summary>
        public void LogException(string message, Exception exception) {
            if (IsLogged(message, m_loggedExceptions)) {
                Logger.Exception(exception);
            }
        }      
        
        public void LogWarning(string message) {
            if (IsLogged(message, m_loggedWarnings)) {
                Logger.Warning(message);
            }
        }

        public void LogError(string message) {
            if (IsLogged(message, m_loggedErrors)) {
                Logger.Error(message);
            }
        }

        public void LogInfo(string message) {
            if (IsLogged(message, m_loggedInfo)) {
                Logger.Info(message);
            }
        }

        /// <summary>
        /// Returns true when the caller should write: the text is new and gets added with the
        /// current time, or its stored time is over 24 hours old and gets reset. Example: written
        /// at 10:00, suppressed at 15:00, written again at 10:30 next day.
        /// </summary>
        private bool IsLogged(string message, ConcurrentDictionary<string, DateTime> logged) {
            var exists = false;
            foreach (var logger in logged) {
                if (logger.Key.Equals(message)) {
                    if ((DateTime.Now - logger.Value).TotalHours > 24) {
                        logged[message] = DateTime.Now;
                        return true;
                    }
                    exists = true;
                    break;
                }
            }

            if (!exists) {
                logged.TryAdd(message, DateTime.Now);
                return true;
            }

            return false;
        }
    }
}
