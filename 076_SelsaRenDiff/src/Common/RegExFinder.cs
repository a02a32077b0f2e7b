/*
 * Wraps one compiled regular expression in single-line mode, where a dot also matches newlines,
 * optionally ignoring case, and answers whether an input contains any match.
 */
using System.Text.RegularExpressions;

namespace SelsaRen.Diff.Common
{
	public class RegExFinder
	{
		private readonly Regex regex;

		public RegExFinder(string pattern, bool ignoreCase = false)
		{
			if (ignoreCase)
				regex = new Regex(pattern, RegexOptions.Compiled|RegexOptions.Singleline|RegexOptions.IgnoreCase);
			else
				regex = new Regex(pattern, RegexOptions.Compiled | RegexOptions.Singleline);
		}

		public bool HasMatches(string input)
		{
			return regex.IsMatch(input);
		}
	}
}
