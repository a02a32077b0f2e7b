// The gen-A logging helper over the core library's Logger.
using System;
using SelsaRen.Common.Logging;

namespace SelsaRen.SourceControl.SC
{
    public static class LogHelper
    {
        /// <summary>
        /// The folder that holds the add-in's settings and its log files.
        /// </summary>
        public static string GetSettingsFolder()
        {
            return Logger.LogFolder;
        }

        public static void LogInformation(string message)
        {
            Logger.Info("{0}", message);
        }

        public static void LogWarning(string message)
        {
            Logger.Warning("{0}", message);
        }

        public static void LogException(string message, Exception exception)
        {
            Logger.Error("{0}", message);
            Logger.Exception(exception);
        }
    }
}
