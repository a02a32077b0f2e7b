namespace FastColoredTextBoxNS.Reader
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Reads a whole document window by window: edited windows from memory, the others from the
    /// file.
    /// </summary>
    public class DocumentTextReader : TextReader
    {
        private readonly List<FileWindow> m_windows;

        private readonly Encoding m_encoding;

        private int m_nextWindow;

        private string m_current = string.Empty;

        private int m_position;

        public DocumentTextReader(List<FileWindow> windows, Encoding encoding)
        {
            m_windows = windows;
            m_encoding = encoding;
        }

        public override int Peek()
        {
            if (!Fill())
            {
                return -1;
            }
            return m_current[m_position];
        }

        public override int Read()
        {
            if (!Fill())
            {
                return -1;
            }
            return m_current[m_position++];
        }

        /// <summary>
        /// Moves to the next non-empty window once the current one is read.
        /// </summary>
        private bool Fill()
        {
            while (m_position >= m_current.Length)
            {
                if (m_nextWindow >= m_windows.Count)
                {
                    return false;
                }

                FileWindow window = m_windows[m_nextWindow++];
                using (StreamReader sr = new StreamReader(window.GetDataStream(false), m_encoding))
                {
                    m_current = sr.ReadToEnd();
                }
                m_position = 0;
            }
            return true;
        }
    }
}
