/*
 * Validates the time literals of a statement when the checker runs on its token. Each Unicode
 * string constant found under the token has its single quotes stripped and is parsed against a
 * fixed list of time patterns. Every literal that fits none of them is reported to the context's
 * highlighter as a syntax error carrying the literal text. The checker returns nothing; those
 * errors are its only effect.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.WaitFor
{
	class WaitForChecker : Checker
	{
		/// <summary>
		/// Checks the specified token.
		/// </summary>
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}

			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			// Accepted patterns take 12-hour (h, hh with tt) or 24-hour (H, HH) hours, one- or
			// two-digit minutes and seconds, and one to three fraction digits after ':' or '.'.
			// For example "14:05" fits "HH:mm", "2:5 PM" fits "h:m tt", and "25:00" fits none
			// because H only takes 0 to 23.
			string[] timeFormats = {
				"h tt", "hh tt", "H:mm", "HH:mm", "H:m", "HH:m", "h:mm tt", "hh:mm tt", "h:m tt", "hh:m tt",
				"H:mm:ss", "HH:mm:ss", "H:m:ss", "HH:m:ss", "H:mm:s", "HH:mm:s", "H:m:s", "HH:m:s", "h:mm:ss tt", "hh:mm:ss tt",
				"h:m:ss tt", "hh:m:ss tt", "h:mm:s tt", "hh:mm:s tt", "h:m:s tt", "hh:m:s tt", "H:mm:ss:f", "HH:mm:ss:f",
				"H:mm:ss:ff", "HH:mm:ss:ff", "H:mm:ss:fff", "HH:mm:ss:fff", "H:m:ss:f", "HH:m:ss:f", "H:m:ss:ff", "HH:m:ss:ff",
				"H:m:ss:fff", "HH:m:ss:fff", "H:mm:s:f", "HH:mm:s:f", "H:mm:s:ff", "HH:mm:s:ff", "H:mm:s:fff", "HH:mm:s:fff",
				"H:m:s:f", "HH:m:s:f", "H:m:s:ff", "HH:m:s:ff", "H:m:s:fff", "HH:m:s:fff", "h:mm:ss:f tt", "hh:mm:ss:f tt",
				"h:mm:ss:ff tt", "hh:mm:ss:ff tt", "h:mm:ss:fff tt", "hh:mm:ss:fff tt", "h:m:ss:f tt", "hh:m:ss:f tt", "h:m:ss:ff tt",
				"hh:m:ss:ff tt", "h:m:ss:fff tt", "hh:m:ss:fff tt", "h:mm:s:f tt", "hh:mm:s:f tt", "h:mm:s:ff tt", "hh:mm:s:ff tt",
				"h:mm:s:fff tt", "hh:mm:s:fff tt", "h:m:s:f tt", "hh:m:s:f tt", "h:m:s:ff tt", "hh:m:s:ff tt", "h:m:s:fff tt",
				"hh:m:s:fff tt", "H:mm:ss.f", "HH:mm:ss.f", "H:mm:ss.ff", "HH:mm:ss.ff", "H:mm:ss.fff", "HH:mm:ss.fff", "H:m:ss.f",
				"HH:m:ss.f", "H:m:ss.ff", "HH:m:ss.ff", "H:m:ss.fff", "HH:m:ss.fff", "H:mm:s.f", "HH:mm:s.f", "H:mm:s.ff", "HH:mm:s.ff",
				"H:mm:s.fff", "HH:mm:s.fff", "H:m:s.f", "HH:m:s.f", "H:m:s.ff", "HH:m:s.ff", "H:m:s.fff", "HH:m:s.fff",
				"h:mm:ss.f tt", "hh:mm:ss.f tt", "h:mm:ss.ff tt", "hh:mm:ss.ff tt", "h:mm:ss.fff tt", "hh:mm:ss.fff tt", "h:m:ss.f tt",
				"hh:m:ss.f tt", "h:m:ss.ff tt", "hh:m:ss.ff tt", "h:m:ss.fff tt", "hh:m:ss.fff tt", "h:mm:s.f tt", "hh:mm:s.f tt", "h:mm:s.ff tt",
				"hh:mm:s.ff tt", "h:mm:s.fff tt", "hh:mm:s.fff tt", "h:m:s.f tt", "hh:m:s.f tt", "h:m:s.ff tt", "hh:m:s.ff tt", "h:m:s.fff tt",
				"hh:m:s.fff tt", "H:mm.f", "HH:mm.f", "H:mm.ff", "HH:mm.ff", "H:mm.fff", "HH:mm.fff", "H:m.f", "HH:m.f", "H:m.ff", "HH:m.ff", "H:m.fff",
				"HH:m.fff", "H:mm.f", "h:mm.f tt", "hh:mm.f tt", "h:mm.ff tt", "hh:mm.ff tt", "h:mm.fff tt", "hh:mm.fff tt", "h:m.f tt", "hh:m.f tt",
				"h:m.ff tt", "hh:m.ff tt", "h:m.fff tt", "hh:m.fff tt", "h:mm.f tt",
			};

			// Each constant is checked on its own, so one statement can produce several errors,
			// one per bad literal.
			foreach (var stringConstant in token.AsNonterminal.FindTokensNonRecursive((int)SQLTexlTokens.UNICODE_STRING_CONSTANT))
			{
				// get the text and remove the "'" characters
				string text = ObjectName.GetObjectName(stringConstant).Name.Replace("'", String.Empty);
				if (!IsValidTimeSyntax(text, timeFormats))
				{
					context.Highlighter.AddError(new SyntaxError(String.Format(CultureInfo.InvariantCulture, Resource.ERRORWAITFORTIMESYNTAX, text), stringConstant));
				}
			}
		}

		/// <summary>
		/// Succeeds only if the whole text fits one pattern. The en-US culture fixes which AM and
		/// PM designators tt accepts. Whitespace before, inside or after the text is allowed, so "
		/// 9:15 " passes. The parsed value itself is discarded.
		/// </summary>
		private static bool IsValidTimeSyntax(string time, String[] timeFormats)
		{
			DateTime result;
			return DateTime.TryParseExact(time, timeFormats, new CultureInfo("en-US"),
				 DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite, out result);
		}
	}
}
