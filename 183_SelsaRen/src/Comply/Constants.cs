using System;
using System.IO;
using System.Reflection;

namespace SelsaRen.Comply
{
    /// <summary>
    /// Shared names and paths for the product. PRODUCT and PRODUCT_EX differ only in the suffix, so
    /// "_Ex" members resolve under SelsaRen\SelsaRenComply while the others resolve under
    /// SelsaRen\SelsaRenAudit.
    /// </summary>
    public class Constants
    {
        public const string SYSTEM_CONFIG = "SystemConfig";
        public const string CURRENT_VERSION = "CurrentVersion";
        public const string VERSION_SPECIFIC_BIN_SUBFOLDER = "Bin";
        public const string COMPANY = "SelsaRen";
        public const string PRODUCT_NAME_WITHOUT_COMPANY = "Audit";
        public const string PRODUCT_NAME_WITHOUT_COMPANY_EX = "Comply";
        public const string PRODUCT = COMPANY + PRODUCT_NAME_WITHOUT_COMPANY;
        public const string PRODUCT_EX = COMPANY + PRODUCT_NAME_WITHOUT_COMPANY_EX;
        public const string PRODUCT_FRIENDLY_NAME = COMPANY + " " + PRODUCT_NAME_WITHOUT_COMPANY;
        public const string PRODUCT_FRIENDLY_NAME_EX = COMPANY + " " + PRODUCT_NAME_WITHOUT_COMPANY_EX;
        public const string WEB_REPORTS_APPLICATION_NAME = "SelsaRen Audit Web Reports";
        /// <summary>
        /// Joined with a single backslash and has no trailing separator, so Path.Combine appends it
        /// as one relative path.
        /// </summary>
        public const string COMMON_APP_DATA_SUBFOLDER = COMPANY + "\\" + PRODUCT;
        public const string COMMON_APP_DATA_SUBFOLDER_EX = COMPANY + "\\" + PRODUCT_EX;
        public const string INSTALLER_CONSOLE_FILENAME = "SelsaRen.Audit.Installer.Console.exe";
        public const string CLI_OPTION_INSTALL = "Install";
        public const string CLI_OPTION_UNINSTALL = "Uninstall";
        public const string CLI_OPTION_UPDATE_REMOTE = "UpdateRemote";
        public const string CLI_OPTION_UPDATE = "Update";
        public const string CLI_OPTION_UPGRADE = "Upgrade";
        public const string CLI_OPTION_INSTALL_REMOTE = "InstallRemote";

        /// <summary>
        /// Gets local Application data for local users subfolder from version number without minor version number
        /// For version 5.0.17.0 returns 
        /// SelsaRen\SelsaRenAudit5
        /// </summary>
        public static string LocalAppDataSubfolder
        {
            get
            {
                string directoryName = COMMON_APP_DATA_SUBFOLDER.TrimEnd("\\".ToCharArray()) + Version.Major.ToString();
                return directoryName;
            }
        }

        ///<summary>
        /// Gets default folder path for application data that 
        /// the current roaming user has read and write access.
        /// For version 5.0.17.0 returns
        /// C:\Users\UserName\AppData\Local\SelsaRen\SelsaRenAudit5
        /// </summary>
        public static string LocalAppDataPath
        {
            get
            {
                // Creating the folder here means every caller gets an existing directory, at the
                // cost of a file system write on each read.
                string directoryName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LocalAppDataSubfolder);
                if (!Directory.Exists(directoryName))
                    Directory.CreateDirectory(directoryName);
                return directoryName;
            }
        }

        /// <summary>
        /// Cached after the first read. Version comes from the assembly that contains this class,
        /// not the one that started the process.
        /// </summary>
        private static Version m_version = null;
        public static Version Version
        {
            get
            {
                if (m_version == null)
                    m_version = Assembly.GetExecutingAssembly().GetName().Version;
                return m_version;
            }
        }

        public static string VersionString
        {
            get
            {
                return Version.ToString();
            }
        }

        /// <summary>
        /// Gets default folder path for application data that 
        /// the current user can write to. Creates the folder if it doesn't exist.
        /// 
        /// Version subfolder will be appended for version spetific files.
        /// 
        /// For version 5.0.17.0 returns
        /// C:\Documents and Settings\All Users\Application Data\SelsaRen\SelsaRenAudit
        /// </summary>
        public static string CommonAppDataPath
        {
            get
            {
                // Use CommonApplicationData, guaranteed to be a full no-roaming Local Settings folder path. LocalApplicationData on Windows 8 is roaming local user settings folder.
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), COMMON_APP_DATA_SUBFOLDER);
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Unlike CommonAppDataPath, this returns the path without creating the folder.
        /// </summary>
        public static string CommonAppDataPath_Ex
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), COMMON_APP_DATA_SUBFOLDER_EX);
            }
        }

        /// <summary>
        /// Gets default folder path for application data that 
        /// the current user can write to. Creates the folder if it doesn't exist.
        /// 
        /// Version subfolder will be appended for version spetific files.
        /// </summary>
        public static string DefaultFolder
        {
            get
            {
                // Use CommonApplicationData, guaranteed to be a full no-roaming Local Settings folder path. LocalApplicationData on Windows 8 is roaming local user settings folder.
                string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // The trim keeps Path.Combine results from later calls free of a doubled
                // separator.
                string defaultFolder = Path.Combine(commonAppDataPath, COMMON_APP_DATA_SUBFOLDER).TrimEnd("\\".ToCharArray());

                if (!Directory.Exists(defaultFolder))
                    Directory.CreateDirectory(defaultFolder);

                return defaultFolder;
            }
        }

        /// <summary>
        /// Same path as DefaultFolder but under the Comply subfolder, and the directory is never
        /// created here.
        /// </summary>
        public static string DefaultFolder_Ex
        {
            get
            {
                string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string defaultFolder = Path.Combine(commonAppDataPath, COMMON_APP_DATA_SUBFOLDER_EX).TrimEnd("\\".ToCharArray());

                return defaultFolder;
            }
        }

        /// <summary>
        /// Gets version specific folder path for settings, data, etc.
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string GetVersionSpecificBinPath(string version)
        {
            // Gives DefaultFolder\Bin\<version>, for example
            // ...\SelsaRen\SelsaRenAudit\Bin\5.0.17.0. Only DefaultFolder is created, not the Bin
            // or version levels.
            return Path.Combine(Path.Combine(DefaultFolder, VERSION_SPECIFIC_BIN_SUBFOLDER), version);
        }

        public static string GetVersionSpecificBinPath_Ex(string version)
        {
            return Path.Combine(Path.Combine(DefaultFolder_Ex, VERSION_SPECIFIC_BIN_SUBFOLDER), version);
        }
    }
}
