using System;

namespace SelsaRen.Refactor.Ssms
{
    /// <summary>
    /// Writes the SSMS add-in's messages to the Refactor log.
    /// </summary>
    internal static class LogHelper
    {
        internal static void LogInformation(string message)
        {
            SelsaRen.Refactor.RefactorLogger.Instance.Info("{0}", message);
        }

        internal static void LogWarning(string message)
        {
            SelsaRen.Refactor.RefactorLogger.Instance.Warning("{0}", message);
        }

        internal static void LogException(string message, Exception exception)
        {
            SelsaRen.Refactor.RefactorLogger.Instance.Error("{0}", message);
            SelsaRen.Refactor.RefactorLogger.Instance.Exception(exception);
        }

        internal static void LogException(Exception exception)
        {
            SelsaRen.Refactor.RefactorLogger.Instance.Exception(exception);
        }
    }
}
