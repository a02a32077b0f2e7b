using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Controls.DatabaseArchiving;

namespace SelsaRen.Audit.UI.Shared.Forms
{
    /// <summary>
    /// The database archiving dialog, opened by the main form: hosts the archiving page; Archive starts
    /// the run, and the dialog cannot be closed while it runs.
    /// </summary>
    public class DatabaseArchivingForm : Form
    {
        private readonly DatabaseArchiving m_archiving = new DatabaseArchiving { Dock = DockStyle.Fill };
        private bool m_running;

        public DatabaseArchivingForm()
        {
            Text = "Database archiving";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(600, 400);

            var archive = new Button { Text = "Archive" };
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(close);
            buttons.Controls.Add(archive);
            Controls.Add(m_archiving);
            Controls.Add(buttons);
            CancelButton = close;

            archive.Click += (s, e) => m_archiving.IsProgressStarted = true;
            m_archiving.ProcessFinished += finished =>
            {
                m_running = !finished;
                if (IsHandleCreated)
                    BeginInvoke((MethodInvoker)(() => archive.Enabled = close.Enabled = finished));
            };
            FormClosing += (s, e) => e.Cancel = m_running;
        }
    }
}
