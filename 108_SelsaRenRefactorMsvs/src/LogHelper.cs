using System;
using SelsaRen.Common.Logging;

namespace SelsaRen.Refactor.Msvs
{
    /// <summary>
    /// Writes the loader's messages to the common log.
    /// </summary>
    internal static class LogHelper
    {
        internal static void LogInformation(string message)
        {
            Logger.Info("{0}", message);
        }

        internal static void LogWarning(string message)
        {
            Logger.Warning("{0}", message);
        }

        internal static void LogException(string message, Exception exception)
        {
            Logger.Error("{0}", message);
            Logger.Exception(exception);
        }

        internal static void LogException(Exception exception)
        {
            Logger.Exception(exception);
        }
    }
}
