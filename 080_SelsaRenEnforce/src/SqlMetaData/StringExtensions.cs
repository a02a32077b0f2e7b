using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using SelsaRen.Enforce.SqlScript;

namespace SelsaRen.Enforce.SqlMetaData
{
    /// <summary>
    /// String, collection and parse-tree helpers of the rule engine and the SQL script model. A
    /// parse-tree element ("stick") keeps its source text in its text attribute; an element without
    /// one takes the texts of its children. Words are split on white space; the word and part
    /// numbers are 1-based.
    /// </summary>
    public static class StringExtensions
    {
        static readonly char[] WhiteSpace = { ' ', '\t', '\r', '\n' };

        #region parse tree

        public static string Text(this XmlNode node)
        {
            return NodeText(node) ?? string.Empty;
        }

        /// <summary>
        /// The element's position attribute, 0 when it has none.
        /// </summary>
        public static int Position(this XmlElement stick)
        {
            return stick.GetIntAttribute("position") ?? 0;
        }

        public static string Text(this XmlElement stick)
        {
            if (stick == null)
                return string.Empty;
            if (stick.HasAttribute("text"))
                return stick.GetAttribute("text");
            return string.Join(" ", stick.ChildNodes.OfType<XmlElement>().Select(Text).Where(t => t.Length > 0));
        }

        /// <summary>
        /// Text of the first node the XPath selects, or null when it selects none.
        /// </summary>
        public static string Text(this XmlElement stick, string xpath)
        {
            return NodeText(stick?.SelectSingleNode(xpath));
        }

        /// <summary>
        /// Text of the n-th (1-based) node the XPath selects, or null when there are fewer.
        /// </summary>
        public static string Text(this XmlElement stick, string xpath, int n)
        {
            XmlNodeList nodes = stick?.SelectNodes(xpath);
            if (nodes == null || n < 1 || nodes.Count < n)
                return null;
            return NodeText(nodes[n - 1]);
        }

        static string NodeText(XmlNode node)
        {
            if (node == null)
                return null;
            XmlElement el = node as XmlElement;
            return el != null ? el.Text() : node.Value;
        }

        public static string[] TextArray(this XmlElement stick, string xpath)
        {
            if (stick == null)
                return new string[0];
            return stick.SelectNodes(xpath).Cast<XmlNode>().Select(NodeText).ToArray();
        }

        public static XmlElement SingleStick(this XmlElement stick, string xpath)
        {
            return stick?.SelectSingleNode(xpath) as XmlElement;
        }

        public static XmlElement[] SubSticks(this XmlElement stick, string xpath)
        {
            if (stick == null)
                return new XmlElement[0];
            return stick.SelectNodes(xpath).OfType<XmlElement>().ToArray();
        }

        public static void ForEachSubStick(this XmlElement stick, string xpath, Action<XmlElement> action)
        {
            foreach (XmlElement el in stick.SubSticks(xpath))
                action(el);
        }

        /// <summary>
        /// True when the XPath selects a node.
        /// </summary>
        public static bool CheckClause(this XmlElement stick, string xpath)
        {
            return stick?.SelectSingleNode(xpath) != null;
        }

        public static int? GetIntAttribute(this XmlElement stick, string name)
        {
            if (stick == null || !stick.HasAttribute(name))
                return null;
            int value;
            return int.TryParse(stick.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int?)null;
        }

        public static int? GetIntAttrVal(this XmlElement stick, string name)
        {
            return stick.GetIntAttribute(name);
        }

        #endregion

        #region collections

        public static IReadOnlyCollection<T> WhereTyped<T>(this IEnumerable<Statement> items) where T : class
        {
            return items.OfType<T>().ToList();
        }

        public static void AddUnique(this List<string> list, string item)
        {
            if (!list.Contains(item, StringComparer.OrdinalIgnoreCase))
                list.Add(item);
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items.ToList())
                action(item);
        }

        public static bool ContainsIgnoreCase(this IEnumerable<string> items, string value)
        {
            return items.Any(item => string.Equals(item, value, StringComparison.OrdinalIgnoreCase));
        }

        #endregion

        #region strings

