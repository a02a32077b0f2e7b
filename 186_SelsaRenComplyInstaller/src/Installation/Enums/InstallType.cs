/*
 * Flags enum with power-of-two values, so values combine bitwise; for example InstallCentral |
 * InstallWebConsole is 17.
 */
using System;

namespace SelsaRen.Comply.Installer.Installation.Enums
{
    [Flags]
    public enum InstallType
    {
        InstallCentral = 1,

        InstallAuditing = 4,

        InstallWebConsole = 16,

        Uninstall = 128,

        Update = 256,

        UpdateRemote = 512        
    }
}
