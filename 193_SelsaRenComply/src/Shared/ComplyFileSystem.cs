/*
 * Builds the file and folder paths used across the product from fixed names, the per-user local
 * application data folder, the shared default folder, the version-specific bin folder and
 * per-instance internal folders. Most properties compute their path once, keep it in a static
 * field and return the stored string afterwards. Several of them create the folder they point into
 * as a side effect, so reading a property can touch the disk. None of the lazy fields is guarded
 * by a lock, so two threads reading one for the first time may both build it.
 */
using System;
using System.IO;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Versioning;
using SelsaRen.Common.Misc;

namespace SelsaRen.Comply.Shared
{
    public static class ComplyFileSystem
    {
        /// <summary>
        /// Folder and file names below are only fragments; the properties and methods further down
        /// combine them with a base folder to form full paths.
        /// </summary>
        public const string EXTERNAL_INFO_FOLDER = "ExternalInfo";
        public const string EXTERNAL_INFO_FILE = "ExternalInfo.dat";

        public const string CONFIG_FOLDER = "Config";
        public const string CHACHED_CONFIGURATION = "CachedConfiguration.xml";
        public const string CLIENT_LOG_FILE = "SelsaRen.Comply.Client.log";
        public const string WEB_CONSOLE_LOG_FILE = "SelsaRen.Comply.Web.log";
        public const string WEB_CONSOLE_USER_OPTIONS_FILE = "SelsaRen.Comply.Web.UserOptions.dat";
        public const string WEB_CONSOLE_SUBFOLDER = "WebConsole";

        public const string COMPLY_AUDIT_CONFIGURATION = "SelsaRen.Comply.Configuration.dat";
        public const string COMPLY_CENTRAL_LOCATION = "SelsaRen.Comply.CentralComplyLocation.dat";

        public const string COMPLY_CENTRAL_INSTANCE_SUBFOLDER = "Central";
        public const string COMPLY_AUDITING_INSTANCE_SUBFOLDER = "Auditing";
        
        public const string COLLECTED_LOGS_SUBFOLDER = "CollectedLogs";
        public const string COMPLY_GUI_EXE = "SelsaRen.Comply.Gui.exe";
        
        public static string s_defaultComplyFolder = null;

        private static string s_complyGuiProgramDataFolder = null;

        private static string s_externalInfoFile = null;

        public static string ProcessorStopFileName
        {
            get
            {
                return "KillProcess.zzz";
            }
        }

        static private string s_complyCachedConfiguration = null;
        /// <summary>
        /// Lives directly in the per-user folder, so reading this also causes that folder to be
        /// created if it is missing.
        /// </summary>
        public static string ComplyCachedConfiguration
        {
            get
            {
                if (s_complyCachedConfiguration == null)
                {
                    s_complyCachedConfiguration = Path.Combine(ComplyGuiProgramDataFolder, CHACHED_CONFIGURATION);
                }
                return s_complyCachedConfiguration;
            }
        }

        static private string s_complyAuditConfiguration = null;
        /// <summary>
        /// The path is built from the instance passed on the first call and stored; later calls
        /// return that stored path whatever instance they pass.
        /// </summary>
        public static string ComplyAuditConfiguration(InstanceId instance)
        {
            if (s_complyAuditConfiguration == null)
            {
                // The Config folder is created before the file name is appended, so callers can
                // write the file at once.
                s_complyAuditConfiguration = instance.GetInternalFolder(CONFIG_FOLDER);
                FileSystemTester.TryCreateDirectory(s_complyAuditConfiguration);
                s_complyAuditConfiguration = Path.Combine(s_complyAuditConfiguration, COMPLY_AUDIT_CONFIGURATION);
            }
                        
            return s_complyAuditConfiguration;
        }

        public static string ComplyExternalInfoFile
        {
            // Yields DefaultFolder\ExternalInfo\ExternalInfo.dat; the folder is created before the
            // first return, but the path is stored before that attempt, so a failed creation is
            // not retried.
            get
            {
                if (s_externalInfoFile == null)
                {
                    string path = Path.Combine(DefaultFolder, EXTERNAL_INFO_FOLDER);
                    s_externalInfoFile = Path.Combine(path, EXTERNAL_INFO_FILE);
                    FileSystemTester.TryCreateDirectory(path);
                }

                return s_externalInfoFile;
            }
        }

        /// <summary>
        /// Same file name, but directly under the per-user folder rather than under DefaultFolder,
        /// so both locations can be checked for this file.
        /// </summary>
        public static string ComplyExternalInfoFileOld
        {
            get
            {
                return Path.Combine(ComplyGuiProgramDataFolder, EXTERNAL_INFO_FILE);
            }
        }

        public static string ComplyGuiProgramDataFolder
        {
            get
            {
                // Combines the current user's local application data folder with
                // Constants.LocalAppDataSubfolder and creates it if absent, so every path derived
                // from it can be written straight away.
                if (s_complyGuiProgramDataFolder == null)
                {
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    string complySubfolder = Constants.LocalAppDataSubfolder;

                    s_complyGuiProgramDataFolder = Path.Combine(folder, complySubfolder);

                    if (!Directory.Exists(s_complyGuiProgramDataFolder))
                    {
                        Directory.CreateDirectory(s_complyGuiProgramDataFolder);
                    }
                }

                return s_complyGuiProgramDataFolder;
            }
        }

        public static string DefaultFolder
        {
            get
            {
                return Constants.DefaultFolder;
            }
        }

        public static string CollectedLogsFolder
        {
            get
            {
                return Path.Combine(Constants.DefaultFolder, COLLECTED_LOGS_SUBFOLDER);
            }
        }

        public static string GetWatchedStopFile(InstanceId instance)
        {
            // Passing null asks the instance for the root of its internal folder, where the stop
            // file is expected.
            return Path.Combine(instance.GetInternalFolder(null), ProcessorStopFileName);
        }

        public static string GetVersionSpecificBinFolder()
        {
            return Constants.GetVersionSpecificBinPath(ProductInfo.Version.ToString());
        }

        public static string GetWebConsolePath()
        {
            return Path.Combine(GetVersionSpecificBinFolder(), WEB_CONSOLE_SUBFOLDER);
        }

        public static string GetWebConsolePathOfSmallestUpgradeableVersion()
        {
            // Same layout as GetWebConsolePath, but under the bin folder of the oldest version
            // that can still be upgraded.
            return Path.Combine(Constants.GetVersionSpecificBinPath(VersionHistory.SmallestUpgradeableVersion.Version), WEB_CONSOLE_SUBFOLDER);
        }

        internal static string GetInstanceSubFolderPart(InstanceId instance)
        {
            // Gives a relative part such as Central\<name> for a central instance or
            // Auditing\<name> otherwise, where <name> comes from
            // GetSqlInstanceNameForCommunicationId.
            return Path.Combine(instance.IsCentral ? COMPLY_CENTRAL_INSTANCE_SUBFOLDER : COMPLY_AUDITING_INSTANCE_SUBFOLDER, instance.Name.GetSqlInstanceNameForCommunicationId());
        }
    }
}
