using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// As part of the CA1307, CA1309, CA1304, CA1310, CA1303 warnings's fix,
    /// StringUtility class have more several methods to assert similar string 
    /// compares, ends, starts matches in identical contexts. Thus these methods 
    /// are intended to use thourought the SQL source base
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// Finds the length of the text, starting at the given position, that fits
        /// into the given width when broken at a white space.
        /// </summary>
        /// <param name="text">
        /// Input text.
        /// </param>
        /// <param name="pos">
        /// Start position of the line.
        /// </param>
        /// <param name="max">
        /// Maximum line length.
        /// </param>
        /// <returns>
        /// The length of the line up to the break.
        /// </returns>
        public static int BreakLine(string text, int pos, int max)
        {
            // Scans backward from pos + max for a whitespace character; text must have at least
            // pos + max + 1 characters or the indexer throws.
            int i;

            for (i = max; i >= 0 && !Char.IsWhiteSpace(text[pos + i]); --i) ;

            // No whitespace in the window means the word is cut hard at max characters.
            if (i < 0)
            {
                return max;
            }

            // Trailing whitespace before the break is dropped, e.g. "ab  cd" with max 4 breaks at
            // the space at index 3 and returns 2.
            for (--i; i >= 0 && Char.IsWhiteSpace(text[pos + i]); --i) ;

            return i + 1;
        }
        
        /// <summary>
        /// Compares the given values and returns an integer indicating whether
        /// they are equal in a case-insensitive comparison.
        /// </summary>
        /// <param name="firstValue">
        /// Value to check.
        /// </param>
        /// <param name="secondValue">
        /// Value to compare.
        /// </param>
        /// <returns>
        /// Returns 0 if given values are equal in a case-insensitive comparison.
        /// </returns>
        public static int Compare(string firstValue, string secondValue)
        {
            // Ordinal comparison ignoring case, so the result does not depend on the current
            // culture.
            return string.Compare(firstValue, secondValue, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Compares the given values and returns an integer indicating whether
        /// they are equal in a case-insensitive or case-sensitive comparison.
        /// </summary>
        /// <param name="firstValue">
        /// Value to check.
        /// </param>
        /// <param name="secondValue">
        /// Value to compare.
        /// </param>
        /// <param name="ignoreCase">
        /// When it is true, method returns an integer indicating whether the 
        /// INVARIANT CULTURE values are equal in a case-insensitive comparison. 
        /// When it is false, method returns an integer indicating whether 
        /// the INVARIANT CULTURE values are equal in a case-sensitive comparison.
        /// </param>
        /// <returns>
        /// Returns integer that indicates whether they are equal in a case-insensitive 
        /// or case-sensitive comparison.
        /// </returns>
        public static int Compare(string firstValue, string secondValue, bool ignoreCase)
        {
            // Unlike the two-argument overload, this compares with invariant culture rules rather
            // than ordinally.
            return string.Compare(firstValue, secondValue, ignoreCase, CultureInfo.InvariantCulture);
        }

        /// <summary>Determines whether the end of this string instance matches the given value.</summary>
        /// <returns>
        /// <see langword="true" /> if value matches the end of this instance; 
        /// otherwise, <see langword="false" />.
        /// </returns>
        /// <param name="containingValue">String which contains the value.</param>
        /// <param name="value">String to compare to.</param>
        public static bool EndsWith(string containingValue, string value)
        {
            // EndsWith, IndexOf and StartsWith throw if containingValue is null.
            return containingValue.EndsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns a copy of a specified string in which each format item substring is replaced with 
        /// the formatted corresponding item value, using the formatting convention of the invariant 
        /// culture.
        /// </summary>
        /// <param name="formatValue">
        /// Any valid string.
        /// </param>
        /// <param name="args">
        /// Strings to format.
        /// </param>
        /// <returns>
        /// A copy of value in which any format items are replaced by the string representation of 
        /// a corresponding object in args.
        /// </returns>
        public static string Format(string formatValue, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, formatValue, args);
        }

        /// <summary>
        /// Reports the zero-based index of the first occurrence of the specified 
        /// literal value.
        /// </summary>
        /// <param name="containingValue">
        /// Literal value from which index will be returned.
        /// </param>
        /// <param name="value">
        /// Literal value to be found.
        /// </param>
        /// <returns>
        /// Zero-based index of the first occurrence of value in the current instance.
        /// </returns>
        public static int IndexOf(string containingValue, string value)
        {
            return containingValue.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Replaces the new line with space.
        /// </summary>
        /// <param name="input">
        /// Input string.
        /// </param>
        /// <returns>
        /// Result string with new line replaced with space symbol.
        /// </returns>
        public static string ReplaceNewLineWithSpace(string input)
        {
            if (input == null)
            {
                return null;
            }

            // Replacing the platform newline first lets the loop below merge the spaces it leaves
            // next to existing ones.
            string result = string.Copy(input);

            result = result.Replace(Environment.NewLine, " ");

            // Repeats until no double space is left, so any run of spaces becomes one, e.g. "a
            // b" becomes "a b".
            while (result.Contains("  "))
            {
                result = result.Replace("  ", " ");
            }

            return result;
        }

        /// <summary>Determines whether the start of this string instance matches the given value.</summary>
        /// <returns>
        /// <see langword="true" /> if value matches the start of this instance; 
        /// otherwise, <see langword="false" />.
        /// </returns>
        /// <param name="containingValue">String which contains the value.</param>
        /// <param name="value">String to compare to.</param>
        public static bool StartsWith(string containingValue, string value)
        {
            return containingValue.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }
        
        /// <summary>
        /// Returns a copy of a specified string and converts it to lower case.
        /// </summary>
        /// <param name="value">
        /// Any valid string.
        /// </param>
        /// <returns>
        /// A representations in which charactes are converted to lowercase.
        /// </returns>
        public static string ToLower(string value)
        {
            return value.ToLower(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a copy of a specified string and converts it to upper case.
        /// </summary>
        /// <param name="value">
        /// Any valid string.
        /// </param>
        /// <returns>
        /// A representations in which charactes are converted to uppercase.
        /// </returns>
        public static string ToUpper(string value)
        {
            return value.ToUpper(CultureInfo.InvariantCulture);
        }
        
        /// <summary>
        /// Reformats the text into a new sentence where each line having width
        /// smaller or equal to the specified value.
        /// </summary>
        /// <param name="text">
        /// Input text.
        /// </param>
        /// <param name="width">
        /// Wrap margin width, can be zero.
        /// </param>
        /// <returns>
        /// The wrapped text.
        /// </returns>
        public static string WordWrap(string text, int width)
        {
            int i;
            int sfx;

            if (text == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();

            // A width of zero or less returns the text unchanged.
            if (width < 1)
            {
                return text;
            }

            // Each pass handles one source line up to the next platform newline; sfx points past
            // that newline.
            for (i = 0; i < text.Length; i = sfx)
            {
                int nlpos = text.IndexOf(Environment.NewLine, i);

                if (nlpos == -1)
                {
                    // The last line, which has no newline, runs to the end of the text.
                    nlpos = sfx = text.Length;
                }
                else
                {
                    sfx = nlpos + Environment.NewLine.Length;
                }

                if (nlpos > i)
                {
                    do
                    {
                        int cutPos = nlpos - i;

                        // Only lines longer than width are broken; BreakLine is called with
                        // exactly width, which can still reach the break character at i + width.
                        if (cutPos > width)
                        {
                            cutPos = BreakLine(text, i, width);
                        }

                        sb.Append(text, i, cutPos);
                        sb.Append(Environment.NewLine);
                        i += cutPos;

                        // Whitespace at the start of a continuation line is skipped so wrapped
                        // lines do not begin with spaces.
                        for (; i < nlpos && Char.IsWhiteSpace(text[i]); ++i) ;
                    }

                    while (nlpos > i);
                }
                else
                {
                    // An empty source line is kept as a newline of its own.
                    sb.Append(Environment.NewLine);
                }
            }

            // Every output line, including the last one, ends with a newline.
            return sb.ToString();
        }
    }
}
