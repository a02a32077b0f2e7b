namespace SelsaRen.Comply.Installer.Installation.Enums
{
    /// <summary>
    /// Plain numbered commands, not flags, so only one applies at a time; None = 0 is the default
    /// when no command is given.
    /// </summary>
    public enum InstallerCommands
    {
        /// <summary>
        /// No command
        /// </summary>
        None = 0,

        /// <summary>
        /// Perform installation
        /// </summary>
        Install = 1,

        /// <summary>
        /// Perform uninstallation
        /// </summary>
        Uninstall = 2,

        /// <summary>
        /// Upgrade only central repository database
        /// </summary>
        Upgrade = 3,

        /// <summary>
        /// Update central and remote instances
        /// </summary>
        Update = 4,

        /// <summary>
        /// Install remote component
        /// </summary>
        InstallRemote = 5,

        /// <summary>
        /// Update remote component
        /// </summary>
        UpdateRemote = 6
    }
}
