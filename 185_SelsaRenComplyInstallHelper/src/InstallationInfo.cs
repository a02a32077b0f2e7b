/*
 * Detects which earlier release of the product is on the machine and packs the findings into one
 * integer that the caller returns as an exit code. GetInstallationStatus reads the DisplayVersion
 * from three Inno Setup uninstall keys under HKLM and picks the major release, with release 2
 * winning over release 1. It then compares that version with the calling assembly's version and
 * probes the disk for the main application, the web console and the auditing instance. For release
 * 1 the install folder is the uninstall key's App Path; for release 2 it is a per-version folder
 * under common app data, named by the service key's CurrentVersion. Helpers throw on unsupported
 * releases or missing registry data, and the one catch in GetInstallationStatus turns any failure
 * into -1.
 */
using System;
using System.IO;
using System.Reflection;
using SelsaRen.Comply.Install.Helper.Logging;
using SelsaRen.Comply.Shared.Helpers;
using Microsoft.Win32;

namespace SelsaRen.Comply.Install.Helper
{
    /// <summary>
    /// Details and status of an installed version of SelsaRen Comply.
    /// </summary>
    static class InstallationInfo
    {
        private  const string R1_BETA_VERSION = "";
        /// <summary>
        /// Filled with one of the uninstall key names below to give a subkey path under
        /// HKEY_LOCAL_MACHINE.
        /// </summary>
        private const string UNINSTALL_REGISTRY_PATH_FORMAT_STRING =
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0}";

        private const string V2_UNINSTALL_REGISTRY_NAME = @"SelsaRen Comply_is1";
        private const string V1_CENTRAL_UNINSTALL_REGISTRY_NAME = @"SelsaRen Comply 2013_is1";
        private const string V1_DISTRIBUTED_UNINSTALL_REGISTRY_NAME = @"SelsaRen Comply 2013 Distributed_is1";

