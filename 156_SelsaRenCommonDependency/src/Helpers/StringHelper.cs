/*
 * String utilities for SQL identifiers. They cover culture-invariant comparison, removing block
 * and line comments from a name, and unquoting string literals. They also decide whether text is a
 * valid plain or delimited identifier, bracket-quote it when it is not, and trim whitespace.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Security;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal class StringHelper
    {
        /// <summary>
        /// Invariant culture keeps case-insensitive results independent of the machine locale.
        /// </summary>
        private static readonly CaseInsensitiveComparer s_caseInsensitiveComparer = new CaseInsensitiveComparer(CultureInfo.InvariantCulture);

        internal static int CaseInsensitiveCompareString(string value1, string value2)
        {
            return s_caseInsensitiveComparer.Compare(value1, value2);
        }

        internal static int CompareString(string value1, string value2, bool caseInsensitive)
        {
            if (caseInsensitive)
            {
                return StringHelper.CaseInsensitiveCompareString(value1, value2);
            }
            else
            {
                return String.Compare(value1, value2, StringComparison.Ordinal);
            }
        }

        internal static string DeleteComments(string identificator)
        {
            int pos = 0;
            int end;
            while (pos >= 0)
            {
                pos = identificator.IndexOf("/*", StringComparison.Ordinal);
                if (pos < 0)
                {
                    break;
                }
                end = identificator.IndexOf("*/", (pos + 2), StringComparison.Ordinal);
                if (end >= 0)
                {
                    identificator = identificator.Remove(pos, end - pos + 2);
                }
                else
                {
                    pos = -1;
                }
            }
            // Block comments go first, so a -- inside one cannot cut off the rest of the line.
            pos = 0;
            while (pos >= 0)
            {
                pos = identificator.IndexOf("--", StringComparison.Ordinal);
                if (pos < 0)
                {
                    break;
                }
                end = identificator.IndexOf("\n", (pos + 2), StringComparison.Ordinal);
                if (end < 0)
                {
                    // With no newline, the comment runs through the last character.
                    end = identificator.Length - 1;
                }
                if (end >= 0)
                {
                    identificator = identificator.Remove(pos, end - pos + 1);
                }
                else
                {
                    pos = -1;
                }
            }
            identificator = StringHelper.TrimWhiteSpace(identificator);
            return identificator;
        }

        internal static string EscapeStringIfNeed(string name)
        {
            if (!IsIdentifier(name))
            {
                name = ObjectRef.QuoteString(name, QuoteType.SquareBracket);
            }
            return name;
        }

        /// <summary>
        /// Drops a leading N or n, then one pair of single or double quotes, undoing doubled quotes
        /// inside. Example: N'it''s' becomes it's. With only an opening quote, just that quote is
        /// removed and doubled quotes stay.
        /// </summary>
        internal static string ExtractQuoteString(string name)
        {
            if (name.StartsWith("N", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Remove(0, 1);
            }

            if (name.StartsWith("'", StringComparison.Ordinal))
            {
                name = name.Remove(0, 1);
                if (name.EndsWith("'", StringComparison.Ordinal))
                {
                    name = name.Remove(name.Length - 1, 1);
                    name = name.Replace("''", "'");
                }
            }
            else if (name.StartsWith("\"", StringComparison.Ordinal))
            {
                name = name.Remove(0, 1);
                if (name.EndsWith("\"", StringComparison.Ordinal))
                {
                    name = name.Remove(name.Length - 1, 1);
                    name = name.Replace("\"\"", "\"");
                }
            }
            return name;
        }

        internal static string ExtractQuoteStringAndEscapeIfNeed(string name)
        {
            name = ExtractQuoteString(name);
            return EscapeStringIfNeed(name);
        }

        /// <summary>
        /// A double-quoted or bracketed segment runs to its closer, where a doubled closer counts
        /// as escaped. Outside segments, only letters, digits and _ # @ $ . are allowed. An
        /// unterminated segment fails and an empty string passes. Example: [a]]b].c passes, while
        /// my table fails on the space.
        /// </summary>
        internal static bool IsIdentifier(string text)
        {
            int i = 0;
            while (i < text.Length)
            {
                if (text[i] == '"')
                {
                    i++;
                    for (; i < text.Length; i++)
                    {
                        if (text[i] == '"')
                        {
                            // A closer on the last character ends the text, so no following
                            // character is read.
                            if (i == text.Length - 1)
                            {
                                return true;
                            }
                            if (text[i + 1] == '"')
                            {
                                i++;
                                continue;
                            }
                            i++;
                            break;
                        }
                    }
                    if (i >= text.Length)
                    {
                        return false;
                    }
                    continue;
                }
                if (text[i] == '[')
                {
                    i++;
                    for (; i < text.Length; i++)
                    {
                        if (text[i] == ']')
                        {
                            if (i == text.Length - 1)
                            {
                                return true;
                            }
                            if (text[i + 1] == ']')
                            {
                                i++;
                                continue;
                            }
                            i++;
                            break;
                        }
                    }
                    if (i >= text.Length)
                    {
                        return false;
                    }
                    continue;
                }
                if (!char.IsLetterOrDigit(text[i]) && text[i] != '_' && text[i] != '#' && text[i] != '@' && text[i] != '$' && text[i] != '.')
                {
                    return false;
                }
                i++;
            }
            return true;
        }

        /// <summary>
        /// Only space, newline and tab are trimmed; a carriage return stays.
        /// </summary>
        internal static string TrimWhiteSpace(string name)
        {
            return name.Trim(new Char[] { ' ', '\n', '\t' });
        }

        /// <summary>
        /// TrimStart removes any run of these characters, so every leading N, n, quote or
        /// whitespace goes, not just one N' prefix.
        /// </summary>
        internal static string TrimWhiteSpaceAndN(string name)
        {
            return name.TrimStart(new Char[] { 'N', 'n', '\'', ' ', '\t', '\n' }).TrimEnd(new char[] { '\'', ' ', '\t', '\n' });
        }
    }
}
