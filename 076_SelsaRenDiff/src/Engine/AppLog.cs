/*
 * Passes messages on to the shared Logger only while a static switch is on. The switch starts off
 * and can only be set, never read.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Diff.Engine
{
    static class AppLog
    {
        /// <summary>
        /// Allows or denies output in the log file
        /// </summary>
        private static bool logging = false;
        internal static bool Logging
        {
            set { logging = value; }
        }

        internal static void Info(string msg)
        {
            if (logging)
            {
                Logger.Info(msg);
            }
        }

        internal static void Warning(string msg)
        {
            if (logging)
            {
                Logger.Warning(msg);
            }
        }
    }
}