        /// <summary>
        /// Each path is built once from the format, e.g.
        /// SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SelsaRen Comply_is1 for release 2.
        /// </summary>
        private static readonly string V2_UNINSTALL_REGISTRY_PATH =
          string.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING, V2_UNINSTALL_REGISTRY_NAME);

        private static readonly string V1_CENTRAL_UNINSTALL_REGISTRY_PATH =
            string.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING, V1_CENTRAL_UNINSTALL_REGISTRY_NAME);

        private static readonly string V1_DISTRIBUTED_UNINSTALL_REGISTRY_PATH =
           string.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING, V1_DISTRIBUTED_UNINSTALL_REGISTRY_NAME);

        /// <summary>
        /// Returns -1 on any exception, 0 when no uninstall key has a DisplayVersion, otherwise
        /// status*1000 + central*100 + web console*10 + distributed.
        /// </summary>
        public static int GetInstallationStatus()
        {
            try
            {
                Logger.Info("Detecting installation status.");

                int majorRelease = 0;
                bool isV2Installed = false;
                bool isV1CentralInstalled = false;
                bool isV1DistributedInstalled = false;
                bool centralInstalled = false;
                bool webConsoleInstalled = false;
                bool distributedInstalled = false;

                InstalledVersionStatus versionStatus = InstalledVersionStatus.NotInstalled;

                var existingV2Version = GetInstalledVersion(V2_UNINSTALL_REGISTRY_PATH);
                var existingV1CentralVersion = GetInstalledVersion(V1_CENTRAL_UNINSTALL_REGISTRY_PATH);
                var existingV1DistributedVersion = GetInstalledVersion(V1_DISTRIBUTED_UNINSTALL_REGISTRY_PATH);
                
                // A key counts as installed only when its DisplayVersion reads as non-null.
                isV2Installed = existingV2Version != null;
                isV1CentralInstalled = existingV1CentralVersion != null;
                isV1DistributedInstalled = existingV1DistributedVersion != null;
                
                // Release 2 takes precedence, so a machine with both a release 1 and a release 2
                // key is treated as release 2 from here on.
                majorRelease = isV2Installed ? 2 : (isV1CentralInstalled || isV1DistributedInstalled ? 1 : 0);
                Logger.Info("Detected major release:"+majorRelease);

                // Returning before the component probes keeps the helpers below from being called
                // with majorRelease 0, which makes them throw.
                if (!isV1CentralInstalled && !isV1DistributedInstalled && !isV2Installed)
                {
                    Logger.Info("No existing version detected");
                    return PackReturnCode(InstalledVersionStatus.NotInstalled, false, false, false);
                }

                var newVersion = isV2Installed ? Assembly.GetCallingAssembly().GetName().Version.ToString() :
                                GetVersionString(Assembly.GetCallingAssembly().GetName().Version);
                Logger.Info("New version (from assembly): " + newVersion);

                // When only release 1 is present, the central key's version is used if it exists,
                // otherwise the distributed key's.
                var existingVersion = isV2Installed ? existingV2Version :
                                      isV1CentralInstalled ? existingV1CentralVersion : existingV1DistributedVersion;
                LogHelper.Log("Existing installed version (from uninstall info in Registry):", existingVersion);

                versionStatus = GetVersionStatus(existingVersion, newVersion);
                LogHelper.Log("Detected version status:", versionStatus);

                webConsoleInstalled = IsWebConsoleInstalled(majorRelease);
                LogHelper.Log("Detected component Web Reports:", webConsoleInstalled);

                centralInstalled = IsCentralInstanceInstalled(majorRelease);
                LogHelper.Log("Detected component main application:", centralInstalled);

                // For release 1 the auditing instance is detected by its own uninstall key alone,
                // with no file check; release 2 checks the shared bin folder instead.
                distributedInstalled = majorRelease == 1 ? isV1DistributedInstalled : IsDistributedInstanceInstalled(majorRelease);
                LogHelper.Log("Detected component auditing instance:", distributedInstalled);

                int result = PackReturnCode(versionStatus, centralInstalled, webConsoleInstalled, distributedInstalled);
                LogHelper.Log("Detected earlier version, packed info in return code:", result);
                return result;
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error detecting installed version and components:");
                return -1;
            }
        }

        /// <summary>
        /// Each flag takes one decimal digit and the status the thousands, e.g.
        /// OlderUpgradeableInstalled with central and distributed but no web console gives 4*1000 +
        /// 100 + 0 + 1 = 4101.
        /// </summary>
        private static int PackReturnCode(InstalledVersionStatus versionStatus,
            bool centralInstalled, bool webConsoleInstalled, bool distributedInstalled)
        {
            return
                ((int)versionStatus) * 1000 +
                ((centralInstalled ? 1 : 0) * 100) +
                ((webConsoleInstalled ? 1 : 0) * 10) +
                ((distributedInstalled ? 1 : 0));
        }

        /// <summary>
        /// The main application needs both the processor DLL and the GUI executable in the install
        /// folder; a null path fails Directory.Exists and gives false.
        /// </summary>
        private static bool IsCentralInstanceInstalled(int majorRelease)
        {
            string path = "";
            if (majorRelease <= 0)
            {
                throw new Exception("Unsupported major release: " + majorRelease);
            }
            if (majorRelease == 1)
            {
                path= GetInstalledPathCentral(majorRelease);
            }
            else
            {
                path=GetVersionSpecificBinFolder(GetCurrentInstalledVersionFromRegistry(majorRelease));
            }

            return Directory.Exists(path) &&
                   File.Exists(Path.Combine(path, "SelsaRen.Comply.Processor.dll")) &&
                   File.Exists(Path.Combine(path, "SelsaRen.Comply.Gui.exe"));
        }

        /// <summary>
        /// Unlike the central check, the GUI executable must be absent, so for one folder this and
        /// IsCentralInstanceInstalled are never both true.
        /// </summary>
        private static bool IsDistributedInstanceInstalled(int majorRelease)
        {
            string path = "";
            if (majorRelease <= 0)
            {
                throw new Exception("Unsupported major release: " + majorRelease);
            }
            if (majorRelease == 1)
            {
                path = GetInstalledPathCentral(majorRelease);
            }
            else
            {
                path = GetVersionSpecificBinFolder(GetCurrentInstalledVersionFromRegistry(majorRelease));
            }
            return Directory.Exists(path) &&
                   File.Exists(Path.Combine(path, "SelsaRen.Comply.Processor.dll")) &&
                   !File.Exists(Path.Combine(path, "SelsaRen.Comply.Gui.exe"));
        }

        /// <summary>
        /// Reads the Inno Setup "App Path" value from the release 1 central key or the release 2
        /// key; throws for releases 0 and below.
        /// </summary>
        private static string GetInstalledPathCentral(int majorRelease)
        {
            if (majorRelease <= 0)
            {
                throw new Exception("Unsupported major release: " + majorRelease);
            }
            if (majorRelease == 1)
            {
                return SelsaRen.Comply.Shared.Helpers.RegistryExtension.GetRegKey(SelsaRen.Comply.Shared.Helpers.RegistryExtension.HKEY_LOCAL_MACHINE, V1_CENTRAL_UNINSTALL_REGISTRY_PATH, "Inno Setup: App Path");
            }
            //its same as for distributed
            return SelsaRen.Comply.Shared.Helpers.RegistryExtension.GetRegKey(SelsaRen.Comply.Shared.Helpers.RegistryExtension.HKEY_LOCAL_MACHINE, V2_UNINSTALL_REGISTRY_PATH, "Inno Setup: App Path");
        }

        /// <summary>
        /// Same lookup as GetInstalledPathCentral but using the release 1 distributed key, and it
        /// returns null instead of throwing for releases 0 and below.
        /// </summary>
        private static string GetInstalledPathDistributed(int majorRelease)
        {
            if (majorRelease <= 0)
            {
                return null;
            }
            if (majorRelease == 1)
            {
                return SelsaRen.Comply.Shared.Helpers.RegistryExtension.GetRegKey(SelsaRen.Comply.Shared.Helpers.RegistryExtension.HKEY_LOCAL_MACHINE, V1_DISTRIBUTED_UNINSTALL_REGISTRY_PATH, "Inno Setup: App Path");
            }
            return SelsaRen.Comply.Shared.Helpers.RegistryExtension.GetRegKey(SelsaRen.Comply.Shared.Helpers.RegistryExtension.HKEY_LOCAL_MACHINE, V2_UNINSTALL_REGISTRY_PATH, "Inno Setup: App Path");
        }

        /// <summary>
        /// Release 1 returns false when the App Path is missing; release 2 throws through
        /// GetCurrentInstalledVersionFromRegistry when the service key is missing.
        /// </summary>
        private static bool IsWebConsoleInstalled(int majorRelease)
        {
            if (majorRelease <= 0)
            {
                throw new Exception("Unsupported major release: " + majorRelease);
            }
            if (majorRelease == 1)
            {
                var path = GetInstalledPathCentral(majorRelease);
                if(path != null)
                {
                    return AreWebReportsFilesPresent(path, majorRelease);
                }
            }
            else if(majorRelease >= 2)
            {
                string path = GetVersionSpecificBinFolder(GetCurrentInstalledVersionFromRegistry(majorRelease));
                return AreWebReportsFilesPresent(path, majorRelease);
            }
            return false;
        }

        /// <summary>
        /// All three must exist: the web console folder, its web.config and its bin subfolder;
        /// release 1 uses "ComplyWebConsole" and release 2 and later "WebConsole".
        /// </summary>
        private static bool AreWebReportsFilesPresent(string installedPathCentral, int majorRelease)
        {
            string webConsoleFolder = "ComplyWebConsole";
            if (majorRelease >= 2)
            {
                webConsoleFolder = "WebConsole";
            }
            return (Directory.Exists(Path.Combine(installedPathCentral, webConsoleFolder)) &&
                    File.Exists(Path.Combine(installedPathCentral, string.Format("{0}\\web.config", webConsoleFolder))) &&
                    Directory.Exists(Path.Combine(installedPathCentral,
                    string.Format("{0}\\bin", webConsoleFolder))));
        }

        /// <summary>
        /// Reads CurrentVersion from the service's key, opened with write access; throws for
        /// releases below 2 or when the key is absent.
        /// </summary>
        private static string GetCurrentInstalledVersionFromRegistry(int majorRelease)
        {
            if (majorRelease >= 2)
            {
                var regKey = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenComply", true);
                if (regKey != null)
                {
                    // A missing value gives null, which makes Path.Combine in
                    // GetVersionSpecificBinFolder throw, so the status call ends in -1.
                    return (string)regKey.GetValue("CurrentVersion");
                }
            }
            throw new Exception("Can't read CurrentVersion from registry for major release: " + majorRelease);
        }

        private static string GetVersionSpecificBinFolder(string versionSubFolder)
        {
            return Path.Combine(Path.Combine(SelsaRen.Comply.Constants.CommonAppDataPath, "Bin"), versionSubFolder);
        }

        private static InstalledVersionStatus GetVersionStatus(string existingVersion, string newVersion)
        {
            // Strings that parse as versions are compared numerically; otherwise this falls back to
            // a string comparison, which orders correctly only while both strings use the same
            // fixed-width format. For example, "0002.10.0003" sorts after "0002.09.0003".
            Version existingParsed, newParsed;
            int result = Version.TryParse(existingVersion, out existingParsed) && Version.TryParse(newVersion, out newParsed)
                ? newParsed.CompareTo(existingParsed)
                : newVersion.CompareTo(existingVersion);
            if (result < 0)
            {
                return InstalledVersionStatus.NewerInstalled;
            }
            if (result == 0)
            {
                return InstalledVersionStatus.SameInstalled;
            }
            if (existingVersion == "") //R1 beta
            {
                return InstalledVersionStatus.OlderNotUpgradeableInstalled;
            }
            return InstalledVersionStatus.OlderUpgradeableInstalled;
        }

        private static string GetVersionString(Version v)
        {
            return string.Format("{0}.{1}.{2}", v.Major.ToString("D4"),
                v.Minor.ToString("D2"), v.Build.ToString("D4"));
        }

        /// <summary>
        /// Reads DisplayVersion from the given uninstall subkey in HKLM; callers take a null result
        /// to mean that product is not installed.
        /// </summary>
        private static string GetInstalledVersion(string location)
        {
            return SelsaRen.Comply.Shared.Helpers.RegistryExtension.GetRegKey(SelsaRen.Comply.Shared.Helpers.RegistryExtension.HKEY_LOCAL_MACHINE,
                location, "DisplayVersion");
        }
    }

    /// <summary>
    /// The numeric values are the thousands digit of the exit code built by PackReturnCode, so
    /// changing them changes what callers receive.
    /// </summary>
    public enum InstalledVersionStatus
    {
        NotInstalled = 0,
        SameInstalled = 1,
        NewerInstalled = 2,
        OlderNotUpgradeableInstalled = 3,
        OlderUpgradeableInstalled = 4
    }
}
