using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace SelsaRen.Discover.UI
{
    /// <summary>
    /// The wait form shown while servers are being connected to: a progress panel with a caption and a description.
    /// </summary>
    public class WaitForm3 : WaitForm
    {
        private readonly ProgressPanel m_progressPanel = new ProgressPanel { Dock = DockStyle.Fill, Caption = "Please wait", Description = "Connecting to servers..." };

        public WaitForm3()
        {
            ClientSize = new Size(260, 70);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Controls.Add(m_progressPanel);
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            m_progressPanel.Caption = caption;
        }

        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            m_progressPanel.Description = description;
        }
    }
}
