namespace FastColoredTextBoxNS.Controls
{
    using System;
    using System.Collections.Generic;
    using FastColoredTextBoxNS.EventArguments;
    using FastColoredTextBoxNS.Reader;

    /// <summary>
    /// Keeps a selection that spans file windows (set by select all over several windows) and
    /// hands copy, cut, paste and select all to the on-disk editor while one is kept. A selection
    /// inside the shown window is left to the text box.
    /// </summary>
    public class SelectionManager
    {
        private readonly EnhancedTextBox m_textBox;

        private FileWindow m_activeWindow;

        private DoCopyEventArgs m_span;

        private bool m_selectingAll;

        public event EventHandler<DoCopyEventArgs> Copy;

        public event EventHandler<DoCutEventArgs> Cut;

        public event EventHandler<DoPasteEventArgs> Paste;

        public event EventHandler<DoSelectAllEventArgs> SelectAll;

        public SelectionManager(EnhancedTextBox textBox)
        {
            m_textBox = textBox;
        }

        /// <summary>
        /// Windows cut out of the document, pasted back as they are.
        /// </summary>
        public List<FileWindow> ClipboardContents { get; set; }

        /// <summary>
        /// A new selection in the shown window ends the kept span.
        /// </summary>
        public void UpdateSelection(FileWindow activeWindow, Range range)
        {
            m_activeWindow = activeWindow;

            if (!m_selectingAll)
            {
                m_span = null;
            }
        }

        internal bool DoCopy()
        {
            if (m_span == null || Copy == null)
            {
                return false;
            }

            Copy(this, new DoCopyEventArgs
            {
                ClipboardWindow1 = m_span.ClipboardWindow1,
                ClipboardWindow2 = m_span.ClipboardWindow2,
                ClipboardIndex1 = m_span.ClipboardIndex1,
                ClipboardIndex2 = m_span.ClipboardIndex2
            });
            return true;
        }

        internal bool DoCut()
        {
            if (m_span == null || Cut == null)
            {
                return false;
            }

            DoCopyEventArgs span = m_span;
            m_span = null;
            Cut(this, new DoCutEventArgs
            {
                ClipboardWindow1 = span.ClipboardWindow1,
                ClipboardWindow2 = span.ClipboardWindow2,
                ClipboardIndex1 = span.ClipboardIndex1,
                ClipboardIndex2 = span.ClipboardIndex2
            });
            return true;
        }

        internal bool DoPaste()
        {
            if (ClipboardContents == null || ClipboardContents.Count == 0 || m_activeWindow == null || Paste == null)
            {
                return false;
            }

            Paste(this, new DoPasteEventArgs { Window1 = m_activeWindow, Index1 = m_textBox.ClampPlace(m_textBox.Selection.Start) });
            return true;
        }

        /// <summary>
        /// Asks the on-disk editor whether select all spans several windows, then runs
        /// selectShown, which selects what the text box shows, without losing the span.
        /// </summary>
        internal void DoSelectAll(Action selectShown)
        {
            DoSelectAllEventArgs e = new DoSelectAllEventArgs();
            if (SelectAll != null)
            {
                SelectAll(this, e);
            }

            m_selectingAll = true;
            try
            {
                selectShown();
            }
            finally
            {
                m_selectingAll = false;
            }

            m_span = e.WindowsingMode ? e : null;
        }
    }
}
