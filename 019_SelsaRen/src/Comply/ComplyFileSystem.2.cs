/*
 * Resolves the paths the program uses on disk: the full-logging switch file, the cached and
 * per-instance configuration files, the external info file, the local application data folder, and
 * the version-specific bin and web console folders. Most getters compute their value once and keep
 * it in a static field for the rest of the process. Several of them create the folder they point
 * to as a side effect, so reading the property is enough to make the folder ready. The
 * per-instance configuration path is cached only for the most recently requested instance.
 */
using System;
using System.IO;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Versioning;

namespace SelsaRen.Comply
{
    public static partial class ComplyFileSystem
    {
        /// <summary>
        /// When logall.txt exists in the default folder, the application
        /// performs extended logging
        /// </summary>
        public static bool IsFullLogSwitchOn
        {
            // The check for logall.txt runs only on the first read. Creating or deleting the file
            // later changes nothing until the process restarts. Any exception while checking the
            // file is treated as the switch being off.
            get
            {
                if (s_isFullLogSwitchOn.HasValue)
                {
                    return s_isFullLogSwitchOn.Value;
                }

                try
                {
                    s_isFullLogSwitchOn = File.Exists(Path.Combine(DefaultFolder, "logall.txt"));
                }
                catch
                {
                    s_isFullLogSwitchOn = false;
                }

                return s_isFullLogSwitchOn.Value;
            }
        }
        private static bool? s_isFullLogSwitchOn;


        /// <summary>
        /// The final location of the cached configuration file
        /// </summary>
        public static string ComplyCachedConfiguration
        {
            get
            {
                // The path rests on ComplyGuiProgramDataFolder, whose getter creates that folder
                // on first use.
                if (s_complyCachedConfiguration == null)
                {
                    s_complyCachedConfiguration = Path.Combine(ComplyGuiProgramDataFolder, CHACHED_CONFIGURATION);
                }

                return s_complyCachedConfiguration;
            }
        }
        private static string s_complyCachedConfiguration;

        /// <summary>
        /// The final location of the Comply configuration file
        /// </summary>
        public static string ComplyConfiguration(InstanceId instance)
        {
            // The folder is created before the file name is appended and cached for the instance.
            var configuration = s_complyConfiguration;
            // This is a single-entry cache. If calls alternate between instances A and B, the path
            // is rebuilt and TryCreateDirectory runs on each call. Reading the tuple into a local
            // keeps the instance and its path consistent with each other.
            if (configuration == null || !Equals(configuration.Item1, instance))
            {
                string folder = instance.GetInternalFolder(CONFIG_FOLDER);
                // The folder exists before the path is returned, so callers can write the file
                // straight away. The result of TryCreateDirectory is ignored.
                FileSystemTester.TryCreateDirectory(folder);
                configuration = Tuple.Create(instance, Path.Combine(folder, COMPLY_AUDIT_CONFIGURATION));
                s_complyConfiguration = configuration;
            }

            return configuration.Item2;
        }
        private static Tuple<InstanceId, string> s_complyConfiguration;

        public static string ComplyExternalInfoFile
        {
            get
            {
                if (s_externalInfoFile == null)
                {
                    string dir = Path.Combine(DefaultFolder, EXTERNAL_INFO_FOLDER);
                    // The file path is cached before the directory is created, so directory
                    // creation is attempted only on the first read.
                    s_externalInfoFile = Path.Combine(dir, EXTERNAL_INFO_FILE);
                    FileSystemTester.TryCreateDirectory(dir);
                }

                return s_externalInfoFile;
            }
        }
        private static string s_externalInfoFile = null;

        public static string ComplyExternalInfoFileOld
        {
            // The older location is not cached and is rebuilt on every read.
            get { return Path.Combine(ComplyGuiProgramDataFolder, EXTERNAL_INFO_FILE); }
        }

        public static string ComplyGuiProgramDataFolder
        {
            get
            {
                if (s_complyGuiProgramDataFolder == null)
                {
                    // The folder is the LocalApplicationData folder plus
                    // Constants.LocalAppDataSubfolder. An exception from Directory.CreateDirectory
                    // reaches the caller.
                    string localAppData = Environment.GetFolderPath(
                        Environment.SpecialFolder.LocalApplicationData);

                    string localAppSub = Constants.LocalAppDataSubfolder;

                    s_complyGuiProgramDataFolder = Path.Combine(localAppData, localAppSub);

                    if (!Directory.Exists(s_complyGuiProgramDataFolder))
                    {
                        Directory.CreateDirectory(s_complyGuiProgramDataFolder);
                    }
                }

                return s_complyGuiProgramDataFolder;
            }
        }
        private static string s_complyGuiProgramDataFolder = null;

        public static string DefaultFolder
        {
            get { return Constants.DefaultFolder; }
        }

        public static string CollectedLogsFolder
        {
            // This path is rebuilt on each read, and the folder is not created here.
            get { return Path.Combine(Constants.DefaultFolder, COLLECTED_LOGS_SUBFOLDER); }
        }

        public static string GetVersionSpecificBinFolder()
        {
            return Constants.GetVersionSpecificBinPath(Constants.VersionString);
        }

        public static string GetWebConsolePath()
        {
            return Path.Combine(GetVersionSpecificBinFolder(), WEB_CONSOLE_SUBFOLDER);
        }

        /// <summary>
        /// The folder layout matches GetWebConsolePath, but it is based on
        /// VersionInfo.SmallestUpgradeableVersion instead of the current version string.
        /// </summary>
        public static string GetWebConsolePathOfSmallestUpgradeableVersion()
        {
            return Path.Combine(
                Constants.GetVersionSpecificBinPath(VersionInfo.SmallestUpgradeableVersion.ToString()),
                WEB_CONSOLE_SUBFOLDER);
        }

        // Uniform naming for distributed and central instances, does not break distributed instances
        internal static string GetInstanceSubFolderPart(InstanceId instance)
        {
            // The result is "Central" or "Auditing" followed by the instance name as returned by
            // GetSqlInstanceNameForCommunicationId, for example Central\NAME.
            return Path.Combine(instance.IsCentral
                                    ? COMPLY_CENTRAL_INSTANCE_SUBFOLDER
                                    : COMPLY_AUDITING_INSTANCE_SUBFOLDER,
                                instance.Name.GetSqlInstanceNameForCommunicationId());
        }
    }
}
