/*
 * Shows the upgrade prerequisites warning from Model.InstallerOptions as the screen's only text,
 * set whenever the UI language is applied.
 */
using SelsaRen.Comply.Installer.Wizardry.Base;

namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    public partial class UpgradePrerequisites : BaseInstallControl
    {
        public UpgradePrerequisites()
        {
            InitializeComponent();
        }

        #region Protected Methods

        protected override void ApplyUILanguage()
        {
            lblContent.Text = Model.InstallerOptions.UpgradePrerequsitesWarning;
        }

        #endregion
    }
}
