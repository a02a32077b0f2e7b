using System;
using System.Globalization;

namespace SelsaRen.Common.Extensibility.Utils
{
    /// <summary>
    /// Culture-independent string formatting and search for parsing the host's node context strings.
    /// </summary>
    internal static class StringUtility
    {
        internal static string Format(string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        internal static int IndexOf(string text, string value)
        {
            return text.IndexOf(value, StringComparison.Ordinal);
        }
    }
}
