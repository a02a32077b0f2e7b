/*
 * Holds the connection settings for one SQL Server session and keeps a CurrentSession object in
 * step with them. Each property setter stores its own field and copies the value into
 * CurrentSession. Empty logins and passwords are stored as null, and an empty login marks the
 * session as a trusted connection. The constructors taking arguments funnel into Init, which
 * rebuilds CurrentSession from the final values. The connection-string helpers turn the fields
 * into a SqlClient connection string and an opened SqlConnection.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Db;

namespace SelsaRen.Generate.Addin
{
    [Serializable]
    public partial class Session
    {
        /// <summary>
        /// Excluded from binary serialization, so it is null after deserializing. The
        /// CurrentSession getter rebuilds it lazily.
        /// </summary>
        [NonSerialized]
        private CurrentSession m_currentSession;

        #region Public properties
        public string ConnectionString
        {
            get
            {
                // Builds a fresh CurrentSession on each read, takes the trusted flag from whether
                // Password is empty, and returns that object's connection string.
                CurrentSession currentSession = new CurrentSession(m_serverName, m_databaseName, string.IsNullOrEmpty(Password), m_login, m_password);
                return currentSession.ConnectionString;
            }
        }
        #endregion

        #region Implementation of the Session class
        public Session()
        {
            // Created before the setters run, so that they have an object to copy values into.
            m_currentSession = new CurrentSession();

            ServerName = "";
            DatabaseName = "";
        }

        public Session(string connectionString)
        {
            // Uses the standard parser. With integrated security UserID is empty, so Init treats
            // the session as trusted.
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(connectionString);
            Init(csb.DataSource, csb.InitialCatalog, csb.UserID, csb.Password);
        }

        public Session(string serverName, string databaseName, string login, string password, string serverType = null)
        {
            Init(serverName, databaseName, login, password, serverType);
        }

        public Session(CurrentSession currentSession, string serverType = null)
        {
            // A null source gives an all-empty session, which Init makes trusted.
            if (currentSession == null)
            {
                Init(string.Empty, string.Empty, string.Empty, string.Empty);
                return;
            }

            Init(
                currentSession.ServerName,
                currentSession.DatabaseName,
                currentSession.Login,
                currentSession.Password,
                serverType);
        }

        private void Init(string serverName, string databaseName, string login, string password, string serverType = null)
        {
            // Assigned first because each setter below writes through CurrentSession; it is
            // replaced afterwards with one built from the settled values.
            m_currentSession = new CurrentSession();

            ServerName = serverName;
            DatabaseName = databaseName;
            Login = login;
            Password = password;
            ServerType = serverType;

            // An empty or null login yields a trusted CurrentSession with empty credentials, even
            // if a password was passed.
            if (string.IsNullOrEmpty(login))
            {
                m_currentSession = new CurrentSession(
                    ServerName,
                    DatabaseName,
                    true,
                    string.Empty,
                    string.Empty);
                return;
            }

            m_currentSession = new CurrentSession(
                ServerName,
                DatabaseName,
                false,
                Login,
                Password);

        }

        [XmlIgnore]
        public CurrentSession CurrentSession
        {
            get
            {
                // Rebuilt lazily when null, which is the normal case after deserialization. The
                // choice between trusted and login credentials mirrors Init.
                if (m_currentSession == null)
                {
                    if (string.IsNullOrEmpty(Login))
                    {
                        m_currentSession = new CurrentSession(
                            ServerName,
                            DatabaseName,
                            true,
                            string.Empty,
                            string.Empty);
                    }
                    else
                    {
                        m_currentSession = new CurrentSession(
                            ServerName,
                            DatabaseName,
                            false,
                            Login,
                            Password);
                    }
                }

                return m_currentSession;
            }
            set
            {
                // A trusted value clears login and password, and the Login setter then sets the
                // trusted flag. Otherwise the credentials are copied and the trusted flag follows
                // whether the login is empty.
                if (value.TrustedConnection)
                {
                    ServerName = value.ServerName;
                    DatabaseName = value.DatabaseName;

                    Login = null;
                    Password = null;
                }
                else
                {
                    ServerName = value.ServerName;
                    DatabaseName = value.DatabaseName;

                    Login = value.Login;
                    Password = value.Password;
                    CurrentSession.TrustedConnection = string.IsNullOrEmpty(Login);
                }
            }
        }

        [XmlIgnore]
        public SqlConnection SqlConnection
        {
            get
            {
                // Each read opens and returns a new connection, which the session does not keep.
                return GetConnection(
                    ServerName,
                    DatabaseName,
                    Login,
                    Password,
                    null);
            }
        }

        private SqlConnection GetConnection(string server, string databaseName, string userName, string password, string extraOptions)
        {
            // Empty credentials become null, so GetConnectionString selects integrated security
            // instead of an empty login.
            if (string.IsNullOrEmpty(userName))
            {
                userName = null;
            }

            if (string.IsNullOrEmpty(password))
            {
                password = null;
            }

            string connectionString = GetConnectionString(server, databaseName, userName, password, extraOptions);
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                conn.Open();
            }
            catch (Exception x)
            {
                // The password is replaced by as many asterisks as it has characters before the
                // connection string goes into the error message.
                if (password != null)
                {
                    password = new string('*', password.Length);
                }
                connectionString = GetConnectionString(server, databaseName, userName, password, extraOptions);
                throw new InvalidOperationException(
                    string.Format("Could not connect to server with message: {0}.\n Connection string: {1}", x.Message, connectionString));
            }

            return conn;
        }

        /// <summary>
        /// Example: server srv, database O'Brien, user sa and password p"w give data
        /// source=srv;User ID=sa;password="p""w";initial catalog='O''Brien'. Doubling the quotes
        /// keeps them literal inside the quoted values, and with user and password both null the
        /// credential part is integrated security=SSPI.
        /// </summary>
        public static string GetConnectionString(string server, string databaseName, string userName, string password, string extraOptions)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("data source={0};", server);
            if (userName == null)
            {
                if (password != null)
                {
                    // A password without a user name is rejected, because integrated security
                    // takes no password.
                    throw new ArgumentException("password should also be null when integrated authentication is desired");
                }
                sb.Append("integrated security=SSPI");
            }
            else
            {
                sb.AppendFormat("User ID={0};password=\"{1}\"", userName, password == null
                                                             ? "" : password.Replace("\"", "\"\""));
            }
            if (extraOptions != null)
            {
                sb.AppendFormat(";{0}", extraOptions);
            }
            // The catalog is omitted for a null or empty database, so the login's default database
            // applies.
            if (!string.IsNullOrEmpty(databaseName))
            {
                sb.AppendFormat(";initial catalog='{0}'", databaseName.Replace("'", "''"));
            }
            return sb.ToString();
        }
        #endregion
    }
    #region Properties

    public partial class Session
    {
        private string m_serverName;
        public string ServerName
        {
            get
            {
                return m_serverName;
            }
            set
            {
                m_serverName = value;
                // Going through the CurrentSession property rather than the field creates the
                // mirror object if it is still null.
                CurrentSession.ServerName = value;
            }
        }

        private string m_databaseName;
        public string DatabaseName
        {
            get
            {
                return m_databaseName;
            }
            set
            {
                m_databaseName = value;
                CurrentSession.DatabaseName = value;
            }
        }

        private string m_login;
        public string Login
        {
            get
            {
                return m_login;
            }
            set
            {
                m_login = value;
                CurrentSession.Login = value;
                // An empty login is stored as null and turns the trusted flag on. A non-empty
                // login leaves the flag as it was.
                if (string.IsNullOrEmpty(value))
                {
                    m_currentSession.TrustedConnection = true;
                    m_login = null;
                }
            }
        }

        private string m_password;
        public string Password
        {
            get
            {
                return m_password;
            }
            set
            {
                m_password = value;
                CurrentSession.Password = value;
                // An empty password is stored here as null, while CurrentSession keeps the value
                // as given.
                if (string.IsNullOrEmpty(value))
                {
                    m_password = null;
                }
            }
        }

        public bool TrustedConnection
        {
            get
            {
                return CurrentSession.TrustedConnection;
            }
        }

        private string m_serverType;
        public string ServerType
        {
            get
            {
                return m_serverType;
            }
            set
            {
                m_serverType = value;
            }
        }
    }

    #endregion
}
