/*
 * Extends RichTextBox with a private ScrollHelper that other code reaches through the
 * OnSetScrollInfo event, whose add and remove go straight to the helper. The helper is asked to
 * sync once the native handle exists and after every text change. It sees every window message
 * after the base control has handled it, and SetScroll passes a requested position to it.
 */
namespace SelsaRen.Common.Metro.UI.Controls
{
    using SelsaRen.Common.Metro.Classes;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal class MetroRichTextBox : RichTextBox
    {
        private ScrollHelper m_scrollHelper = new ScrollHelper();

        public event ScrollHelper.SetScrollInfoDelegate OnSetScrollInfo
        {
            add
            {
                this.m_scrollHelper.OnSetScrollInfo += value;
            }
            remove
            {
                this.m_scrollHelper.OnSetScrollInfo -= value;
            }
        }

        public MetroRichTextBox()
        {
            this.BorderStyle = BorderStyle.None;
        }

        public void SetScroll(int pos)
        {
            this.m_scrollHelper.SetScroll(this, pos);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.m_scrollHelper.SyncScroll(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(MetroColorScheme.ComponentBorder))
            {
                e.Graphics.DrawRectangle(pen, this.Bounds);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.m_scrollHelper.SyncScroll(this);
        }

        protected override void WndProc(ref Message m)
        {
            // Base runs first so the helper inspects the message after the control has acted on
            // it.
            base.WndProc(ref m);
            this.m_scrollHelper.WndProcHandler(ref m, this);
        }
    }
}