        /// <summary>
        /// True when the text holds any of the values, whatever their case.
        /// </summary>
        public static bool ContainsIgnoreCase(this string text, params string[] values)
        {
            if (text == null)
                return false;
            return values.Any(v => text.IndexOf(v, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// True when the text equals any of the values, whatever their case.
        /// </summary>
        public static bool IsEqual(this string text, params string[] values)
        {
            return values.Any(v => string.Equals(text, v, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Equal after white space is removed and case ignored.
        /// </summary>
        public static bool IsPackedEqual(this string text, string other)
        {
            return string.Equals(text.RemoveSpaces(), other.RemoveSpaces(), StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsEmpty(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        public static bool IsNotEmpty(this string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }

        /// <summary>
        /// Runs of white space become one space, and the ends are trimmed.
        /// </summary>
        public static string NormalizeSpaces(this string text)
        {
            if (text == null)
                return null;
            return string.Join(" ", text.Split(WhiteSpace, StringSplitOptions.RemoveEmptyEntries));
        }

        public static string RemoveSpaces(this string text)
        {
            if (text == null)
                return null;
            return string.Concat(text.Split(WhiteSpace, StringSplitOptions.RemoveEmptyEntries));
        }

        public static string[] SplitWords(this string text)
        {
            return (text ?? string.Empty).Split(WhiteSpace, StringSplitOptions.RemoveEmptyEntries);
        }

        public static int WordCount(this string text)
        {
            return text.SplitWords().Length;
        }

        /// <summary>
        /// The n-th (1-based) word, or an empty string when there are fewer words.
        /// </summary>
        public static string Word(this string text, int n = 1)
        {
            string[] words = text.SplitWords();
            return n >= 1 && n <= words.Length ? words[n - 1] : string.Empty;
        }

        /// <summary>
        /// The n-th (1-based) part of the text split on the separator, trimmed; an empty string
        /// when there are fewer parts.
        /// </summary>
        public static string Word(this string text, int n, char separator)
        {
            string[] parts = (text ?? string.Empty).Split(separator);
            return n >= 1 && n <= parts.Length ? parts[n - 1].Trim() : string.Empty;
        }

        /// <summary>
        /// SQL LIKE-style match without regard to case: * or % stand for any run of characters,
        /// ? or _ for one.
        /// </summary>
        public static bool Like(this string text, string pattern)
        {
            if (text == null)
                return false;
            string regex = "^" + System.Text.RegularExpressions.Regex.Escape(pattern)
                .Replace(@"\*", ".*").Replace("%", ".*").Replace(@"\?", ".").Replace("_", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(text, regex, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
        }

        public static string[] TrimAll(this string[] items)
        {
            return items.Select(item => item == null ? null : item.Trim()).ToArray();
        }

        public static void ForEachWord(this string text, Action<string> action)
        {
            foreach (string word in text.SplitWords())
                action(word);
        }

        public static string[] ToLines(this string text)
        {
            return (text ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }

        public static string Left(this string text, uint length)
        {
            return text.Length <= length ? text : text.Substring(0, (int)length);
        }

        public static string Right(this string text, uint length)
        {
            return text.Length <= length ? text : text.Substring(text.Length - (int)length);
        }

        public static string Replicate(this string text, uint count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
                sb.Append(text);
            return sb.ToString();
        }

        public static int FastIndexOf(this string text, string value)
        {
            return text.IndexOf(value, StringComparison.Ordinal);
        }

        public static int? ToInt(this string text)
        {
            int value;
            return int.TryParse((text ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int?)null;
        }

        public static double? ToDouble(this string text)
        {
            double value;
            return double.TryParse((text ?? string.Empty).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : (double?)null;
        }

        /// <summary>
        /// [name] or "name" becomes name; a doubled closing bracket inside is undone.
        /// </summary>
        public static string Unbracket(this string text)
        {
            if (text != null && text.Length >= 2 && text[0] == '[' && text[text.Length - 1] == ']')
                return text.Substring(1, text.Length - 2).Replace("]]", "]");
            return text;
        }

        /// <summary>
        /// 'name', N'name' or "name" becomes name.
        /// </summary>
        public static string Unquoted(this string text)
        {
            if (text == null)
                return null;
            string s = text;
            if (s.Length >= 3 && (s[0] == 'N' || s[0] == 'n') && s[1] == '\'' && s[s.Length - 1] == '\'')
                s = s.Substring(1);
            if (s.Length >= 2 && ((s[0] == '\'' && s[s.Length - 1] == '\'') || (s[0] == '"' && s[s.Length - 1] == '"')))
                return s.Substring(1, s.Length - 2);
            return s;
        }

        public static string SquareQuoted(this string text)
        {
            return "[" + (text ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Part n of a dotted name counted from the right, as PARSENAME does (1 = object, 2 =
        /// schema, 3 = database, 4 = server), without brackets; an empty string when missing.
        /// </summary>
        public static string ParseName(this string name, uint part)
        {
            List<string> parts = new List<string>();
            StringBuilder current = new StringBuilder();
            char close = '\0';
            string s = name ?? string.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (close != '\0')
                {
                    if (c == close)
                    {
                        if (i + 1 < s.Length && s[i + 1] == close)
                        {
                            current.Append(c);
                            i++;
                            continue;
                        }
                        close = '\0';
                        continue;
                    }
                    current.Append(c);
                }
                else if (c == '[')
                    close = ']';
                else if (c == '"')
                    close = '"';
                else if (c == '.')
                {
                    parts.Add(current.ToString().Trim());
                    current.Clear();
                }
                else
                    current.Append(c);
            }
            parts.Add(current.ToString().Trim());
            if (part < 1 || part > parts.Count || parts.Count > 4)
                return string.Empty;
            return parts[parts.Count - (int)part];
        }

        #endregion
    }
}
