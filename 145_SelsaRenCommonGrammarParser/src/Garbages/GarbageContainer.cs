/*
 * Holds the skipped text between tokens in one of two forms: a raw string, or an array of runs of
 * identical characters. While m_garbageText is non-null it is the content and the run array is
 * ignored; reading Garbages or calling ClearExceptLineBreak converts the string into runs once and
 * drops the string. Length, Text, Empty and the line-break checks answer from whichever form is
 * live, and StringIndent returns what follows the last line break. A nullable flag caches whether
 * the string form contains a line break.
 */
using SelsaRen.Common.GrammarParser.Helpers;
using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.GrammarParser.Garbages
{
    public class GarbageContainer
    {
        public GarbageContainer()
        {
        }

        public GarbageContainer(string garbageText)
        {
            m_garbageText = garbageText;
        }

        public GarbageContainer(SimpleArray<GarbageCharSequence> garbageList, bool isClone)
        {
            if (garbageList == null)
                throw new ArgumentNullException("garbageList");

            // Drops the text form so the run array filled below becomes the live content.
            m_garbageText = null;
            if (isClone)
            {
                // With isClone each run is copied, so later changes to one container's runs do not
                // reach the other; otherwise the given array is passed to Initialize as is.
                m_garbageArray.Clear(garbageList.Length);
                for (int i = 0; i < garbageList.Length; i++)
                    m_garbageArray.Add((GarbageCharSequence)garbageList[i].Clone());
            }
            else
                m_garbageArray.Initialize(garbageList);
        }

        public bool Empty
        {
            get
            {
                if (m_garbageText != null)
                    return m_garbageText.Length == 0;
                return m_garbageArray.Length == 0;
            }
        }

        public SimpleArray<GarbageCharSequence> Garbages
        {
            get
            {
                InitializeGarbageArray();
                return m_garbageArray;
            }
        }

        public int Length
        {
            get
            {
                if (m_garbageText != null)
                    return m_garbageText.Length;

                int result = 0;
                for (int i = 0; i < m_garbageArray.Length; i++)
                    result += m_garbageArray[i].Text.Length;
                return result;
            }
        }

        internal string StringIndent
        {
            get
            {
                if (m_garbageText != null)
                {
                    // Also fills the line-break cache as a side effect. Position is -1 with no
                    // break, so the whole text is returned; text ending in a break gives an empty
                    // indent. Example: "x\n  " gives two spaces.
                    int position = m_garbageText.LastIndexOfAny(new char[] { '\r', '\n' });
                    m_isContainsLineBreak = position >= 0;
                    if (position + 1 < m_garbageText.Length)
                        return m_garbageText.Substring(position + 1);
                }
                else
                {
                    string result = string.Empty;
                    // Walks runs from the end, prepending each run's text until a line-break run;
                    // runs newline, two spaces, tab give two spaces then tab.
                    for (int i = this.Garbages.Length - 1; i >= 0; i--)
                    {
                        GarbageCharSequence garbage = this.Garbages[i];
                        if (garbage.IsLineBreak)
                            break;

                        result = string.Format(CultureInfo.InvariantCulture,
                            "{0}{1}", garbage.Text, result);
                    }
                    return result;
                }
                return string.Empty;
            }
        }

        public string Text
        {
            get
            {
                if (m_garbageText != null)
                    return m_garbageText;

                StringBuilder builder = new StringBuilder(1024);
                for (int i = 0; i < m_garbageArray.Length; i++)
                    builder.Append(m_garbageArray[i].Text);
                return builder.ToString();
            }
        }

        public void Clear()
        {
            m_garbageText = null;
            m_isContainsLineBreak = false;
            m_garbageArray.QuickClear();
        }

        public void ClearExceptLineBreak()
        {
            // Converts the text to runs first; after this m_garbageText is always null, so the
            // filter below always runs.
            if (m_garbageText != null)
                InitializeGarbageArray();

            if (m_garbageText == null)
            {
                GarbageContainer container = new GarbageContainer();
                for (int i = 0; i < m_garbageArray.Length; i++)
                {
                    if (m_garbageArray[i].IsLineBreak)
                        container.m_garbageArray.Add(m_garbageArray[i]);
                }
                // Keeps only the line-break runs, in their original order.
                m_garbageArray.Initialize(container.m_garbageArray);
            }
        }

        public object Clone()
        {
            // The text form needs no deep copy because strings are immutable.
            if (m_garbageText == null)
                return new GarbageContainer(m_garbageArray, true);
            return new GarbageContainer(m_garbageText);
        }

        public void Initialize(string text)
        {
            m_garbageArray.Clear();
            m_garbageText = text;
            // Null forces IsContainLineBreak to rescan the new text.
            m_isContainsLineBreak = null;
        }

        public void Initialize(GarbageContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            m_garbageText = container.m_garbageText;
            m_isContainsLineBreak = container.m_isContainsLineBreak;
            m_garbageArray.Initialize(container.m_garbageArray);
        }

        public bool IsContainLineBreak()
        {
            if (m_garbageText != null)
            {
                // Scans once and caches the answer for later calls.
                if (!m_isContainsLineBreak.HasValue)
                    m_isContainsLineBreak = (m_garbageText.IndexOfAny(new char[] { '\n', '\r' }) >= 0);
                return m_isContainsLineBreak.Value;
            }

            for (int i = 0; i < m_garbageArray.Length; i++)
            {
                if (m_garbageArray[i].IsLineBreak)
                    return true;
            }
            return false;
        }

        public override string ToString()
        {
            return Helpers.StringHelper.GetPrintableText(Text);
        }

        private void InitializeGarbageArray()
        {
            // Null or empty text leaves no runs and switches to the array form, which stays empty.
            if (string.IsNullOrEmpty(m_garbageText))
            {
                m_garbageText = null;
                return;
            }

            // Splits the text into runs: "  \r\n" yields (' ',2), ('\r',1), ('\n',1). The loop
            // only emits a run when the character changes, so the last run is added after it.
            char c = m_garbageText[0];
            int index = 1;
            int count = 1;
            while (index < m_garbageText.Length)
            {
                if (m_garbageText[index] == c)
                {
                    ++index;
                    ++count;
                }
                else
                {
                    m_garbageArray.Add(new GarbageCharSequence(c, count));
                    c = m_garbageText[index];
                    count = 1;
                    ++index;
                }
            }
            m_garbageArray.Add(new GarbageCharSequence(c, count));
            // From here on the run array is the live form.
            m_garbageText = null;
        }

        /// <summary>
        /// Readonly and reused; conversions and clears change its contents, never the reference.
        /// </summary>
        private readonly SimpleArray<GarbageCharSequence> m_garbageArray =
            new SimpleArray<GarbageCharSequence>();
        /// <summary>
        /// When non-null this is the whole content, and Empty, Length and Text do not consult
        /// m_garbageArray.
        /// </summary>
        private string m_garbageText;
        /// <summary>
        /// Null means the flag has not been computed yet for the current text.
        /// </summary>
        private bool? m_isContainsLineBreak;
    }
}
