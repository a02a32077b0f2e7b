using System;
using System.IO;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Installer.Installation
{
    /// <summary>
    /// What the setup left for the installer about the installed product: the installed components, the Web Reports
    /// port and the server of the central repository. Kept encrypted in the ExternalInfo file of the data folder.
    /// </summary>
    [Serializable]
    public class ExternalInfo
    {
        public InstallType InstallType { get; set; }

        public int Port { get; set; }

        public string CentralComplyServerName { get; set; }

        public static bool Exists()
        {
            return File.Exists(ComplyFileSystem.ComplyExternalInfoFile);
        }

        public static ExternalInfo Load()
        {
            return Serialization.CryptoDeserialize<ExternalInfo>(File.ReadAllBytes(ComplyFileSystem.ComplyExternalInfoFile));
        }

        public static void Save(ExternalInfo info)
        {
            File.WriteAllBytes(ComplyFileSystem.ComplyExternalInfoFile, Serialization.CryptoSerialize(info));
        }
    }
}
