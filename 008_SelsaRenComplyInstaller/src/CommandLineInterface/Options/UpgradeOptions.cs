/*
 * Upgrade reuses every install option and the install mapping. Validate always returns true, so no
 * checks run, and the resulting settings are flagged as an upgrade.
 */
using SelsaRen.Comply.Installer.Installation.Model;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    public class UpgradeOptions : InstallOptions
    {
        public UpgradeOptions()
        {
        }

        public override bool Validate()
        {
            return true;
        }

        public override InstallerOptions GetInstallerOptions()
        {
            var options = base.GetInstallerOptions();
            options.IsUpgrade = true;
            return options;
        }
    }
}
