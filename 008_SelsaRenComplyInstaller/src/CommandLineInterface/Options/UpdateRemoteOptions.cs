/*
 * Options for the UpdateRemote verb. They differ from the base options only by marking the
 * produced InstallerOptions with the UpdateRemote install type.
 */
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    [CommandLine.Verb("UpdateRemote", HelpText = "Update components on remote (non-central) machine.")]
    public class UpdateRemoteOptions : BaseOptions
    {
        public override InstallerOptions GetInstallerOptions()
        {
            InstallerOptions installerOptions = base.GetInstallerOptions();

            installerOptions.InstallType = InstallType.UpdateRemote;

            return installerOptions;
        }
    }
}
