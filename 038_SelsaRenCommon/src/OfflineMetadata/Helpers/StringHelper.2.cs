/*
 * Wraps an identifier in square brackets or double quotes and doubles any delimiter character
 * inside it, so a]b becomes [a]]b]. Null or empty input is returned unchanged.
 */
using System.Globalization;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    internal static class StringHelper
    {
        internal static string QuoteString(string s, QuoteType quoteType)
        {
            if (!string.IsNullOrEmpty(s))
            {
                switch (quoteType)
                {
                    case QuoteType.SquareBracket:
                        s = string.Format(CultureInfo.InvariantCulture, "[{0}]", s.Replace("]", "]]"));
                        break;

                    case QuoteType.DoubleQuote:
                        s = string.Format(CultureInfo.InvariantCulture, "\"{0}\"", s.Replace("\"", "\"\""));
                        break;
                }
            }
            return s;
        }

        /// <summary>
        /// Selects the delimiter pair that QuoteString uses.
        /// </summary>
        internal enum QuoteType
        {
            SquareBracket,
            DoubleQuote
        }
    }
}
