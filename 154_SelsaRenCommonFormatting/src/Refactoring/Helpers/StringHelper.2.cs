/*
 * Static string utilities for SQL refactoring: literal unquoting, identifier checks and quoting
 * with brackets or double quotes, variable name checks, alias-to-type lookup, line splitting and
 * assembly of generated scripts. Two lookup tables are built on first access and cached in static
 * fields. One is a case-insensitive map from long or synonym type names to short ones; the other
 * is a sorted list of @@ system variable names searched by binary search. Every case-insensitive
 * comparison uses one ordinal ignore-case comparer, so sorting, searching, equality and hashing
 * agree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Helpers
{
    static class StringHelper
    {
        static private Dictionary<string, string> s_sqlTypeAliases;

		/// <summary>Gets the SQL type aliases.</summary>
		/// Returns  System.Collections.Generic.Dictionary`2[System.String,System.String].
		public static Dictionary<string, string> SqlTypeAliases
        {
            get
            {
                // Built on the first read and cached; the cached dictionary itself is returned, so
                // a caller that modifies it changes every later lookup.
                Dictionary<string, string> result =s_sqlTypeAliases;

                if(result == null)
                {
                    // Keys ignore case, so "INTEGER" and "Integer" both map to "int".
                    result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    result.Add("binary varying", "varbinary");
                    result.Add("char varying", "varchar");
                    result.Add("character", "char");
                    result.Add("character varying", "varchar");
                    result.Add("dec", "decimal");
                    result.Add("double precision", "float");
                    result.Add("integer", "int");
                    result.Add("national character", "nchar");
                    result.Add("national char", "nchar");
                    result.Add("national character varying", "nvarchar");
                    result.Add("national char varying", "nvarchar");
                    result.Add("national text", "ntext");
                    result.Add("rowversion", "timestamp");
                    result.Add("ncharacter varying", "nvarchar");

                    s_sqlTypeAliases = result;
                }

                return result;
            }
        }

        private static List<string> s_systemVariables;

		public static List<string> SystemVariables
        {
            get
            {
                // Filled and sorted once; IsSystemVariable's BinarySearch depends on this list
                // staying sorted with CaseInsensitiveStringComparer.
                return s_systemVariables ?? (s_systemVariables = FillSystemVariables());
            }
        }

        public enum QuoteType
        {
            /// <summary>
            /// None makes QuoteString return its input unchanged.
            /// </summary>
            None,
            SquareBracket,
            DoubleQuote
        }

        internal static StringComparer CaseInsensitiveStringComparer
        {
            get { return StringComparer.OrdinalIgnoreCase; }
        }

		/// <summary>
		/// Strips one level of SQL literal quoting. A leading N or n is removed only when a quote
		/// follows, so Nation is untouched, while N'it''s' becomes it's. Doubled quotes are
		/// collapsed only when the closing quote is present, so an unterminated 'a''b gives a''b. A
		/// lone quote yields an empty string, and input starting with neither quote is returned as
		/// is.
		/// </summary>
		internal static string ExtractQuoteString(string s)
        {
            if (s.StartsWith("N", StringComparison.Ordinal) || s.StartsWith("n", StringComparison.Ordinal))
            {
                if (s.Length > 1 && (s[1] == '\'' || s[1] == '"'))
                    s = s.Remove(0, 1);
            }
            if (s.StartsWith("'", StringComparison.Ordinal))
            {
                s = s.Remove(0, 1);
                if (s.EndsWith("'", StringComparison.Ordinal))
                {
                    s = s.Remove(s.Length - 1, 1);
                    s = s.Replace("''", "'");
                }
            }
            else if (s.StartsWith("\"", StringComparison.Ordinal))
            {
                s = s.Remove(0, 1);
                if (s.EndsWith("\"", StringComparison.Ordinal))
                {
                    s = s.Remove(s.Length - 1, 1);
                    s = s.Replace("\"\"", "\"");
                }
            }
            return s;
        }

		/// <summary>Extract quote string and escape if need.</summary>
		/// <param name="s">The string</param>
		/// <returns>
		/// System.String
		/// </returns>
		internal static string ExtractQuoteStringAndEscapeIfNeed(string s)
        {
            // For example 'my table' unquotes to my table, which contains a space and so comes
            // back as [my table].
            s = ExtractQuoteString(s);
            return EscapeStringIfNeed(s);
        }

		/// <summary>Escape string if need.</summary>
		/// <param name="s">The string</param>
		/// <returns>
		/// System.String
		/// </returns>
		internal static string EscapeStringIfNeed(string s)
        {
            // IsIdentifier also accepts names already delimited, such as [a b], so those return
            // without extra brackets unless RefactorHelper.IsKeyword reports them. An empty string
            // fails IsIdentifier and passes through QuoteString unchanged.
            if (IsIdentifier(s) && !RefactorHelper.IsKeyword(s))
                return s;
            else
                return StringHelper.QuoteString(s, StringHelper.QuoteType.SquareBracket);
        }


		internal static string QuoteString(string s, StringHelper.QuoteType quoteType)
        {
            // Null and empty are returned as given. The closing delimiter is doubled inside the
            // name, so a]b becomes [a]]b] and a"b becomes "a""b".
            if (!string.IsNullOrEmpty(s))
            {
                switch (quoteType)
                {
                    case StringHelper.QuoteType.SquareBracket:
                        s = string.Format(CultureInfo.InvariantCulture, "[{0}]", s.Replace("]", "]]"));
                        break;
                    case StringHelper.QuoteType.DoubleQuote:
                        s = string.Format(CultureInfo.InvariantCulture, "\"{0}\"", s.Replace("\"", "\"\""));
                        break;
                }
            }
            return s;
        }

		internal static string QuoteSqlString(string s)
        {
            // Doubles each single quote, so it's becomes 'it''s', and an empty string becomes two
            // quotes.
            return string.Format(CultureInfo.InvariantCulture, "'{0}'", s.Replace("'", "''"));
        }

		/// <summary>Determines whether the specified string is identifier.</summary>
		/// <param name="text">The string</param>
		/// <returns><c>true</c> if the specified string is identifier; otherwise, <c>false</c>.</returns>
		internal static bool IsIdentifier(string text)
        {
            // "identity" is rejected in any case, so EscapeStringIfNeed always brackets it.
            if (string.Compare("identity", text, StringComparison.OrdinalIgnoreCase) == 0)
                return false;

            int i = 0;

            if (text.Length == 0)
                return false;

            // A leading quote or bracket marks a delimited name: it is valid only if the matching
            // closing character ends the string and every earlier one inside is doubled. Tracing
            // [a]]b]: at index 2 the ] is followed by another ], so the pair is skipped, and the ]
            // at index 5 is last, giving true. [a]b breaks at index 2 and [abc never closes; both
            // give false.
            switch (text[0])
            {
                case '\"':
                    i++;
                    for (; i < text.Length; i++)
                    {
                        if (text[i] == '\"')
                        {
                            if (i == (text.Length - 1))
                                return true;

                            if (text[i + 1] != '\"')
                            {
                                break;
                            }
                            else
                                i++;
                        }
                    }
                    break;
                case '[':
                    i++;
                    for (; i < text.Length; i++)
                    {
                        if (text[i] == ']')
                        {
                            if (i == (text.Length - 1))
                                return true;

                            if (text[i + 1] != ']')
                            {
                                break;
                            }
                            else
                                i++;
                        }
                    }
                    break;
                // Undelimited names start with a letter, _ or #, then use only letters, digits, _,
                // #, @ or $. Char.IsLetter accepts non-ASCII letters, so é1 is valid while 1a and
                // @x are not.
                default:
                    i = 0;
                    if (!IsFirstSqlLeter(text[i]))
                        return false;
                    i++;
                    for (; i < text.Length; i++)
                    {
                        if (!IsSqlLeterOrDigit(text[i]))
                            return false;
                    }

                    return true;
            }
            return false;
        }

        static private bool IsFirstSqlLeter(char ch)
        {
            return (Char.IsLetter(ch) || ch == '_' || ch == '#');
        }

        static private bool IsSqlLeterOrDigit(char ch)
        {
            return (Char.IsLetterOrDigit(ch) || ch == '_' || ch == '#' || ch == '@' || ch == '$');
        }

        /// <summary>
        /// Stricter than IsFirstSqlLeter: only ASCII letters, _ and #.
        /// </summary>
        static private bool IsSqlNameValidFirstSymbol(char ch)
        {
            return ch == '_' || ch == '#' || (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z');
        }

		/// <summary>
		/// Returns true at the first character that needs quoting: the first must be an ASCII
		/// letter, _ or #, and later ones follow IsSqlLeterOrDigit. So 1col, my col and éa return
		/// true, aé and Col_1 return false, and an empty name returns false.
		/// </summary>
		internal static bool NeedQuoteSqlName(string name)
        {
            int i = 0;
            if (name.Length > 0)
            {
                if (!IsSqlNameValidFirstSymbol(name[0]))
                {
                    return true;
                }
                i++;
            }

            while (i < name.Length)
            {
                if (!IsSqlLeterOrDigit(name[i]))
                {
                    return true;
                }
                i++;
            }
            return false;
        }

        private static List<string> FillSystemVariables()
        {
            List<string> result = new List<string>
                                      {
                                          "@@CONNECTIONS",
                                          "@@CPU_BUSY",
                                          "@@CURSOR_ROWS",
                                          "@@DATEFIRST",
                                          "@@DBTS",
                                          "@@ERROR",
                                          "@@FETCH_STATUS",
                                          "@@IDENTITY",
                                          "@@IDLE",
                                          "@@IO_BUSY",
                                          "@@LANGID",
                                          "@@LANGUAGE",
                                          "@@LOCK_TIMEOUT",
                                          "@@MAX_CONNECTIONS",
                                          "@@MAX_PRECISION",
                                          "@@NESTLEVEL",
                                          "@@OPTIONS",
                                          "@@PACK_RECEIVED",
                                          "@@PACK_SENT",
                                          "@@PACKET_ERRORS",
                                          "@@PROCID",
                                          "@@REMSERVER",
                                          "@@ROWCOUNT",
                                          "@@SERVERNAME",
                                          "@@SERVICENAME",
                                          "@@SPID",
                                          "@@TEXTSIZE",
                                          "@@TIMETICKS",
                                          "@@TOTAL_ERRORS",
                                          "@@TOTAL_READ",
                                          "@@TOTAL_WRITE",
                                          "@@TRANCOUNT",
                                          "@@VERSION"
                                      };
            // Sorted with the same comparer that BinarySearch uses in IsSystemVariable; a list
            // sorted any other way would make lookups miss.
            result.Sort(CaseInsensitiveStringComparer);
            return result;
        }

		internal static bool IsSystemVariable(string variable)
        {
            // The ordinal @@ prefix check runs first, so ordinary names skip the search; the
            // search ignores case, so @@rowcount matches.
            return variable.StartsWith("@@", StringComparison.Ordinal)
                && SystemVariables.BinarySearch(variable, CaseInsensitiveStringComparer) >= 0;
        }

		internal static bool IsValidVariable(string variable, out Char? ch)
        {
            ch = null;
            if (IsSystemVariable(variable))
                return false;
            if (!variable.StartsWith("@", StringComparison.Ordinal))
                return false;
            foreach (char t in variable)
            {
                if (!IsSqlLeterOrDigit(t))
                {
                    ch = t;
                    return false;
                }
            }
            return true;
        }

        /// <summary>Unquotes the name of the object.</summary>
        /// <param name="name">The name of the object.</param>
        /// <returns>
        /// System.String
        /// </returns>
        internal static string UnquoteObjectName(string name)
        {
            var refresult = name;
            // UnqouteString can replace only the local copy of the reference, so the caller's
            // string is left as it was and the result is returned instead.
            ObjectName.UnqouteString(ref refresult);

            return refresult;
        }


		internal static string TrimWhiteSpace(string s)
        {
            // Only space, line feed and tab are trimmed, not carriage return, so a value ending in
            // carriage return plus line feed keeps the carriage return.
            return s.Trim(new char[] { ' ', '\n', '\t' });
        }

		/// <summary>Case insensitive compare string.</summary>
		/// <param name="s1">The string one</param>
		/// <param name="s2">The string two</param>
		/// <returns>
		/// System.Int32
		/// </returns>
		internal static int CaseInsensitiveCompareString(string s1, string s2)
        {
            return CaseInsensitiveStringComparer.Compare(s1, s2);
        }

		/// <summary>Case insensitive equals string.</summary>
		/// <param name="s1">The string one</param>
		/// <param name="s2">The string two</param>
		/// <returns>
		/// System.Boolean
		/// </returns>
		internal static bool CaseInsensitiveEqualsString(string s1, string s2)
        {
            return CaseInsensitiveStringComparer.Equals(s1, s2);
        }

		/// <summary>Gets the case insensitive hash.</summary>
		/// <param name="s1">The string</param>
		/// <returns>
		/// System.Int32
		/// </returns>
		internal static int GetCaseInsensitiveHash(string s1)
        {
            // Agrees with CaseInsensitiveEqualsString and CaseInsensitiveCompareString, since all
            // three use the same ordinal ignore-case comparer.
            return CaseInsensitiveStringComparer.GetHashCode(s1);
        }

		/// <summary>Gets the name of the type by alias.</summary>
		/// <param name="alias">The alias.</param>
		/// <returns>
		/// System.String
		/// </returns>
		internal static string GetTypeNameByAlias(string alias)
        {
            // Null and empty are returned unchanged before the lookup, since Dictionary throws on
            // a null key. "Character Varying" gives varchar, and an unknown name such as nvarchar
            // is returned as is.
            if (string.IsNullOrEmpty(alias))
                return alias;

            string result;

            if (SqlTypeAliases.TryGetValue(alias, out result))
                return result;
                
            return alias;
        }

		/// <summary>Splits the on lines.</summary>
		/// <param name="source">The source.</param>
		/// <returns>
		/// System.String[]
		/// </returns>
		internal static string[] SplitOnLines(string source)
        {
            // Null or empty input yields null, not an empty array, so callers must check for it,
            // as WrapMessageInComment does.
            if (string.IsNullOrEmpty(source))
            {
                return null;
            }

            List<string> result = new List<string>();
            using (StringReader reader = new StringReader(source))
            {
                string line;
                // ReadLine splits on carriage return, line feed or both and drops the terminators:
                // a, newline, b, newline gives two lines, and a blank line in the middle gives an
                // empty entry.
                while ((line = reader.ReadLine()) != null)
                {
                    result.Add(line);
                }
            }
            return result.ToArray();
        }

		internal static int GetCountOfLines(string source)
        {
            // Uses the same splitting rules as SplitOnLines, so for non-empty input this equals
            // that array's length; a lone line break counts as one line.
            if (string.IsNullOrEmpty(source))
            {
                return 0;
            }
            int count = 0;
            using (StringReader reader = new StringReader(source))
            {
                while (reader.ReadLine() != null)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>Generates the refactor scripts.</summary>
        /// <param name="provider">The provider.</param>
        /// <param name="scriptItems">The script items.</param>
        /// <returns>
        /// System.String
        /// </returns>
        internal static string GenerateRefactorScripts(IScriptFormatProvider provider, List<ScriptItem> scriptItems)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ScriptItem scriptItem in scriptItems)
            {
                // Items with a null or empty script are skipped entirely, caption included. Each
                // kept item adds the provider's print-and-comment text for its caption, then the
                // script with trailing whitespace removed, then the provider's delimiter, in list
                // order.
                if (!string.IsNullOrEmpty(scriptItem.Script))
                {
                    sb.Append(provider.GetPrintAndComment(scriptItem.Summary.Caption));
                    sb.Append(scriptItem.Script.TrimEnd());
                    sb.Append(provider.Delimiter);
                }
            }

            return sb.ToString();
        }

        internal static string WrapMessageInComment(string message)
        {
            var result = new StringBuilder();
            var lines = StringHelper.SplitOnLines(message);

            // Null or empty messages give an empty string.
            if (lines == null)
                return result.ToString();

            foreach (var line in lines)
            {
                // Each line gets a "-- " prefix and ends with the platform newline from
                // AppendLine, so a two-line message becomes two comment lines.
                result.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}{1}", "-- ", line));
            }

            return result.ToString();
        }
    }
}
