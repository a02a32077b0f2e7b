using System.Data.SqlClient;

namespace SelsaRen.Refactor.Msvs
{
    /// <summary>
    /// Authentication types supported by SelsaRen Refactor
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>
        /// Authentication against Windows account
        /// </summary>
        Windows,

        /// <summary>
        /// Authentication against SQl Server
        /// </summary>
        SqlLogin
    }

    /// <summary>
    /// Storage for connection settings
    /// </summary>
    public class ConnectionSettings
    {
        private string m_serverName = string.Empty;
        private string m_database = string.Empty;
        private AuthenticationType m_authenticationType;
        private string m_login = string.Empty;
        private string m_password = string.Empty;
        /// <summary>
        /// By default the password is kept and pooling is on.
        /// </summary>
        private bool m_storePassword = true;
        private bool m_pooling = true;
        private bool m_encrypt;
        /// <summary>
        /// The connection timeout defaults to 15 seconds, which is the SqlClient default. Zero
        /// means the execution timeout is unlimited.
        /// </summary>
        private uint m_connectionTimeout = 15;
        private int m_executionTimeout = 0;

        /// <summary>
        /// Constructor that initializes an empty ConnectionSettings instance
        /// </summary>
        public ConnectionSettings()
        {
        }

        /// <summary>
        /// Constructor that initializes a new ConnectionSettings instance by copying an existing one
        /// </summary>
        public ConnectionSettings(ConnectionSettings copied)
            : this()
        {
            // Copying the fields one by one gives an independent instance, so changes to the copy
            // do not touch the source. Any new field must be added here too.
            m_serverName = copied.m_serverName;
            m_database = copied.m_database;
            m_authenticationType = copied.m_authenticationType;
            m_login = copied.m_login;
            m_password = copied.m_password;
            m_storePassword = copied.m_storePassword;
            m_pooling = copied.m_pooling;
            m_encrypt = copied.m_encrypt;
            m_connectionTimeout = copied.m_connectionTimeout;
            m_executionTimeout = copied.m_executionTimeout;
        }

        /// <summary>
        /// Constructor that initializes a new ConnectionSettings instance from connection string
        /// </summary>
        /// <remarks>SQLDMO object uses this constructor.</remarks>
        public ConnectionSettings(string connectionString)
            : this()
        {
            // A null or empty string leaves the defaults in place: empty names and Windows
            // authentication.
            if (!string.IsNullOrEmpty(connectionString))
            {
                // SqlConnectionStringBuilder throws on malformed input or unknown keywords, and
                // that exception is not caught here.
                SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(connectionString);
                if (b != null)
                {
                    m_serverName = b.DataSource;
                    m_database = b.InitialCatalog;
                    m_login = b.UserID;
                    m_password = b.Password;
                    // Pooling, encryption and timeouts are not read from the string, so they keep
                    // their default values.
                    m_authenticationType = b.IntegratedSecurity ? AuthenticationType.Windows : AuthenticationType.SqlLogin;
                }
            }
        }

        /// <summary>
        /// Constructor that initializes a new ConnectionSettings instance from constituent parameters
        /// </summary>
        /// <param name="server">Server name</param>
        /// <param name="database">Database name</param>
        /// <param name="user">User ID</param>
        /// <param name="pass">Password</param>
        public ConnectionSettings(string server, string database, string user, string pass)
            : this()
        {
            m_serverName = server;
            m_database = database;
            // Windows authentication is chosen only when both the user and the password are null.
            // An empty string or only one of them null selects SQL login.
            m_authenticationType = user == null && pass == null ? AuthenticationType.Windows : AuthenticationType.SqlLogin;
            m_login = user;
            m_password = pass;
        }

        /// <summary>
        /// Indicates if the settings are empty (not specified).
        /// </summary>
        /// <value></value>
        public bool IsEmpty
        {
            // Settings count as empty only when both the server and the database are null or
            // empty; credentials are ignored.
            get { return string.IsNullOrEmpty(m_serverName) && string.IsNullOrEmpty(m_database); }
        }

        /// <summary>
        /// Gets or sets the server name
        /// </summary>
        /// <value></value>
        public string ServerName
        {
            get { return (m_serverName); }
            set { m_serverName = value; }
        }

        /// <summary>
        /// Gets or sets the database name
        /// </summary>
        /// <value></value>
        public string Database
        {
            get { return (m_database); }
            set { m_database = value; }
        }

        /// <summary>
        /// Gets or sets the authentication type, windows or sql
        /// </summary>
        /// <value></value>
        public AuthenticationType AuthenticationType
        {
            get { return (m_authenticationType); }
            set { m_authenticationType = value; }
        }

        /// <summary>
        /// Gets or sets the login name
        /// </summary>
        /// <value></value>
        public string Login
        {
            get { return (m_login); }
            set { m_login = value; }
        }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        /// <value></value>
        public string Password
        {
            get { return (m_password); }
            set { m_password = value; }
        }

        /// <summary>
        /// Gets or sets indication if the password is stored
        /// </summary>
        /// <value></value>
        public bool StorePassword
        {
            get { return (m_storePassword); }
            set { m_storePassword = value; }
        }

        /// <summary>
        /// Gets the connection string built from the constituent parameters
        /// </summary>
        /// <value></value>
        public string ConnectionString
        {
            get
            {
                SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
                b.DataSource = m_serverName;
                b.InitialCatalog = m_database;
                // The credentials are written only for SQL login, so they never reach a Windows
                // connection string.
                b.IntegratedSecurity = (m_authenticationType == AuthenticationType.Windows);
                if (m_authenticationType == AuthenticationType.SqlLogin)
                {
                    b.UserID = m_login;
                    b.Password = m_password;
                }

                b.Pooling = m_pooling;
                b.Encrypt = m_encrypt;
                // The cast assumes the value fits in an int. Values above int.MaxValue turn
                // negative and are rejected by the builder.
                b.ConnectTimeout = (int)m_connectionTimeout;

                // The execution timeout and the StorePassword setting are not part of the
                // connection string.
                return (b.ToString());
            }
        }

        /// <summary>
        /// Gets or sets pooling setting
        /// </summary>
        public bool Pooling
        {
            get { return (m_pooling); }
            set { m_pooling = value; }
        }

        /// <summary>
        /// Gets or sets encrypt setting
        /// </summary>
        public bool Encrypt
        {
            get { return (m_encrypt); }
            set { m_encrypt = value; }
        }

        /// <summary>
        /// Gets or sets connection timeout
        /// </summary>
        public uint ConnectionTimeout
        {
            get { return (m_connectionTimeout); }
            set { m_connectionTimeout = value; }
        }

        /// <summary>
        /// Gets or sets execution timeout
        /// </summary>
        public int ExecutionTimeout
        {
            get { return (m_executionTimeout); }
            set { m_executionTimeout = value; }
        }
    }
}
