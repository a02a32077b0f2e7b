/*
 * Options for the InstallRemote verb. They add only the target machine name, which
 * RemoteInstaller.InstallRemote reads.
 */
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using CommandLine;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    [CommandLine.Verb("InstallRemote", HelpText = "Install remote auditing instances.")]
    public class InstallRemoteOptions : BaseOptions
    {
        [Option(HelpText = "Remote machine name.")]
        public string RemoteMachine { get; set; }
    }
}
