/*
 * Works out what is installed on this machine and which version. GetInstalledVersionInfo reads the
 * version string from SystemConfig and resolves it through VersionHistory. The private helpers
 * find an install folder, either from the Inno Setup uninstall registry entry or from the service
 * key's CurrentVersion under CommonAppDataPath\Bin. They then check for files in that folder to
 * tell a central install, a distributed install and a web console apart. PackReturnCode folds
 * those three answers and a VersionStatus into one integer.
 */
using Microsoft.Win32;
using SelsaRen.Comply.Shared.Helpers;
using System;
using System.IO;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Shared.Versioning
{
    public static class InstallationInfo
    {
        /// <summary>
        /// These fields can use the constants declared below them because const values are fixed at
        /// compile time. For example, this one becomes
        /// SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SelsaRen Comply_is1.
        /// </summary>
        public static readonly string OLD_UNINSTALL_REGISTRY_PATH = string.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING,
            OLD_UNINSTALL_REGISTRY_NAME);

        public static readonly string NEW_UNINSTALL_REGISTRY_PATH = string.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING,
            NEW_UNINSTALL_REGISTRY_NAME);
        public const string UNINSTALL_REGISTRY_PATH_FORMAT_STRING = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0}";
        public const string OLD_UNINSTALL_REGISTRY_NAME = @"SelsaRen Comply_is1";
        public const string NEW_UNINSTALL_REGISTRY_NAME = @"SelsaRen Audit_is1";

        /// <summary>
        /// A way to pack 4 return values: VersionStatus, isCentral, isWebConsole and isDistributed into a single int so that when vbs is called, we could read this
        /// </summary>
        private static int PackReturnCode(VersionStatus versionStatus, bool centralInstalled, bool webConsoleInstalled, bool distributedInstalled)
        {
            // Each flag takes its own decimal digit, and the status is multiplied by 1000. For
            // example, status 2 with central and distributed installed but no web console packs to
            // 2000 + 100 + 0 + 1 = 2101. A caller can read each flag back by looking at one digit.
            return ((int)versionStatus * 1000) + ((centralInstalled ? 1 : 0) * 100) + ((webConsoleInstalled ? 1 : 0) * 10) + (distributedInstalled ? 1 : 0);
        }


        #region detection helper functions
        /// <summary>
        /// Caller function already checks that bin folder exists.
        /// Here we check that the required files in that folder exist for the main comply dll, and the processor assembly
        /// </summary>
        private static bool IsCentralInstanceInstalled(int majorRelease)
        {
            string instFolder = "";
            // A release of zero or below throws before any registry or file access happens.
            if (majorRelease <= 0)
                throw new Exception("Unsupported major release: " + majorRelease);
            if (majorRelease == 1)
            {
                instFolder = GetInstalledPathCentral(majorRelease);
            }
            else
            {
                // From release 2 onward, the folder is CommonAppDataPath\Bin\<CurrentVersion>,
                // where CurrentVersion comes from the service registry key.
                instFolder = GetVersionSpecificBinFolder(GetCurrentInstalledVersionFromRegistry(majorRelease));
            }

            // A central install needs both the processor DLL and the GUI executable. The
            // distributed check below needs the same DLL but requires the executable to be absent,
            // so for any one folder at most one of the two checks is true.
            return Directory.Exists(instFolder) && File.Exists(Path.Combine(instFolder, @"SelsaRen.Comply.Processor.dll")) && File.Exists(Path.Combine(instFolder, @"SelsaRen.Comply.Gui.exe"));
        }
        private static bool IsDistributedInstanceInstalled(int majorRelease)
        {
            string instFolder = "";
            if (majorRelease <= 0)
                throw new Exception("Unsupported major release: " + majorRelease);
            if (majorRelease == 1)
            {
                instFolder = GetInstalledPathCentral(majorRelease);
            }
            else
            {
                instFolder = GetVersionSpecificBinFolder(GetCurrentInstalledVersionFromRegistry(majorRelease));
            }

            return Directory.Exists(instFolder) && File.Exists(Path.Combine(instFolder, @"SelsaRen.Comply.Processor.dll")) && !File.Exists(Path.Combine(instFolder, @"SelsaRen.Comply.Gui.exe"));
        }
        private static string GetInstalledPathCentral(int majorRelease)
        {
            if (majorRelease >= 2)
                return RegistryExtension.GetRegKey(RegistryExtension.HKEY_LOCAL_MACHINE, OLD_UNINSTALL_REGISTRY_PATH, @"Inno Setup: App Path");

            throw new Exception("Unsupported major release: " + majorRelease);
        }
        private static string GetInstalledPathDistributed(int majorRelease)
        {
            // For releases below 2 this returns null instead of throwing, which differs from
            // GetInstalledPathCentral.
            if (majorRelease >= 2)
                return RegistryExtension.GetRegKey(RegistryExtension.HKEY_LOCAL_MACHINE, OLD_UNINSTALL_REGISTRY_PATH, @"Inno Setup: App Path");

            return null;
        }
        private static bool IsWebConsoleInstalled(int majorRelease)
        {
            if (majorRelease >= 2)
            {
                string instFolder = GetVersionSpecificBinFolder(GetCurrentInstalledVersionFromRegistry(majorRelease));
                return AreWebReportsFilesPresent(instFolder, majorRelease);
            }

            throw new Exception("Unsupported major release: " + majorRelease);
        }
        private static bool AreWebReportsFilesPresent(string installedPathCentral, int majorRelease)
        {
            string webConsoleFolderName = "ComplyWebConsole";
            // Release 2 and later look for a "WebConsole" subfolder, and earlier releases look for
            // "ComplyWebConsole".
            if (majorRelease >= 2)
                webConsoleFolderName = "WebConsole";

            // All three must exist: the console folder, its web.config file and its bin subfolder.
            return Directory.Exists(Path.Combine(installedPathCentral, webConsoleFolderName)) &&
                                    File.Exists(Path.Combine(installedPathCentral, String.Format(@"{0}\web.config", webConsoleFolderName))) &&
                                    Directory.Exists(Path.Combine(installedPathCentral, String.Format(@"{0}\bin", webConsoleFolderName)));
        }

        //this is new for 1.x, no such key in 1.0RTM/1.0.1. In 1.0 RTM, 1.0.1. we evaluate both registry key and shared folder location, so OK
        private static string GetCurrentInstalledVersionFromRegistry(int majorRelease)
        {
            if (majorRelease >= 2)
            {
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenComply", true);
                if (key != null)
                {
                    return (string)key.GetValue("CurrentVersion");
                }
            }

            // This is also reached when the service key is missing, so callers get an exception
            // rather than a null folder.
            throw new Exception("Can't read CurrentVersion from registry for major release: " + majorRelease);
        }

        private static string GetVersionSpecificBinFolder(string versionSubFolder)
        {
            return Path.Combine(Path.Combine(Constants.CommonAppDataPath, "Bin"), versionSubFolder);
        }
        #endregion



        /// <summary>
        /// Converting from Comply version (net.tcp) versions, ex 1.0.0.8/10/210 to standard version scheme
        /// </summary>
        static string GetVersionString(System.Version v)
        {
            return string.Format("{0}.{1}.{2}", v.Major.ToString("D4"), v.Minor.ToString("D2"), v.Build.ToString("D4"));
        }


        /// <summary>
        /// Detect the installed product version
        /// </summary>
        public static string GetInstalledVersion(string location)
        {
            // Reads DisplayVersion under whichever uninstall path the caller passes, such as
            // OLD_UNINSTALL_REGISTRY_PATH or NEW_UNINSTALL_REGISTRY_PATH.
            return RegistryExtension.GetRegKey(RegistryExtension.HKEY_LOCAL_MACHINE, location, @"DisplayVersion");
        }
        public static VersionInfo GetInstalledVersionInfo()
        {
            try
            {
                LogHelper.Log("Detecting installation status.");
                //installed version is stored in SystemConfig.Version now
                var versionStr = SystemConfig.Read().Version;
                if (versionStr != null)
                {
                    LogHelper.Log("Existing installed version (from SystemConfig in Registry):", versionStr);
                    return VersionHistory.GetVersionInfo(versionStr);
                }
                else
                {
                    
                    LogHelper.Log("No existing version detected");
                    // A null return means no version was found.
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading SystemConfig or resolving the version is logged and
                // reported as null, so callers cannot tell "not installed" apart from "detection
                // failed".
                LogHelper.Log(ex, "Error detecting installed version:");
                return null;
            }
        }
    }

}
