/*
 * Holds SQL Server connection settings (server, database, login, password, authentication, Azure
 * interactive options) in plain fields and mirrors the core ones into an MsSQLConnectionInfo kept
 * in m_currentSession. The ServerName, DatabaseName, Login and Password setters write through to
 * CurrentSession, whose getter rebuilds the info from the fields when it is null. Every
 * constructor except the parameterless one funnels into Init. Init first runs the setters, which
 * normalize empty login and password to null, and then replaces the info with one built from those
 * normalized values. The info is excluded from serialization, so a deserialized instance rebuilds
 * it on first access.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Common.MsSQL.Db;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// Serializable session class with all required session credentials
    /// </summary>
    [Serializable]
    public class Session
    {
        #region Private variables
        /// <summary>
        /// Excluded from formatter serialization; after deserialization it is null until the
        /// CurrentSession getter rebuilds it from the stored fields.
        /// </summary>
        [NonSerialized]
        MsSQLConnectionInfo m_currentSession = null;
        string m_serverName = null;
        string m_databaseName = null;
        string m_login = null;
        string m_password = null;
        string m_serverType;
        private SqlAuthenticationMethod m_authntication;
        private string m_authClientId;
        private string m_authRedirectUrl;
        private bool m_useProviderMfa;
        #endregion

        #region Constructors
        /// <summary>
        /// Initalize instance of Session class
        /// </summary>
        public Session()
        {
            // An empty info is created before the setters run, so they write into it instead of
            // triggering the lazy rebuild in the CurrentSession getter.
            m_currentSession = new MsSQLConnectionInfo();
            ServerName = "";
            DatabaseName = "";
        }

        /// <summary>
        /// Initalize instance of Session class
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        public Session(string connectionString)
        {
            // Only data source, initial catalog, user ID and password are taken from the string;
            // server type is passed as null and authentication as NotSpecified. An empty user ID
            // reaches the Login setter as an empty string and ends up as null with a trusted info.
            var connection = new SqlConnectionStringBuilder(connectionString);

            Init(
                serverName: connection.DataSource,
                databaseName: connection.InitialCatalog,
                login: connection.UserID,
                password: connection.Password,
                serverType: null,
                authentication: SqlAuthenticationMethod.NotSpecified
                );
        }

        /// <summary>
        /// Initalize instance of Session class
        /// </summary>
        /// <param name="serverName">Server name</param>
        /// <param name="databaseName">Database name</param>
        /// <param name="login">Login</param>
        /// <param name="password">Password</param>
        /// <param name="serverType">Server type</param>
        /// <param name="authentication">Authentication type</param>
        public Session(string serverName, string databaseName, string login, string password, string serverType = null, SqlAuthenticationMethod authentication = SqlAuthenticationMethod.NotSpecified)
        {
            Init(
                serverName: serverName,
                databaseName: databaseName,
                login: login,
                password: password,
                serverType: serverType,
                authentication: authentication
                );
        }

        /// <summary>
        /// Initalize instance of Session class
        /// </summary>
        /// <param name="currentSession">Current session of MsSQLConnectionInfo</param>
        public Session(MsSQLConnectionInfo currentSession, string serverType = null)
        {
            // With no source info, all values are empty strings, which the Login and Password
            // setters turn into null, so Init builds a trusted info.
            if (currentSession == null)
            {
                Init(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                Init(
                    serverName: currentSession.ServerName,
                    databaseName: currentSession.DatabaseName,
                    login: currentSession.Login,
                    password: currentSession.Password,
                    serverType: serverType,
                    authentication: currentSession.AuthenticationMethod,
                    authClientId: currentSession.AzureInteractive.ClientId,
                    authRedirectUrl: currentSession.AzureInteractive.RedirectUrl,
                    useProviderMfa: currentSession.AzureInteractive.UseProvider
                    );
            }
        }
        #endregion

        /// <summary>
        /// Get or sets AuthClientId id for azure interactive login
        /// </summary>
        public string AuthClientId
        {
            get { return m_authClientId; }
            set { m_authClientId = value; }
        }

        /// <summary>
        /// Get or sets SQL authentication type
        /// </summary>
        public SqlAuthenticationMethod Authentication
        {
            // Changing Authentication alone does not update an existing CurrentSession; it is read
            // later by ConnectionString, by the lazy rebuild and by Init.
            get { return m_authntication; }
            set { m_authntication = value; }
        }

        /// <summary>
        /// Gets or sets AuthRedirectUrl for azure interactive login
        /// </summary>
        public string AuthRedirectUrl
        {
            get { return m_authRedirectUrl; }
            set { m_authRedirectUrl = value; }
        }

        #region Public properties
        /// <summary>
        /// Get connection string from current session properties
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // A fresh info is built on each read, so later setter calls are reflected. It is
                // trusted when Password is null or empty, e.g. login "sa" with no password gives a
                // trusted string, and Azure interactive is always off here.
                return new MsSQLConnectionInfo(
                    serverName: m_serverName,
                    dbName: m_databaseName,
                    trusted: string.IsNullOrEmpty(this.Password),
                    userName: m_login,
                    password: m_password,
                    authenticationMethod: m_authntication,
                    useAzureInteractiveProvider: false).ConnectionString;
            }
        }

        /// <summary>
        /// Current session of MsSQLConnectionInfo
        /// </summary>
        [XmlIgnore()]
        public MsSQLConnectionInfo CurrentSession
        {
            get
            {
                // Rebuilt only when null. With no Login the info is trusted and the stored
                // authentication is replaced by NotSpecified.
                if (m_currentSession == null)
                {
                    if (string.IsNullOrEmpty(Login))
                        m_currentSession = new MsSQLConnectionInfo(
                            serverName: ServerName,
                            dbName: DatabaseName,
                            trusted: true,
                            userName: string.Empty,
                            password: string.Empty,
                            authenticationMethod: SqlAuthenticationMethod.NotSpecified,
                            useAzureInteractiveProvider: false);
                    else
                        m_currentSession = new MsSQLConnectionInfo(
                            serverName: ServerName,
                            dbName: DatabaseName,
                            trusted: false,
                            userName: Login,
                            password: Password,
                            authenticationMethod: m_authntication,
                            useAzureInteractiveProvider: false);
                }

                return m_currentSession;
            }
            set
            {
                // In the trusted branch Login and Password are cleared through their setters,
                // which also marks the info as trusted; Authentication is not copied from the
                // value.
                if (value.TrustedConnection)
                {
                    this.ServerName = value.ServerName;
                    this.DatabaseName = value.DatabaseName;
                    this.Login = null;
                    this.Password = null;
                }
                else
                {
                    this.ServerName = value.ServerName;
                    this.DatabaseName = value.DatabaseName;
                    this.Login = value.Login;
                    this.Password = value.Password;
                    this.Authentication = value.AuthenticationMethod;
                    // Set after the setters have run, so a value whose Login is empty still ends
                    // up trusted even though it arrived as non-trusted.
                    CurrentSession.TrustedConnection = string.IsNullOrEmpty(Login);
                }
            }
        }

        /// <summary>
        /// Gets or sets database name
        /// </summary>
        public string DatabaseName
        {
            get { return m_databaseName; }
            set
            {
                m_databaseName = value;
                // Every setter writes through to CurrentSession, which is rebuilt when null.
                CurrentSession.DatabaseName = value;
            }
        }

        /// <summary>
        /// Gets or sets login
        /// </summary>
        public string Login
        {
            get { return m_login; }
            set
            {
                m_login = value;
                // Calling the CurrentSession getter here guarantees m_currentSession is non-null,
                // which is why the next lines can use the field directly.
                CurrentSession.Login = value;

                // An empty login marks the info as trusted and stores null in the field, while the
                // info keeps the original value; a non-empty login does not clear the trusted flag
                // here, since Init and the CurrentSession setter do that.
                if (string.IsNullOrEmpty(value))
                {
                    m_currentSession.TrustedConnection = true;
                    m_login = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets passsword
        /// </summary>
        public string Password
        {
            get { return m_password; }
            set
            {
                m_password = value;
                CurrentSession.Password = value;

                // Same normalization as Login: the field becomes null for "" but CurrentSession
                // still received the original value.
                if (string.IsNullOrEmpty(value))
                    m_password = null;
            }
        }

        /// <summary>
        /// Gets or sets server name
        /// </summary>
        public string ServerName
        {
            get { return m_serverName; }
            set
            {
                m_serverName = value;
                CurrentSession.ServerName = value;
            }
        }

        /// <summary>
        /// Gets or sets server type
        /// </summary>
        public string ServerType
        {
            get { return m_serverType; }
            // Server type is kept only on this class and is never written into CurrentSession.
            set { m_serverType = value; }
        }

        /// <summary>
        /// Get sql connection from current session properties
        /// </summary>
        [XmlIgnore()]
        public SqlConnection SqlConnection
        {
            get
            {
                // initialise new connection
                var connection = SqlHelper.GetConnection(ServerName, DatabaseName, Login, Password, Authentication, null);

                return connection;
            }
        }

        /// <summary>
        /// The value that indicates whether connection windows authenticated
        /// </summary>
        public bool TrustedConnection
        {
            // Reading this may trigger the lazy rebuild in CurrentSession.
            get { return CurrentSession.TrustedConnection; }
        }

        /// <summary>
        /// Gets or sets the value indicating if Azure MFA should be handled by provider.
        /// </summary>
        public bool UseProviderMfa
        {
            // Only takes effect through Init, which uses it when building the connection info.
            get => m_useProviderMfa;
            set => m_useProviderMfa = value;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initalize session properties
        /// </summary>
        /// <param name="serverName">Server name</param>
        /// <param name="databaseName">Database name</param>
        /// <param name="login">Login</param>
        /// <param name="password">Password</param>
        /// <param name="serverType">Server type</param>
        /// <param name="authentication">Authentication type</param>
        private void Init(string serverName,
                          string databaseName,
                          string login,
                          string password,
                          string serverType = null,
                          SqlAuthenticationMethod authentication = SqlAuthenticationMethod.NotSpecified,
                          string authClientId = "",
                          string authRedirectUrl = "",
                          bool useProviderMfa = true)
        {
            //initialize current session
            m_currentSession = new MsSQLConnectionInfo();

            //set properties
            ServerName = serverName;
            // These setters write into the temporary info created just above; their lasting effect
            // is the null normalization of login and password, since the info is replaced below.
            DatabaseName = databaseName;
            Login = login;
            Password = password;
            ServerType = serverType;
            Authentication = authentication;
            AuthClientId = authClientId;
            AuthRedirectUrl = authRedirectUrl;
            UseProviderMfa = useProviderMfa;

            //set value that inidcates whether connection is windows authenticated
            if (String.IsNullOrEmpty(login))
                m_currentSession = new MsSQLConnectionInfo(
                    serverName: ServerName,
                    dbName: DatabaseName,
                    trusted: true,
                    userName: string.Empty,
                    password: string.Empty,
                    authenticationMethod: SqlAuthenticationMethod.NotSpecified,
                    useAzureInteractiveProvider: false);
            else
            {
                // Built from the normalized properties, so an empty password arrives here as null.
                m_currentSession = new MsSQLConnectionInfo(
                    serverName: ServerName,
                    dbName: DatabaseName,
                    trusted: false,
                    userName: Login,
                    password: Password,
                    authenticationMethod: authentication,
                    useAzureInteractiveProvider: useProviderMfa);

                // Both operands of the non-short-circuit & are plain bools, so the result equals
                // &&. Init defaults useProviderMfa to true, and the connection-string and
                // explicit-value constructors do not pass it, so ActiveDirectoryInteractive
                // through those constructors copies the client id and redirect url, both empty
                // strings by default.
                if (authentication == SqlAuthenticationMethod.ActiveDirectoryInteractive & useProviderMfa)
                {
                    //set Auth client id, redirect url, server name and login
                    m_currentSession.AzureInteractive.ClientId = authClientId;
                    m_currentSession.AzureInteractive.RedirectUrl = authRedirectUrl;
                    m_currentSession.AzureInteractive.ServerName = ServerName;
                    m_currentSession.AzureInteractive.Login = Login;
                }
            }
        }
        #endregion
    }
}
