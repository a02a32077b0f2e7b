/*
 * Builds the file and folder paths the product uses, and creates some of those directories as a
 * side effect of asking for them. Per-user data lives in a folder under local application data,
 * while per-instance data lives under Constants.DefaultFolder in a Central or Auditing subfolder,
 * reached through InstanceId.GetInternalFolder, which calls back into GetInstanceSubFolderPart.
 * Several getters store the combined path in a static field after the first read, so later reads
 * skip the combining and directory creation. Binary and web console paths come from
 * Constants.GetVersionSpecificBinPath, keyed by either the running product version or the smallest
 * upgradeable version.
 */
using SelsaRen.Comply.Shared.Helpers;
using System;
using System.IO;

namespace SelsaRen.Comply
{
	/// <summary>
	/// This class names files and directories for comply, using
	/// the centralized management of creation of directories and
	/// without explicit use of fixed strings.
	/// 
	/// </summary>
	public static class ComplyFileSystem
	{
		/// <summary>
		/// Holds the combined local-app-data path, set on the first read of
		/// ComplyGuiProgramDataFolder and reused after that.
		/// </summary>
		private static string s_complyGuiProgramDataFolder = null;
		public const string EXTERNAL_INFO_FOLDER = "ExternalInfo";
		public const string EXTERNAL_INFO_FILE = "ExternalInfo.dat";
		public static string s_defaultComplyFolder;

		#region Constants for file naming

		/// <summary>
		/// This is a file that is monitored for changes. If this file is deleted
		/// the application will die as gracefully as possible.
		/// </summary>
		public static string ProcessorStopFileName
		{
			// GetWatchedStopFile joins this name to an instance's internal folder, so each
			// instance has its own stop file.
			get { return "KillProcess.zzz"; }
		}

		public const string CONFIG_FOLDER = "Config";
		public const string CHACHED_CONFIGURATION = "CachedConfiguration.xml";
		private static string s_complyCachedConfiguration;
		public static string ComplyCachedConfiguration
		{
			get
			{
				if (s_complyCachedConfiguration == null)
				{
					// Reading ComplyGuiProgramDataFolder here also creates that folder if it is
					// missing, so this path's parent directory exists once it is returned.
					s_complyCachedConfiguration = Path.Combine(ComplyGuiProgramDataFolder,
						CHACHED_CONFIGURATION);
				}

				return s_complyCachedConfiguration;
			}
		}
		public const string CLIENT_LOG_FILE = "SelsaRen.Comply.Client.log";
		public const string WEB_CONSOLE_LOG_FILE = "SelsaRen.Comply.Web.log";
		public const string WEB_CONSOLE_USER_OPTIONS_FILE = "SelsaRen.Comply.Web.UserOptions.dat";

		public const string WEB_CONSOLE_SUBFOLDER = "WebConsole";
		public const string LEGACY_WEB_CONSOLE_SUBFOLDER = "WebConsole201401";

		public const string COMPLY_AUDIT_CONFIGURATION = "SelsaRen.Comply.Configuration.dat";

		/// <summary>
		/// For a central instance this yields DefaultFolder\Central\&lt;instance
		/// part&gt;\Config\SelsaRen.Comply.Configuration.dat; GetInternalFolder already ensures the
		/// Config directory exists before the extra TryCreateDirectory call.
		/// </summary>
		public static string ComplyConfiguration(InstanceId instance)
		{
			string folder = instance.GetInternalFolder(ComplyFileSystem.CONFIG_FOLDER);
			FileSystemTester.TryCreateDirectory(folder);

			return Path.Combine(folder, ComplyFileSystem.COMPLY_AUDIT_CONFIGURATION);
		}

		private static string s_externalInfoFile = null;
		public static string ComplyExternalInfoFile
		{
			get
			{
				if(s_externalInfoFile == null)
				{
					// The ExternalInfo directory is only attempted on the first read; later reads
					// return the cached path without checking the directory again.
					string path = Path.Combine(DefaultFolder, EXTERNAL_INFO_FOLDER);
					s_externalInfoFile = Path.Combine(path, EXTERNAL_INFO_FILE);
					FileSystemTester.TryCreateDirectory(path);
				}

				return s_externalInfoFile;
			}
		}

