/*
 * Builds the page that tells the user a newer version exists. The constructor compares the running
 * version with the manifest's available version and chooses between two layouts: a major update
 * shows the warning icon and eligibility text, and any other update shows the free-upgrade line
 * instead. The release-notes and warning labels share one click handler that opens the clicked
 * link.
 */
using System;
using System.Diagnostics;
using DevExpress.Utils;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Logging;
using Resources = SelsaRen.Common.UpdaterService.Properties.Resources;
using GuiStrings = SelsaRen.Common.UpdaterService.Properties.GuiStrings;

namespace SelsaRen.Common.UpdaterService.UI
{
    public partial class NewVersionPage : XtraUserControl
    {
        public NewVersionPage(string productName, string currentVersion, ManifestDetails md, bool forAddin)
        {
            InitializeComponent();
            lblFreeUpgrade.Text = GuiStrings.ThisIsAFreeUpgrade;
            lblWarning.Text = string.Format(GuiStrings.EligibilityWarning, UpdaterRebranding.SalesEmail);

            m_manifest = md;

            // Both strings must parse as System.Version, for example "3.1"; otherwise the
            // constructor throws and the page is never built.
            Version curVersion = new Version(currentVersion);
            Version avlVersion = new Version(m_manifest.AvailableVersion);

            // Only the major number decides. Current 3.9 with available 4.0 is major, and 3.1 with
            // 3.5 is minor. An available major lower than the current one also counts as minor.
            m_isMajorUpdate = curVersion.Major < avlVersion.Major;

            lblReleaseNotes.Text = String.Format("<href={0}>Release Notes</href>", BuildReleaseNoteLink(productName));
            if (m_isMajorUpdate)
            {
                pbxWarning.Image = Resources.Warning_medium;
                pbxWarningControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutEligibility.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutFreeUpgrade.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                
            }
            else
            {
                pbxWarningControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutEligibility.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutFreeUpgrade.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            lblNewVersionLabel.Text = String.Format(GuiStrings.NewVersionIsAvailable, m_isMajorUpdate ? GuiStrings.Major : GuiStrings.Minor, avlVersion.Major, avlVersion.Minor);
            lblCurrentVersionLabel.Text = string.Format(GuiStrings.CurrentVersion, curVersion.Major, curVersion.Minor);
        }

        /// <summary>
        /// Takes the text after the first space and removes any remaining spaces, for example "
        /// Suite Report Tool " becomes "ReportTool". A name with no space is used whole.
        /// </summary>
        private string BuildReleaseNoteLink(string productName)
        {
            productName = productName.Trim();

            int nSpaceIndex = productName.IndexOf(" ");

            if (nSpaceIndex > 0)
            {
                string productNameSecond = productName.Substring(nSpaceIndex + 1);

                productNameSecond = productNameSecond.Replace(" ", string.Empty);

                return string.Format(UpdaterRebranding.ReleaseNotesLink, productNameSecond);
            }
            
            return string.Format(UpdaterRebranding.ReleaseNotesLink, productName);
        }
        
        private void lbl_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            try
            {
                // A missing or non-string link opens nothing. Errors from starting the process are
                // logged here rather than rethrown.
                string link = e.Link as string;
                if (string.IsNullOrEmpty(link))
                    return;

                Process.Start(link);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
        }
    }
}
