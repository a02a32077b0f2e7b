using System;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using System.Data.SqlClient;
using SelsaRen.Common;
using System.Data;
using SelsaRen.Trigger.Core.Properties;
using Boolean = System.Boolean;
using Exception = System.Exception;
using Int16 = System.Int16;
using ApplicationException = System.ApplicationException;
using CoreOptions = SelsaRen.Trigger.Core.CoreOptions;
using Convert = System.Convert;
using DateTime = System.DateTime;
using NotEnoughRightsException = SelsaRen.Common.Scripting.NotEnoughRightsException;
using Nullable = System.Nullable;
using String = System.String;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Provides base class for representing SQL Server.
    /// </summary>
    public class SQLServer
    {
        /// <summary>
        /// Delegate signatures for connection, database, progress and server change notifications.
        /// </summary>
        public delegate void ConnectionInfoChangingEventHandler(IDatabaseInfo info);
        public delegate void DatabaseChangedEventHandler(Boolean correct);
        public delegate void DatabaseChangingEventHandler();
        public delegate void DatabaseIncrementProcess(string name);

        public delegate void ServerChangeEventHandler();

        /// <summary>
        /// Stores an instance of the Server class.
        /// </summary>
        private static SQLServer m_sqlServer;

        /// <summary>
        /// Created lazily by the Database getter and replaced on every database refresh or change.
        /// </summary>
        private Database database;
        private string databaseDisplayName = string.Empty;
        private string serverDisplayName = string.Empty;
        private bool isDatabaseChange;

        private bool isServerChange;

        /// <summary>
        /// Stores an connection to the sql server.
        /// </summary>
        private SqlConnection m_connection;

        private JobCollection m_jobs;

        private IDatabaseInfo m_session;

        private Scripting scripting;

        /// <summary>
        /// Private so instances come only from Server or CloneServer.
        /// </summary>
        private SQLServer ()
        {
            m_session = new CurrentSession();
        }

        public event ConnectionInfoChangingEventHandler ConnectionInfoChanging;

        public event DatabaseChangedEventHandler DatabaseChanged;

        public event DatabaseChangingEventHandler DatabaseChanging;

        public event DatabaseIncrementProcess DatabaseProgressing;

        public event ServerChangeEventHandler ServerChanged;

        public event ServerChangeEventHandler ServerChanging;

        /// <summary>
        /// Gets Server object.
        /// </summary>
        public static SQLServer Server
        {
            // Lazy creation without locking; two threads arriving first at once may each build an
            // instance.
            get
            {
                if (m_sqlServer == null)
                    m_sqlServer = new SQLServer ();

                return m_sqlServer;
            }
        }

        /// <summary>
        /// Gets or sets the Sql server connection object.
        /// </summary>
        public SqlConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        /// <summary>
        /// Returns a fresh session copy so callers cannot alter the stored session.
        /// </summary>
        public IDatabaseInfo ConnectionInfo
        {
            get { return new CurrentSession(m_session); }
        }
        
        /// <summary>
        /// Gets the connection string to server.
        /// </summary>
        public string ConnectionString
        {
             get
            {
                // With no session, builds a default one that uses the configured connection
                // timeout.
                if (m_session == null)
                {
                    CurrentSession session = new CurrentSession();
                    session.Timeout = (uint)CoreOptions.ConnectionTimeout;
                    return session.ConnectionString;
                }
                return m_session.ConnectionString;
            }
        }

        /// <summary>
        /// Gets a Database object.
        /// </summary>
        public Database Database
        {
            get
            {
                if (database == null)
                {
                    // Built on whatever scripting object exists, which is null before the first
                    // Connect.
                    database = new Database(scripting);
                }
                return database;
            }
        }

        public string DatabaseDisplayName
        {
            get
            {
                return databaseDisplayName ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the database name value.
        /// </summary>
        /// <value>Database name value.</value>
        public String DatabaseName
        {
            get { return m_session.DatabaseName; }
        }

        /// <summary>
        /// Gets whether server has integrated security.
        /// </summary>
        /// <value>
        /// True if the server has integrated security, false if server use
        /// SQL authentication.
        /// </value>
        public Boolean IntegratedSecurity
        {
            get { return m_session.TrustedConnection; }
        }

        /// <summary>
        /// Gets whether the server is SQl server 2000.
        /// </summary>
        /// <value>True if the server is SQL server 2000.</value>
        public Boolean IsSql2000
        {
            get { return m_connection.ServerVersion.StartsWith("08."); }
        }

        /// <summary>
        /// Gets whether the server is SQl server 2005.
        /// </summary>
        /// <value>True if the server is SQL server 2005.</value>
        public Boolean IsSql2005
        {
            get { return m_connection.ServerVersion.StartsWith("09."); }
        }

        /// <summary>
        /// Gets whether the server is SQl server 7.0.
        /// </summary>
        /// <value>True if the server is SQL server 7.0.</value>
        public Boolean IsSql7
        {
            get { return m_connection.ServerVersion.StartsWith("07."); }
        }

        public Boolean IsSqlAzure
        {
            get
            {
                // A negative server version from the scripting description is taken to mean Azure;
                // without a scripting object the answer is false.
                return scripting != null && scripting.Description.ServerVersion < 0;
            }
        }

        /// <summary>
        /// Gets a job collection.
        /// </summary>
        public JobCollection Jobs
        {
            get { return m_jobs; }
        }

        /// <summary>
        /// Gets the password value.
        /// </summary>
        /// <value>The password value.</value>
        public String Password
        {
            get { return m_session.Password; }
            
        }

        /// <summary>
        /// Gets the scripting object.
        /// </summary>
        /// <value>The scripting object.</value>
        public Scripting Scripting
        {
            get { return scripting; }
        }

        public string ServerDisplayName
        {
            get
            {
                return serverDisplayName ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the server name value.
        /// </summary>
        /// <value>The server name value.</value>
        public String ServerName
        {
            get { return m_session.ServerName; }
            
        }

        /// <summary>
        /// Gets the user login.
        /// </summary>
        public String User
        {
            get { return m_session.Login; }
        }

        /// <summary>
        /// Clones a given server.
        /// </summary>
        /// <param name="oldServer">The old Server.</param>
        /// <returns>A clone of the specified one.</returns>
        public static SQLServer CloneServer (SQLServer oldServer)
        {
            // The copy shares no connection, scripting or jobs with the old server; only session
            // settings are cloned.
            SQLServer newServer = new SQLServer ();

            newServer.m_session.Clone(oldServer.m_session);
            return newServer;
        }

        public void Connect()
        {
            Connect(false);
        }

        /// <summary>
        /// Connects to the server.
        /// </summary>
        public void Connect(bool forceRefresh)
        {
            // Forcing marks both server and database as changed so everything is reloaded.
            if (forceRefresh)
            {
                isServerChange = true;
                isDatabaseChange = true;
            }
            // A reconnect happens only on a pending change or when scripting was never loaded;
            // otherwise the call does nothing.
            if (isServerChange || isDatabaseChange || scripting == null)
            {
                if (isServerChange && ServerChanging != null)
                {
                    ServerChanging();
                }
                // The old connection is closed and dropped before a new one is opened from the
                // current session.
                if (m_connection != null)
                {
                    if (m_connection.State == ConnectionState.Open)
                        m_connection.Close();
                    m_connection = null;
                }
                
                serverDisplayName = String.Empty;
                m_connection = new SqlConnection (ConnectionString);
                m_connection.Open();
                
                // A server change forces the database reload even if the database name stayed the
                // same.
                RefreshDatabase(isServerChange || scripting == null);

                if (isServerChange)
                {
                    if (ServerChanged != null)
                    {
                        ServerChanged();
                    }
                    // The server flag is reset only after ServerChanged has run, so a throwing
                    // handler leaves the change pending.
                    isServerChange = false;
                }
            }

        }

        /// <summary>
        /// Disconnects from the server.
        /// </summary>
        public void Disconnect()
        {
            if (m_connection != null && m_connection.State == ConnectionState.Open)
                m_connection.Close ();
        }



        /// <summary>
        /// Gets a specific schema objects date, based on creation parameter
        /// value.
        /// </summary>
        /// <param name="created">
        /// Whether the creation date should be returned.
        /// </param>
        /// <param name="objectName">Name of the schema object.</param>
        /// <returns>Modified/created date parameter.</returns>
        public DateTime? GetObjectsDate(Boolean created, String objectName)
        {
            return null;
        }

        /// <summary>
        /// Refreshed the current selected database.
        /// </summary>
        public void RefreshDatabase(Boolean force)
        {
            // Reloads scripting metadata and the database wrapper; listeners get DatabaseChanging
            // first, then DatabaseChanged true on success or false on a rights failure.
            if (isDatabaseChange || force)
            {
                if (DatabaseChanging != null)
                {
                    DatabaseChanging();
                }
                // The old scripting object is freed before a new one replaces it.
                if (scripting != null)
                {
                    scripting.Free();
                    scripting = null;
                }
                scripting = new Scripting();
                // Progress is forwarded only while loading and unhooked after a successful reload.
                scripting.OnIncrementProgress += OnScriptingIncrement;
                try
                {
                    // On a failed init or reload, scripting is freed and set to null before
                    // throwing, so later IsSql* checks on it will fail.
                    if (!scripting.Init(new SqlConnection(ConnectionString)))
                    {
                        scripting.Free();
                        scripting = null;
                        throw new ApplicationException(strings.ExceptionScriptingInitialize);
                    }
                    scripting.UseDecry = false;
                    if (!scripting.Reload())
                    {
                        scripting.Free();
                        scripting = null;
                        throw new ApplicationException(strings.ExceptionScriptingObjectReload);
                    }
                    scripting.OnIncrementProgress -= OnScriptingIncrement;
                }
                catch (NotEnoughRightsException b)
                {
                    if (DatabaseChanged != null)
                    {
                        DatabaseChanged(false);
                    }
                    throw new ApplicationException(String.Format("Scripting object error: {0}", b.Message), b);
                }
                
                var currentDatabase = new SelsaRen.Common.Db.Database(ConnectionInfo);
                try
                {
                    currentDatabase.Connect();
                    // From server version 130 on, "12.0" in the display name is rewritten to
                    // "13.0" for the server display name only.
                    serverDisplayName = currentDatabase.ServerVersion >= 130
                        ? currentDatabase.ServerVersionName.Replace("12.0", "13.0")
                        : currentDatabase.ServerVersionName;
                    databaseDisplayName = currentDatabase.ServerVersionName;
                }
                catch
                {
                    serverDisplayName = string.Empty;
                    databaseDisplayName = string.Empty;
                }
                finally
                {
                    currentDatabase.CloseConnection();
                }

                database = new Database(scripting);
                if (DatabaseChanged != null)
                {
                    DatabaseChanged(true);
                }
                // The change flag is cleared before database.Refresh, so if that refresh throws
                // the change is not retried.
                isDatabaseChange = false;
                database.Refresh();
            }
        }

        public void SetConnectionInfo(IDatabaseInfo dbi)
        {
            // Listeners see the new info before anything is applied.
            if (ConnectionInfoChanging != null)
            {
                ConnectionInfoChanging(dbi);
            }
            // Only a server or database name change resets the database and rebuilds the job
            // collection; other changes just update the session.
            if ((DatabaseName != dbi.DatabaseName) || (ServerName != dbi.ServerName))
            {
                // The session is updated before ChangeDatabaseNew so the new state already uses
                // the new names.
                m_session.Clone (dbi);
                m_session.Timeout = (uint)CoreOptions.ConnectionTimeout;
                isDatabaseChange = true;
                ChangeDatabaseNew();
                m_jobs = new JobCollection (new SqlConnection (dbi.ConnectionString));
            }
            m_session.Clone(dbi);
            m_session.Timeout = (uint)CoreOptions.ConnectionTimeout;
        }

        /// <summary>
        /// Clears the structure log and swaps in a new database wrapper on the current scripting;
        /// DatabaseChanged(false) signals that metadata has not been reloaded yet.
        /// </summary>
        private void ChangeDatabaseNew()
        {
            DeltaStructureLog.ClearLog();
            if (DatabaseChanging != null)
            {
                DatabaseChanging();
            }
            database = new Database(scripting);
            databaseDisplayName = string.Empty;
            if (DatabaseChanged != null)
            {
                DatabaseChanged(false);
            }
        }

        /// <summary>
        /// Relays scripting progress as DatabaseProgressing.
        /// </summary>
        private void OnScriptingIncrement(string name)
        {
            if (DatabaseProgressing != null)
            {
                DatabaseProgressing(name);
            }
        }
    }
}
