/*
 * Thin wrappers that fix comparison, search and formatting rules for strings.
 */
using System;
using System.Globalization;

namespace SelsaRen.SourceControl.Ssms
{
    public static class StringUtility
    {
        /// <summary>
        /// Ordinal and case-insensitive, so it can order strings differently from the next
        /// overload, which compares by invariant-culture rules.
        /// </summary>
        public static int Compare(string firstValue, string secondValue)
        {
            return string.Compare(firstValue, secondValue, StringComparison.OrdinalIgnoreCase);
        }
        
        public static int Compare(string firstValue, string secondValue, bool ignoreCase)
        {
            return string.Compare(firstValue, secondValue, ignoreCase, CultureInfo.InvariantCulture);
        }

        public static string Format(string formatValue, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, formatValue, args);
        }

        /// <summary>
        /// Ordinal, case-insensitive search that returns -1 when the value is absent;
        /// containingValue must not be null.
        /// </summary>
        public static int IndexOf(string containingValue, string value)
        {
            return containingValue.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
