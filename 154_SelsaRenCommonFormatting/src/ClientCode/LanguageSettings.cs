/*
 * Wraps a block of text as a string literal for a target language: each line has the quote found
 * in the prefix escaped, the lines are rejoined with a separator, and the prefix and suffix go
 * around the whole. LanguageSettings holds one language's values. The static CopyCodeAs does the
 * work. CopySql feeds it the instance's values and falls back to the input on any error.
 */
using System;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Formatting.ClientCode
{
    [Serializable]
    public class LanguageSettings
    {
        private string m_escapeCharsForQuotes;
        private bool m_isEnable;
        /// <summary>
        /// Length threshold passed to CopyCodeAs: text shorter than this is joined with single
        /// spaces instead of the line separator.
        /// </summary>
        private int m_lengthLimit;
        private string m_lineSeparator;
        private string m_name;
        private string m_prefix;
        private string m_suffix;

        public LanguageSettings(string name,
                                string prefix,
                                string suffix,
                                string lineSeparator,
                                string escapeCharsForQuotes,
                                int lengthLimit,
                                bool isEnable)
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
        /// Copies all seven fields from item; a null item throws ArgumentNullException.
        /// </summary>
        public LanguageSettings(LanguageSettings item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            m_name = item.Name;
            m_prefix = item.Prefix;
            m_suffix = item.Suffix;
            m_lineSeparator = item.LineSeparator;
            m_escapeCharsForQuotes = item.EscapeCharsForQuotes;
            m_lengthLimit = item.LengthLimit;
            m_isEnable = item.IsEnable;
        }

        /// <summary>
        /// Leaves the strings null and LengthLimit at -1, so no text is ever short enough to be put
        /// on one line; with the null Prefix, CopySql returns its input unchanged.
        /// </summary>
        public LanguageSettings()
        {
            m_name = null;
            m_prefix = null;
            m_suffix = null;
            m_lineSeparator = null;
            m_lengthLimit = -1;
            m_isEnable = false;
        }

        public string EscapeCharsForQuotes
        {
            get { return m_escapeCharsForQuotes; }
            set { m_escapeCharsForQuotes = value; }
        }

        public bool IsEnable
        {
            get { return m_isEnable; }
            set { m_isEnable = value; }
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

        /// <summary>
        /// Only text, prefix and suffix must be non-null; a null lineSeparator appends nothing
        /// between lines. Empty text yields just the prefix followed by the suffix.
        /// </summary>
        public static string CopyCodeAs(string text, string prefix, string suffix, string lineSeparator, string escapeCharacter, int copyAtOneLine)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            if (prefix == null)
            {
                throw new ArgumentNullException("prefix");
            }

            if (suffix == null)
            {
                throw new ArgumentNullException("suffix");
            }

            StringBuilder result = new StringBuilder(text.Length + prefix.Length + suffix.Length);

            result.Append(prefix);

            // The first single or double quote in the prefix decides which quote is escaped; a
            // prefix without either disables escaping.
            string escapeQuoteType = null;
            foreach (char ch in prefix)
            {
                if (ch == '\'' || ch == '\"')
                {
                    escapeQuoteType = new string(ch, 1);
                    break;
                }
            }
            // The replacement is the escape characters followed by the quote. For example, a
            // prefix starting with a double quote and a single backslash as escape characters turn
            // each double quote inside a line into a backslash plus a double quote. A null
            // escapeCharacter concatenates as empty, so the quote is replaced by itself.
            escapeCharacter += escapeQuoteType;
            bool isFirstLine = true;
            using (StringReader reader = new StringReader(text))
            {
                // Example: with copyAtOneLine 80, the text "a", a line break, "b" is under 80
                // characters, so it becomes prefix, a, space, b, suffix; a limit of 0 or below
                // never applies.
                if (text.Length < copyAtOneLine)
                {
                    lineSeparator = " ";
                }

                while (true)
                {
                    // ReadLine splits on CR, LF or CR LF and yields no extra empty line for a
                    // trailing break, so the text's own line endings are replaced, not kept.
                    string line = reader.ReadLine();

                    if (line == null)
                    {
                        break;
                    }
                    if (!isFirstLine)
                    {
                        result.Append(lineSeparator);
                    }
                    if (escapeQuoteType != null)
                    {
                        line = line.Replace(escapeQuoteType, escapeCharacter);
                    }
                    result.Append(line);
                    isFirstLine = false;
                }
            }
            result.Append(suffix);

            return result.ToString();
        }

        /// <summary>
        /// Any exception from CopyCodeAs, such as from a null Prefix or Suffix, is logged and the
        /// selected text is returned unchanged; a null selectedText therefore comes back as null.
        /// </summary>
        public string CopySql(string selectedText)
        {
            string copiedText;
            try
            {
                copiedText = CopyCodeAs(selectedText, Prefix, Suffix, LineSeparator, EscapeCharsForQuotes, LengthLimit);
            }
            catch (Exception exception)
            {
                FormattingLogger.Instance.Info("Error performing Copy code as; ");
                FormattingLogger.Instance.Exception(exception);
                copiedText = selectedText;
            }

            return copiedText;
        }
    }
}
