using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Principal;
using System.Xml;
using SelsaRen.Common.Misc;
using System.Data.SqlClient;

namespace SelsaRen.Common.Db
{
	/// <summary>
	/// Holds SQL Server connection settings or a list of backup files, chosen by SourceType, and
	/// can round-trip them through XML via AsXml.
	/// </summary>
	public class CurrentSession : IDatabaseInfo
	{
		#region Fields

		/// <summary>
		/// Default value for command execution timeout.
		/// </summary>
		public const int DEFAULT_COMMAND_TIMEOUT = 7200;
		/// <summary>
		/// Default value for connection timeout.
		/// </summary>
		public const int DEFAULT_TIMEOUT = 15;

		/// <summary>
		/// Never holds null, empty or whitespace-only names; the BackupFiles setter filters them
		/// out.
		/// </summary>
		private readonly List<string> m_backupFiles = new List<string>();
		private int m_executionTimeout = DEFAULT_COMMAND_TIMEOUT;

		#endregion

		#region Initialization

		/// <summary>
		/// Initializes a new instance of the <see cref="CurrentSession"/> class.
		/// </summary>
		public CurrentSession()
		{
			MachineName = Environment.MachineName;
			// Connection timeout in seconds, separate from ExecutionTimeout, which applies to each
			// command.
			Timeout = DEFAULT_TIMEOUT;
			// A new session defaults to Windows authentication against the local server, so Login
			// and Password are ignored until TrustedConnection is cleared.
			TrustedConnection = true;
			ServerName = "(local)";
			Login = string.Empty;
			Password = string.Empty;
			DatabaseName = string.Empty;
			StoreEncryptedPassword = false;
			Pooling = true;
            ApplicationName = string.Empty;
		    SourceType = DataSourceType.Database;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CurrentSession"/> class.
		/// </summary>
		/// <param name="dbInfo">The database info.</param>
		public CurrentSession(IDatabaseInfo dbInfo) : this()
		{
			// Runs after the default constructor, so any value Clone does not copy (MachineName,
			// ApplicationName) keeps its default.
			Clone(dbInfo);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CurrentSession"/> class.
		/// </summary>
		/// <param name="serverName">Name of the server.</param>
		/// <param name="dbName">Name of the db.</param>
		/// <param name="trusted">if set to <c>true</c> [trusted].</param>
		/// <param name="userName">Name of the user.</param>
		/// <param name="password">The password.</param>
		public CurrentSession(string serverName, string dbName, bool trusted, string userName, string password) : this()
		{
			ServerName = serverName;
			Login = userName;
			Password = password;
			DatabaseName = dbName;
			TrustedConnection = trusted;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CurrentSession"/> class.
		/// </summary>
		/// <param name="serverName">Name of the server.</param>
		/// <param name="dbName">Name of the db.</param>
		/// <param name="trusted">if set to <c>true</c> [trusted].</param>
		/// <param name="userName">Name of the user.</param>
		/// <param name="password">The password.</param>
		/// <param name="storeEncryptedPassword">if set to <c>true</c> [store encrypted password].</param>
		public CurrentSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword) : this(serverName,dbName, trusted, userName, password)
		{
			StoreEncryptedPassword = storeEncryptedPassword;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CurrentSession"/> class.
		/// </summary>
		/// <param name="snapshotFilename">The snapshot filename.</param>
		public CurrentSession(string snapshotFilename) : this(string.Empty, string.Empty, true, string.Empty, string.Empty, false, snapshotFilename)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CurrentSession"/> class.
		/// </summary>
		/// <param name="serverName">Name of the server.</param>
		/// <param name="dbName">Name of the db.</param>
		/// <param name="trusted">if set to <c>true</c> [trusted].</param>
		/// <param name="userName">Name of the user.</param>
		/// <param name="password">The password.</param>
		/// <param name="storeEncryptedPassword">if set to <c>true</c> [store encrypted password].</param>
		/// <param name="snapshotFilename">The snapshot filename.</param>
		public CurrentSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword, string snapshotFilename) : this(serverName, dbName, trusted, userName, password,storeEncryptedPassword)
		{
			SnapshotFilename = snapshotFilename;
		}

		#endregion

		#region Public Properties
        /// <summary>
		/// Gets the win auth user name.
		/// </summary>
		/// <value>The win auth user name.</value>
		public static string WinAuthUserName
		{
			// Reads the Windows identity of the calling thread on every access; the value changes
			// under impersonation.
			get { return WindowsIdentity.GetCurrent().Name; }
		}

		/// <summary>
		/// Gets or sets the name of the application.
		/// </summary>
		/// <value>The name of the application.</value>
		public string ApplicationName { get; set; }

	    /// <summary>
	    /// Gets or sets the session info as XML.
	    /// </summary>
	    /// <value>The session as XML.</value>
	    public string AsXml
		{
			get
			{
				XmlDocument d = new XmlDocument();

				XmlElement rootElement = d.CreateElement("Database");
				d.AppendChild(rootElement);

				// Type is always written, so the setter can tell a backup source from a database
				// source on reload.
				rootElement.SetAttribute("Type", SourceType.ToString());
				if (SourceType == DataSourceType.Backup)
				{
					XmlElement filesElement = d.CreateElement("Files");
					rootElement.AppendChild(filesElement);
					foreach (var backupFile in BackupFiles)
					{
						// Empty names are skipped so that reading back never yields blank entries.
						if (!string.IsNullOrEmpty(backupFile))
						{
							XmlElement fileElement = d.CreateElement("File");
							fileElement.InnerText = backupFile;
							filesElement.AppendChild(fileElement);
						}
					}
				}
				else
				{
					rootElement.SetAttribute("ServerName", ServerName);
					rootElement.SetAttribute("Login", Login);
					rootElement.SetAttribute("DatabaseName", DatabaseName);
					// Written under the name SnapshotName but read back into SnapshotFilename;
					// both sides must change together.
					rootElement.SetAttribute("SnapshotName", SnapshotFilename);
					rootElement.SetAttribute("TrustedConnection", TrustedConnection ? "1" : "0");
					rootElement.SetAttribute("StoreEncryptedPassword", StoreEncryptedPassword ? "1" : "0");
					// The password is only written when StoreEncryptedPassword is set, and then
					// only in encrypted form; otherwise a reload keeps the Password already in the
					// object.
					if (StoreEncryptedPassword)
					{
						rootElement.SetAttribute("Password", Crypto.Encrypt(Password));
					}
				}

				string result;
				using (StringWriter stringWriter = new StringWriter())
				{
					// Output starts at the root element with no XML declaration, because
					// WriteContentTo writes only the document's children.
					XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
					xmlTextWriter.Formatting = Formatting.Indented;
					d.WriteContentTo(xmlTextWriter);

					xmlTextWriter.Flush();
					result = stringWriter.GetStringBuilder().ToString();
				}                

				return result;
			}
			set
			{
				XmlDocument d = new XmlDocument();
				// Turns off external entity and DTD resolution while loading XML from outside.
				d.XmlResolver = null;
				d.LoadXml(value);

				DataSourceType sourceType;
				if (d.DocumentElement.HasAttribute("Type"))
				{
					// Parsing ignores case; an unknown name throws ArgumentException and leaves
					// SourceType unchanged.
					sourceType = (DataSourceType) Enum.Parse(typeof(DataSourceType), d.DocumentElement.Attributes["Type"].Value, true);
				}
				else
				{
					sourceType = DataSourceType.Database;
				}
				SourceType = sourceType;
				if (DataSourceType.Backup == sourceType)
				{
					List<string> backupFiles = new List<string>();
					// A backup source without a Files element throws NullReferenceException here.
					foreach (XmlNode fileElement in d.DocumentElement.SelectSingleNode("Files").ChildNodes)
					{
						string fileName = fileElement.InnerText;
						if (!string.IsNullOrEmpty(fileName))
						{
							backupFiles.Add(fileName);
						}
					}
					// Goes through the BackupFiles setter, which also drops names that are only
					// whitespace.
					BackupFiles = backupFiles.ToArray();
				}
				else
				{
					XmlElement rootElement = d.DocumentElement;
					ServerName = rootElement.GetAttribute("ServerName");
					Login = rootElement.GetAttribute("Login");
					DatabaseName = rootElement.GetAttribute("DatabaseName");
					SnapshotFilename = rootElement.GetAttribute("SnapshotName");
					// A missing attribute reads as an empty string, so the flag defaults to false.
					StoreEncryptedPassword = rootElement.GetAttribute("StoreEncryptedPassword") == "1";
					if (rootElement.HasAttribute("TrustedConnection"))
					{
						TrustedConnection = rootElement.GetAttribute("TrustedConnection") == "1";
					}
					else
					{
						//In cases when TrustedConnection is not in Xml and Login has no value, set TrustedConnection to true
						TrustedConnection = string.IsNullOrEmpty(Login);
					}
					// Password is kept from before when the attribute is missing, so reusing a
					// session can carry over an earlier password.
					if (rootElement.HasAttribute("Password"))
					{
						Password = Crypto.Decrypt(rootElement.GetAttribute("Password"));
					}
				}                
			}
		}

		/// <summary>
		/// Gets or sets the list of backup files.
		/// </summary>
		/// <value>The list of backup files.</value>
		public string[] BackupFiles
		{
			get
			{
				// Returns a copy, so changing the array does not change the session; assign
				// BackupFiles to replace the list.
				return m_backupFiles.ToArray();
			}
			set
			{
				m_backupFiles.Clear();
				if ( value != null)
				{
					foreach (var fileName in value)
					{
						// The first check guards against null before Trim is called on the name.
						if (!string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(fileName.Trim()))
						{
							m_backupFiles.Add(fileName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the formated connection string.
		/// </summary>
		/// <value>The connection string.</value>
		public string ConnectionString 
		{
			get 
			{
				var connectionString = new SqlConnectionStringBuilder();
				// Replaces "(local)" or "." (case-insensitive) with the machine name, unless
				// MachineName is empty. Example: ServerName "." on machine "DEV01" gives Data
				// Source=DEV01.
				if (MachineName.Length > 0 &&
				    (string.Compare(ServerName, "(local)", true, System.Threading.Thread.CurrentThread.CurrentCulture) == 0 ||
				     string.Compare(ServerName, ".", true, System.Threading.Thread.CurrentThread.CurrentCulture) == 0))
				{
					connectionString.DataSource = MachineName;
				}
				else
				{
					connectionString.DataSource = ServerName;
				}
                connectionString.ApplicationName = ApplicationName;
				// Timeout is a uint; values above int.MaxValue wrap to a negative number here,
				// which the builder rejects.
				connectionString.ConnectTimeout = (int)Timeout;
				connectionString.Encrypt = Encrypt;
				connectionString.InitialCatalog = DatabaseName;
				connectionString.IntegratedSecurity = TrustedConnection;
				connectionString.Pooling = Pooling;

				// SQL credentials go in only for SQL authentication; with integrated security the
				// builder leaves them out.
				if (!TrustedConnection)
				{
					connectionString.UserID = Login;
					connectionString.Password = Password;
				}
				return connectionString.ToString();
			}
		}

		/// <summary>
		/// Gets the connection string log (without password).
		/// </summary>
		/// <returns>The connection string log (without password).</returns>
		internal string GetConnectionStringLog()
		{
			var connectionString = new SqlConnectionStringBuilder();
			if (MachineName.Length > 0 &&
				(string.Compare(ServerName, "(local)", true, System.Threading.Thread.CurrentThread.CurrentCulture) == 0 ||
				 string.Compare(ServerName, ".", true, System.Threading.Thread.CurrentThread.CurrentCulture) == 0))
			{
				connectionString.DataSource = MachineName;
			}
			else
			{
				connectionString.DataSource = ServerName;
			}
			connectionString.ApplicationName = ApplicationName;
			connectionString.ConnectTimeout = (int)Timeout;
			connectionString.Encrypt = Encrypt;
			connectionString.InitialCatalog = DatabaseName;
			connectionString.IntegratedSecurity = TrustedConnection;
            connectionString.Pooling = Pooling;

			if (!TrustedConnection)
			{
				connectionString.UserID = Login;
				connectionString.Password = "REMOVED";
			}
			return connectionString.ToString();
		}

		/// <summary>
		/// Gets or sets the name of the db.
		/// </summary>
		/// <value>The name of the db.</value>
		public string DatabaseName { get; set; }

		/// <summary>
		/// Returns display name of the database session.
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (!TrustedConnection)
				{
					return Login;
				}
				return WinAuthUserName;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [encrypt].
		/// </summary>
		/// <value><c>true</c> if encrypt; otherwise, <c>false</c>.</value>
		public bool Encrypt { get; set; }

		/// <summary>
		/// Gets or sets the execution timeout.
		/// </summary>
		/// <value>The execution timeout.</value>
		public int ExecutionTimeout
		{
			get
			{
				return m_executionTimeout;
			}
			set
			{
				if (0 > value)
				{
					// Negative values become 0, which SqlCommand reads as no time limit.
					m_executionTimeout = 0;
				}
				else
				{
					m_executionTimeout = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the login.
		/// </summary>
		/// <value>The login.</value>
		public string Login { get; set; }

		/// <summary>
		/// Gets or sets the name of the machine.
		/// </summary>
		/// <value>The name of the machine.</value>
		public string MachineName { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [pooling].
		/// </summary>
		/// <value><c>true</c> if [pooling]; otherwise, <c>false</c>.</value>
		public bool Pooling { get; set; }

		/// <summary>
		/// Gets or sets the name of the server.
		/// </summary>
		/// <value>The name of the server.</value>
		public string ServerName { get; set; }

		/// <summary>
		/// Gets or sets the name of the snapshot filename.
		/// </summary>
		/// <value>The name of the snapshot filename.</value>
		public string SnapshotFilename { get; set; }

		/// <summary>
		/// Gets or sets the type of the source.
		/// </summary>
		/// <value>The type of the source.</value>
		public DataSourceType SourceType { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [store encrypted password].
		/// </summary>
		/// <value>
		/// <c>true</c> if [store encrypted password]; otherwise, <c>false</c>.
		/// </value>
		public bool StoreEncryptedPassword { get; set; }

		/// <summary>
		/// Gets or sets the timeout.
		/// </summary>
		/// <value>The timeout.</value>
		public uint Timeout { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [trusted connection].
		/// </summary>
		/// <value>
		/// <c>true</c> if [trusted connection]; otherwise, <c>false</c>.
		/// </value>
		public bool TrustedConnection { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Clones the specified database info.
		/// </summary>
		/// <param name="dbInfo">The database info.</param>
		public void Clone(IDatabaseInfo dbInfo)
		{
			DatabaseName = dbInfo.DatabaseName;
			Login = dbInfo.Login;
			StoreEncryptedPassword = dbInfo.StoreEncryptedPassword;
			Password = dbInfo.Password;
			ServerName = dbInfo.ServerName;
			SnapshotFilename = dbInfo.SnapshotFilename;
			TrustedConnection = dbInfo.TrustedConnection;
			Timeout = dbInfo.Timeout;
			Pooling = dbInfo.Pooling;
			Encrypt = dbInfo.Encrypt;
		    ExecutionTimeout = dbInfo.ExecutionTimeout;
		    SourceType = dbInfo.SourceType;
            BackupFiles = dbInfo.BackupFiles;
		}

		#endregion
	}
}
