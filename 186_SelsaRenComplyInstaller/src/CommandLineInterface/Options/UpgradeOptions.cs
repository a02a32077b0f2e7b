/*
 * Adds an Upgrade command-line verb that accepts any input in Validate and reuses the base install
 * options, switching on only the upgrade flag.
 */
using SelsaRen.Comply.Installer.Installation.Model;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    /// <summary>
    /// Install options that run the installer in upgrade mode.
    /// </summary>
    [CommandLine.Verb("Upgrade", HelpText = "Upgrade components.")]
    public class UpgradeOptions : InstallOptions
    {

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
