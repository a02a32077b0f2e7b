/*
 * Holds the application's names, command-line option words and folder paths. The paths are built
 * on the relative "SelsaRen\SelsaRenComply" subfolder. Shared data and version bins go under the
 * machine-wide common application data folder. Per-user data goes under the local application data
 * folder, with the assembly's major version appended. Version values come from the assembly that
 * contains this class.
 */
using System;
using System.IO;

namespace SelsaRen.Comply
{
    public class Constants
    {
        public const string SYSTEM_CONFIG = "SystemConfig";
        public const string CURRENT_VERSION = "CurrentVersion";
        public const string VERSION_SPECIFIC_BIN_SUBFOLDER = "Bin";

        public const string COMPANY = "SelsaRen";
        public const string PRODUCT = "SelsaRenComply";

        /// <summary>
        /// A relative path with a backslash separator, "SelsaRen\SelsaRenComply", combined under
        /// either the common or the local application data root.
        /// </summary>
        public const string COMMON_APP_DATA_SUBFOLDER = COMPANY + "\\" + PRODUCT;

        public const string INSTALLER_CONSOLE_FILENAME = "SelsaRen.Comply.Installer.Console.exe";
        public const string CLI_OPTION_INSTALL = "Install";
        public const string CLI_OPTION_UNINSTALL = "Uninstall";
        public const string CLI_OPTION_UPDATE_REMOTE = "UpdateRemote";
        public const string CLI_OPTION_UPDATE = "Update";
        public const string CLI_OPTION_UPGRADE = "Upgrade";
        public const string CLI_OPTION_INSTALL_REMOTE = "InstallRemote";

        public static string LocalAppDataSubfolder
        {
            // Appends the major version with no separator, e.g. version 5.2 gives
            // "SelsaRen\SelsaRenComply5".
            get { return COMMON_APP_DATA_SUBFOLDER.TrimEnd("\\".ToCharArray()) + Constants.Version.Major.ToString(); }
        }
        /// <summary>
        /// Per-user location, e.g. &lt;LocalApplicationData&gt;\SelsaRen\SelsaRenComply5 for major
        /// version 5.
        /// </summary>
        public static string LocalAppDataPath
        {
            get { return Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), LocalAppDataSubfolder ); }
        }
        /// <summary>
        /// GetExecutingAssembly returns the assembly this class is compiled into, so the value
        /// follows that assembly and not the caller's.
        /// </summary>
        public static System.Version Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version; }
        }
        public static string VersionString
        {
            get { return Version.ToString(); }
        }
        public static string CommonAppDataPath
        {
            get { return Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData ), COMMON_APP_DATA_SUBFOLDER ); }
        }

        /// <summary>
        /// Unlike CommonAppDataPath, reading this creates the folder if it does not exist, on every
        /// read.
        /// </summary>
        public static string DefaultFolder
        {
            get
            {
                string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string dir = Path.Combine(commonAppDataPath, COMMON_APP_DATA_SUBFOLDER).TrimEnd("\\".ToCharArray());

                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                return dir;
            }
        }

        public static string GetVersionSpecificBinPath(string version)
        {
            return Path.Combine( Path.Combine( DefaultFolder, VERSION_SPECIFIC_BIN_SUBFOLDER ), version );
        }
    }
}