		public static string ComplyExternalInfoFileOld
		{
			get
			{
				// Not cached: each read goes through ComplyGuiProgramDataFolder, which creates
				// that folder if it does not exist.
				return Path.Combine(ComplyGuiProgramDataFolder, EXTERNAL_INFO_FILE);
			}
		}

		public static string ComplyGuiProgramDataFolder
		{
			get
			{
				if (s_complyGuiProgramDataFolder == null)
				{
					string baseFolder =
						Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

					string subFolder = Constants.LocalAppDataSubfolder;

					s_complyGuiProgramDataFolder = Path.Combine(baseFolder, subFolder);

					if (!Directory.Exists(s_complyGuiProgramDataFolder))
					{
						// Directory.CreateDirectory also creates any missing parent folders of the
						// combined path.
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

		public const string COMPLY_CENTRAL_LOCATION = "SelsaRen.Comply.CentralComplyLocation.dat";
		public const string COMPLY_CENTRAL_INSTANCE_SUBFOLDER = "Central";
		public const string COMPLY_AUDITING_INSTANCE_SUBFOLDER = "Auditing";
		public const string COLLECTED_LOGS_SUBFOLDER = "CollectedLogs";
		public const string COMPLY_GUI_EXE = "SelsaRen.Comply.Gui.exe";

		#endregion Constants for file naming

		public static string CollectedLogsFolder
		{
			get
			{
				// Only builds the path; nothing here creates the CollectedLogs directory.
				return Path.Combine(Constants.DefaultFolder, COLLECTED_LOGS_SUBFOLDER);
			}
		}

		public static string GetWatchedStopFile(InstanceId instance)
		{
			return Path.Combine(instance.GetInternalFolder(), ComplyFileSystem.ProcessorStopFileName);
		}

		public static string GetVersionSpecificBinFolder()
		{
			// The running product's version string selects which version-specific bin folder is
			// returned.
			string version = SelsaRen.Common.Misc.ProductInfo.Instance.Version.ToString();
			return Constants.GetVersionSpecificBinPath(version);
		}

		public static string GetWebConsolePath()
		{
			return Path.Combine(GetVersionSpecificBinFolder(),
				ComplyFileSystem.WEB_CONSOLE_SUBFOLDER);
		}

		public static string GetWebConsolePathLegacy201401()
		{
			return Path.Combine(GetVersionSpecificBinFolder(),
				ComplyFileSystem.LEGACY_WEB_CONSOLE_SUBFOLDER);
		}

		/// <summary>
		/// Use in occasions where we need to access the version of a backend that supports the smallest 
		/// version to which we can upgrade.
		/// For instance this is used to access the WebConsole.
		/// </summary>
		/// <returns></returns>
		public static string GetWebConsolePathOfSmallestUpgradeableVersion()
		{
			// Uses the smallest upgradeable version rather than the running version, so the result
			// can point at an older version's bin folder.
			return Path.Combine(Constants.GetVersionSpecificBinPath(SelsaRen.Comply.Shared.Versioning.VersionHistory.SmallestUpgradeableVersion.Version),
				ComplyFileSystem.WEB_CONSOLE_SUBFOLDER);
		}

		internal static string GetInstanceSubFolderPart(InstanceId instance)
		{
			// Yields "Central\<name>" or "Auditing\<name>", where <name> comes from
			// GetSqlInstanceNameForCommunicationId on the instance name; GetInternalFolder places
			// this under DefaultFolder.
			return Path.Combine(instance.IsCentral ?
				COMPLY_CENTRAL_INSTANCE_SUBFOLDER :
				COMPLY_AUDITING_INSTANCE_SUBFOLDER,
				instance.Name.GetSqlInstanceNameForCommunicationId());
		}
	}
}
