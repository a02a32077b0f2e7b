/*
 * Holds the settings for reaching one SQL Server database, or a set of backup files, and turns
 * them into a connection string or an XML snapshot. Every constructor chains to the parameterless
 * one, which fills in defaults, and each overload then overwrites only the fields it takes. AsXml
 * writes and reads the same attribute set. It passes the password through Crypto2 only when
 * StoreEncryptedPassword is set. BuildConnectionString reads the current property values on every
 * call, so ConnectionString reflects later changes. For interactive Azure sign-in it also
 * registers an authentication provider for the whole process.
 */
using System;
using SelsaRen.Common.Misc;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Security.Principal;
using System.Data.SqlClient;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// A database session to a specific database, or a backup source
    /// </summary>
    public class CurrentSession : IDatabaseInfo, IBaseDatabaseInfo
    {
        /// <summary>
        /// The defaults are integrated security, the local server, pooling on and DEFAULT_TIMEOUT
        /// for connecting. NotSpecified authentication means no Authentication keyword is emitted.
        /// A fresh AzureInteractiveClient is created so that BuildConnectionString and the last
        /// constructor can read and set it.
        /// </summary>
        public CurrentSession()
        {
            // BuildConnectionString rewrites "(local)" and "." to this name.
            MachineName = Environment.MachineName;
            Timeout = DEFAULT_TIMEOUT;      // Use default timeouts
            TrustedConnection = true;       // Set by default

            ServerName = "(local)";
            Login = string.Empty;
            Password = string.Empty;
            DatabaseName = string.Empty;
            StoreEncryptedPassword = false;
            Pooling = true;

            ApplicationName = string.Empty;

            SourceType = DataSourceType.Database;

            AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
            AzureInteractive = new AzureInteractiveClient();
        }

        /// <summary>
        /// The defaults are applied first, and Clone then overwrites the copied fields. A null
        /// dbInfo leaves the defaults in place.
        /// </summary>
        public CurrentSession(IDatabaseInfo dbInfo)
            : this()
        {
            Clone(dbInfo);
        }

        /// <summary>
        /// Each overload sets only its own fields. Everything else, such as Pooling and
        /// AuthenticationMethod, keeps the defaults from the parameterless constructor.
        /// </summary>
        public CurrentSession(string serverName, string dbName, bool trusted, string userName, string password)
            : this()
        {
            ServerName = serverName;
            Login = userName;
            Password = password;
            DatabaseName = dbName;
            TrustedConnection = trusted;
        }

        public CurrentSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword)
            : this(serverName, dbName, trusted, userName, password)
        {
            StoreEncryptedPassword = storeEncryptedPassword;
        }

        /// <summary>
        /// Creates a snapshot-only session with empty server, database and credentials, a trusted
        /// connection and no encrypted password storage.
        /// </summary>
        public CurrentSession(string snapshotFilename)
            : this(string.Empty, string.Empty, true, string.Empty, string.Empty, false, snapshotFilename)
        {
        }

        public CurrentSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword, string snapshotFilename)
            : this(serverName, dbName, trusted, userName, password, storeEncryptedPassword)
        {
            SnapshotFilename = snapshotFilename;
        }

        /// <summary>
        /// useProvider is stored on AzureInteractive. It decides whether BuildConnectionString
        /// registers the interactive authentication provider.
        /// </summary>
        public CurrentSession(string serverName, string dbName, bool trusted, string userName, string password, SqlAuthenticationMethod authentication, bool useProvider = true)
            : this(serverName, dbName, trusted, userName, password)
        {
            AuthenticationMethod = authentication;
            AzureInteractive.UseProvider = useProvider;
        }

        public string ApplicationName { get; set; }

        /// <summary>
        /// Sets/returns this session data as XML structure
        /// </summary>
        public string AsXml
        {
            // Builds a single Database element whose content depends on SourceType. The setter
            // parses this same shape back.
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlElement rootElem = doc.CreateElement("Database");
                doc.AppendChild(rootElem);
                // Type is always written. The setter parses it case-insensitively and assumes
                // Database when it is absent.
                rootElem.SetAttribute("Type", SourceType.ToString());

                // Backup sessions serialize only their file list. The server attributes are
                // omitted, and the setter does not read them for this type.
                if (SourceType == DataSourceType.Backup)
                {
                    XmlElement filesElem = doc.CreateElement("Files");
                    rootElem.AppendChild(filesElem);

                    foreach (string f in BackupFiles)
                    {
                        if (!string.IsNullOrEmpty(f))
                        {
                            XmlElement file = doc.CreateElement("File");
                            file.InnerText = f;
                            filesElem.AppendChild(file);
                        }
                    }
                }
                else
                {
                    rootElem.SetAttribute("ServerName", ServerName);
                    rootElem.SetAttribute("Login", Login);
                    rootElem.SetAttribute("DatabaseName", DatabaseName);
                    rootElem.SetAttribute("SnapshotName", SnapshotFilename);
                    rootElem.SetAttribute("TrustedConnection", (TrustedConnection ? "1" : "0"));
                    rootElem.SetAttribute("StoreEncryptedPassword", (StoreEncryptedPassword ? "1" : "0"));
                    rootElem.SetAttribute("AuthenticationMethod", AuthenticationMethod.ToString());

                    // The password appears only when StoreEncryptedPassword is set, and then only
                    // in the form returned by Crypto2.Encrypt. Otherwise the XML carries no
                    // password at all.
                    if (StoreEncryptedPassword)
                    {
                        rootElem.SetAttribute("Password", Crypto2.Encrypt(Password));
                    }
                }

                // No XML declaration node was added, so the indented output starts directly with
                // the Database element.
                using (StringWriter sw = new StringWriter())
                {
                    XmlTextWriter xw = new XmlTextWriter(sw) {Formatting = Formatting.Indented};
                    doc.WriteContentTo(xw);
                    xw.Flush();

                    return sw.GetStringBuilder().ToString();
                }
            }
            set
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);

                DataSourceType typeOfSource = doc.DocumentElement.HasAttribute("Type") ? (DataSourceType)Enum.Parse(typeof(DataSourceType), doc.DocumentElement.Attributes["Type"].Value, true) : DataSourceType.Database;
                SourceType = typeOfSource;

                // The backup branch returns early. Server, login, password and the other
                // connection properties keep whatever values this instance already had.
                if (DataSourceType.Backup == typeOfSource)
                {
                    List<string> files = new List<string>();

                    // Each child of Files contributes its inner text. Empty entries are skipped
                    // here, and whitespace-only ones are dropped by the BackupFiles setter.
                    foreach (XmlNode fileNode in doc.DocumentElement.SelectSingleNode("Files").ChildNodes)
                    {
                        string filePath = fileNode.InnerText;

                        if (false == string.IsNullOrEmpty(filePath))
                        {
                            files.Add(filePath);
                        }
                    }

                    BackupFiles = files.ToArray();
                    return;
                }

                XmlElement rootElem = doc.DocumentElement;
                ServerName = rootElem.GetAttribute("ServerName");
                Login = rootElem.GetAttribute("Login");
                DatabaseName = rootElem.GetAttribute("DatabaseName");
                SnapshotFilename = rootElem.GetAttribute("SnapshotName");
                StoreEncryptedPassword = (rootElem.GetAttribute("StoreEncryptedPassword") == "1");
                // The enum name must match exactly, because this Enum.Parse call has no
                // ignore-case flag, unlike the Type parse above.
                AuthenticationMethod = (SqlAuthenticationMethod)Enum.Parse(typeof(SqlAuthenticationMethod), rootElem.GetAttribute("AuthenticationMethod"));
                
                // When the attribute is absent, trust is inferred from Login. An empty login gives
                // a trusted connection, while Login="sa" gives false.
                TrustedConnection = rootElem.HasAttribute("TrustedConnection") ? (rootElem.GetAttribute("TrustedConnection") == "1") : string.IsNullOrEmpty(Login);

                // Without a Password attribute, the current Password is left unchanged rather than
                // cleared.
                if (rootElem.HasAttribute("Password"))
                {
                    Password = Crypto2.Decrypt(rootElem.GetAttribute("Password"));
                }
            }
        }

        public string DisplayName
        {
            get
            {
                // SQL authentication shows the login. Any trusted connection shows the Windows
                // account instead, whatever Login holds.
                if (false == TrustedConnection)
                {
                    return Login;
                }

                return WinAuthUserName;
            }
        }

        public string MachineName { get; set; }

        /// <summary>
        /// Get the current windows user
        /// </summary>
        public static string WinAuthUserName
        {
            get
            {
                // Reads the identity of the running process or thread, independent of this
                // session's Login.
                var user = WindowsIdentity.GetCurrent();
                return user.Name;
            }
        }

        public SqlAuthenticationMethod AuthenticationMethod { get; set; }

        public AzureInteractiveClient AzureInteractive { get; set; }

        /// <summary>
        /// Gets a list of backup files
        /// </summary>
        public string[] BackupFiles
        {
            // Returns a new array on each read, so changing the returned array does not alter the
            // session.
            get => m_backupFiles.ToArray();
            set
            {
                // The list is cleared first, so assigning null leaves it empty.
                m_backupFiles.Clear();

                if (value == null)
                {
                    return;
                }

                foreach (string f in value)
                {
                    // Drops null, empty and whitespace-only entries. For example, {"a.bak", " ",
                    // null} stores only "a.bak". Kept entries are stored untrimmed.
                    if (!string.IsNullOrEmpty(f) && !string.IsNullOrEmpty(f.Trim()))
                    {
                        m_backupFiles.Add(f);
                    }
                }
            }
        }

        /// <summary>
        /// Clone database info contents to this instance
        /// </summary>
        /// <param name="dbInfo">The database info object to clone</param>
        public void Clone(IDatabaseInfo dbInfo)
        {
            // A null source leaves this instance unchanged.
            if (null == dbInfo)
            {
                return;
            }

            // ApplicationName and MachineName are not copied, so they keep this instance's values.
            DatabaseName = dbInfo.DatabaseName;
            Login = dbInfo.Login;
            StoreEncryptedPassword = dbInfo.StoreEncryptedPassword;
            Password = dbInfo.Password;
            ServerName = dbInfo.ServerName;
            SnapshotFilename = dbInfo.SnapshotFilename;
            TrustedConnection = dbInfo.TrustedConnection;
            Timeout = dbInfo.Timeout;
            Pooling = dbInfo.Pooling;
            AuthenticationMethod = dbInfo.AuthenticationMethod;
            Encrypt = dbInfo.Encrypt;
            ExecutionTimeout = dbInfo.ExecutionTimeout;
            SourceType = dbInfo.SourceType;
            // Goes through the BackupFiles setter, so blank entries from the source are dropped
            // here as well.
            BackupFiles = dbInfo.BackupFiles;
            AzureInteractive = dbInfo.AzureInteractive;
        }

        /// <summary>
        /// Rebuilt on every read, so it picks up later property changes. For interactive sign-in it
        /// re-registers the provider on each read.
        /// </summary>
        public string ConnectionString => BuildConnectionString();

        public string DatabaseName { get; set; }

        public bool Encrypt { get; set; }

        public int ExecutionTimeout
        {
            get => m_executionTimeout;
            // Negative values clamp to 0, so -5 becomes 0 while 30 stays 30.
            set => m_executionTimeout = (0 > value) ? 0 : value;
        }

        public string Login { get; set; }

        public string Password { get; set; }

        public bool Pooling { get; set; }

        public string ServerName { get; set; }

        public string SnapshotFilename { get; set; }

        public DataSourceType SourceType { get; set; }

        public bool StoreEncryptedPassword { get; set; }

        public uint Timeout { get; set; }

        public bool TrustedConnection { get; set; }

        public string BuildConnectionString(bool removePassword = false)
        {
            // Timeout is a uint and is cast to int for ConnectTimeout, which counts seconds.
            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder
            {
                ApplicationName = ApplicationName,
                ConnectTimeout = (int)Timeout,
                Encrypt = Encrypt,
                InitialCatalog = DatabaseName,
                IntegratedSecurity = TrustedConnection,
                Pooling = Pooling
            };

            // Mono's builder does not implement Authentication; NotSpecified leaves the keyword out
            // of the string, so it is set only for the other methods.
            if (AuthenticationMethod != SqlAuthenticationMethod.NotSpecified)
            {
                connBuilder.Authentication = AuthenticationMethod;
            }

            // "(local)" or "." in any case becomes MachineName when that is non-empty. For
            // example, "." with MachineName HOSTA gives Data Source=HOSTA. Any other ServerName is
            // used as is.
            if (MachineName.Length > 0)
            {
                if (string.Compare(ServerName, "(local)", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(ServerName, ".", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    connBuilder.DataSource = MachineName;
                }
                else
                {
                    connBuilder.DataSource = ServerName;
                }
            }
            else
            {
                connBuilder.DataSource = ServerName;
            }

            // && binds tighter than ||, so UserID is written in three cases. These are SQL
            // authentication (not trusted and NotSpecified), ActiveDirectoryPassword whatever
            // TrustedConnection is, and ActiveDirectoryInteractive. For example,
            // TrustedConnection=false with ActiveDirectoryIntegrated sets no UserID.
            if (TrustedConnection == false && AuthenticationMethod == SqlAuthenticationMethod.NotSpecified || AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryPassword || 
                (AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive))
            {
                connBuilder.UserID = Login;

                // Interactive mode receives UserID only, and no password is placed in the string.
                if (AuthenticationMethod != SqlAuthenticationMethod.ActiveDirectoryInteractive)
                {
                    // With removePassword the literal REMOVED stands in the Password keyword, so
                    // the returned string no longer contains the real secret.
                    connBuilder.Password = removePassword ? "REMOVED" : Password;
                }
            }

            // Registration is a side effect of building the string. SetProvider is static, so it
            // affects every ActiveDirectoryInteractive connection in the process.
            if (AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive && AzureInteractive.UseProvider)
            {
                SetInteractiveProvider();
            }

            return connBuilder.ToString();
        }

        // Kept out of BuildConnectionString: Mono's System.Data lacks SqlAuthenticationProvider.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetInteractiveProvider()
        {
            // The provider is built from AzureInteractive's ClientId and RedirectUrl. A
            // RedirectUrl that is not an absolute URI makes the Uri constructor throw here.
            ActiveDirectoryAuthProvider authProvider = new ActiveDirectoryAuthProvider(AzureInteractive.ClientId, new Uri(AzureInteractive.RedirectUrl));
            SqlAuthenticationProvider.SetProvider(SqlAuthenticationMethod.ActiveDirectoryInteractive, authProvider);
        }

        /// <summary>
        /// Initial value of ExecutionTimeout. It is not used for the connect timeout.
        /// </summary>
        public const int DEFAULT_COMMAND_TIMEOUT = 7200;            //how long command takes to execute
        /// <summary>
        /// Seconds allowed for opening a connection, passed on as ConnectTimeout.
        /// </summary>
        public const int DEFAULT_TIMEOUT = 15;

        /// <summary>
        /// The list is readonly, so the BackupFiles setter clears and refills it instead of
        /// replacing it.
        /// </summary>
        private readonly List<string> m_backupFiles = new List<string>();
        private int m_executionTimeout = DEFAULT_COMMAND_TIMEOUT;
    }
}
