using System;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.Clients;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Waits while the console's job runs: closes with OK once it has ended, with Cancel when the user stops waiting.
    /// </summary>
    public class WaitWindowForm : XtraForm
    {
        private readonly Timer m_timer;

        public WaitWindowForm()
        {
            Text = "Please wait";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 110);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3, Padding = new Padding(8) };
            layout.Controls.Add(new LabelControl { Text = "Waiting for the running job to end...", AutoSize = true }, 0, 0);
            layout.Controls.Add(new MarqueeProgressBarControl { Dock = DockStyle.Fill }, 0, 1);
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right };
            layout.Controls.Add(cancel, 0, 2);
            Controls.Add(layout);
            CancelButton = cancel;

            m_timer = new Timer { Interval = 500 };
            m_timer.Tick += (s, e) =>
            {
                if (!XController.Instance.JobAlreadyRunning)
                {
                    m_timer.Stop();
                    DialogResult = DialogResult.OK;
                }
            };
            Shown += (s, e) => m_timer.Start();
            FormClosed += (s, e) => m_timer.Dispose();
        }
    }
}
