/*
 * Options for the Update verb. They keep the base silent-mode and session defaults and mark the
 * result with the Update install type, adding no extra switches.
 */
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    [CommandLine.Verb("Update", HelpText = "Update components.")]
    public class UpdateOptions : BaseOptions
    {
        public override InstallerOptions GetInstallerOptions()
        {
            InstallerOptions installerOptions = base.GetInstallerOptions();
            installerOptions.InstallType = InstallType.Update;
            return installerOptions;
        }
    }
}
