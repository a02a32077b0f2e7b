/*
 * Holds the monitor's database and web-hosting settings as one shared instance that is read from,
 * and written back to, the monitor info file. The first access to Instance runs InitializeAndLoad,
 * which reads the file with a defaults-filled object as fallback and then saves the result
 * straight back. Initialize replaces the connection and web settings, fills empty host names from
 * a default list, and persists everything through Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Common.Logging;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    public sealed class ExternalInfo
    {
        #region Fields

        /// <summary>
        /// Lazy&lt;T&gt; with a factory delegate runs InitializeAndLoad once, even when several
        /// threads touch Instance at the same time, so every caller shares one object.
        /// </summary>
        static readonly Lazy<ExternalInfo> m_instance = new Lazy<ExternalInfo>(() => InitializeAndLoad());
        public const string COMMUNICATION_ID = "SelsaRenMonitorCommunication";
        public const string DEFAULT_MONITOR_DATABASE = "SelsaRenMonitor";
        public const string DEFAULT_WEB_HOST = "localhost";
        public const int DEFULT_TCP_IP_PORT = 65446;
        public const int DEFULT_WEB_HTTP_PORT = 5000;
        /// <summary>
        /// Comma-separated list that Initialize splits into HttpHostNames whenever that list is
        /// null or empty.
        /// </summary>
        public const string DEFULT_WEB_HTTP_HOSTS = "localhost,127.0.0.1,ip,machinename";
        public const int DEFULT_WEB_HTTPS_PORT = 4443;
        /// <summary>
        /// {0} is MonitorServerName and {1} is MonitorDatabaseName. Trusted_Connection uses Windows
        /// integrated authentication rather than a user name and password.
        /// </summary>
        private const string CONNECTION_STRING_0 = "Server={0};Database={1};Application Name=SelsaRen_Monitor;Trusted_Connection=True;";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// MonitorServerName is not set here, so ConnectionString formats an empty server until the
        /// loaded file or Initialize provides one.
        /// </summary>
        private ExternalInfo()
        {
            MonitorDatabaseName = DEFAULT_MONITOR_DATABASE;
            Port = DEFULT_TCP_IP_PORT;
            WCFServer = DEFUALT_SERVER_NAME;
            WebPort = DEFULT_WEB_HTTP_PORT;
            WebHost = DEFAULT_WEB_HOST;
            WebHttpsPort = DEFULT_WEB_HTTPS_PORT;
			HttpsSiteName = string.Empty;
			UseHttpServer = true;
			UseHttpsServer = false;
			HttpHostNames = new List<string>();
		}
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Computed on every read, so the default WCF server is the name of the machine running the
        /// code when the constructor executes.
        /// </summary>
        public static string DEFUALT_SERVER_NAME
        {
            get
            {
                return Environment.MachineName;
            }
        }

        public static ExternalInfo Instance
        {
            get { return m_instance.Value; }
        }
        
        /// <summary>
        /// Excluded from XML serialization because it is rebuilt from the two stored properties on
        /// every read.
        /// </summary>
        [XmlIgnore]
        public string ConnectionString
        {
            get { return string.Format(CONNECTION_STRING_0, MonitorServerName, MonitorDatabaseName); }
        }

        public string MonitorDatabaseName
        {
            get;
            set;
        }

        public string MonitorServerName
        {
            get;
            set;
        }

        public int Port
        {
            get;
            set;
        }

        public string WCFServer
        {
            get;
            set;
        }

        public int WebPort
        {
            get;
            set;
        }
                
        public int WebHttpsPort
        {
            get;
            set;
        }
        
        public string HttpsSiteName
        {
            get;
            set;
        }

		public List<string> HttpHostNames
		{
			get;
			set;
		}

        public string WebHost
        {
            get;
            set;
        }
		public bool UseHttpServer
		{
			get;
			set;
		}
		public bool UseHttpsServer
		{
			get;
			set;
		}
        #endregion Properties

        #region Methods
        /// <summary>
        /// Any exception, including one from Save, is logged and turned into false, so callers must
        /// check the result. Port, WCFServer and WebHost keep their current values.
        /// </summary>
        public bool Initialize(string server, string database, int webPort, int webHttpsPort, string siteName, bool useHttp, bool useHttps)
        {
            try
            {
                MonitorServerName = server;
                MonitorDatabaseName = database;
                WebPort = webPort;
                WebHttpsPort = webHttpsPort;
                HttpsSiteName = siteName;
				UseHttpServer = useHttp;
				UseHttpsServer = useHttps;
				HttpHostNames = HttpHostNames.IsNullOrEmpty() ? DEFULT_WEB_HTTP_HOSTS.Split(',').ToList() : HttpHostNames;
				
				return Save();
            }
            catch (Exception ex)
            {
                Logger.Error("An exception occurred while loading SelsaRen Monitor .dat file. " + ex.Message);
                return false;
            }
        }

        public static bool IsExternalInfoFileExists()
        {
            return FileSystem.Exists(FileSystem.MonitorInfoFile);
        }

        public bool Save()
        {
            return FileSystem.ToFile(this, FileSystem.MonitorInfoFile, true);
        }

        /// <summary>
        /// Writing the loaded object straight back rewrites the file with the values just read. A
        /// failed write is only logged, and the loaded settings are still returned.
        /// </summary>
        private static ExternalInfo InitializeAndLoad()
        {
            var info = FileSystem.FromFile(FileSystem.MonitorInfoFile, new ExternalInfo());
            try
            {
                FileSystem.ToFile(info, FileSystem.MonitorInfoFile, true);
            }
            catch (Exception ex)
            {
                Logger.Error("An exception occurred while saving SelsaRen Monitor .dat file. " + ex.Message);
            }

            return info;
        }

        /// <summary>
        /// Copies every setting, building a new HttpHostNames list so the two objects do not share
        /// one list.
        /// </summary>
        private void CopyFrom(ExternalInfo info)
        {
            MonitorDatabaseName = info.MonitorDatabaseName;
            MonitorServerName = info.MonitorServerName;
            Port = info.Port;
            WCFServer = info.WCFServer;
            WebHost = info.WebHost;
            WebPort = info.WebPort;
            WebHttpsPort = info.WebHttpsPort;
            HttpsSiteName = info.HttpsSiteName;
			UseHttpServer = info.UseHttpServer;
			UseHttpsServer = info.UseHttpsServer;
			HttpHostNames = info.HttpHostNames.Select(x => x).ToList();
		}
        #endregion Methods
    }
}
