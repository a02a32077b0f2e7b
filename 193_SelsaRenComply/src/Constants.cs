/*
 * Central names and paths for the application: configuration keys, product and company names,
 * installer command-line options, and folder locations built from the executing assembly's version
 * and the Windows per-user and common application data folders. The version is read once and
 * cached, and the per-user folder names include its major number. DefaultFolder creates the common
 * folder on first use, and version-specific binary paths are built beneath it.
 */
using System;
using System.Reflection;
using System.IO;
using System.Security.Principal;


namespace SelsaRen.Comply
{
    /// <summary>
    /// Holds application specific constants
    /// </summary>
    public class Constants
    {
        //AppSettings
        public const string SYSTEM_CONFIG = "SystemConfig";
        public const string CURRENT_VERSION = "CurrentVersion";
        public const string VERSION_SPECIFIC_BIN_SUBFOLDER = "Bin";
        //Application
        public const string COMPANY = "SelsaRen";
        public const string PRODUCT = "SelsaRenComply";
        public const string PRODUCT_NEW = "SelsaRenAudit";
        public const string WEB_REPORTS_APPLICATION_NAME = "SelsaRen Audit Web Reports";

        //System
        public const string COMMON_APP_DATA_SUBFOLDER = @"SelsaRen\SelsaRenComply";
        public const string COMMON_APP_DATA_SUBFOLDER_NEW = @"SelsaRen\SelsaRenAudit";

        public static string LocalAppDataSubfolder
        {
            // Any trailing backslash is trimmed before the assembly's major version is appended,
            // so version 5.x gives "SelsaRen\SelsaRenComply5".
            get { return COMMON_APP_DATA_SUBFOLDER.TrimEnd("\\".ToCharArray()) + Version.Major.ToString(); }
        }

        public static string LocalAppDataSubfolder_New
        {
            // Same rule as LocalAppDataSubfolder but under the newer product folder, so version
            // 5.x gives "SelsaRen\SelsaRenAudit5".
            get { return COMMON_APP_DATA_SUBFOLDER_NEW.TrimEnd("\\".ToCharArray()) + Version.Major.ToString(); }
        }

        /// <summary>
        /// Per-user path, e.g. the LocalApplicationData folder plus "SelsaRen\SelsaRenComply5" for
        /// version 5.x; this property does not create the folder.
        /// </summary>
        public static string LocalAppDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LocalAppDataSubfolder); }
        }

        public static string LocalAppDataPath_New
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LocalAppDataSubfolder_New); }
        }

        public const string INSTALLER_CONSOLE_FILENAME = @"SelsaRen.Comply.Installer.Console.exe";
        public const string CLI_OPTION_INSTALL = "Install";
        public const string CLI_OPTION_UNINSTALL = "Uninstall";
        public const string CLI_OPTION_UPDATE_REMOTE = "UpdateRemote";
        public const string CLI_OPTION_UPDATE = "Update";
        public const string CLI_OPTION_UPGRADE = "Upgrade";
        public const string CLI_OPTION_INSTALL_REMOTE = "InstallRemote";

        /// <summary>
        /// Null until Version is first read, then holds the assembly version so reflection is not
        /// repeated on later reads.
        /// </summary>
        private static Version m_version;

        public static Version Version
        {
            get
            {
                if (m_version == null)
                {
                    m_version = Assembly.GetExecutingAssembly().GetName().Version;
                }
                return m_version;
            }
        }

        public static string VersionString
        {
            get { return Version.ToString(); }
        }

        /// <summary>
        /// Unlike DefaultFolder, this neither trims a trailing separator nor creates the folder.
        /// Callers that need the folder to exist should use DefaultFolder.
        /// </summary>
        public static string CommonAppDataPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), COMMON_APP_DATA_SUBFOLDER);
            }
        }
        public static string DefaultFolder
        {
            get
            {
                string commonAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // Trailing backslashes are trimmed so the returned path never ends in one. The
                // directory is created when it is missing, so reading this property can change the
                // disk.
                string comply = Path.Combine(commonAppDataFolder, COMMON_APP_DATA_SUBFOLDER).TrimEnd("\\".ToCharArray());
                if (!Directory.Exists(comply))
                {
                    Directory.CreateDirectory(comply);
                }
                return comply;
            }
        }

        public static string GetVersionSpecificBinPath(string version)
        {
            return Path.Combine(Path.Combine(DefaultFolder,VERSION_SPECIFIC_BIN_SUBFOLDER), version);
        }
    }
}
