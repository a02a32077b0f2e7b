using System;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// Writes the Visual Studio add-in's messages to the Complete log.
    /// </summary>
    internal static class LogHelper
    {
        internal static void LogInformation(string message)
        {
            CompleteLogger.Instance.Info("{0}", message);
        }

        internal static void LogException(Exception exception)
        {
            CompleteLogger.Instance.Exception(exception);
        }

        internal static void LogException(string message, Exception exception)
        {
            CompleteLogger.Instance.Error("{0}", message);
            CompleteLogger.Instance.Exception(exception);
        }
    }
}
