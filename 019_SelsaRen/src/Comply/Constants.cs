/*
 * Collects product naming constants and installer option names, and builds the application's data
 * folder paths under the local and common application data folders. The path properties are
 * composed from the name constants. The company constant plus a product suffix gives the product
 * identifier. The company and that identifier, joined by a backslash, give the data subfolder.
 * Most path getters create their folder when it is missing, so reading them changes the file
 * system, while the _Ex variants only build the path. The assembly version is read once and then
 * kept in m_version.
 */
using System;

namespace SelsaRen.Comply
{
	public class Constants
	{
		public const string SYSTEM_CONFIG = "SystemConfig";

		public const string CURRENT_VERSION = "CurrentVersion";
		
		public const string VERSION_SPECIFIC_BIN_SUBFOLDER = "Bin";

		public const string COMPANY = "SelsaRen";

		public const string PRODUCT_NAME_WITHOUT_COMPANY = "Audit";

		public const string PRODUCT_NAME_WITHOUT_COMPANY_EX = "Comply";

		/// <summary>
		/// Plain concatenation with no separator, unlike the friendly names below, which insert a
		/// space.
		/// </summary>
		public const string PRODUCT = COMPANY + PRODUCT_NAME_WITHOUT_COMPANY;
		
		public const string PRODUCT_EX = COMPANY + PRODUCT_NAME_WITHOUT_COMPANY_EX;

		public const string PRODUCT_FRIENDLY_NAME = COMPANY + " " + PRODUCT_NAME_WITHOUT_COMPANY;

		public const string PRODUCT_FRIENDLY_NAME_EX = COMPANY + " " + PRODUCT_NAME_WITHOUT_COMPANY_EX;

		public const string WEB_REPORTS_APPLICATION_NAME = PRODUCT_FRIENDLY_NAME + " Web Reports";

		/// <summary>
		/// Relative two-level subfolder, company folder then product folder, joined with a literal
		/// backslash.
		/// </summary>
		public const string COMMON_APP_DATA_SUBFOLDER = COMPANY + "\\" + PRODUCT;

		public const string COMMON_APP_DATA_SUBFOLDER_EX = COMPANY + "\\" + PRODUCT_EX;

		public static string LocalAppDataSubfolder
		{
			get
			{
				// The path is relative; callers combine it with the local application data folder
				// and create the folder there.
				string path = COMMON_APP_DATA_SUBFOLDER.TrimEnd("\\".ToCharArray());

				return path;				
			}
		}

		public static string LocalAppDataPath
		{
			get
			{
				// The folder is checked and created on every read, so callers get an existing
				// directory unless creation throws.
				string locAppPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), LocalAppDataSubfolder);
				if (!System.IO.Directory.Exists(locAppPath))
				{
					System.IO.Directory.CreateDirectory(locAppPath);					
				}

				return locAppPath;				
			}
		}

		public static System.Version Version
		{
			get
			{
				// Read lazily from the assembly that contains this class; later reads return the
				// stored value.
				if (m_version == null)
					m_version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
				return m_version;
			}
		}

		public static string VersionString
		{
			get { return Version.ToString(); }
		}

		public const string INSTALLER_CONSOLE_FILENAME = "SelsaRen.Audit.Installer.Console.exe";

		public const string CLI_OPTION_INSTALL = "Install";

		public const string CLI_OPTION_UNINSTALL = "Uninstall";

		public const string CLI_OPTION_UPDATE_REMOTE = "UpdateRemote";

		public const string CLI_OPTION_UPDATE = "Update";

		public const string CLI_OPTION_UPGRADE = "Upgrade";

		public const string CLI_OPTION_INSTALL_REMOTE = "InstallRemote";

		public static string CommonAppDataPath
		{
			get
			{
				string commonAppDataPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), COMMON_APP_DATA_SUBFOLDER);
				if (!System.IO.Directory.Exists(commonAppDataPath))
				{
					System.IO.Directory.CreateDirectory(commonAppDataPath);					
				}

				return commonAppDataPath;				
			}
		}
		
		/// <summary>
		/// Same composition as CommonAppDataPath but with the alternate product name, and the
		/// folder is not created.
		/// </summary>
		public static string CommonAppDataPath_Ex
		{
			get
			{
				string commonAppDataPathEx = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), COMMON_APP_DATA_SUBFOLDER_EX);

				return commonAppDataPathEx;				
			}
		}

		public static string DefaultFolder
		{
			get
			{
				string defaultFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
				// Resolves to the same location as CommonAppDataPath; the trim only matters if the
				// combined path ends with a backslash.
				string path = System.IO.Path.Combine(defaultFolder, COMMON_APP_DATA_SUBFOLDER).TrimEnd("\\".ToCharArray());
				if (!System.IO.Directory.Exists(path))
				{
					System.IO.Directory.CreateDirectory(path);					
				}

				return path;
			}
		}
		
		public static string DefaultFolder_Ex
		{
			get
			{
				string defaultFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
				string pathEx = System.IO.Path.Combine(defaultFolder, COMMON_APP_DATA_SUBFOLDER_EX).TrimEnd("\\".ToCharArray());

				return pathEx;
			}
		}			

		public static string GetVersionSpecificBinPath(string version)
		{
			// Builds DefaultFolder\Bin\<version>. Reading DefaultFolder creates the base folder,
			// but the Bin and version subfolders are not created here.
			return System.IO.Path.Combine(System.IO.Path.Combine(DefaultFolder, VERSION_SPECIFIC_BIN_SUBFOLDER), version);
		}
		
		public static string GetVersionSpecificBinPath_Ex(string version)
		{
			return System.IO.Path.Combine(System.IO.Path.Combine(DefaultFolder_Ex, VERSION_SPECIFIC_BIN_SUBFOLDER), version);
		}
		
		public static string TriggerSettingsPath
		{
			get
			{
				// Nested inside LocalAppDataPath, so one read creates both the parent folder and
				// this subfolder when they are missing.
				string triggerPath = System.IO.Path.Combine(LocalAppDataPath, "ValreVio");
				if (!System.IO.Directory.Exists(triggerPath))
				{
					System.IO.Directory.CreateDirectory(triggerPath);
				}

				return triggerPath;
			}
		}	

		public static string FormattedVersion
		{
			get
			{
				return GetVersionString(Version);
			}
		}

		public static string GetVersionString(System.Version v)
		{
			return $"{v.Major.ToString("D4")}.{v.Minor.ToString("D2")}.{v.Build.ToString("D4")}";
		}

		public Constants()
		{
		}

		// Fields
		private static Version m_version;
	}
}
