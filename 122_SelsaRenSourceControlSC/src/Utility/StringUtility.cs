// The string helpers the gen-A layer calls.
using System;
using System.Globalization;

namespace SelsaRen.SourceControl.SC.Utility
{
    public static class StringUtility
    {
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

        public static int IndexOf(string containingValue, string value)
        {
            return containingValue.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
