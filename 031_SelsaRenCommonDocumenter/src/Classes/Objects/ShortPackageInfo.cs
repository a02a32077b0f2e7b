/*
 * Carries a package's name, password and protection type exactly as passed in; PackageValidated
 * starts false and stays so until a caller sets it.
 */
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class ShortPackageInfo
    {
        public ShortPackageInfo(string name, string password, PackageProtection encType)
        {
            Name = name;
            Password = password;
            EncryptionType = encType;
        }

        public PackageProtection EncryptionType { get; set; }

        public string Name { get; set; }

        public bool PackageValidated { get; set; }

        public string Password { get; set; }
    }
}
