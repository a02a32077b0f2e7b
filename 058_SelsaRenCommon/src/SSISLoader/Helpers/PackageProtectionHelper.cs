/*
 * Maps a protection level name, as read from project metadata, to the PackageProtection enum.
 */
using SelsaRen.Common.SsisLoader.Common;

namespace SelsaRen.Common.SsisLoader.Helpers
{
    public static class PackageProtectionHelper
    {
        /// <summary>
        /// Gets the package protection level
        /// </summary>
        /// <param name="protectionLevel"></param>
        /// <returns></returns>
        public static PackageProtection GetPackageProtectionLevel(string protectionLevel)
        {
            // Comparisons are exact and case-sensitive, so "dontsavesensitive", a null or an empty
            // string all fall through to Unknown.
            if (protectionLevel == "DontSaveSensitive")
            {
                return PackageProtection.DontSaveSensitive;
            }
            else if (protectionLevel == "EncryptSensitiveWithUserKey")
            {
                return PackageProtection.EncryptSensitiveWithUserKey;
            }
            else if (protectionLevel == "EncryptSensitiveWithPassword")
            {
                return PackageProtection.EncryptSensitiveWithPassword;
            }
            else if (protectionLevel == "EncryptAllWithPassword")
            {
                return PackageProtection.EncryptAllWithPassword;
            }
            else if (protectionLevel == "EncryptAllWithUserKey")
            {
                return PackageProtection.EncryptAllWithUserKey;
            }
            else if (protectionLevel == "ServerStorage")
            {
                return PackageProtection.ServerStorage;
            }
            else
            {
                // Any name not listed above maps to Unknown instead of throwing.
                return PackageProtection.Unknown;
            }
        }
    }
}
