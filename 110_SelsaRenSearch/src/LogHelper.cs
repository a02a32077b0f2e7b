using System;

namespace SelsaRen.Search
{
    /// <summary>
    /// Writes the Search add-ins' messages (loaders and command targets) to the Search log.
    /// </summary>
    public static class LogHelper
    {
        public static void LogInformation(string message)
        {
            SearchLogger.Instance.Info("{0}", message);
        }

        public static void LogWarning(string message)
        {
            SearchLogger.Instance.Warning("{0}", message);
        }

        public static void LogException(string message, Exception exception)
        {
            SearchLogger.Instance.Error("{0}", message);
            SearchLogger.Instance.Exception(exception);
        }

        public static void LogException(Exception exception)
        {
            SearchLogger.Instance.Exception(exception);
        }
    }
}
