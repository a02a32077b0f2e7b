using System;
using System.Windows.Forms;

namespace SelsaRen.Common.Metro.Classes
{
    /// <summary>
    /// Reads the vertical scroll state of a text box (range in lines, page, first visible line)
    /// and reports it, so a separate scroll bar can follow the text; SetScroll scrolls the text to
    /// a line.
    /// </summary>
    public class ScrollHelper
    {
        private const int WM_VSCROLL = 0x0115;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SIZE = 0x0005;

        public delegate void SetScrollInfoDelegate(int min, int max, uint page, int pos, bool showScroll);

        public event SetScrollInfoDelegate OnSetScrollInfo;

        public void SetScroll(TextBoxBase textBox, int pos)
        {
            if (textBox.Lines.Length == 0)
            {
                return;
            }

            int line = Math.Max(0, Math.Min(pos, textBox.Lines.Length - 1));
            int start = textBox.SelectionStart;
            int length = textBox.SelectionLength;
            // Scrolling to the last line first puts the wanted line at the top of the view.
            textBox.Select(textBox.TextLength, 0);
            textBox.ScrollToCaret();
            textBox.Select(textBox.GetFirstCharIndexFromLine(line), 0);
            textBox.ScrollToCaret();
            textBox.Select(start, length);
            SyncScroll(textBox);
        }

        public void SyncScroll(TextBoxBase textBox)
        {
            if (OnSetScrollInfo == null)
            {
                return;
            }

            int lineCount = Math.Max(1, textBox.Lines.Length);
            int lineHeight = Math.Max(1, textBox.Font.Height);
            int page = Math.Max(1, textBox.ClientSize.Height / lineHeight);
            int firstVisible = textBox.IsHandleCreated && textBox.TextLength > 0
                ? textBox.GetLineFromCharIndex(textBox.GetCharIndexFromPosition(new System.Drawing.Point(1, 1)))
                : 0;
            OnSetScrollInfo(0, lineCount - 1, (uint)page, firstVisible, textBox.Multiline && lineCount > page);
        }

        /// <summary>
        /// Messages that can move the text (scrolling, the wheel, keys, resizing) re-sync the
        /// scroll state.
        /// </summary>
        public void WndProcHandler(ref Message m, TextBoxBase textBox)
        {
            switch (m.Msg)
            {
                case WM_VSCROLL:
                case WM_MOUSEWHEEL:
                case WM_KEYDOWN:
                case WM_SIZE:
                    SyncScroll(textBox);
                    break;
            }
        }
    }
}
