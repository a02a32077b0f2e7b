/*
 * Exposes update checks to the installer script through COM. Each public method derives a key from
 * the product name, posts it with a version as a form-style query, and reads the release version
 * from the downloaded UpdateInfo. UpdateCheck compares that release against the installed version
 * through CheckIfUpdateExists, while GetLatestLiveVersion only reports it. The out string is set
 * to empty first, so it stays empty whenever the result is false.
 */
using SelsaRen.Common.Misc;
using SelsaRen.Updater;
using System.Runtime.InteropServices;
using System;

namespace SelsaRen.InnoSetup
{
    [ComVisible(true)]
    public class CheckForUpdate
    {
        /// <summary>
        /// Compares versions component by component, so a release of "1.10" beats an installed
        /// "1.9". An installed "2.1.0" with a release of "2.1.0" gives false, while a release of
        /// "2.2" gives true and updateV "2.2". Version.Parse throws on malformed input.
        /// </summary>
        public static bool CheckIfUpdateExists(string version, string releaseVersion, out string updateV)
        {
            var installedV = Version.Parse(version);
            var releaseV = Version.Parse(releaseVersion);

            if (releaseV <= installedV)
            {
                updateV = string.Empty;
                return false;
            }

            updateV = releaseV.ToString();
            return true;
        }

        public static bool GetLatestLiveVersion(
            [MarshalAs(UnmanagedType.LPWStr)] string productName, 
            [MarshalAs(UnmanagedType.BStr)] out string updateVersion)
        {
            updateVersion = string.Empty;

            try
            {
                var key = UpdateInfo.GenerateKey(productName);

                // Sends a fixed version string instead of a caller-supplied one, and catches every
                // exception, unlike UpdateCheck.
                var register = $"ProductName={key}&Version=0000.00.0000";

                var downloadedClass = Downloader.DownloadClass<UpdateInfo>(
                    "https://www.vendor.example/Updater/Update.aspx",
                    3000,
                    register);

                if (downloadedClass?.Release == null) return false;

                updateVersion = downloadedClass.Release.Version;
                return true;
            }
            catch
            { 
                return false;
            }
        }

        public static bool UpdateCheck(
            [MarshalAs(UnmanagedType.LPWStr)] string productName, 
            [MarshalAs(UnmanagedType.LPWStr)] string version, 
            [MarshalAs(UnmanagedType.BStr)] out string updateVersion)
        {
            updateVersion = string.Empty;

            var key = UpdateInfo.GenerateKey(productName);

            var register = $"ProductName={key}&Version={version}";

            var downloadedClass = Downloader.DownloadClass<UpdateInfo>(
                "https://www.vendor.example/Updater/Update.aspx",
                3000,
                register);

            // Short-circuits when no release is returned, which leaves updateVersion empty. Parse
            // and download exceptions are not caught here.
            return downloadedClass?.Release != null && CheckIfUpdateExists(version, downloadedClass.Release.Version, out updateVersion);
        }
    }
}
