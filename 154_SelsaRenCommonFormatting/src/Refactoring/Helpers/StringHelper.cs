/*
 * Collects string helpers for the refactoring code: case-insensitive ordinal comparison, SQL type
 * alias lookup, and system variable checks. It also quotes and unquotes identifiers and SQL string
 * literals, checks identifiers and variable names, splits text into lines, and builds script text.
 * The alias dictionary and the system variable list are both built lazily on first access and then
 * cached in static fields. The system variable list is sorted with the same comparer that
 * IsSystemVariable uses for its binary search.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Helpers
{
    using Refactors.ChangeTableStructure;

    internal static class StringHelper
    {
        #region public properties

        /// <summary>
        /// Ordinal comparison ignoring case, so results do not depend on the current culture.
        /// </summary>
        internal static StringComparer CaseInsensitiveStringComparer { get { return StringComparer.OrdinalIgnoreCase; } }

        /// <summary>
        /// Built on first access and cached afterwards. Keys ignore case, so "INTEGER" and
        /// "integer" both map to "int".
        /// </summary>
        public static Dictionary<string, string> SqlTypeAliases
        {
            get
            {
                if (s_sqlTypeAliases == null)
                {
                    Dictionary<string, string> cache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["binary varying"] = "varbinary",
                        ["char varying"] = "varchar",
                        ["character"] = "char",
                        ["character varying"] = "varchar",
                        ["dec"] = "decimal",
                        ["double precision"] = "float",
                        ["integer"] = "int",
                        ["national character"] = "nchar",
                        ["national char"] = "nchar",
                        ["national character varying"] = "nvarchar",
                        ["national char varying"] = "nvarchar",
                        ["national text"] = "ntext",
                        ["rowversion"] = "timestamp",
                        ["ncharacter varying"] = "nvarchar"
                    };
                    s_sqlTypeAliases = cache;
                }
                return s_sqlTypeAliases;
            }
        }

        /// <summary>
        /// The list is filled and sorted on first access and reused after that.
        /// </summary>
        public static List<string> SystemVariables => s_systemVariables ?? (s_systemVariables = FillSystemVariables());

        #endregion public properties

        #region private fields

        private static Dictionary<string, string> s_sqlTypeAliases;
        private static List<string> s_systemVariables;

        #endregion private fields

        #region public methods

        /// <summary>
        /// Chooses the delimiter that QuoteString applies. None leaves the text as it is.
        /// </summary>
        public enum QuoteType
        {
            None,
            SquareBracket,
            DoubleQuote,
        }

        internal static int CaseInsensitiveCompareString(string s1, string s2)
        {
            return CaseInsensitiveStringComparer.Compare(s1, s2);
        }

        internal static bool CaseInsensitiveEqualsString(this string s1, string s2)
        {
            return CaseInsensitiveStringComparer.Equals(s1, s2);
        }
        /// <summary>
        /// Returns a valid non-keyword identifier unchanged and otherwise wraps it in brackets. "my
        /// col" fails IsIdentifier because of the space and becomes "[my col]". An already
        /// bracketed "[a b]" passes IsIdentifier, so it is not bracketed twice.
        /// </summary>
        internal static string EscapeStringIfNeed(this string s)
        {
            return IsIdentifier(s) && !RefactorHelper.IsKeyword(s)
                ? s
                : QuoteString(s, QuoteType.SquareBracket);
        }

        /// <summary>
        /// Removes one N or n prefix that precedes a quote and one level of single or double quotes,
        /// collapsing doubled quotes, e.g. N'it''s' becomes it's. Doubled quotes are only collapsed
        /// when the closing quote is present.
        /// </summary>
        internal static string ExtractQuoteString(this string s)
        {
            if (s.StartsWith("N", StringComparison.Ordinal) ||
                s.StartsWith("n", StringComparison.Ordinal))
            {
                // The prefix is dropped only when a quote follows it, so a name like "Name" or a
                // lone "N" keeps its first letter.
                if (s.Length > 1 && (s[1] == '\'' || s[1] == '"'))
                    s = s.Remove(0, 1);
            }

            if (s.StartsWith("'", StringComparison.Ordinal))
            {
                s = s.Remove(0, 1);
                // Without a closing quote only the opening quote goes, so "'ab" becomes "ab".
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
        /// <summary>
        /// Unquotes first and then escapes. For example, N'my col' becomes my col, which becomes
        /// [my col].
        /// </summary>
        internal static string ExtractQuoteStringAndEscapeIfNeed(string s)
        {
            s = ExtractQuoteString(s);

            return EscapeStringIfNeed(s);
        }
        /// <summary>
        /// For each item with a non-empty script, appends the provider's print/comment text for the
        /// caption, then the script with trailing whitespace trimmed, then the provider's
        /// delimiter. Items with an empty script add nothing, not even their caption.
        /// </summary>
        internal static string GenerateRefactorScripts(IScriptFormatProvider provider, List<ScriptItem> scriptItems)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ScriptItem item in scriptItems)
            {
                if (!String.IsNullOrEmpty(item.Script))
                {
                    sb.Append(provider.GetPrintAndComment(item.Summary.Caption));
                    sb.Append(item.Script.TrimEnd());
                    sb.Append(provider.Delimiter);
                }
            }

            return sb.ToString();
        }
        internal static int GetCaseInsensitiveHash(string s1)
        {
            return CaseInsensitiveStringComparer.GetHashCode(s1);
        }

        /// <summary>
        /// Counts lines the way StringReader.ReadLine reads them, so "a\r\nb\n" counts 2 because a
        /// trailing line break adds no empty line. Null or empty input gives 0.
        /// </summary>
        internal static int GetCountOfLines(string source)
        {
            if (String.IsNullOrEmpty(source))
                return 0;
            int linesCount = 0;
            using (StringReader sr = new StringReader(source))
            {
                while (sr.ReadLine() != null)
                {
                    ++linesCount;
                }
            }

            return linesCount;
        }
        /// <summary>
        /// Returns the canonical type name for a known synonym, so "double precision" gives
        /// "float". Unknown, null or empty input comes back unchanged.
        /// </summary>
        internal static string GetTypeNameByAlias(string alias)
        {
            if (String.IsNullOrEmpty(alias))
                return alias;
            if (SqlTypeAliases.TryGetValue(alias, out var name))
                return name;
            return alias;
        }

        /// <summary>
        /// Accepts "..." or [...] forms when the closing delimiter is the last character, treating
        /// doubled delimiters inside as escapes. For example, "[a]]b]" is true, while "[a]b" and
        /// the unclosed "[abc" are false. A plain name must start with a letter, _ or # and
        /// continue with letters, digits, _, #, @ or $.
        /// </summary>
        internal static bool IsIdentifier(this string text)
        {
            // "identity" in any case is never treated as an identifier, so EscapeStringIfNeed
            // always brackets it.
            if (String.Compare("identity", text, StringComparison.OrdinalIgnoreCase) == 0)
                return false;
            int index = 0;
            if (text.Length == 0)
                return false;
            switch (text[0])
            {
                case '"':
                    ++index;
                    //nested quote should be react as escaped quote
                    for (; index < text.Length; ++index)
                    {
                        if (text[index] == '"')
                        {
                            if (index == text.Length - 1)
                                return true;

                            if (text[index + 1] != '"')
                            {
                                break;
                            }

                            ++index; // combine nested quote in one
                        }
                    }
                    break;
                case '[':
                    ++index;
                    //in square brackets escaped with nested bracket
                    for (; index < text.Length; ++index)
                    {
                        if (text[index] == ']')
                        {
                            if (index == text.Length - 1)
                                return true;

                            if (text[index + 1] != ']')
                            {
                                break;
                            }

                            ++index; // skip second ]
                        }
                    }
                    break;
                default:
                    index = 0;
                    if (!IsFirstSqlLeter(text[index]))
                        return false;
                    ++index;
                    for (; index < text.Length; ++index)
                    {
                        if (!IsSqlLeterOrDigit(text[index]))
                            return false;
                    }
                    return true;

            }
            return false;
        }

        internal static bool IsSystemVariable(string variable)
        {
            return variable.StartsWith("@@", StringComparison.Ordinal) &&
                SystemVariables.BinarySearch(variable, CaseInsensitiveStringComparer) >= 0;
        }

        internal static bool IsValidVariable(string variable, out char? ch)
        {
            ch = null;
            //variable should not be the same as system variable name
            if (IsSystemVariable(variable))
                return false;

            //variable name should start with @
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

        /// <summary>
        /// The first character must be an ASCII letter, _ or #. This is stricter than IsIdentifier,
        /// so "é1" needs quoting here even though later characters may be any Unicode letter. An
        /// empty name needs no quoting.
        /// </summary>
        internal static bool NeedQuoteSqlName(this string name)
        {
            int i = 0;
            if (name.Length > 0)
            {
                if (!IsSqlNameValidFirstSymbol(name[0]))
                    return true;
                ++i;
            }
            for (; i < name.Length; ++i)
            {
                if (!IsSqlLeterOrDigit(name[i]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Doubles embedded single quotes and wraps the result, so O'Brien becomes 'O''Brien'.
        /// </summary>
        internal static string QuoteSqlString(string s)
        {
            return String.Format(CultureInfo.InvariantCulture, "'{0}'", s.Replace("'", "''"));
        }

        /// <summary>
        /// Doubles the closing delimiter inside the text, so a]b becomes [a]]b]. Null or empty
        /// input is returned unquoted.
        /// </summary>
        internal static string QuoteString(string s, QuoteType quoteType)
        {
            if (!String.IsNullOrEmpty(s))
            {
                switch (quoteType)
                {
                    case QuoteType.SquareBracket:
                        s = String.Format(CultureInfo.InvariantCulture, "[{0}]", s.Replace("]", "]]"));
                        break;
                    case QuoteType.DoubleQuote:
                        s = String.Format(CultureInfo.InvariantCulture, "\"{0}\"", s.Replace("\"", "\"\""));
                        break;
                }
            }
            return s;
        }
        /// <summary>
        /// Returns null rather than an empty array for null or empty input, and callers must handle
        /// that.
        /// </summary>
        internal static string[] SplitOnLines(string source)
        {
            if (String.IsNullOrEmpty(source))
                return null;
            List<string> list = new List<string>();
            using (StringReader sr = new StringReader(source))
            {
                string str;
                while ((str = sr.ReadLine()) != null)
                {
                    list.Add(str);
                }
            }
            return list.ToArray();
        }
        /// <summary>
        /// Trims only spaces, line feeds and tabs, so a carriage return at either end stays.
        /// </summary>
        internal static string TrimWhiteSpace(string s)
        {
            char[] whiteSpaces = { ' ', '\n', '\t' };
            return s.Trim(whiteSpaces);
        }
        internal static string UnquoteObjectName(this string name)
        {
            string tmp = name;
            // The unquoting works on a local copy through ref, so the caller's variable is not
            // changed.
            ObjectName.UnqouteString(ref tmp);
            return tmp;
        }

        /// <summary>
        /// Prefixes each line with "-- " and ends it with AppendLine's newline, so "a\nb" becomes
        /// two comment lines. Null or empty input gives an empty string.
        /// </summary>
        internal static string WrapMessageInComment(string message)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string m in SplitOnLines(message) ?? new string[0])
            {
                if (m != null)
                    sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "{0}{1}", "-- ", m));
            }
            return sb.ToString();
        }
        #endregion
        #region private methods
        private static List<string> FillSystemVariables()
        {
            List<string> list = new List<string>(new string[]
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
                                                    });
            // Sorting with the same case-insensitive comparer is what lets the BinarySearch in
            // IsSystemVariable work.
            list.Sort(CaseInsensitiveStringComparer);
            return list;
        }
        private static bool IsFirstSqlLeter(char ch)
        {
            return char.IsLetter(ch) || ch == '_' || ch == '#';
        }

        private static bool IsSqlLeterOrDigit(char ch)
        {
            // Permits @ and $ in addition to the first-character set. IsIdentifier allows them
            // only after the first character.
            return char.IsLetterOrDigit(ch) || ch == '_' || ch == '#' || ch == '@' || ch == '$';
        }

        private static bool IsSqlNameValidFirstSymbol(char ch)
        {
            return ch >= 'a' && ch <= 'z' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch == '#';
        }
        #endregion
    }
}
