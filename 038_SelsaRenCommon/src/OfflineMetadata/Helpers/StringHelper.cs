/*
 * Wraps a non-empty string in square brackets or double quotes and doubles any closing bracket or
 * double quote inside it. Null or empty strings come back unchanged.
 */
using System;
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
                        // For example, a]b becomes [a]]b].
                        s = string.Format(CultureInfo.InvariantCulture, "[{0}]", s.Replace("]", "]]"));
                        break;
                    case QuoteType.DoubleQuote:
                        s = string.Format(CultureInfo.InvariantCulture, "\"{0}\"", s.Replace("\"", "\"\""));
                        break;
                }
            }
            return s;
        }
        internal enum QuoteType
        {
            SquareBracket,
            DoubleQuote
        }
    }
}
