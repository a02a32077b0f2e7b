/*
 * Describes how to wrap selected SQL text as a string literal for one target language, and
 * performs that wrapping. CopySql passes the instance's prefix, suffix, line separator, escape
 * text and length limit to the static CopyCodeAs. CopyCodeAs emits the prefix, then each line with
 * the prefix's first quote character escaped, joined by the separator, then the suffix. Any
 * exception on that path is logged and the original selection is returned instead.
 */
using System;
using System.IO;
using System.Text;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.ClientCode
{
    [Serializable]
    public class LanguageSettings
    {
        private string m_name;
        private string m_prefix;
        private string m_suffix;
        private string m_lineSeparator;
        private string m_escapeCharsForQuotes;
        /// <summary>
        /// Compared against the full text length in CopyCodeAs: a text shorter than this is joined
        /// with single spaces instead of the line separator.
        /// </summary>
        private int m_lengthLimit;
        private bool m_isEnable;

        public LanguageSettings(string name, string prefix, string suffix, string lineSeparator, string escapeCharsForQuotes, int lengthLimit, bool isEnable)
        {
            m_name = name;
            m_prefix = prefix;
            m_suffix = suffix;
            m_lineSeparator = lineSeparator;
            m_escapeCharsForQuotes = escapeCharsForQuotes;
            m_lengthLimit = lengthLimit;
            m_isEnable = isEnable;
        }

        /// <summary>
        /// Copies every field value from item, so later property changes on either instance do not
        /// affect the other.
        /// </summary>
        public LanguageSettings(LanguageSettings item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            m_name = item.Name;
            m_prefix = item.Prefix;
            m_suffix = item.Suffix;
            m_lineSeparator = item.LineSeparator;
            m_escapeCharsForQuotes = item.EscapeCharsForQuotes;
            m_lengthLimit = item.LengthLimit;
            m_isEnable = item.IsEnable;
        }

        public LanguageSettings()
        {
            m_name = null;
            m_prefix = null;
            m_suffix = null;
            m_lineSeparator = null;
            // -1 disables the one-line rule, since no text length is below it. Prefix and suffix
            // stay null here, so CopySql on such an instance returns its input unchanged.
            m_lengthLimit = -1;
            m_isEnable = false;
        }

		public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

		public string Prefix
        {
            get { return m_prefix; }
            set { m_prefix = value; }
        }

		public string Suffix
        {
            get { return m_suffix; }
            set { m_suffix = value; }
        }

		public string EscapeCharsForQuotes
        {
            get { return m_escapeCharsForQuotes; }
            set { m_escapeCharsForQuotes = value; }
        }

		public int LengthLimit
        {
            get { return m_lengthLimit; }
            set { m_lengthLimit = value; }
        }

		public string LineSeparator
        {
            get { return m_lineSeparator; }
            set { m_lineSeparator = value; }
        }

		public bool IsEnable
        {
            get { return m_isEnable; }
            set { m_isEnable = value; }
        }

		/// <summary>
		/// Never throws: a null text, prefix or suffix, or any other failure inside CopyCodeAs, is
		/// logged through FormattingLogger and the selection is returned as passed in.
		/// </summary>
		public string CopySql(string selectedText)
        {
            try
            {
				// Modify the select text to be copied
                return CopyCodeAs(selectedText, Prefix, Suffix, LineSeparator, EscapeCharsForQuotes, LengthLimit);
            }
            catch (Exception e)
            {
                FormattingLogger.Instance.Info("Error performing Copy code as; ");
                FormattingLogger.Instance.Exception(e);
                return selectedText;
            }
        }

		/// <param name="text">The text</param>
		/// <param name="prefix">The prefix</param>
		/// <param name="suffix">The suffix</param>
		/// <param name="lineSeparator">The line separator</param>
		/// <param name="escapeCharacter">The escape character</param>
		/// <param name="copyAtOneLine">The copy at one line</param>
		/// <exception cref="ArgumentNullException"><b>text</b>, <b>prefix</b> or <b>suffix</b> is <c>null</c>.</exception>
		public static string CopyCodeAs(string text, string prefix, string suffix, string lineSeparator, string escapeCharacter, int copyAtOneLine)
        {
            // Only these three are checked. A null lineSeparator appends nothing between lines,
            // and a null escapeCharacter concatenates to just the quote, so quotes are then
            // replaced by themselves.
            if (text == null)
                throw new ArgumentNullException("text");

            if (prefix == null)
                throw new ArgumentNullException("prefix");

            if (suffix == null)
                throw new ArgumentNullException("suffix");

            StringBuilder result = new StringBuilder(text.Length + prefix.Length + suffix.Length);
            result.Append(prefix);
            string quote = null;

            // The first single or double quote in the prefix is taken as the literal's delimiter;
            // for a prefix such as sql = " it is the double quote. If the prefix has none, quote
            // stays null and no escaping happens at all.
            foreach (char ch in prefix)
            {
                if (ch == '\'' || ch == '\"')
                {
                    quote = new string(ch, 1);
                    break;
                }
            }
            
            // The escape text becomes escape-plus-quote, which then replaces each quote in every
            // line; with a backslash as escape and a double-quote delimiter, each double quote
            // becomes backslash followed by the quote.
            escapeCharacter += quote;
            bool firstLine = true;
            using (StringReader reader = new StringReader(text))
            {
                // Checked against the whole text including line breaks: with copyAtOneLine 80, a
                // 50-character two-line text is joined by a space, while a 120-character one keeps
                // the configured separator.
                if (text.Length < copyAtOneLine)
                {
                    lineSeparator = " ";
                }
                string line;
                // ReadLine splits on carriage return, line feed or both and drops the terminators,
                // so a trailing line break adds no empty line.
                while ((line = reader.ReadLine()) != null)
                {
                    // The separator goes before every line but the first, so it never sits next to
                    // the prefix or suffix.
                    if (!firstLine)
                    {
                        result.Append(lineSeparator);
                    }
                    if (quote != null)
                    {
                        line = line.Replace(quote, escapeCharacter);
                    }
                    result.Append(line);
                    firstLine = false;
                }               
            }

            result.Append(suffix);
            return result.ToString();
        }
    }
}
