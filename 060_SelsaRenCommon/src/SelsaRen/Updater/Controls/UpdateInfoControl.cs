using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Logging;

namespace SelsaRen.Updater.Controls
{
    /// <summary>
    /// Shows one available update (product, version, date, size and release notes link) with a
    /// Download button; DownloadClick tells whether the shown update is a patch.
    /// </summary>
    public class UpdateInfoControl : UserControl
    {
        private readonly Label m_lblTitle;
        private readonly Label m_lblDetails;
        private readonly LinkLabel m_lnkReadme;
        private readonly Button m_btnDownload;
        private ReleaseInfo m_releaseInfo;
        private UpdateType m_updateType;

        public UpdateInfoControl()
        {
            m_lblTitle = new Label { AutoSize = true, Font = new Font(Font, FontStyle.Bold), Location = new Point(0, 0) };
            m_lblDetails = new Label { AutoSize = true, Location = new Point(0, 20) };
            m_lnkReadme = new LinkLabel { AutoSize = true, Text = "Release notes", Location = new Point(0, 40) };
            m_lnkReadme.LinkClicked += OnReadmeClicked;
            m_btnDownload = new Button { Text = "Download", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            m_btnDownload.Location = new Point(Width - m_btnDownload.Width, 0);
            m_btnDownload.Click += (s, e) => DownloadClick?.Invoke(m_updateType == UpdateType.Patch);
            Controls.Add(m_lblTitle);
            Controls.Add(m_lblDetails);
            Controls.Add(m_lnkReadme);
            Controls.Add(m_btnDownload);
        }

        public event Action<bool> DownloadClick;

        public void SetData(ReleaseInfo releaseInfo, UpdateType updateType)
        {
            m_releaseInfo = releaseInfo;
            m_updateType = updateType;
            if (releaseInfo == null)
            {
                m_lblTitle.Text = string.Empty;
                m_lblDetails.Text = string.Empty;
                m_lnkReadme.Visible = false;
                m_btnDownload.Enabled = false;
                return;
            }

            m_lblTitle.Text = string.Format("{0} {1} ({2})", releaseInfo.ProductName, releaseInfo.SystemVersion, updateType);
            m_lblDetails.Text = string.Format("Released {0:d}, {1} MB", releaseInfo.PublishDate, releaseInfo.DownloadSizeInMb);
            m_lnkReadme.Visible = !string.IsNullOrEmpty(releaseInfo.ReadmeURL);
            m_btnDownload.Enabled = !string.IsNullOrEmpty(releaseInfo.DownloadURL);
        }

        private void OnReadmeClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(m_releaseInfo.ReadmeURL);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
    }
}
