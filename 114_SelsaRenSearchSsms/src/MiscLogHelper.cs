using System;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// The log helper a menu item names by its full name; it writes to the Search log.
    /// </summary>
    internal static class LogHelper
    {
        internal static void LogException(string message, Exception exception)
        {
            SelsaRen.Search.LogHelper.LogException(message, exception);
        }
    }
}
