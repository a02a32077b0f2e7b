namespace FastColoredTextBoxNS.Controls
{
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using FastColoredTextBoxNS.Source;
    using SelsaRen.Common.Metro.UI.Controls;

    /// <summary>
    /// The text box of the large-file editor. It shows one file window at a time, bound through
    /// OpenBindingStream, and lets its SelectionManager handle selections that span windows.
    /// </summary>
    public class EnhancedTextBox : FastColoredTextBox
    {
        public EnhancedTextBox()
        {
            SelectionManager = new SelectionManager(this);
        }

        public SelectionManager SelectionManager { get; private set; }

        /// <summary>
        /// The outer horizontal scroll bar that stands for the text box's own.
        /// </summary>
        public AxMetroScrollBar HScrollBar { get; set; }

        public void SetSelection(Place start, Place end)
        {
            Selection.BeginUpdate();
            Selection.Start = start;
            Selection.End = end;
            Selection.EndUpdate();
            Invalidate();
        }

        /// <summary>
        /// Shows a file window: source is filled from the window's bytes and becomes the text
        /// source.
        /// </summary>
        public void OpenBindingStream(Stream stream, Encoding encoding, EnhancedFileTextSource source)
        {
            source.OpenStream(stream, encoding);
            TextSource = source;

            LineInsertedEventArgs e = new LineInsertedEventArgs(0, source.Count);
            e.Loading = true;
            RaiseLineInserted(e);
            Invalidate();
        }

        public byte[] GetTextBytes(Encoding encoding)
        {
            EnhancedFileTextSource source = TextSource as EnhancedFileTextSource;
            if (source != null)
            {
                return source.GetTextBytes(encoding);
            }
            return encoding.GetBytes(Text);
        }

        public void GoToLine(Place place)
        {
            Place p = ClampPlace(place);
            SetSelection(p, p);
            DoCaretVisible();
        }

        /// <summary>
        /// Copies the selection as it stands, even one that spans windows.
        /// </summary>
        public void ForceCopy()
        {
            base.Copy();
        }

        public override void Copy()
        {
            if (!SelectionManager.DoCopy())
            {
                base.Copy();
            }
        }

        public override void Cut()
        {
            if (!SelectionManager.DoCut())
            {
                base.Cut();
            }
        }

        public override void Paste()
        {
            if (!SelectionManager.DoPaste())
            {
                base.Paste();
            }
        }

        /// <summary>
        /// Pastes, then runs callback, if any, on the UI thread.
        /// </summary>
        public void Paste(Action callback)
        {
            try
            {
                Paste();
            }
            finally
            {
                if (callback != null)
                {
                    BeginInvoke(callback);
                }
            }
        }

        public override void SelectAll()
        {
            SelectionManager.DoSelectAll(base.SelectAll);
        }

        public void CopyAll()
        {
            SelectAll();
            Copy();
        }

        public override void OnTextChanged(Range r)
        {
            EnhancedFileTextSource source = TextSource as EnhancedFileTextSource;
            if (source != null)
            {
                source.MarkChanged();
            }
            base.OnTextChanged(r);
        }
    }
}
