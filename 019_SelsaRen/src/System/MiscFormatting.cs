using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace System
{
    /// <summary>
    /// Formatting utility functions for common types.
    /// </summary>
    public static class MiscFormatting
    {
        /// <summary>
        /// Formats the string with the arguments (string.Format).
        /// </summary>
        public static string With(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// Puts a space between words by checking for boundary condition between lower - upper and upper - upper - lower.
        /// </summary>
        /// <param name="s">Word without spaces, e.g. SomeClass</param>
        /// <returns>A string with spaces on word boundaries. e.g.Some Class</returns>
        public static string AddSpaceBetweenWords(this string s)
        {
            // A lowercase letter followed by an uppercase letter ends a word, and so does an
            // uppercase letter that is followed by an uppercase then a lowercase letter, so
            // "XMLParser" becomes "XML Parser".
            return Regex.Replace(s, "([a-z](?=[A-Z])|[A-Z](?=[A-Z][a-z]))", "$1 ");
        }

        /// <summary>
        /// Converts string to sentence case.
        /// </summary>
        /// <param name="source">String to transform.</param>
        /// <returns>String in sentence case.</returns>
        public static string ToSentenceCase(this string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return string.Empty;
            }

            // Everything is lowercased first, and then only the first character is raised. "hELLO
            // World" therefore becomes "Hello world".
            char[] characters = source.ToLower().ToCharArray();
            characters[0] = char.ToUpper(characters[0]);

            return new string(characters);
        }
    }
}
