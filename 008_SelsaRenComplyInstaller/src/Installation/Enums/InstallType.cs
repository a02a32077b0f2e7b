using System;

namespace SelsaRen.Comply.Installer.Installation.Enums
{
    /// <summary>
    /// Flag values skip 2, 8, 32 and 64, so each member keeps its own bit and members can be
    /// combined with bitwise OR, for example InstallCentral | InstallWebConsole = 17.
    /// </summary>
    [Flags]
    public enum InstallType
    {
        /// <summary>
        /// Installs the central comply instance.
        /// </summary>
        InstallCentral = 1,

        /// <summary>
        /// Installs the auditing component.
        /// </summary>
        InstallAuditing = 4,

        /// <summary>
        /// Installs the web console.
        /// </summary>
        InstallWebConsole = 16,

        /// <summary>
        /// Uninstalls all previous installed comply components.
        /// </summary>
        Uninstall = 128,

        /// <summary>
        /// Updates the central comply instance.
        /// </summary>
        Update = 256,

        /// <summary>
        /// Updates the auditing / remote components.
        /// </summary>
        UpdateRemote = 512

    }
}
