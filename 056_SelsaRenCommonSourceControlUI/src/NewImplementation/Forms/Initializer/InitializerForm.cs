// The small progress window Initializer shows on its own thread.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer
{
    public class InitializerForm : Form
    {
        private readonly Label m_caption;
        private readonly Action m_waiter;

        public InitializerForm(string text, Action waiter)
        {
            m_waiter = waiter;
            m_caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = text };
            Controls.Add(m_caption);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(320, 80);
            Shown += (sender, e) =>
            {
                m_waiter();
                Close();
            };
        }

        public void SetCaption(string caption)
        {
            m_caption.Text = caption;
        }
    }
}
