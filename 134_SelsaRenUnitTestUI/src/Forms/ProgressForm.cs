using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Shows a message while the work runs in the background, then hands its result (or its failure) back on the window's thread
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly Func<bool> m_work;
        private readonly Action<bool> m_done;
        private readonly Action<AggregateException> m_failed;

        public ProgressForm(string message, Func<bool> work, Action<bool> done, Action<AggregateException> failed)
        {
            m_work = work;
            m_done = done;
            m_failed = failed;

            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Bottom });
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Text = message;
            ClientSize = new Size(360, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Task.Factory.StartNew(m_work).ContinueWith(task =>
                BeginInvoke((Action)(() =>
                {
                    if (task.IsFaulted)
                        m_failed(task.Exception);
                    else
                        m_done(task.Result);
                })));
        }
    }
}
