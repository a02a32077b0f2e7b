using System;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Serialization;
using System.IO;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Shared
{
	public static class FileSystem
	{
        #region Private constants
   	    /// <summary>
		/// File name that keeps releavant info for service
		/// </summary>
		public const string MONITOR_INFO_FILE = "Monitor.dat";

        public const string CONSOLE_LOG_FILE_NAME = "SelsaRenMonitorConsole.log";
        public const string SERVICE_LOG_FILE_NAME ="SelsaRenMonitorService.log";
        public const string WEB_SERVICE_LOG_FILE_NAME = "SelsaRenMonitorWebApi.log";
	    public const string QUERYPLAN_LOG_FILE_NAME = "SelsaRenMonitorQueryExecutionViewer.log";
        public const string TEST_LOG_FILE_NAME = "SelsaRenMonitorTest.log";
        public const string INSTALLER_LOG_FILE_NAME = "SelsaRenMonitorInstaller.log";

        /// <summary>
        /// Name of the service options file
        /// </summary>
        private const string SERVICE_OPTIONS_FILE = "ServiceOptions.xml";

        private const string ROOT_FILE_DIR = "SelsaRen\\SelsaRenMonitor";

	    private const string OPTIONS_FILE_NAME = "Options.xml";

        private const string WWW_DIR = "www\\src";

	    private const string SQLPLAN_FILE = "temp.sqlplan";

	    private const string REPORTS_DIR = "reports";

        private const string MONITOR_URL = "SelsaRen Monitor.url";
        private const string UPGRADE_FILE = "Upgrade.dat";

	    private const string QUERYPLAN_DIR = "QueryPlan";
	    private const string QUERY_PLAN_CONFIG = "AllProperties.xml";

	    private const string DISTRIBUTED_UPDATER = "Distributed";
	    #endregion

		#region private members
		private static string s_monitorProgramDataFolder;
		private static string s_monitorLogFolder;
		private static string s_monitorLogTempFolder;
		private static string s_monitorDocumentsFolder;
        private static string s_monitorTestFolder;
        private static string s_monitorActionResultFolder;
		private static string s_monitorQueryPlanFolder;
	    private static string s_monitorHtmlReportsFolder;
	    private static string s_monitorHtmlReportsLibsFolder;
		private static string s_monitorHtmlReportsTempFolder;

        private static string s_distributedMonitorUpdaterFolder;

		#endregion

        #region public properies
        public static string DistributedMonitorUpdater
        {
            get
            {
                if ( s_distributedMonitorUpdaterFolder == null )
                {
                    s_distributedMonitorUpdaterFolder = Path.Combine( MonitorProgramDataFolder, DISTRIBUTED_UPDATER );
                    CreateFolder( s_distributedMonitorUpdaterFolder );
                }

                return s_distributedMonitorUpdaterFolder;
            }
        }

		public static string MonitorQueryPlanFolder
		{
			get
			{
				if (s_monitorQueryPlanFolder == null)
				{
					s_monitorQueryPlanFolder = Path.Combine(MonitorProgramDataFolder, QUERYPLAN_DIR);
					CreateFolder(s_monitorQueryPlanFolder);
				}
				return s_monitorQueryPlanFolder;
			}
		}

		public static string MonitorQueryPlanAllpropertiesFullPath
		{
			get
			{
				return Path.Combine(MonitorQueryPlanFolder, QUERY_PLAN_CONFIG);
			}
		}

        /// <summary>
        /// %ProgramData%\SelsaRen\SelsaRenMonitor\www\src\reports
        /// </summary>
        public static string MonitorHtmlReportsFolder
        {
            get
            {
                if (s_monitorHtmlReportsFolder == null)
                {
                    s_monitorHtmlReportsFolder = Path.Combine(MonitorProgramDataFolder, WWW_DIR, REPORTS_DIR);
					CreateFolder(s_monitorHtmlReportsFolder);
                }
				return s_monitorHtmlReportsFolder;
            }
        }

		/// <summary>
		/// Public folder for external users to access monitor reports
		/// </summary>
		public static string MonitorHtmlReportsLibsFolder
		{
			get
			{
				if ( s_monitorHtmlReportsLibsFolder == null )
				{
					s_monitorHtmlReportsLibsFolder = Path.Combine( MonitorHtmlReportsFolder, "libs" );
				}
				CreateFolder( s_monitorHtmlReportsLibsFolder );
				return s_monitorHtmlReportsLibsFolder;
			}
		}

		/// <summary>
		/// Public folder for external users to access monitor reports
		/// </summary>
		public static string MonitorHtmlReportsTempFolder
		{
			get
			{
				if ( s_monitorHtmlReportsTempFolder == null )
				{
					s_monitorHtmlReportsTempFolder = Path.Combine( MonitorHtmlReportsFolder, "temp" );
				}
				CreateFolder( s_monitorHtmlReportsTempFolder );
				return s_monitorHtmlReportsTempFolder;
			}
		}

		/// <summary>
		/// Monitor data folder
		/// Currently defined as C:\ProgramData\SelsaRen\SelsaRenMonitor
		/// </summary>
		public static string MonitorProgramDataFolder
		{
			get
			{
				if ( s_monitorProgramDataFolder == null )
				{
					s_monitorProgramDataFolder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData ), ROOT_FILE_DIR );
					CreateFolder( s_monitorProgramDataFolder );
				}

				return s_monitorProgramDataFolder;
			}
		}

		/// <summary>
		/// Monitor Documents folder
		/// Currently defined as C:\Users\<User>\Documents\SelsaRen\SelsaRenMonitor
		/// </summary>
		public static string MonitorDocumentsFolder
		{
			get
			{
				if ( s_monitorDocumentsFolder == null )
				{
					s_monitorDocumentsFolder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal ), ROOT_FILE_DIR );
					CreateFolder( s_monitorDocumentsFolder );
				}

				return s_monitorDocumentsFolder;
			}
		}

		/// <summary>
		/// Folder where service logs is stored. Folder is in MonitorDataFolder, and name is "LOG"
		/// </summary>
		public static string MonitorLogFolder
		{
			get
			{
				if ( s_monitorLogFolder == null )
				{
					s_monitorLogFolder = Path.Combine( MonitorProgramDataFolder, "LOG" );
					CreateFolder( s_monitorLogFolder );
				}
				return s_monitorLogFolder;
			}
		}

        public static string MonitorActionResultFolder
        {
            get
            {
                if ( s_monitorActionResultFolder == null )
                {
                    s_monitorActionResultFolder = Path.Combine( MonitorProgramDataFolder, "ActionResult" );
                    CreateFolder( s_monitorActionResultFolder );
                }
                return s_monitorActionResultFolder;
            }
        }

		/// <summary>
		/// WWW folder source: C:\ProgramData\SelsaRen\SelsaRenMonitor\www\src
		/// </summary>
		public static string MonitorWebSrcFolder
		{
			get
			{
				return Path.Combine( MonitorProgramDataFolder, WWW_DIR );
			}
		}

	    public static string MonitorTestFolder
	    {
            get
            {
                if ( s_monitorTestFolder == null )
                {
                    s_monitorTestFolder = Path.Combine( MonitorProgramDataFolder, "Test" );
                    CreateFolder( s_monitorTestFolder );
                }
                return s_monitorTestFolder;            
            }
        }

        /// <summary>
        /// Temporary log folder, placed in MonitorLogFolder with name "TEMP"
        /// </summary>
        public static string MonitorLogTempFolderPath
        {
            get
            {
                return MonitorLogTempFolder();
               
            }
        }

        /// <summary>
        /// Full path for monitor "Monitor.dat" file
        /// </summary>
        public static string MonitorInfoFile
        {
            get
            {
				return Path.Combine( MonitorProgramDataFolder, MONITOR_INFO_FILE );
            }
        }

        /// <summary>
        /// Full path for monitor "Upgrade.dat" file
        /// </summary>
        public static string MonitorUpdaterOptions
        {
            get
            {
                return Path.Combine(MonitorProgramDataFolder, UPGRADE_FILE);
            }
        }

        /// <summary>
        /// Full path for monitor url shortcut file
        /// </summary>
        public static string MonitorUrlShortcut
        {
            get
            {
                return Path.Combine(MonitorProgramDataFolder, MONITOR_URL);
            }
        }

        /// <summary>
        /// Full path for the service option file
        /// </summary>
        public static string ServiceOptionsFile
        {
            get
            {
				return Path.Combine( MonitorProgramDataFolder, SERVICE_OPTIONS_FILE );
            }
        }

		/// <summary>
		/// Full path for the options file
		/// </summary>
		public static string ApplicationOptionsFile
		{
			get
			{
				return Path.Combine( MonitorProgramDataFolder, OPTIONS_FILE_NAME );
			}
		}

		/// <summary>
		/// Full path to file, when query profile sets SQL plan configuration
		/// </summary>
		public static string SqlPlanFile
		{
			get
			{
				return Path.Combine( MonitorQueryPlanFolder, SQLPLAN_FILE );
			}
		}

		/// <summary>
		/// Placeholder for the folder in \www\src folder which is used in url to get the Monitor reports
		/// </summary>
		public static string MonitorWwwReportsFolder
		{
			get
			{
				return REPORTS_DIR;
			}
		}

		#endregion

		/// <summary>
		/// Initialize the logging, setting settings in logger, and setting folder where all logs will be saved.
		/// Call this function to initialize logger, before calling any log functions.
		/// </summary>
		public static void InitLogging(string logFileName)
		{
			Logger.LogFileName = logFileName;
			Logger.LogFolder = MonitorLogFolder;
			Logger.MaxLogSize = 5 * 1024 * 1024;
			Logger.Level = LoggingLevel.Error;

			if ( ServiceOptions.Instance.TestModeEnabled )
			{
				Logger.Level = LoggingLevel.Information;
			}
		}

		/// <summary>
		/// Creates a folder in the file system.
		/// </summary>
		/// <param name="path">Folder path we want to create</param>
		public static void CreateFolder(string path)
		{
			try
			{
				//Because LOG is created always first there should not be a chance to executed twice
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
					// due 55880: "SelsaRenMonitorService.log" should have full permissions assigned for all users to read, modify and delete it 
					SetAllAccess(s_monitorLogFolder);
                }
			}
			catch (Exception ex)
			{
				Logger.Error("Unable to create folder {0}", path);
				Logger.Exception(ex);
			}
		}

		/// <summary>
		/// Delete the specified path of folder or file
		/// </summary>
		/// <param name="path"></param>
		public static void DeletePath(string path)
		{
			try
			{
				var isDirOrFile = IsPath(path);
				if (isDirOrFile != null && isDirOrFile.Value)
				{
					if (Directory.Exists(path))
						Directory.Delete(path, true);
				}
				else
				{
					if (File.Exists(path))
					{
						File.SetAttributes(path, FileAttributes.Normal);
						File.Delete(path);
					}

				}

			}
			catch (Exception e)
			{
				Logger.Error("Unable to delete file/folder {0}", path);
				Logger.Exception(e);
			}
		}

		/// <summary>
		/// Get a full access security rule
		/// </summary>
		/// <returns></returns>
		public static AccessRule GetAllAccessSecurity()
		{
            var securityIdentifier = new SecurityIdentifier( WellKnownSidType.BuiltinUsersSid, null );
            return new FileSystemAccessRule( securityIdentifier, FileSystemRights.FullControl, AccessControlType.Allow );
		}

		/// <summary>
		/// Determines whether the specified a path is a file or a directory
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>True if path is a directory, false if it is a file or null if the path could not be determined</returns>
		public static bool? IsPath(string path)
		{
			try
			{
				var attr = File.GetAttributes(path);
				var isDirectory = attr.HasFlag(FileAttributes.Directory);
				return isDirectory;
			}
			catch (Exception)
			{
			}

			return null;
		}

		/// <summary>
		/// Determines whether the specified path file or a directory exists
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>True if it exists or false if it does not</returns>
		public static bool Exists(string path)
		{
			try
			{
				return Directory.Exists(path) || File.Exists(path);
			}
			catch (Exception e)
			{
				Logger.Exception(e);
				return false;
			}
		}

		/// <summary>
		/// Set All access right to the specified path
		/// </summary>
		/// <param name="path">The path.</param>
		public static void SetAllAccess(string path)
		{
			try
			{
				var isDirOrFile = IsPath(path);
				if ( isDirOrFile == null )
				{
					return;
				}

				// Add the rule
				if (isDirOrFile.Value)
				{
					var info = new DirectoryInfo(path);
					var infoAcl = info.GetAccessControl();
					bool modified;
					infoAcl.ModifyAccessRule(AccessControlModification.Add, GetAllAccessSecurity(), out modified);
					info.SetAccessControl(infoAcl);
				}
				else
				{
					var info = new FileInfo(path);
					var infoAcl = info.GetAccessControl();
					bool modified;
					infoAcl.ModifyAccessRule(AccessControlModification.Add, GetAllAccessSecurity(), out modified);
					info.SetAccessControl(infoAcl);
				}

			}
			catch (Exception e)
			{
				Logger.Error("Failed to set full control {0}", e.Message);
			}
		}

		/// <summary>
		/// Temporary log folder, placed in MonitorLogFolder with name "TEMP".
		/// </summary>
		/// <param name="recreate">If set to true, temporary folder will be deleted and created new</param>
        /// <returns></returns>
		public static string MonitorLogTempFolder(bool recreate = false)
		{
			if (s_monitorLogTempFolder == null | recreate)
			{
				s_monitorLogTempFolder = Path.Combine(MonitorLogFolder, "TEMP");
				DeletePath(s_monitorLogTempFolder);
				CreateFolder(s_monitorLogTempFolder);
			}
			return s_monitorLogTempFolder;
		}

		/// <summary>
		/// Save object to file
		/// </summary>
		/// <param name="instance">Object to be saved</param>
		/// <param name="path">Full path of a file</param>
		/// <param name="deleteFileBeforeSave">If set to true, if file exists before save, it will be first deleted, then opened and saved</param>
		public static bool ToFile(this object instance, string path, bool deleteFileBeforeSave = false)
		{
			if ( instance == null )
			{
				Logger.Error("object is null for path {0}", path);
				return false;
			}	

			if (deleteFileBeforeSave)
			{   
				//if file exists, delete it
				DeletePath(path);
			}

			try
			{
				using (var file = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					var serializer = new XmlSerializer(instance.GetType());
					serializer.Serialize(file, instance);
				}

                // The updater runs as the user, so its options file stays writable for all users.
                if (path == MonitorUpdaterOptions)
                    SetAllAccess(path);
                else
                    SetReadAccess(path);
                return true;
			}
			catch (Exception e)
			{
				Logger.Exception(e);
                return false;
			}
		}

		/// <summary>
		/// Set read access for local users to the specified file
		/// </summary>
		/// <param name="path">The path.</param>
		private static void SetReadAccess(string path)
		{
			try
			{
				var info = new FileInfo(path);
				var infoAcl = info.GetAccessControl();
				bool modified;
				var rule = new FileSystemAccessRule( new SecurityIdentifier( WellKnownSidType.BuiltinUsersSid, null ), FileSystemRights.Read, AccessControlType.Allow );
				infoAcl.ModifyAccessRule(AccessControlModification.Set, rule, out modified);
				info.SetAccessControl(infoAcl);
			}
			catch (Exception e)
			{
				Logger.Error("Failed to set read access {0}", e.Message);
			}
		}

		/// <summary>
		/// Deserialize an object from the specified file and type.
		/// </summary>
		/// <typeparam name="T">Object type</typeparam>
		/// <param name="path">Full path to the file</param>
		/// <param name="deafult">Default value</param>
		/// <returns></returns>
		public static T FromFile<T>(string path, T deafult = default(T)) where T : class
		{
			try
			{
				var serializer = new XmlSerializer(typeof(T));

				if ( Exists( path ) )
				{
					using (var file = new FileStream(path, FileMode.Open, FileAccess.Read))
					{
						var result = (T)serializer.Deserialize(file);
						if (result != null)
							return result;
					}
				}
			}
			catch (Exception e)
			{
				Logger.Exception(e);
			}

			return deafult;
		}

		/// <summary>
		/// Serialize an object to a xml string
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		public static string ToXmlString(this object instance)
		{
			using (var strWriter = new StringWriter())
			{
				var serializer = new XmlSerializer(instance.GetType());
				serializer.Serialize(strWriter, instance);
				return strWriter.ToString();
			}
		}

		/// <summary>
		/// Deserialize from xml string
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="content"></param>
		/// <returns></returns>
		public static T FromXmlString<T>(this string content) where T : class
		{
			try
			{
				var serializer = new XmlSerializer(typeof(T));
				using (var strReader = new StringReader(content))
				{
                    var settings = new System.Xml.XmlReaderSettings();
                    settings.CheckCharacters = false;
                    using (var xmlReader = System.Xml.XmlReader.Create(strReader, settings))
                    {
                        return (T)serializer.Deserialize(xmlReader);
                    }
				}					
			}
			catch
			{
				Logger.Error("Error deserializing string to type {1}: {0}", content, typeof(T).FullName);
				throw;
			}

		}

		/// <summary>
		/// Calculates the MD5 hash for a given file
		/// </summary>
		/// <param name="fullPath">Full path to the file</param>
		/// <returns>Binary string with file hash, null if file does not exists</returns>
		public static string CalculateFileHash(string fullPath)
        {
			if (fullPath == null || !File.Exists(fullPath))
            {
                return null;
            }

            // System.Security.Cryptography.HashAlgorithm.Create( "MD5" ) sometimes returns CryptoServiceProvider
            using ( var md5 = System.Security.Cryptography.MD5.Create() )
            using ( var fileStream = File.OpenRead( fullPath ) )
            {
                return System.Text.Encoding.Default.GetString( md5.ComputeHash( fileStream ) );
            }
        }
	}
}
