/*
 * Formats strings with the invariant culture and wraps text to a column width, putting a prefix in
 * front of each wrapped line. WordWrap handles the text one newline-delimited line at a time and
 * uses BreakLine to decide where each chunk ends.
 */
using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.UnitTest.Utility
{
    public class StringUtility
    {
        /// <summary>
        /// The invariant culture keeps numbers and dates in the same form whatever the user's
        /// locale.
        /// </summary>
        public static string Format(string value, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, value, args);
        }

        /// <summary>
        /// A width below 1 returns the text unchanged. Each chunk starts with suffix; for example,
        /// "aaa bbb ccc" with width 7 and suffix "&gt;" gives "&gt;aaa bbb", a line break, then
        /// "&gt;ccc".
        /// </summary>
        public static string WordWrap(string text, int width, string suffix)
        {
            if (width < 1)
            {
                return text;
            }

            var sb = new StringBuilder();
            int crlfEnd;

            for (var pos = 0; pos < text.Length; pos = crlfEnd)
            {
                var crlfIndex = text.IndexOf(Environment.NewLine, pos, StringComparison.Ordinal);
                int crlfStart;

                if (crlfIndex != -1)
                {
                    crlfEnd = crlfIndex + Environment.NewLine.Length;
                    crlfStart = crlfIndex;
                }
                else
                {
                    crlfStart = crlfEnd = text.Length;
                }

                // Trailing whitespace on a line is skipped, so it never becomes an empty chunk.
                while ((crlfStart > pos) && (char.IsWhiteSpace(text[crlfStart - 1])))
                {
                    crlfStart--;
                }

                var breakWord = 0;
                while (pos < crlfStart)
                {
                    var maxLength = crlfStart - pos;
                    if (maxLength > width)
                    {
                        maxLength = BreakLine(text, pos, width);
                    }

                    if (maxLength > 0)
                    {
                        // breakWord counts the chunks written for this line. Only chunks after the
                        // first start on a new line, and the line's own newline is copied after
                        // the loop.
                        if (breakWord != 0)
                        {
                            sb.AppendLine();
                        }

                        sb.Append(suffix);
                        sb.Append(text, pos, maxLength);
                        breakWord += 1;
                    }

                    pos += maxLength;

                    while ((pos < crlfStart) && char.IsWhiteSpace(text[pos]))
                    {
                        pos++;
                    }
                }

                if (crlfStart < crlfEnd)
                {
                    sb.Append(text, crlfStart, crlfEnd - crlfStart);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the chunk length. It steps back from startIndex + maxLength to the nearest
        /// whitespace; if there is none, it moves forward to the end of the word, so a word longer
        /// than the width stays whole. Trailing whitespace is then trimmed.
        /// </summary>
        private static int BreakLine(string text, int startIndex, int maxLength)
        {
            var index = text.Length;

            if (index - startIndex > maxLength)
            {
                index = startIndex + maxLength;
                while ((index > startIndex) && (!char.IsWhiteSpace(text[index])))
                {
                    index--;
                }

                if (index <= startIndex)
                {
                    index = startIndex + maxLength;

                    while ((index < text.Length) && (!char.IsWhiteSpace(text[index])))
                    {
                        index++;
                    }

                    return index - startIndex;
                }
            }

            while ((index > startIndex) && char.IsWhiteSpace(text[index - 1]))
            {
                index--;
            }

            return index - startIndex;
        }
    }
}
