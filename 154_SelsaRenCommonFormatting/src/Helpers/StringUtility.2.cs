using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// Helper class to provide string helper methods.  This was added so that we require all
    /// calling code to use StringComparison.OrdinalIgnoreCase for comparisions and only
    /// CultureInfo.InvariantCulture for formatting.
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// the compare operation is case-insensitive.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns></returns>
        public static int Compare(string firstValue, string secondValue)
        {
            // Ordinal ignore-case: byte-wise comparison after case folding, independent of the
            // current culture.
            return string.Compare(firstValue, secondValue, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// the compare operation is case-insensitive if ignoreCase=true, 
        /// if ignoreCase=false is compare case-sensetive.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <param name="ignoreCase">True, if ignore case; otherwise false</param>
        /// <returns></returns>
        public static int Compare(string firstValue, string secondValue, bool ignoreCase)
        {
            // Culture-aware compare using invariant rules, so it can order strings differently
            // from the ordinal overload above.
            return string.Compare(firstValue, secondValue, ignoreCase, CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// Format the input string with the Invariant CultureInfo
        /// </summary>
        /// <param name="formatValue">The format value.</param>
        /// <param name="args">The arguments.</param>
        /// <returns></returns>
        public static string Format(string formatValue, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, formatValue, args);            
        }

        /// <summary>
        /// Returns a copy of this string converted to lowercase using the casing rules of the invariant culture.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string ToLower(string value)
        {
            return value.ToLower(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a copy of this string converted to uppercase using the casing rules of the invariant culture.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string ToUpper(string value)
        {
            return value.ToUpper(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Searches the current string object for the specified System.String object
        /// and returns the zero-based index of the first occurrence.
        /// </summary>
        /// <param name="containingValue">The containing value.</param>
        /// <param name="value">The value to search for.</param>
        /// <returns></returns>
        public static int IndexOf(string containingValue, string value)
        {
            return containingValue.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether this string instance starts with the specified System.String object.
        /// </summary>
        /// <param name="containingValue">The containing value.</param>
        /// <param name="value">The value to check for.</param>
        /// <returns></returns>
        public static bool StartsWith(string containingValue, string value)
        {
            return containingValue.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether this string instance ends with the specified System.String object.
        /// </summary>
        /// <param name="containingValue">The containing value.</param>
        /// <param name="value">The value to check for.</param>
        /// <returns></returns>
        public static bool EndsWith(string containingValue, string value)
        {
            return containingValue.EndsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Wordwrap input text 
        /// </summary>
        /// <param name="text">The input text</param>
        /// <param name="width">The length of line</param>
        /// <returns>Wrapped text string</returns>
        public static string WordWrap(string text, int width)
        {
            if (text == null) return null;
            int pos, next;
            StringBuilder sb = new StringBuilder();

            // Lucidity check
            if (width < 1)
                return text;


            // Parse each line of text
            for (pos = 0; pos < text.Length; pos = next)
            {

                // Find end of line
                int eol = text.IndexOf(Environment.NewLine, pos);

                // Copy this line of text, breaking into smaller lines as needed 
                if (eol == -1)
                    next = eol = text.Length;
                else
                    next = eol + Environment.NewLine.Length;

                // When eol equals pos the line is empty and only a newline is written.
                if (eol > pos)
                {
                    do
                    {
                        int len = eol - pos;
                        if (len > width)
                            len = BreakLine(text, pos, width);

                        sb.Append(text, pos, len);
                        sb.Append(Environment.NewLine);

                        // Trim whitespace following break
                        pos += len;


                        // Whitespace at the start of the continuation line is dropped so the
                        // wrapped lines do not begin with spaces.
                        while (pos < eol && char.IsWhiteSpace(text[pos]))
                            pos++;
                    }
                    while (eol > pos);
                }
                else sb.Append(Environment.NewLine); // Empty line
            }

            // The output always ends with a newline, even when the input did not.
            return sb.ToString();
        }

        /// <summary>
        /// Locates position to break the given line so as to avoid
        /// breaking words.
        /// </summary>
        /// <param name="text">String that contains line of text</param>
        /// <param name="pos">Index where line of text starts</param>
        /// <param name="max">Maximum line length</param>
        /// <returns>The modified line length</returns>
        public static int BreakLine(string text, int pos, int max)
        {

            // Find last whitespace in line
            int i = max;
            // Starts at index max, one past the allowed length, so a space exactly at the width
            // still counts as the break point.
            while (i >= 0 && !char.IsWhiteSpace(text[pos + i]))
                i--;

            // If no whitespace found, break at maximum length
            if (i < 0)
                return max;

            // Find start of whitespace
            while (i >= 0 && char.IsWhiteSpace(text[pos + i]))
                i--;

            // Return length of text before whitespace
            return i + 1;
        }

        /// <summary>
        /// Replaces new line characters with space in string
        /// </summary>
        /// <param name="input">The original string</param>
        /// <returns>The string without new line characters</returns>
        public static string ReplaceNewLineWithSpace(string input)
        {
            if (input == null)
            {
                return null;
            }

            string ret = string.Copy(input);
            ret = ret.Replace(Environment.NewLine, " ");
            // Runs of spaces collapse to one; for example "a\r\n b" first becomes "a  b" and then
            // "a b".
            while (ret.Contains("  "))
            {
                ret = ret.Replace("  ", " ");
            }

            return ret;
        }
    }
}
