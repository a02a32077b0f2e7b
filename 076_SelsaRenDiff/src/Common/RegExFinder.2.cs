/*
 * Wraps one compiled regex, which can be case-insensitive, and reports whether the input contains
 * a match.
 */
using System.Text.RegularExpressions;

namespace SelsaRen.Diff.Common 
{
	public class RegExFinder
	{
		private readonly Regex regex;
		public RegExFinder(string pattern, bool ignoreCase = false)
		{

            // Singleline lets '.' also match newlines, so a pattern can span lines.
            if (ignoreCase)
                regex = new Regex(pattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
            else
                regex = new Regex(pattern, RegexOptions.Compiled | RegexOptions.Singleline);

        }

		public bool HasMatches(string input) 
		{
			return regex.IsMatch(input);
		}
	}
}
