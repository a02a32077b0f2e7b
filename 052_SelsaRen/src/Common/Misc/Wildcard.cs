/*
 * A Regex built from a glob pattern: WildcardToRegex escapes regex metacharacters and turns * into
 * .* and ? into ., and the constructors compile that text, ignoring case unless options are
 * passed.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Tool that impl glob-style pattern matching.
    /// </summary>
    public class Wildcard : Regex
    {
        public Wildcard(string pattern) : base(WildcardToRegex(pattern), RegexOptions.IgnoreCase) { }
        public Wildcard(string pattern, RegexOptions options) : base(WildcardToRegex(pattern), options) { }

        /// <summary>
        /// The pattern has no anchors, so this compares the first match's length with the whole
        /// string: "*.txt" fails on "a.txt.bak".
        /// </summary>
        public bool FullMatch(string s)
        {
            return Match(s).Length == s.Length;
        }

        public static string WildcardToRegex(string pattern)
        {
            var sb = new StringBuilder(pattern);
            // Backslash goes first so the backslashes added by later escapes are not doubled.
            sb.Replace("\\", "\\\\");
            sb.Replace(".", "\\.");
            sb.Replace("$", "\\$");
            sb.Replace("^", "\\^");
            sb.Replace("{", "\\{");
            sb.Replace("[", "\\[");
            sb.Replace("(", "\\(");
            sb.Replace("|", "\\|");
            sb.Replace(")", "\\)");
            sb.Replace("*", ".*");
            sb.Replace("+", "\\+");
            sb.Replace("?", ".");
            return sb.ToString();
        }
    }
}
