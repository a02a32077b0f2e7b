using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UpdaterService.Properties;

namespace SelsaRen.Common.UpdaterService.UI
{
    public class ProgressPage : XtraUserControl
    {
        private readonly AppUpdaterEx m_updater;
        private readonly Label lblMessage;
        private readonly ProgressBar progressBar;

        public ProgressPage(string message)
        {
            lblMessage = new Label { Dock = DockStyle.Top, Height = 40, Text = message };
            progressBar = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee };
            Controls.Add(progressBar);
            Controls.Add(lblMessage);
        }

        public ProgressPage(AppUpdaterEx updater)
            : this(GuiStrings.DownloadingTheNewVersion)
        {
            m_updater = updater;
            progressBar.Style = ProgressBarStyle.Continuous;
            m_updater.OnDownloadProgress += OnDownloadProgress;
        }

        public void CancelDownload()
        {
            if (m_updater != null)
                m_updater.CancelDownload();
        }

        private void OnDownloadProgress(int progress)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new AppUpdaterEx.DownloadProgress(OnDownloadProgress), progress);
                return;
            }
            progressBar.Value = System.Math.Max(progressBar.Minimum, System.Math.Min(progressBar.Maximum, progress));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_updater != null)
                m_updater.OnDownloadProgress -= OnDownloadProgress;
            base.Dispose(disposing);
        }
    }
}
