using System;

namespace SelsaRen.Complete.Ssms
{
    /// <summary>
    /// Writes the SSMS helpers' messages to the Complete log.
    /// </summary>
    internal static class LogHelper
    {
        internal static void LogInformation(string message)
        {
            CompleteLogger.Instance.Info("{0}", message);
        }

        internal static void LogWarning(string message)
        {
            CompleteLogger.Instance.Warning("{0}", message);
        }

        internal static void LogException(string message, Exception exception)
        {
            CompleteLogger.Instance.Error("{0}", message);
            CompleteLogger.Instance.Exception(exception);
        }
    }
}
