using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelsaRen.Comply
{
    public static class MiscFormatting
    {
        public static string FormatAuto(this string message, params object[] args)
        {
            string msg = string.Empty;

            try
            {
                // do a string.Format manually if we have only one argument and the format specifier is missing so it can be output for either object or non-object types
                // string.Format won't add " {0}" unless the format specifier has "{0" in it, so we do it manually here
                if (args.Length == 1 && !message.Contains("{0"))
                {
                    // Appends " {0}", so a single argument still appears in the output. For
                    // example, "Failed" with x gives "Failed x".
                    message += " {0}";
                    msg = message.FormatWith(args);
                }
            }
            catch (Exception)
            {
                // ignore, if it fails, we'll do string.Format below which will output a pretty nasty error
            }

            try
            {
                // Always runs, even after the attempt above, and its result replaces msg; any
                // earlier success rests on message already having been extended.
                msg = FormatWith(message, args);
            }
            catch (Exception)
            {
                // Bad format strings never throw out of this method; the problem text is returned
                // as the message instead.
                msg = "ERROR: Incorrect format in log message \"{0}\". Number of arguments was {1}.".FormatWith(message, args.Length);
            }

            return msg;
        }

        public static string FormatWith(this string formatString, params object[] args)
        {
            return string.Format(formatString, args);
        }

        public static string AddSpaceBetweenWords(this string s)
        {
            // Splits at lower-to-upper changes and before the last capital of an acronym:
            // "SQLServerName" becomes "SQL Server Name".
            return System.Text.RegularExpressions.Regex.Replace(s, "([a-z](?=[A-Z])|[A-Z](?=[A-Z][a-z]))", "$1 ");
        }

        public static string ToSentenceCase(this string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return string.Empty;
            }

            char[] lower = source.ToLower().ToCharArray();
            lower[0] = char.ToUpper(lower[0]);

            return new string(lower);
        }

        public static string ToPascalCase(this string source)
        {
            // Words are split on single spaces only, so consecutive spaces give empty words, which
            // are then dropped in the join.
            var words = source.Split(" ".ToCharArray());
            return string.Join(string.Empty, words.Select(w => w.ToSentenceCase()).ToArray());
        }
    }
}
