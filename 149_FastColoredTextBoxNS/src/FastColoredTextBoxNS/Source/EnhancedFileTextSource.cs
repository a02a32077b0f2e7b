namespace FastColoredTextBoxNS.Source
{
    using System.IO;
    using System.Text;
    using FastColoredTextBoxNS.Controls;
    using FastColoredTextBoxNS.Reader;

    /// <summary>
    /// The lines of one file window. In find mode the indexer takes global line numbers and reads
    /// them through the on-disk editor, so a search can run over the whole file.
    /// </summary>
    public class EnhancedFileTextSource : TextSource
    {
        private readonly OnDiskEditor m_onDiskEditor;

        private string m_newLine = "\n";

        private bool m_isChanged;

        public EnhancedFileTextSource(FastColoredTextBox currentTB, OnDiskEditor onDiskEditor)
            : base(currentTB)
        {
            m_onDiskEditor = onDiskEditor;
        }

        public bool IsFindMode { get; set; }

        public override Line this[int i]
        {
            get
            {
                if (IsFindMode)
                {
                    return m_onDiskEditor.GetLine(i);
                }
                return base[i];
            }
        }

        /// <summary>
        /// Loads the lines from a block of the file.
        /// </summary>
        public void OpenStream(Stream stream, Encoding encoding)
        {
            string text;
            using (StreamReader sr = new StreamReader(stream, encoding))
            {
                text = sr.ReadToEnd();
            }

            m_newLine = text.Contains("\r\n") ? "\r\n" : "\n";

            ClearLines();
            foreach (string part in text.Split('\n'))
            {
                InsertLine(Count, new Line(part.EndsWith("\r") ? part.Substring(0, part.Length - 1) : part));
            }

            m_isChanged = false;
            Manager.ClearHistory();
        }

        public bool IsChanged()
        {
            return m_isChanged;
        }

        internal void MarkChanged()
        {
            m_isChanged = true;
        }

        public byte[] GetTextBytes(Encoding encoding)
        {
            return GetTextBytes(encoding, 0, Count, false);
        }

        /// <summary>
        /// Encodes lines from start up to, not including, end. With newLineAfterEach every line
        /// ends with a line break, so the block holds end - start of them; otherwise the lines are
        /// joined and the last has none.
        /// </summary>
        public byte[] GetTextBytes(Encoding encoding, int start, int end, bool newLineAfterEach)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = start; i < end && i < Count; i++)
            {
                if (i > start && !newLineAfterEach)
                {
                    sb.Append(m_newLine);
                }
                sb.Append(LocalLine(i).Text);
                if (newLineAfterEach)
                {
                    sb.Append(m_newLine);
                }
            }
            return encoding.GetBytes(sb.ToString());
        }

        public void ForceDispose()
        {
            ClearLines();
            Dispose();
        }
    }
}
