/*
 * Holds the settings for one SQL Server connection (server, database, login, password,
 * authentication method and interactive sign-in details) and keeps a CurrentSession object in step
 * with them. All constructors except the parameterless one go through Init, which stores the
 * values through the property setters and then rebuilds the CurrentSession from those stored
 * values, choosing a trusted connection whenever the login is empty. The server, database, login
 * and password setters write to both the private field and that CurrentSession, so it must exist
 * before any of them runs. ConnectionString and SqlConnection build new objects from the stored
 * fields on every read.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;
using SelsaRen.Common.Db;

namespace SelsaRen.Common.Formatting.Helpers
{
    #region [ Session Class ]

    /// <summary>
    /// Runtime serialization skips the live session field, and XML serialization skips the
    /// CurrentSession and SqlConnection properties, so only the plain settings are saved.
    /// </summary>
    [Serializable]
    public class Session
    {
        #region Fields

        /// <summary>
        /// Stored settings; the Login and Password setters store empty strings as null, so an empty
        /// value reads back as null.
        /// </summary>
        private string m_serverName;
        private string m_databaseName;
        private string m_login;
        private string m_password;
        private string m_serverType;
        private string m_authClientId;
        private string m_authRedirectUrl;
        /// <summary>
        /// Its setter only stores the value; it reaches a CurrentSession only when Init or the
        /// CurrentSession getter builds one.
        /// </summary>
        private SqlAuthenticationMethod m_authntication;
        private bool m_useProviderMfa;

        /// <summary>
        /// Live session kept in step with the fields; runtime serialization does not restore it,
        /// which is why the CurrentSession getter rebuilds it when it is null.
        /// </summary>
        [NonSerialized]
        private CurrentSession m_currentSession;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the database connection string.
        /// </summary>
        /// <value>The database connection string.</value>
        public string ConnectionString
        {
            get
            {
                // Builds a new CurrentSession on each read, taking only the trusted flag from the
                // live session and the rest from the stored fields; client id, redirect URL and
                // server type do not affect the result.
                return new CurrentSession(m_serverName, m_databaseName, CurrentSession.TrustedConnection,
                    m_login, m_password, m_authntication, m_useProviderMfa).ConnectionString;
                
            }
        }

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>The name of the server.</value>
        public string ServerName
        {
            get { return m_serverName; }
            set
            {
                m_serverName = value;
                // Written through to the live session by direct field access, so constructors
                // create m_currentSession before calling any setter.
                m_currentSession.ServerName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
        public string DatabaseName
        {
            get { return m_databaseName; }
            set
            {
                m_databaseName = value;
                m_currentSession.DatabaseName = value;
            }
        }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        /// <value>The login.</value>
        public string Login
        {
            get { return m_login; }
            set
            {
                m_login = value;
                m_currentSession.Login = value;
                // An empty login means integrated security: the live session becomes trusted and
                // the field stores null, so Login = "" reads back null with TrustedConnection
                // true. A non-empty login never clears the flag.
                if (string.IsNullOrEmpty(value))
                {
                    m_currentSession.TrustedConnection = true;
                    m_login = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get { return m_password; }
            set
            {
                m_password = value;
                m_currentSession.Password = value;
                if (string.IsNullOrEmpty(value))
                {
                    m_password = null;
                }
            }
        }

        public SqlAuthenticationMethod Authentication
        {
            get { return m_authntication; }
            set { m_authntication = value; }
        }

        /// <summary>
        /// Gets the trusted connection.
        /// </summary>
        /// <value>The trusted connection.</value>
        public bool TrustedConnection
        {
            get { return CurrentSession.TrustedConnection; }
        }

        /// <summary>
        /// Gets or sets the type of the server.
        /// </summary>
        /// <value>The type of the server.</value>
        public string ServerType
        {
            get { return m_serverType; }
            set { m_serverType = value; }
        }

        public string AuthClientId
        {
            get { return m_authClientId; }
            set { m_authClientId = value; }
        }

        public string AuthRedirectUrl
        {
            get { return m_authRedirectUrl; }
            set { m_authRedirectUrl = value; }
        }

        public bool UseProviderMfa
        {
            get { return m_useProviderMfa; }
            set { m_useProviderMfa = value; }
        }

        #endregion

        #region Serialization Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Session"/> class.
        /// </summary>
        public Session()
        {
            m_currentSession = new CurrentSession();
            ServerName = "";
            DatabaseName = "";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Session"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public Session(string connectionString)
        {
            // With integrated security UserID comes back empty, so Login becomes null and the
            // session is trusted; the string's authentication setting is not read, and
            // NotSpecified is used.
            SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(connectionString);
            Init(connection.DataSource, connection.InitialCatalog, connection.UserID, connection.Password, authentication: SqlAuthenticationMethod.NotSpecified);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Session"/> class.
        /// </summary>
        public Session(string serverName, string databaseName, string login, string password, string serverType = null,
            SqlAuthenticationMethod authentication = SqlAuthenticationMethod.NotSpecified, bool useProviderMFA = true)
        {
            Init(serverName, databaseName, login, password, serverType, authentication, useProviderMfa: useProviderMFA);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Session"/> class.
        /// </summary>
        /// <param name="currentSession">The current session.</param>
        public Session(CurrentSession currentSession, string serverType = null)
        {
            // A null source gives empty names and, through the empty-login branch of Init, a
            // trusted connection.
            if (currentSession == null)
            {
                Init(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, authentication: SqlAuthenticationMethod.NotSpecified);
                return;
            }

            Init(currentSession.ServerName, currentSession.DatabaseName, currentSession.Login, currentSession.Password, 
                serverType, currentSession.AuthenticationMethod, currentSession.AzureInteractive.ClientId, currentSession.AzureInteractive.RedirectUrl, currentSession.AzureInteractive.UseProvider);
        }

        private void Init(string serverName, string databaseName, string login, string password, string serverType = null,
            SqlAuthenticationMethod authentication = SqlAuthenticationMethod.NotSpecified, string authClientID = "", string authRedirectUrl = "", bool useProviderMfa = true)
        {
            // Temporary target for the write-through setters below; it is replaced once all values
            // are stored.
            m_currentSession = new CurrentSession();
            ServerName = serverName;
            DatabaseName = databaseName;
            Login = login;
            Password = password;
            ServerType = serverType;
            Authentication = authentication;
            AuthClientId = authClientID;
            AuthRedirectUrl = authRedirectUrl;
            UseProviderMfa = useProviderMfa;

            // Decides on the raw login argument: null or empty gives a trusted session with empty
            // credentials and no authentication method; otherwise the session carries login,
            // password, method and provider flag.
            if (string.IsNullOrEmpty(login))
            {
                m_currentSession = new CurrentSession(ServerName, DatabaseName, true,
                                                    string.Empty, string.Empty);
            }
            else
            {
                m_currentSession = new CurrentSession(ServerName, DatabaseName, false,
                                                    Login, Password, Authentication, useProviderMfa);
                
                // Only the interactive method with the provider flag set copies the sign-in
                // details; ActiveDirectoryInteractive with useProviderMfa false leaves
                // AzureInteractive as the new session created it.
                if (Authentication == SqlAuthenticationMethod.ActiveDirectoryInteractive & useProviderMfa)
                {
                    m_currentSession.AzureInteractive.ClientId = AuthClientId;
                    m_currentSession.AzureInteractive.RedirectUrl = AuthRedirectUrl;
                    m_currentSession.AzureInteractive.ServerName = ServerName;
                    m_currentSession.AzureInteractive.Login = Login;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// gets the current session
        /// </summary>
        [XmlIgnore]
        public CurrentSession CurrentSession
        {
            get
            {
                // Rebuilds a missing live session, for example after runtime deserialization; this
                // path passes neither the provider flag nor the interactive details.
                if (m_currentSession == null)
                {
                    if (string.IsNullOrEmpty(Login))
                    {
                        m_currentSession = new CurrentSession(ServerName, DatabaseName, true,
                                                    string.Empty, string.Empty);
                    }
                    else
                    {
                        m_currentSession = new CurrentSession(ServerName, DatabaseName, false,
                                                    Login, Password, Authentication);
                    }
                }

                return m_currentSession;
            }
            set
            {
                // Writes into the existing live session instead of replacing it; a trusted source
                // clears login and password, and the Login setter then marks the live session
                // trusted.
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
                    // Cleared before Login is assigned because the Login setter can only set the
                    // flag to true, which it does again if the source login is empty.
                    m_currentSession.TrustedConnection = false;
                    Login = value.Login;
                    Password = value.Password;
                    Authentication = value.AuthenticationMethod;
                }
            }
        }

        /// <summary>
        /// gets the sql connection
        /// </summary>
        [XmlIgnore]
        public SqlConnection SqlConnection
        {
            get
            {
                // Opens a new connection on every read; the caller owns and must dispose it, and a
                // failed open surfaces as an InvalidOperationException with the password masked.
                return SqlHelper.GetConnection(ServerName, DatabaseName, Login, Password, Authentication, null);
            }
        }

        #endregion
    }

    #endregion
}
