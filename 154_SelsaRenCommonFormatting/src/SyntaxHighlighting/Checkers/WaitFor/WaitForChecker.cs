/*
 * Validates the time literals of a statement. Each string token directly under it is parsed as a
 * clock time in one of a fixed list of formats, using en-US conventions. A syntax error naming the
 * literal is recorded for each one that fails. Only validity matters; the parsed value is
 * discarded.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.WaitFor
{
    class WaitForChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            // The formats cover 12-hour forms with the AM/PM designator tt and 24-hour forms.
            // Seconds are optional, and one to three fraction digits may follow a colon or a dot.
            // H, h, m and s accept one or two digits, while f, ff and fff need exactly that many.
            // So "14:05" matches HH:mm, "2:5 PM" matches h:m tt, "14:05:30:250" matches
            // HH:mm:ss:fff, and "2 PM" matches h tt. A bare "14" and "14:05:30.2500" match
            // nothing.
            string[] timeFormats = new[]
                {
                    // http://msdn.microsoft.com/en-us/library/system.timespan.parse.aspx                   
                    "h tt",
                    "hh tt",
                    "H:mm",
                    "HH:mm",
                    "H:m",
                    "HH:m",
                    "h:mm tt",
                    "hh:mm tt",
                    "h:m tt",
                    "hh:m tt",
                    "H:mm:ss",
                    "HH:mm:ss",
                    "H:m:ss",
                    "HH:m:ss",
                    "H:mm:s",
                    "HH:mm:s",
                    "H:m:s",
                    "HH:m:s",
                    "h:mm:ss tt",
                    "hh:mm:ss tt",
                    "h:m:ss tt",
                    "hh:m:ss tt",
                    "h:mm:s tt",
                    "hh:mm:s tt",
                    "h:m:s tt",
                    "hh:m:s tt",
                    "H:mm:ss:f",
                    "HH:mm:ss:f",
                    "H:mm:ss:ff",
                    "HH:mm:ss:ff",
                    "H:mm:ss:fff",
                    "HH:mm:ss:fff",
                    "H:m:ss:f",
                    "HH:m:ss:f",
                    "H:m:ss:ff",
                    "HH:m:ss:ff",
                    "H:m:ss:fff",
                    "HH:m:ss:fff",
                    "H:mm:s:f",
                    "HH:mm:s:f",
                    "H:mm:s:ff",
                    "HH:mm:s:ff",
                    "H:mm:s:fff",
                    "HH:mm:s:fff",
                    "H:m:s:f",
                    "HH:m:s:f",
                    "H:m:s:ff",
                    "HH:m:s:ff",
                    "H:m:s:fff",
                    "HH:m:s:fff",
                    "h:mm:ss:f tt",
                    "hh:mm:ss:f tt",
                    "h:mm:ss:ff tt",
                    "hh:mm:ss:ff tt",
                    "h:mm:ss:fff tt",
                    "hh:mm:ss:fff tt",
                    "h:m:ss:f tt",
                    "hh:m:ss:f tt",
                    "h:m:ss:ff tt",
                    "hh:m:ss:ff tt",
                    "h:m:ss:fff tt",
                    "hh:m:ss:fff tt",
                    "h:mm:s:f tt",
                    "hh:mm:s:f tt",
                    "h:mm:s:ff tt",
                    "hh:mm:s:ff tt",
                    "h:mm:s:fff tt",
                    "hh:mm:s:fff tt",
                    "h:m:s:f tt",
                    "hh:m:s:f tt",
                    "h:m:s:ff tt",
                    "hh:m:s:ff tt",
                    "h:m:s:fff tt",
                    "hh:m:s:fff tt",
                    "H:mm:ss.f",
                    "HH:mm:ss.f",
                    "H:mm:ss.ff",
                    "HH:mm:ss.ff",
                    "H:mm:ss.fff",
                    "HH:mm:ss.fff", 
                    "H:m:ss.f",
                    "HH:m:ss.f",
                    "H:m:ss.ff",
                    "HH:m:ss.ff",
                    "H:m:ss.fff",
                    "HH:m:ss.fff",
                    "H:mm:s.f",
                    "HH:mm:s.f",
                    "H:mm:s.ff",
                    "HH:mm:s.ff",
                    "H:mm:s.fff",
                    "HH:mm:s.fff",
                    "H:m:s.f",
                    "HH:m:s.f",
                    "H:m:s.ff",
                    "HH:m:s.ff",
                    "H:m:s.fff",
                    "HH:m:s.fff", 
                    "h:mm:ss.f tt",
                    "hh:mm:ss.f tt",
                    "h:mm:ss.ff tt",
                    "hh:mm:ss.ff tt",
                    "h:mm:ss.fff tt",
                    "hh:mm:ss.fff tt",
                    "h:m:ss.f tt",
                    "hh:m:ss.f tt",
                    "h:m:ss.ff tt",
                    "hh:m:ss.ff tt",
                    "h:m:ss.fff tt",
                    "hh:m:ss.fff tt",
                    "h:mm:s.f tt",
                    "hh:mm:s.f tt",
                    "h:mm:s.ff tt",
                    "hh:mm:s.ff tt",
                    "h:mm:s.fff tt",
                    "hh:mm:s.fff tt",
                    "h:m:s.f tt",
                    "hh:m:s.f tt",
                    "h:m:s.ff tt",
                    "hh:m:s.ff tt",
                    "h:m:s.fff tt",
                    "hh:m:s.fff tt",
                    "H:mm.f", 
                    "HH:mm.f",
                    "H:mm.ff",
                    "HH:mm.ff",
                    "H:mm.fff",
                    "HH:mm.fff", 
                    "H:m.f",
                    "HH:m.f",
                    "H:m.ff",
                    "HH:m.ff",
                    "H:m.fff",
                    "HH:m.fff", 
                    "H:mm.f",
                    "h:mm.f tt",
                    "hh:mm.f tt",
                    "h:mm.ff tt",
                    "hh:mm.ff tt",
                    "h:mm.fff tt",
                    "hh:mm.fff tt", 
                    "h:m.f tt",
                    "hh:m.f tt",
                    "h:m.ff tt",
                    "hh:m.ff tt",
                    "h:m.fff tt",
                    "hh:m.fff tt",
                    "h:mm.f tt"                 
                };

            // Only string tokens that are direct children are checked; literals nested deeper are
            // ignored.
            foreach (Token wordToken in token.AsNonterminal.FindTokensNonRecursive(40/*string*/))
            {
                // Every apostrophe is removed, not only the enclosing quotes, so '10:30' is tested
                // as 10:30 and the error reports the stripped text.
                string timeValue = ObjectName.GetObjectName(wordToken).Name.Replace("'", string.Empty);
                if (!IsValidTimeSyntax(timeValue, timeFormats))
                {
                    // The message is built with the invariant culture from the resource template
                    // and the stripped value.
                    context.Highlighter.AddError(new SyntaxError(String.Format(CultureInfo.InvariantCulture, SelsaRen.Common.Formatting.Properties.Resource.ERRORWAITFORTIMESYNTAX, timeValue), wordToken));
                }
            }

        }

        /// <summary>
        /// Succeeds when at least one format in the list matches the whole string.
        /// </summary>
        private static bool IsValidTimeSyntax(string time, string[] timeFormats)
        {
            DateTime result;
            // A fixed culture keeps AM/PM designators and separators independent of the machine's
            // culture settings.
            var supportedCultureInfo = new CultureInfo("en-US");

            // The whitespace flags let spaces appear before, after and inside the value.
            // NoCurrentDateDefault gives a date-less result 0001-01-01 instead of today, which has
            // no effect here. Out-of-range fields still fail, for example "25:00" or "12:60".
            var isValid = DateTime.TryParseExact(time, timeFormats, supportedCultureInfo,
                                                 (DateTimeStyles.AllowLeadingWhite |
                                                  DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite |
                                                  DateTimeStyles.NoCurrentDateDefault), out result);
            return isValid;
        }

    }

}
