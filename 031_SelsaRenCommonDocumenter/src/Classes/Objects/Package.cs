using System;
using System.IO;
using System.Xml;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Helpers;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// An SSIS package file chosen for documenting: its path and password in ServerInfo,
    /// its protection level read from the file.
    /// </summary>
    public class Package
    {
        /// <summary>
        /// The protection level names of a package's ProtectionLevel attribute, by its value.
        /// </summary>
        private static readonly string[] s_protectionLevels =
        {
            "DontSaveSensitive", "EncryptSensitiveWithUserKey", "EncryptSensitiveWithPassword",
            "EncryptAllWithPassword", "EncryptAllWithUserKey", "ServerStorage"
        };

        private readonly DocOptions m_options;

        public Package(DocOptions options, int id)
        {
            m_options = options;
            Id = id;
        }

        public int Id { get; }

        public DocConnectionInfo ServerInfo { get; } = new DocConnectionInfo();

        public PackageProtection Encryption { get; set; } = PackageProtection.Unknown;

        /// <summary>
        /// Whether the last test found the package loadable.
        /// </summary>
        public bool PackageValidated { get; set; }

        /// <summary>
        /// Tests whether the package can be loaded: the Integration Services runtime must be installed, the file must
        /// be a package, and one encrypted with a password needs its password.
        /// </summary>
        public ConnectionStatus TestConnection(bool readProtection)
        {
            PackageValidated = false;
            if (!PackageContainer.CheckIntegrationServiceInstalled() || !File.Exists(ServerInfo.PackagePath))
                return ConnectionStatus.Fail;
            try
            {
                if (readProtection)
                    RetrieveFsShortPackageInfo();
            }
            catch (XmlException)
            {
                return ConnectionStatus.Incompatible;
            }
            bool needsPassword = Encryption == PackageProtection.EncryptAllWithPassword || Encryption == PackageProtection.EncryptSensitiveWithPassword;
            PackageValidated = !needsPassword || !string.IsNullOrEmpty(ServerInfo.Password);
            return PackageValidated ? ConnectionStatus.Success : ConnectionStatus.Fail;
        }

        /// <summary>
        /// Reads the package file's protection level.
        /// </summary>
        public void RetrieveFsShortPackageInfo()
        {
            Encryption = GetProtectionLevel(File.ReadAllText(ServerInfo.PackagePath));
        }

        /// <summary>
        /// The protection level a package's XML names (the number or name of its DTS:ProtectionLevel attribute or
        /// property; a package that names none has the default, EncryptSensitiveWithUserKey).
        /// </summary>
        internal static PackageProtection GetProtectionLevel(string packageXml)
        {
            var document = new XmlDocument { XmlResolver = null };
            document.LoadXml(packageXml);
            var ns = new XmlNamespaceManager(document.NameTable);
            ns.AddNamespace("DTS", "www.microsoft.com/SqlServer/Dts");
            string level = (document.DocumentElement.SelectSingleNode("@DTS:ProtectionLevel", ns)
                ?? document.DocumentElement.SelectSingleNode("DTS:Property[@DTS:Name='ProtectionLevel']", ns))?.InnerText;
            int number;
            if (string.IsNullOrEmpty(level))
                level = s_protectionLevels[1];
            else if (int.TryParse(level, out number) && number >= 0 && number < s_protectionLevels.Length)
                level = s_protectionLevels[number];
            return PackageProtectionHelper.GetPackageProtectionLevel(level);
        }
    }
}
