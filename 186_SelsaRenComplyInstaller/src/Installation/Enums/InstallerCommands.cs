/*
 * Lists the commands the installer command line can select; None is the default value, 0.
 */
using System.Security.Cryptography;

namespace SelsaRen.Comply.Installer.Installation.Enums
{
    public enum InstallerCommands
    {
        None,
        Install,
        Uninstall,
        Upgrade,
        Update,
        InstallRemote,
        UpdateRemote
    }
}
