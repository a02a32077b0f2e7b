using DevExpress.XtraWaitForm;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Forms
{
    /// <summary>
    /// The wait form PleaseWait shows over the main window: a caption and a description above a
    /// moving progress bar.
    /// </summary>
    public class WaitDialog : WaitForm
    {
        private readonly ProgressPanel m_panel = new ProgressPanel { Dock = DockStyle.Fill };

        public WaitDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ClientSize = new Size(260, 70);
            Controls.Add(m_panel);
        }

        public override void SetCaption(string caption)
        {
            m_panel.Caption = caption;
        }

        public override void SetDescription(string description)
        {
            m_panel.Description = description;
        }
    }
}
