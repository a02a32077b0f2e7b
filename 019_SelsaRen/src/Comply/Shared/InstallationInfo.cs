/*
 * Detects an existing installation from the Windows registry and from files on disk, and reports
 * it as one packed integer. GetInstallationStatus reads the DisplayVersion value under the
 * Uninstall key, trying the current key name first and then the old one. A version stored in
 * SystemConfig replaces that value. The version status and the component checks are then packed
 * into decimal digits. Most checks start with IsPre2015Installed, which picks between the 2014-era
 * "Comply" names and the later "Audit" names for the service key, the binaries and the app-data
 * root. The version-specific bin folder is named after the CurrentVersion value that
 * SystemConfig.Save writes under the service key.
 */
using System;
using System.IO;
using SelsaRen.Comply.Shared.Versioning;
using Microsoft.Win32;

namespace SelsaRen.Comply.Shared
{
    public static class InstallationInfo
    {
        /// <summary>
        /// {0} is replaced by the uninstall entry name, which gives the HKLM subkey that stores
        /// DisplayVersion.
        /// </summary>
        private const string UNINSTALL_REGISTRY_PATH_FORMAT_STRING = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0}";
        /// <summary>
        /// The entry names are consts, which the compiler substitutes, so declaring them after
        /// these readonly fields still gives the complete paths.
        /// </summary>
        public static readonly string OLD_UNINSTALL_REGISTRY_PATH = String.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING, OLD_UNINSTALL_REGISTRY_NAME);
        private static readonly string CURRENT_UNINSTALL_REGISTRY_PATH = String.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING, CURRENT_UNINSTALL_REGISTRY_NAME);

        private const string OLD_UNINSTALL_REGISTRY_NAME = "SelsaRen Comply_is1";
        private const string CURRENT_UNINSTALL_REGISTRY_NAME = "SelsaRen Audit_is1";

        /// <summary>
        /// Gets information about existing installation
        /// </summary>
        /// <returns>Returns -1 on error, or 0 if installation does not exist, or > 0 where the digits pack the version status and the installed components</returns>
        public static int GetInstallationStatus()
        {
            try
            {
                LogHelper.Log("New version (from assembly): ", Constants.VersionString);

                var installedVersionFromRegistry = GetInstalledVersionString();
                var installedVersionFromConfig = GetVersionFromSystemConfig();
                // The SystemConfig version, when present, wins over the uninstall entry and is
                // normalized, for example "2015.2.1222" becomes "2015.02.1222". A malformed string
                // makes new Version throw, and the catch below then returns -1.
                if(installedVersionFromConfig.IsNotNullOrWhitespace())
                    installedVersionFromRegistry = (SelsaRen.Comply.Shared.Versioning.VersionInfo.GetVersionString(new Version(installedVersionFromConfig)));

                if (!string.IsNullOrWhiteSpace(installedVersionFromRegistry))
                {
                    LogHelper.Log("Existing version detected: {0}. Checking for components at: {1}",
                        installedVersionFromRegistry, GetVersionSpecificBinFolder());

                    // Only the version-status digit uses the config-overridden version. The 2014
                    // checks passed here still read the uninstall entries.
                    return
                        PackReturnCode(
                            SelsaRen.Comply.Shared.Versioning.VersionInfo.GetVersionStatusComparedToCurrent(new Version(installedVersionFromRegistry)),
                            IsCentralInstanceInstalled(), IsWebConsoleInstalled(), IsDistributedInstanceInstalled(), Is201405Installed(), !IsPre2015Installed());
                }

                LogHelper.Log("No existing version detected");
                return 0;
            }
            catch (Exception err)
            {
                // Errors from the registry, from parsing, or rethrown by SystemConfig.Read all end
                // up here as -1.
                LogHelper.Log(err, "Error detecting installed version and components:");
                return -1;
            }
        }

        private static string GetVersionFromSystemConfig()
        {
            var sysConfig = SystemConfig.Read();
            if (sysConfig != null)
                return sysConfig.Version;

            return null;
        }

        private static int PackReturnCode(VersionStatus versionStatus, bool centralInstalled, bool webConsoleInstalled,
            bool distributedInstalled, bool isAudit201405, bool isAudit)
        {
            const int digitStep = 1000;
            // Digits from the right: distributed, web console, central, then the edition in the
            // thousands place (1 for a 2014 version under the current key, 2 for a non-2014
            // version, 0 for a 2014 version under the old key only), then the status times 10000.
            // For example, status value 3 on a non-2014 install with central and web console gives
            // 30000+2000+100+10+0 = 32110.
            int returnCode = 10000*(int) versionStatus + digitStep*(isAudit201405 ? 1 :isAudit ? 2 : 0) + 100*(centralInstalled ? 1 : 0) +
                                        10*(webConsoleInstalled ? 1 : 0) + (distributedInstalled ? 1 : 0);

            LogHelper.Log("Packed info in return code:", returnCode);
            return returnCode;
        }

        private static bool IsCentralInstanceInstalled()
        {
            var fullPath = GetVersionSpecificBinFolder();
            bool ret = false;

            // Central needs both the instance-management DLL and the GUI executable in the bin
            // folder, with an "Audit" or "Comply" prefix chosen by version.
            if (!IsPre2015Installed())
                ret = Directory.Exists(fullPath) &&
                      (File.Exists(Path.Combine(fullPath, "SelsaRen.Audit.InstanceManagement.dll"))) &&
                      (File.Exists(Path.Combine(fullPath, "SelsaRen.Audit.Gui.exe")));
            else
                ret = Directory.Exists(fullPath) &&
                      (File.Exists(Path.Combine(fullPath, "SelsaRen.Comply.InstanceManagement.dll"))) &&
                      (File.Exists(Path.Combine(fullPath, "SelsaRen.Comply.Gui.exe")));

            LogHelper.Log("Detected central component:", ret);
            return ret;
        }

        private static bool IsDistributedInstanceInstalled()
        {
            var fullPath = GetVersionSpecificBinFolder();
            bool ret = false;

            // A processor DLL, in either variant, counts as distributed only when the GUI
            // executable is absent. Because central requires that executable, one folder can never
            // report both.
            if (!IsPre2015Installed())
                ret = Directory.Exists(fullPath) &&
                      (File.Exists(Path.Combine(fullPath, "SelsaRen.Audit.Processor.dll")) || File.Exists(Path.Combine(fullPath, "SelsaRen.Audit.Processor.Distributed.dll"))) &&
                      !File.Exists(Path.Combine(fullPath, "SelsaRen.Audit.Gui.exe"));
            else
                ret = Directory.Exists(fullPath) &&
               (File.Exists(Path.Combine(fullPath, "SelsaRen.Comply.Processor.dll")) || File.Exists(Path.Combine(fullPath, "SelsaRen.Comply.Processor.Distributed.dll"))) &&
               !File.Exists(Path.Combine(fullPath, "SelsaRen.Comply.Gui.exe"));

            LogHelper.Log("Detected distributed component:", ret);
            return ret;
        }

        private static bool IsWebConsoleInstalled()
        {
            var output = AreWebReportsFilesPresent(GetVersionSpecificBinFolder());
            LogHelper.Log("Detected component Web Reports:", output);
            return output;
        }

        private static bool AreWebReportsFilesPresent(string installedPath)
        {
            var folders = "WebConsole";
            // Three things must all be present: the WebConsole folder, its web.config and its bin
            // subfolder.
            return Directory.Exists(Path.Combine(installedPath, folders)) &&
                   File.Exists(Path.Combine(installedPath, String.Format("{0}\\web.config", folders))) &&
                   Directory.Exists(Path.Combine(installedPath, String.Format("{0}\\bin", folders)));
        }

        public static string GetCurrentInstalledVersionFromRegistry()
        {
             // Version 2014 installs keep their service key under the "Comply" name; later
             // versions use "Audit".
             string path = (IsPre2015Installed() ? @"System\CurrentControlSet\services\SelsaRenComply" : @"System\CurrentControlSet\services\SelsaRenAudit");

            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
            if (key != null)
                return (string)key.GetValue("CurrentVersion");
            else
                return "";
        }

        public static string GetVersionSpecificBinFolder()
        {
            // For example, with CurrentVersion "2015.02.1222" the path is <app data
            // root>\Bin\2015.02.1222. An empty CurrentVersion gives just the Bin folder, and a
            // null one makes Path.Combine throw.
            return IsPre2015Installed() ? Path.Combine(Path.Combine(Constants.CommonAppDataPath_Ex, "Bin"), GetCurrentInstalledVersionFromRegistry()) : Path.Combine(Path.Combine(Constants.CommonAppDataPath, "Bin"), GetCurrentInstalledVersionFromRegistry());
        }

        private static string GetVersionString(Version v)
        {
            // Pads major to 4 digits, minor to 2 and build to 4, and drops the revision, so
            // 2015.2.1222.7 becomes "2015.02.1222".
            return string.Format("{0}.{1}.{2}", v.Major.ToString("D4"), v.Minor.ToString("D2"), v.Build.ToString("D4"));
        }
        private static string GetInstalledVersion(string location)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(location);
            if (key != null)
            {
                var versionObj = key.GetValue("DisplayVersion", null);
                if (versionObj != null)
                    return versionObj.ToString();
            }
            return null;
        }

        public static string GetInstalledVersionString()
        {
            // The old entry name is used only when the current one is missing or blank.
            var version = GetInstalledVersion(CURRENT_UNINSTALL_REGISTRY_PATH);
            if (String.IsNullOrWhiteSpace(version))
                version = GetInstalledVersion(OLD_UNINSTALL_REGISTRY_PATH);
            return version;
        }

        public static bool Is201405Installed()
        {
            // True only when the current-name uninstall entry exists and its version starts with
            // "2014", because GetInstalledVersionString prefers that entry.
            return !string.IsNullOrWhiteSpace(GetInstalledVersion(CURRENT_UNINSTALL_REGISTRY_PATH)) && IsPre2015Installed();
        }

        public static bool IsPre2015Installed()
        {
            var version = GetInstalledVersionString();
            // The check is a plain text prefix test on the uninstall DisplayVersion, so
            // "2014.02.1184" counts and "2015..." does not.
            return !string.IsNullOrWhiteSpace(version) && version.StartsWith("2014");
        }

        public static bool UpdateUninstallVersion(string version)
        {
            // Writes to the old entry only when the current entry is missing or the write to it
            // failed.
            var ret = UpdateUninstallVersion(CURRENT_UNINSTALL_REGISTRY_PATH, version);
            if(!ret)
                ret = UpdateUninstallVersion(OLD_UNINSTALL_REGISTRY_PATH, version);
            if (ret)
                LogHelper.Log("Updated version in uninstall key in registry");
            return ret;
        }

        private static bool UpdateUninstallVersion(string location, string version)
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(location, true);
                if (key != null)
                {
                    // A failure to open or write is logged and returned as false instead of being
                    // thrown.
                    key.SetValue("DisplayVersion", version);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error updating version in uninstall key in registry");
                return false;
            }
        }

        public static bool IsPreNativeBeforeAfter()
        {
            var version = GetInstalledVersionString();
            // This is a text comparison, so it orders versions only when both have the same
            // zero-padded layout. For example, "2015.02.1222" sorts at or before "2016.01.1256"
            // and gives true.
            return !string.IsNullOrWhiteSpace(version) && version.CompareTo("2016.01.1256") <= 0;
        }
    }
}
