using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Properties;

namespace SelsaRen.Common.SourceControl.Helpers
{
    /// <summary>
    /// Various string helpers for source controlling providers
    /// </summary>
    public static class StringHelper
    {
        public static StringComparer IgnoreCaseComparer
        {
            // Ordinal comparison that ignores case, matching the path comparisons elsewhere in
            // this class.
            get { return StringComparer.OrdinalIgnoreCase; }
        }

        /// <summary>
        /// Gets multi tabbed string
        /// </summary>
        /// <param name="times">how many times string should be tabbed</param>
        /// <returns>Multi tabbed string</returns>
        public static string GetMultiTabString(int times)
        {
            // A negative times value throws ArgumentOutOfRangeException from the string
            // constructor.
            return new string('\t', times);
        }

        /// <summary>
        /// Checks if string is empty
        /// </summary>
        /// <param name="s">string to test</param>
        /// <exception cref="InvalidArgumentException">s parameter is null</exception>
        /// <returns>true if string is empty, otherwise false</returns>
        public static bool IsEmpty(string s)
        {
            if (s == null)
                throw new InvalidArgumentException(Resources.NULLSTRINGS);
            return s.Length <= 0;
        }

        /// <summary>
        /// Compares two string without case sensitive
        /// </summary>
        /// <param name="s1">first string</param>
        /// <param name="s2">second string</param>
        /// <returns>is two string are similar, otherwise false</returns>
        public static bool CompareIgnoreCase(string s1, string s2)
        {
            if (s1 == null || s2 == null) throw new InvalidArgumentException(Resources.COMPARINGNULL);
            return s1.Equals(s2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks if string s start with sub string, not case sensitive
        /// </summary>
        /// <param name="s">string to check</param>
        /// <param name="sub">string to check with (also known as sub string)</param>
        /// <returns>is s starting with sub, otherwise false</returns>
        public static bool StartWithIgnoreCase(string s, string sub)
        {
            if (s == null || sub == null)
                throw new InvalidArgumentException(Resources.STARTINGNULL);
            return s.StartsWith(sub, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks if string s end with sub string, not case sensitive
        /// </summary>
        /// <param name="s">string to check</param>
        /// <param name="sub">string to check with (also known as sub string)</param>
        /// <returns>is s ending with sub, otherwise false</returns>
        public static bool EndWithIgnoreCase(string s, string sub)
        {
            if (s == null || sub == null)
                throw new InvalidArgumentException(Resources.STARTINGNULL);
            return s.EndsWith(sub, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Replaces oldString only as whole leading path segments: for oldString "C:\a", the string
        /// "C:\a\b" is rewritten but "C:\ab" is not. The match is case sensitive, and a null
        /// argument throws NullReferenceException.
        /// </summary>
        public static string ReplaceStart(string s, string oldString, string newString)
        {
            if (s.StartsWith(oldString, StringComparison.Ordinal))
            {
                bool replace = false;
                // When oldString already ends in a separator, the segment boundary is inside
                // oldString itself.
                if (oldString.EndsWith("\\", StringComparison.Ordinal) || oldString.EndsWith("/", StringComparison.Ordinal))
                {
                    replace = true;
                }

                if (!replace && oldString.Length == s.Length)
                {
                    replace = true;
                }

                if (!replace && oldString.Length < s.Length)
                {
                    // Otherwise the character right after the prefix must be a separator, so that
                    // only a whole folder name is replaced.
                    if (s[oldString.Length] == '\\' || s[oldString.Length] == '/')
                    {
                        replace = true;
                    }
                }

                if (replace)
                {
                    string result = newString + s.Remove(0, oldString.Length);
                    return result;
                }
            }

            return s;
        }

        /// <summary>
        /// Writes a separator only once the builder is non-empty, so the list never starts with ",
        /// ".
        /// </summary>
        public static void AppendCommaSeperator(StringBuilder stringBuilder)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(", ");
            }
        }

        /// <summary>
        /// Wraps every line of text to at most width characters where spaces allow, putting suffix
        /// in front of each emitted line. Original line breaks are kept. A width below 1 returns
        /// text unchanged.
        /// </summary>
        public static string WordWrap(string text, int width, string suffix)
        {
            if (width < 1)
                return text;

            StringBuilder buffer = new StringBuilder();
            int pos, next;

            // Parse each line of text  
            for (int begin = 0; begin < text.Length; begin = next)
            {
                // Find end of line  
                pos = text.IndexOf(Environment.NewLine, begin, StringComparison.Ordinal);
                // The last line has no newline, so its end is the end of the text.
                if (pos == -1)
                {
                    next = text.Length;
                    pos = next;
                }
                else
                    next = pos + Environment.NewLine.Length;

                // Trim the ending of the line   
                while (pos > begin && Char.IsWhiteSpace(text[pos - 1])) pos--;

                // Despite its name, this flag is true once a piece has been written. From then on,
                // each further piece of the same line starts on a new line.
                bool firstLine = false;
                while (begin < pos)
                {
                    int len = pos - begin;
                    // BreakLine can return more than width when a single word is longer, so such a
                    // word is never split.
                    if (len > width)
                        len = BreakLine(text, begin, width);

                    if (len > 0)
                    {
                        if (firstLine)
                            buffer.AppendLine();
                        buffer.Append(suffix);
                        buffer.Append(text, begin, len);
                        firstLine = true;
                    }

                    begin += len;

                    // Trim whitespace following break 
                    while (begin < pos && Char.IsWhiteSpace(text[begin])) begin++;
                } // End while  

                // Copy this line -- ending line separator  

                if (pos < next)
                    buffer.Append(text, pos, next - pos);
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the length of the piece starting at startIndex: the last whitespace break within
        /// maxLength, with trailing spaces removed.
        /// </summary>
        private static int BreakLine(string text, int startIndex, int maxLength)
        {
            int i, j = text.Length;

            if (j - startIndex > maxLength)
            {
                // Search for last word 
                for (j = startIndex + maxLength;
                     j > startIndex && !Char.IsWhiteSpace(text[j]);
                     j--)
                {
                }

                // No whitespace lies inside the limit, so the piece runs on to the end of the
                // first word even though that goes past maxLength.
                if (j <= startIndex)
                {
                    // Search for first word 
                    for (j = (startIndex + maxLength);
                         j < text.Length && !Char.IsWhiteSpace(text[j]);
                         j++)
                    {
                    }

                    i = (j - startIndex);

                    return (i);
                }
            }

            // When the rest fits, j is still text.Length. Trailing whitespace is trimmed either
            // way.
            for (; j > startIndex && Char.IsWhiteSpace(text[j - 1]); j--) ;
            return (j - startIndex);
        }

        /// <summary>
        /// Pluralises with English rules. If the service fails, it logs the error and returns the
        /// word with "s" appended.
        /// </summary>
        public static string ToPlural(this string word)
        {
            //Fix for a PluralizationService bug
            if (word.ToLower() == "schema")
            {
                // Bypasses the pluralization service for this word; the result is always
                // "schemas".
                return word + "s";
            }
            
            try
            {
                // A new service is created on every call.
                return System.Data.Entity.Design.PluralizationServices.PluralizationService
                    .CreateService(new CultureInfo("en")).Pluralize(word);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return word + "s";
            }
        }
    }
}
