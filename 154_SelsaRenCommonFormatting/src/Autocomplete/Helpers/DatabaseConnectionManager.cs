/*
 * Caches SQL Server metadata for autocomplete hints in three stores: one entry per server, keyed
 * by its connection string without the initial catalog; one entry per database connection string;
 * and a separate cache of database descriptions. The first request for a key adds an empty entry
 * under that dictionary's lock and starts a tracked background thread that loads it. For a
 * database, this happens only when the server lists that database. Later and concurrent requests
 * find the entry and block on its reset events, which each loader sets in a finally block. Loading
 * a database first waits for its server's database list, resolves the database's connection string
 * through the connection string manager, and tries a scripting object from the Autocomplete host
 * before loading one itself. Progress, completion and errors go back through Autocomplete
 * callbacks, while Clear, Free and StopLoading drop entries or abort the loader threads.
 */
using SelsaRen;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using static SelsaRen.Common.Formatting.Autocomplete.Helpers.DatabaseConnectionManager;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    using Scripting = global::SelsaRen.Common.Scripting.Scripting;

    /// <summary>
    /// Class forimplements cache arcitecture. 
    /// </summary>
    internal class DatabaseConnectionManager
    {
        #region Private constants

        /// <summary>
        /// Initial catalog string constant
        /// </summary>
        private const string INITIAL_CATALOG = "Initial catalog";

        #endregion

        #region Private fields

        /// <summary>
        /// <see cref="Autocomplete"/>
        /// </summary>
        private readonly Autocomplete m_autoComplete = null;

        /// <summary>
        /// Connection string manager
        /// </summary>
        private readonly ConnectionStringManager m_connectionStringManager = null;

        /// <summary>
        /// Keep list of created threads
        /// </summary>
        private readonly List<Thread> m_aliveThreads = new List<Thread>();

        /// <summary>
        /// Place into which save database metadata
        /// </summary>
        private readonly Dictionary<string, DatabaseConnectionData> m_databases =
            new Dictionary<string, DatabaseConnectionData>();

        /// <summary>
        /// Place into which save servers
        /// </summary>
        private readonly Dictionary<string, ServerManagerItem> m_servers =
            new Dictionary<string, ServerManagerItem>();

        /// <summary>
        /// Place into which save database descriptions
        /// </summary>
        private readonly Dictionary<string, DbDescription> m_dbDescriptions =
            new Dictionary<string, DbDescription>();

        /// <summary>
        /// Loaded databases count.
        /// </summary>
        private int m_loadedDatabases = 0;

        /// <summary>
        /// Connection string of the database which is currently loading
        /// </summary>
        private string m_currentLoadingConnString = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectionStringManager">Connection string manager.</param>
        /// <param name="autoComplete"><see cref="Autocomplete"/> instance, from which cache was loaded.</param>
        internal DatabaseConnectionManager(ConnectionStringManager connectionStringManager, Autocomplete autoComplete)
        {
            // Both dependencies are kept for the instance's lifetime. The connection string
            // manager stores descriptions against connection strings and builds connection strings
            // from server and database names. The Autocomplete instance supplies options, the
            // external scripting handler, and the splash screen, status and error callbacks.
            m_connectionStringManager = connectionStringManager;
            m_autoComplete = autoComplete;
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Return all databases.
        /// </summary>
        internal List<ServerInfo> AllDatabases
        {
            // Builds a snapshot under the m_servers lock. WaitOne(0) tests the server's event
            // without blocking, so servers whose load is still running are left out. Servers whose
            // load ended without a server description are also left out. Each returned ServerInfo
            // holds the server name from that description and every database name in its database
            // list.
            get
            {
                List<ServerInfo> retVal = new List<ServerInfo>();

                lock (m_servers)
                {
                    foreach (KeyValuePair<string, ServerManagerItem> kvp in m_servers)
                    {
                        if (!kvp.Value.WaitEvent.WaitOne(0))
                        {
                            continue;
                        }

                        if (kvp.Value.ServerObjectsHintDataSource == null ||
                            kvp.Value.ServerObjectsHintDataSource.Scripting == null ||
                            kvp.Value.ServerObjectsHintDataSource.Scripting.Description == null ||
                            kvp.Value.DataSource == null)
                        {
                            continue;
                        }

                        ServerInfo si = new ServerInfo(kvp.Value.ServerObjectsHintDataSource.Scripting.Description.ServerName);
                        foreach (DbDescription db in kvp.Value.DataSource.Databases)
                        {
                            si.AddDatabase(db.Name);
                        }
                        retVal.Add(si);
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Return loaded databases.
        /// </summary>
        internal List<DatabaseInfo> LoadedDatabases
        {
            get
            {
                // Reports one DatabaseInfo per cached database entry. Server and database names
                // come from the entry's key parsed as a connection string, not from loaded
                // metadata, so entries that are still loading are listed too.
                List<DatabaseInfo> retVal = new List<DatabaseInfo>();

                lock (m_databases)
                {
                    foreach (KeyValuePair<string, DatabaseConnectionData> item in m_databases)
                    {
                        if (string.IsNullOrEmpty(item.Key) || item.Value == null)
                        {
                            continue;
                        }

                        int tableCount;
                        // The count is -1 while the full load is pending. Once it has finished,
                        // the count is the number of loaded objects if the load produced a
                        // description, or 0 if it did not, for example after a failed connection.
                        if (!item.Value.FullLoadWaitEvent.WaitOne(0))
                        {
                            tableCount = -1;
                        }
                        else if (item.Value.ScriptingHintDataSource != null &&
                                 item.Value.ScriptingHintDataSource.Scripting != null &&
                                 item.Value.ScriptingHintDataSource.Scripting.Description != null)
                        {
                            tableCount = item.Value.ScriptingHintDataSource.Scripting.Objects.Count;
                        }
                        else
                        {
                            tableCount = 0;
                        }

                        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(item.Key);
                        retVal.Add(new DatabaseInfo(builder.DataSource, builder.InitialCatalog, tableCount));
                    }
                }

                return retVal;
            }
        }

        #endregion

        #region Stop loading

        /// <summary>
        /// Passed to the host's splash screen by LoadScripting; its parameter is not read. It
        /// aborts every tracked loader thread and clears the connection string recorded as loading.
        /// Any exception is logged rather than thrown back to the caller.
        /// </summary>
        public void StopLoading(object param)
        {
            try
            {
                AbortAllThreads();

                if (!string.IsNullOrEmpty(m_currentLoadingConnString))
                {
                    new SqlConnectionStringBuilder(m_currentLoadingConnString);
                    m_currentLoadingConnString = null;
                }
            }
            catch (System.Exception ex)
            {
                FormattingLogger.Instance.Exception(ex);
            }
        }

        #endregion

        #region Clear

        /// <summary>
        /// Clears all the cache using provided server and/or database as filter params. If server/database is null - will clear all servers databases and metadata
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        internal void Clear(string server, string database)
        {
            // Each cache is filtered under its own lock, one after another, so no two of these
            // locks are held together. With a server only, that server's descriptions, databases
            // and server entry go. With a database only, matching descriptions and database
            // entries go on every server, and every server entry is freed too, because
            // ClearServers sees an empty server filter.
            lock (m_dbDescriptions)
            {
                ClearDatabaseDescriptions(server, database);
            }

            lock (m_databases)
            {
                ClearDatabases(server, database);
            }

            lock (m_servers)
            {
                ClearServers(server);
            }

            System.GC.Collect();
        }

        /// <summary>
        /// Frees this instance.
        /// </summary>
        internal void Free()
        {
            // Tracked loader threads are asked to abort before Clear(null, null) frees and removes
            // every cached entry, so no tracked loader is left to keep filling them.
            AbortAllThreads();
            Clear(null, null);
        }

        /// <summary>
        /// Clears the database descriptions of the specified server and database.
        /// </summary>
        /// <param name="server">Server.</param>
        /// <param name="database">Database.</param>
        private void ClearDatabaseDescriptions(string server, string database)
        {
            // Keys are collected first and removed after the loop, since changing a Dictionary
            // while enumerating it throws. The caller holds the m_dbDescriptions lock.
            List<string> toDelete = new List<string>();

            foreach (KeyValuePair<string, DbDescription> kvp in m_dbDescriptions)
            {
                string key = kvp.Key;
                DbDescription value = kvp.Value;

                // A description matches when the server filter matches its server name or the Data
                // Source in its key, and the database filter matches its name. A null or empty
                // filter matches anything.
                if (CheckServerName(server, value.ServerName, key) && CheckForName(database, value.Name))
                {
                    toDelete.Add(key);
                }
            }

            foreach (string s in toDelete)
            {
                m_dbDescriptions.Remove(s);
            }
        }

        /// <summary>
        /// Clear databases cache.
        /// </summary>
        /// <param name="server">Server.</param>
        /// <param name="database">Database.</param>
        private void ClearDatabases(string server, string database)
        {
            List<string> toDelete = new List<string>();

            // With no filter at all, no key is parsed and every entry is freed and removed.
            bool clearAll = string.IsNullOrEmpty(server) && string.IsNullOrEmpty(database);
            foreach (KeyValuePair<string, DatabaseConnectionData> kvp in m_databases)
            {
                string key = kvp.Key;
                ScriptingHintDataSource hintDatasource = kvp.Value.ScriptingHintDataSource;
                // Scripting is null for an entry whose load has not produced a scripting object
                // yet.
                IScripting scripting = hintDatasource != null ? hintDatasource.Scripting : null;

                string serverName = string.Empty;
                string databaseName = string.Empty;
                if (!clearAll)
                {
                    // Entries whose scripting has no description yet, such as loads still running
                    // or failed, are matched on names parsed from their key instead. For example,
                    // the key 'Data Source=srv;Initial Catalog=db' gives 'srv' and 'db'.
                    if ((scripting == null) || (scripting.Description == null))
                    {
                        SqlConnectionStringBuilder foundBuilder = new SqlConnectionStringBuilder(key);
                        serverName = foundBuilder.DataSource;
                        databaseName = foundBuilder.InitialCatalog;
                    }
                }

                // Described entries match through the first clause. Their serverName and
                // databaseName stay empty, so the second clause matches them only when both
                // filters are empty, which clearAll already covers.
                if (clearAll || (
                        (scripting != null && scripting.Description != null && CheckServerName(server, scripting.Description.ServerName, key) && CheckForName(database, scripting.Description.Name)) ||
                        (CheckForName(server, serverName) && CheckForName(database, databaseName))
                    ))
                {
                    if (hintDatasource != null)
                    {
                        if (scripting != null)
                        {
                            scripting.Free();
                        }

                        hintDatasource.Free();
                    }

                    toDelete.Add(key);
                }
            }

            foreach (string s in toDelete)
            {
                m_databases.Remove(s);
            }
        }

        /// <summary>
        /// Clear servers cache.
        /// </summary>
        /// <param name="server">Server.</param>
        private void ClearServers(string server)
        {
            List<string> toDelete = new List<string>();

            // Only the server filter applies here, so an empty one frees every server entry, even
            // when Clear was given a database. Entries with no server description yet are kept
            // unless everything is cleared.
            bool clearAll = string.IsNullOrEmpty(server);
            foreach (KeyValuePair<string, ServerManagerItem> kvp in m_servers)
            {
                string key = kvp.Key;
                ServerManagerItem item = kvp.Value;
                ServerObjectsHintDataSource serverObjectHintDataSource = item.ServerObjectsHintDataSource;
                IScripting scripting = serverObjectHintDataSource != null ? serverObjectHintDataSource.Scripting : null;

                if (clearAll || (scripting != null && scripting.Description != null && CheckServerName(server, scripting.Description.ServerName, key)))
                {
                    if (serverObjectHintDataSource != null)
                    {
                        if (scripting != null)
                        {
                            scripting.Free();
                        }

                        serverObjectHintDataSource.Free();
                    }

                    if (item.DataSource != null)
                    {
                        item.DataSource.Free();
                    }

                    // Dispose closes only the entry's wait event, so both data sources are freed
                    // explicitly just above.
                    item.Dispose();
                    toDelete.Add(key);
                }
            }

            foreach (string s in toDelete)
            {
                m_servers.Remove(s);
            }
        }

        #endregion

        #region Get database data

        /// <summary>
        /// Gets database hints data source. If hints is not loaded yet - start hints loading and wait for its loading.
        /// </summary>
        /// <param name="connectionString">Connection string to database.</param>
        /// <param name="database">Database.</param>
        /// <returns><see cref="DatabaseConnectionData"/></returns>
        internal DatabaseConnectionData GetDatabaseConnectionData(string connectionString, string database)
        {
            // LoadingTypes.All is 5, which is Server (1) plus ObjectMetadata (4). This overload
            // therefore blocks until the server's database list and the database's full metadata
            // are loaded.
            return GetDatabaseConnectionData(connectionString, database, LoadingTypes.All);
        }

        /// <summary>
        /// Gets database hints data source. If hints is not loaded yet - start hints loading and wait for its loading.
        /// </summary>
        /// <param name="connectionString">Connection string to database.</param>
        /// <param name="database">Database.</param>
        /// <param name="loadingTypes">What exactly should be loaded: objects list, objects metadata or both</param>
        /// <param name="loadedDatabases">Count of databases being loaded, used when no count is set yet.</param>
        /// <returns><see cref="DatabaseConnectionData"/></returns>
        internal DatabaseConnectionData GetDatabaseConnectionData(string connectionString, string database, LoadingTypes loadingTypes, int loadedDatabases = 0)
        {
            // The splash screen count is taken only when none is pending. A first call with 3 sets
            // it to 3, and later calls leave it alone until each finished LoadScripting has
            // decremented it back to 0.
            if (m_loadedDatabases == 0)
            {
                m_loadedDatabases = loadedDatabases;
            }

            // An empty connection string gets a separate entry that is never cached. Both its
            // events are already set and loading is marked complete, so the caller and anyone
            // waiting on it return at once. The nested initializer sets a property on the
            // ScriptingHintDataSource the constructor created, since that property has no setter.
            if (string.IsNullOrEmpty(connectionString))
            {
                DatabaseConnectionData dummyData = new DatabaseConnectionData(m_autoComplete)
                {
                    ScriptingHintDataSource =
                    {
                        ScriptingLoadingComplete = true
                    }
                };

                dummyData.ObjectListLoadWaitEvent.Set();
                dummyData.FullLoadWaitEvent.Set();

                FormattingLogger.Instance.Info("Connection string is empty!");

                return dummyData;
            }

            // Blocks until the server's load finishes. The returned Value is null when the server
            // does not list the requested database.
            KeyValuePair<ServerManagerItem, DatabaseConnectionData> kvp = InternalStartScriptingLoading(connectionString, database);

            // The server event was already waited on inside the call above, and it is a
            // manual-reset event that stays set, so this wait returns at once.
            if (kvp.Key?.WaitEvent != null && (loadingTypes & LoadingTypes.Server) != LoadingTypes.None)
            {
                kvp.Key.WaitEvent.WaitOne();
            }

            // FullLoadWaitEvent is only ever set after ObjectListLoadWaitEvent, by both
            // LoadScripting and TryReceiveScripting, so waiting for full metadata also covers the
            // object list.
            if (kvp.Value?.ObjectListLoadWaitEvent != null && (loadingTypes & LoadingTypes.ObjectList) != LoadingTypes.None)
            {
                kvp.Value.ObjectListLoadWaitEvent.WaitOne();
            }

            if (kvp.Value?.FullLoadWaitEvent != null && (loadingTypes & LoadingTypes.ObjectMetadata) != LoadingTypes.None)
            {
                kvp.Value.FullLoadWaitEvent.WaitOne();
            }

            return kvp.Value;
        }

        /// <summary>
        /// Gets database description. If database description is not received and received server description, database description will retrieved from server description. 
        /// If database description is not received and server description wasn't received early, save server description in cache and retrieves database description from loaded server data source.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="database">Database.</param>
        /// <returns><see cref="DbDescription"/></returns>
        internal DbDescription GetDatabaseDescription(string connectionString, string database)
        {
            // No lookup is made for an empty connection string; a new empty description is
            // returned and nothing is cached.
            if (string.IsNullOrEmpty(connectionString))
            {
                return new DbDescription();
            }

            // Blocks until this server's database list has loaded, starting that load if needed.
            ServerManagerItem item = InternalStartServerScriptingLoading(connectionString);

            if (!string.IsNullOrEmpty(database))
            {
                // The server name comes from the first listed database, or from the server
                // scripting description when the list is empty or gives no name. The manager then
                // builds this database's connection string. Without one, an empty description is
                // returned; InternalStartScriptingLoading instead falls back to setting Initial
                // Catalog on the given string.
                string serverName = item.DataSource.Databases.Count > 0 ? item.DataSource.Databases[0].ServerName : string.Empty;
                if (string.IsNullOrEmpty(serverName) && item.ServerObjectsHintDataSource != null && item.ServerObjectsHintDataSource.Scripting != null &&
                    item.ServerObjectsHintDataSource.Scripting.Description != null)
                {
                    serverName = item.ServerObjectsHintDataSource.Scripting.Description.ServerName;
                }

                connectionString = m_connectionStringManager.GetConnectionString(serverName, database);
                if (connectionString == null)
                {
                    return new DbDescription();
                }
            }

            lock (m_databases)
            {
                // A cached database entry is used only if its full load finishes within 100 ms and
                // it has a scripting object. Otherwise the description comes from m_dbDescriptions
                // or is loaded there.
                if (m_databases.TryGetValue(connectionString, out DatabaseConnectionData databaseConnectionData) &&
                    databaseConnectionData.FullLoadWaitEvent.WaitOne(100, false))
                {
                    if (databaseConnectionData.ScriptingHintDataSource != null && databaseConnectionData.ScriptingHintDataSource.Scripting != null)
                    {
                        return databaseConnectionData.ScriptingHintDataSource.Scripting.Description;
                    }
                }
            }

            return LoadDatabaseDescription(connectionString);
        }

        #endregion

        #region Get server data

        /// <summary>
        /// Gets server hints data source. If hints is not loaded yet - start hints loading and wait for its loading.
        /// </summary>
        /// <param name="connectionString">Connection string to server.</param>
        /// <returns><see cref="ServerConnectionData"/></returns>
        internal ServerConnectionData GetServerConnectionData(string connectionString)
        {
            // Follows the same start-or-join steps as InternalStartServerScriptingLoading but
            // returns both server data sources. An empty connection string gets new empty sources
            // that are not cached.
            ServerConnectionData connectionData = new ServerConnectionData();

            if (string.IsNullOrEmpty(connectionString))
            {
                connectionData.DatabasesHintDataSource = new DatabasesHintDataSource(m_autoComplete, new List<DbDescription>());
                connectionData.ServerObjectsHintDataSource = new ServerObjectsHintDataSource();
                return connectionData;
            }

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            // Removing the catalog makes every database on one server share a key: 'Data
            // Source=srv;Initial Catalog=a' and 'Data Source=srv;Initial Catalog=b' both become
            // 'Data Source=srv'. SqlConnectionStringBuilder matches keywords regardless of case,
            // so 'Initial catalog' removes 'Initial Catalog'.
            builder.Remove(INITIAL_CATALOG);

            ServerManagerItem item;
            lock (m_servers)
            {
                // The entry is added and its loader started while m_servers is locked. Concurrent
                // callers for the same server therefore find this entry and wait on it instead of
                // starting a second load.
                if (!m_servers.TryGetValue(builder.ToString(), out item))
                {
                    item = new ServerManagerItem(
                        new DatabasesHintDataSource(m_autoComplete, new List<DbDescription>()),
                        new ServerObjectsHintDataSource());

                    m_servers.Add(builder.ToString(), item);

                    Thread loadServerMetadataThread = CreateThread(LoadServerMetadata);
                    loadServerMetadataThread.Name = "Load database list thread";
                    loadServerMetadataThread.Start(new KeyValuePair<string, ServerManagerItem>(builder.ToString(), item));
                }
            }

            // Waits after the lock is released, so other servers can be looked up while this one
            // loads. LoadServerMetadata sets the event in a finally block, so this returns even
            // after a failed load, leaving the data sources empty.
            item.WaitEvent.WaitOne();
            connectionData.DatabasesHintDataSource = item.DataSource;
            connectionData.ServerObjectsHintDataSource = item.ServerObjectsHintDataSource;

            return connectionData;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Used to keep passwords out of log lines. Setting Password writes the masked value
        /// whether or not the string had one, so 'Data Source=srv;Integrated Security=True' also
        /// comes back with 'Password=******'.
        /// </summary>
        internal static string HidePasswordInConnectionString(string connectionString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString)
            {
                Password = "******"
            };

            return builder.ToString();
        }

        /// <summary>
        /// Loads the server metadata if it is not yet loaded.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        internal void LoadServerMetadataIfNeed(string connectionString)
        {
            // Starts the server load if the server is not cached yet. Like every caller of
            // InternalStartServerScriptingLoading, it blocks until that server's load has
            // finished.
            InternalStartServerScriptingLoading(connectionString);
        }

        #region Refresh methods

        /// <summary>
        /// Reload hints. For example - database properties was changed, need to reload hints from scripter object.
        /// </summary>
        /// <param name="server">Server.</param>
        /// <param name="database">Database.</param>
        internal void ReloadHintsFromScripter(string server, string database)
        {
            // With a database name, the first cached database whose description matches the server
            // and database has its data source re-fed from its own Scripting object, and the
            // method returns without touching servers. With no database name, or no match, every
            // cached server whose first listed database names this server is refreshed instead. A
            // null or empty server matches any.
            if (!string.IsNullOrEmpty(database))
            {
                lock (m_databases)
                {
                    foreach (KeyValuePair<string, DatabaseConnectionData> kvp in m_databases)
                    {
                        ScriptingHintDataSource dataSource = kvp.Value.ScriptingHintDataSource;
                        if (dataSource.Scripting == null ||
                            !CheckForName(server, dataSource.Scripting.Description.ServerName) ||
                            !CheckForName(database, dataSource.Scripting.Description.Name))
                        {
                            continue;
                        }

                        // Only the concrete Scripting type is refreshed; an IScripting of any
                        // other type is skipped.
                        if (!(dataSource.Scripting is Scripting scripting))
                        {
                            continue;
                        }

                        FormattingLogger.Instance.Info("Refreshing database hints for {0}|{1}", server, database);
                        dataSource.ChangeScripting(scripting);

                        return;
                    }
                }
            }

            lock (m_servers)
            {
                foreach (KeyValuePair<string, ServerManagerItem> kvp in m_servers)
                {
                    if (kvp.Value.ServerObjectsHintDataSource == null)
                    {
                        continue;
                    }

                    // Servers are matched through the ServerName of their first listed database,
                    // so a server with an empty list is never refreshed.
                    if (kvp.Value.DataSource.Databases.Count == 0 ||
                        !CheckForName(server, kvp.Value.DataSource.Databases[0].ServerName))
                    {
                        continue;
                    }

                    IScripting scripting = kvp.Value.ServerObjectsHintDataSource.Scripting;
                    // The server data sources are re-fed from the scripting object they already
                    // hold, not reloaded from the server.
                    kvp.Value.ServerObjectsHintDataSource.ChangeConnection(scripting);

                    if (kvp.Value.DataSource != null)
                    {
                        FormattingLogger.Instance.Info("Refreshing server hints for {0}", server);
                        kvp.Value.DataSource.ChangeConnection(scripting.Databases);
                    }
                }
            }
        }

        /// <summary>
        /// Return database scripting heler from scripting data cache.
        /// </summary>
        /// <param name="server">Server name.</param>
        /// <param name="database">Database name.</param>
        /// <returns>Database scripting helper.</returns>
        internal Scripting ReturnScriptingObjectForTheDatabase(string server, string database)
        {
            // Uses the same match as the database half of ReloadHintsFromScripter, including
            // refreshing the data source as a side effect. Returns null when the database name is
            // empty or no cached entry matches; servers are not searched.
            if (!string.IsNullOrEmpty(database))
            {
                lock (m_databases)
                {
                    foreach (KeyValuePair<string, DatabaseConnectionData> kvp in m_databases)
                    {
                        ScriptingHintDataSource dataSource = kvp.Value.ScriptingHintDataSource;
                        if (dataSource.Scripting == null ||
                            !CheckForName(server, dataSource.Scripting.Description.ServerName) ||
                            !CheckForName(database, dataSource.Scripting.Description.Name))
                        {
                            continue;
                        }

                        if (!(dataSource.Scripting is Scripting scripting))
                        {
                            continue;
                        }

                        FormattingLogger.Instance.Info("Refreshing database hints for {0}|{1}", server, database);
                        dataSource.ChangeScripting(scripting);

                        return scripting;
                    }
                }
            }

            return null;
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Abort all threads, which was created and wasn't abort before.
        /// </summary>
        private void AbortAllThreads()
        {
            // Only threads that are still alive are aborted, and the list is emptied afterwards,
            // so threads started later are tracked anew by CreateThread.
            lock (m_aliveThreads)
            {
                foreach (Thread thread in m_aliveThreads)
                {
                    if (thread.IsAlive)
                    {
                        thread.Abort();
                    }
                }

                m_aliveThreads.Clear();
            }
        }

        /// <summary>
        /// Check for name.
        /// </summary>
        /// <param name="expectedName">Expected name.</param>
        /// <param name="actualName">Actual name.</param>
        /// <returns>Are names equal?</returns>
        private static bool CheckForName(string expectedName, string actualName)
        {
            // A null or empty expected name acts as a wildcard; otherwise case is ignored. For
            // example, ('SRV', 'srv') is true and (null, anything) is true.
            return string.IsNullOrEmpty(expectedName) || actualName.Equals(expectedName, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks the name of the server.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="descriptionServerName">Name of the description server.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>True if the server name matches the description or the connection string.</returns>
        private static bool CheckServerName(string serverName, string descriptionServerName, string connectionString)
        {
            if (null != serverName)
            {
                // Only a non-null server name is passed to ObjectName.UnquoteString; a null one
                // stays null and matches anything below.
                ObjectName.UnquoteString(ref serverName);
            }

            // Matches either the server name in the description or the Data Source parsed from the
            // cached key, so an entry is found by either name when the two differ.
            return CheckForName(serverName, descriptionServerName) || CheckForName(serverName, new SqlConnectionStringBuilder(connectionString).DataSource);
        }

        /// <summary>
        /// Create thread, which must be aborted, in case code which want to calculate hints from cache is aborted.
        /// </summary>
        /// <param name="start">Thread delegate.</param>
        /// <returns>Thread.</returns>
        private Thread CreateThread(ParameterizedThreadStart start)
        {
            // Finished threads are pruned on each creation so the list does not keep growing. The
            // new thread is tracked before it is returned and started, so AbortAllThreads can
            // reach it as soon as it runs. Callers set its name and priority and start it.
            RemoveDeadThreads();

            Thread thread = new Thread(start);

            lock (m_aliveThreads)
            {
                m_aliveThreads.Add(thread);
            }

            return thread;
        }

        /// <summary>
        /// Start database hints metadata loadfing. 
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="database">Database from where should be loaded metadata.</param>
        /// <returns>First item - server information; second item - loaded database information.</returns>
        private KeyValuePair<ServerManagerItem, DatabaseConnectionData> InternalStartScriptingLoading(string connectionString, string database)
        {
            // Blocks until the server entry has finished loading; the database list it holds is
            // needed below.
            ServerManagerItem servers = InternalStartServerScriptingLoading(connectionString);

            if (!string.IsNullOrEmpty(database))
            {
                string oldConnectionString = connectionString;
                // The manager is asked for a connection string built from the server name of the
                // first listed database. If it has none, the given string is used with its Initial
                // Catalog replaced: 'Data Source=srv;Initial Catalog=master' with database 'db'
                // gives 'Data Source=srv;Initial Catalog=db'.
                string foundServerName = servers.DataSource.Databases.Count > 0 ? servers.DataSource.Databases[0].ServerName : string.Empty;
                connectionString = m_connectionStringManager.GetConnectionString(foundServerName, database);
                if (string.IsNullOrEmpty(connectionString))
                {
                    connectionString = new SqlConnectionStringBuilder(oldConnectionString) { InitialCatalog = database }.ConnectionString;
                }
            }

            lock (m_databases)
            {
                // A cached entry is returned as it is, whether its load is running, finished or
                // failed; no second load is started.
                if (!m_databases.TryGetValue(connectionString, out DatabaseConnectionData item))
                {
                    // A new entry is made only for a database the server lists, compared ignoring
                    // case. Otherwise nothing is cached and a null database entry is returned
                    // alongside the server.
                    if (servers.DataSource.Databases.Any(p => string.Equals(p.Name, database, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        item = new DatabaseConnectionData(m_autoComplete);
                        // The entry is added before loading starts and while the lock is held, so
                        // concurrent callers wait on its events instead of loading it again.
                        m_databases.Add(connectionString, item);

                        // A scripting object from the host's handler completes the entry at once;
                        // only when none is given does a background loader start.
                        if (!TryReceiveScripting(connectionString, item))
                        {
                            // Cleared by StopLoading when it aborts the loaders.
                            m_currentLoadingConnString = connectionString;

                            Thread loadScriptingThread = CreateThread(LoadScripting);
                            // Database loads run above normal priority; server loads keep the
                            // default priority.
                            loadScriptingThread.Priority = ThreadPriority.AboveNormal;
                            loadScriptingThread.Name = "Load scripting thread";
                            loadScriptingThread.Start(new KeyValuePair<string, DatabaseConnectionData>(connectionString, item));
                        }
                    }
                    else
                    {
                        return new KeyValuePair<ServerManagerItem, DatabaseConnectionData>(servers, null);
                    }
                }
                else
                {
                    FormattingLogger.Instance.Info("ScriptingLoading: Metadata of [{0}] was loaded from the outside", HidePasswordInConnectionString(connectionString));
                }

                return new KeyValuePair<ServerManagerItem, DatabaseConnectionData>(servers, item);
            }
        }

        /// <summary>
        /// Start server hints metadata loadfing. 
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        /// <returns><see cref="ServerManagerItem"/></returns>
        private ServerManagerItem InternalStartServerScriptingLoading(string connectionString)
        {
            // Keyed like GetServerConnectionData, by the connection string without its catalog, so
            // one load serves every database on the server.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            builder.Remove(INITIAL_CATALOG);

            ServerManagerItem item;
            lock (m_servers)
            {
                if (!m_servers.TryGetValue(builder.ToString(), out item))
                {
                    item = new ServerManagerItem(
                        new DatabasesHintDataSource(m_autoComplete, new List<DbDescription>()),
                        new ServerObjectsHintDataSource());

                    if (!m_servers.ContainsKey(builder.ToString()))
                    {
                        m_servers.Add(builder.ToString(), item);
                    }

                    // The loader receives the key and entry as a KeyValuePair, which is the form
                    // LoadServerMetadata casts its parameter back to.
                    Thread loadServerMetadataThread = CreateThread(LoadServerMetadata);
                    loadServerMetadataThread.Name = "Load database list thread";
                    loadServerMetadataThread.Start(new KeyValuePair<string, ServerManagerItem>(builder.ToString(), item));
                }
            }

            // Every caller, including the one that started the load, waits here outside the lock.
            // The event is manual-reset and stays set after the load, so later calls return at
            // once.
            item.WaitEvent.WaitOne();

            return item;
        }

        /// <summary>
        /// Load database description.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        /// <returns><see cref="DbDescription"/></returns>
        private DbDescription LoadDatabaseDescription(string connectionString)
        {
            // The whole lookup and load runs under the m_dbDescriptions lock, so requests for any
            // connection string are served one at a time and each string is loaded at most once.
            lock (m_dbDescriptions)
            {
                if (m_dbDescriptions.TryGetValue(connectionString, out DbDescription description))
                {
                    return description;
                }

                Scripting scripting = null;
                // A scripting object from the host's handler is used if it is a Scripting
                // instance; otherwise a new one is connected below.
                if (m_autoComplete.GetScriptingObject != null)
                {
                    scripting = m_autoComplete.GetScriptingObject(connectionString) as Scripting;
                    if (scripting != null)
                    {
                        FormattingLogger.Instance.Info("GetDatabaseDescription: Metadata of [{0}] was loaded from the outside", HidePasswordInConnectionString(connectionString));
                    }
                }

                if (scripting == null)
                {
                    scripting = new Scripting();
                    var connection = new System.Data.SqlClient.SqlConnection(connectionString);
                    scripting.Init(connection);

                    // Only the database descriptions are loaded: system objects are off and every
                    // object class is unchecked.
                    scripting.FormatProvider.Options.LoadSystemObjects = false;
                    scripting.FormatProvider.Options.Load.UncheckAll();

                    try
                    {
                        scripting.LoadDatabasesDescription();
                    }
                    catch (SqlException)
                    {
                        // A connection failure returns an empty description that is not cached, so
                        // a later call tries again. Other exception types pass to the caller.
                        return new DbDescription();
                    }
                }

                // Registering the description lets the manager build this database's connection
                // string later, when GetDatabaseDescription and InternalStartScriptingLoading ask
                // for one.
                m_connectionStringManager.AddConnectionString(scripting.Description, connectionString);

                m_dbDescriptions.Add(connectionString, scripting.Description);

                return scripting.Description;
            }
        }

        /// <summary>
        /// Load database metadata.
        /// </summary>
        /// <param name="loadingParameter">Thread parameter.</param>
        private void LoadScripting(object loadingParameter)
        {
            // Runs on the thread started by InternalStartScriptingLoading, whose parameter is a
            // KeyValuePair of connection string and entry. The finally block sets both entry
            // events, so callers blocked in GetDatabaseConnectionData are released whether the
            // load succeeds or fails.
            KeyValuePair<string, DatabaseConnectionData> item = new KeyValuePair<string, DatabaseConnectionData>();
            string secureConnString = string.Empty;
            try
            {
                // The splash screen gets StopLoading as its cancel callback and the pending
                // database count.
                m_autoComplete.ShowSplashScreen?.Invoke(true, "Reloading objects...", StopLoading, m_loadedDatabases);

                item = (KeyValuePair<string, DatabaseConnectionData>)loadingParameter;

                secureConnString = HidePasswordInConnectionString(item.Key);

                FormattingLogger.Instance.Info("Load database metadata for {0} started", secureConnString);
                Scripting scripting = new Scripting();
                var connection = new System.Data.SqlClient.SqlConnection(item.Key);
                scripting.OnInitProgress += ScriptingOnOnInitProgress;
                scripting.Init(connection);
                scripting.LoadDatabasesDescription();

                // System objects are loaded when procedure and function member lists and system
                // functions are both shown, or when system tables are shown. For example,
                // ShowSystemTables alone turns loading on, but ShowSystemFunctions alone does not.
                scripting.FormatProvider.Options.LoadSystemObjects = (m_autoComplete.Options.ShowProcedureAndFunctionsMemberLists &&
                                                                      m_autoComplete.Options.ShowSystemFunctions) ||
                                                                      m_autoComplete.Options.ShowSystemTables;
                scripting.FormatProvider.Options.LoadProcedures = m_autoComplete.Options.ShowProcedureAndFunctionsMemberLists;
                scripting.FormatProvider.Options.LoadFunctions = m_autoComplete.Options.ShowProcedureAndFunctionsMemberLists;
                scripting.FormatProvider.Options.LoadLinkedServers = m_autoComplete.Options.ShowLinkedServersHints;
                // Light loading, triggers, data types and both decrypt flags are set only when the
                // compatibility level is not Sql2000.
                if (scripting.FormatProvider.Options.ScriptCompatibility != ScriptCompatibilityLevel.Sql2000)
                {
                    scripting.FormatProvider.Options.LightLoadingWithoutScript = true;
                    scripting.FormatProvider.Options.Load[SqlObjClass.Trigger] = true;
                    scripting.FormatProvider.Options.Load[SqlObjClass.DataType] = true;

                    scripting.UseDecry = m_autoComplete.Options.DecryptEncryptedObjects;
                    scripting.UseDecry2005 = m_autoComplete.Options.DecryptEncryptedObjects;
                }

                // The first pass loads only the object list. It returns the scripting object,
                // which holds a light-loaded list when the full list load failed, or null when the
                // light load failed too.
                scripting = ReloadScripting(scripting, false);

                // Both the user and system object data sources are switched to the new scripting
                // before the list event is set.
                item.Value.ScriptingHintDataSource.ChangeScripting(scripting, item.Value);
                if (item.Value.ScriptingSystemHintDataSource != null)
                {
                    item.Value.ScriptingSystemHintDataSource.ChangeScripting(scripting, item.Value);
                }

                // Set as soon as the object list is in place, so callers waiting only for
                // ObjectList continue while sub-objects load below.
                item.Value.ObjectListLoadWaitEvent.Set();

                if (scripting != null)
                {
                    m_connectionStringManager.AddConnectionString(scripting.Description, item.Key);
                }

                // Sub-objects load here on this same thread unless the option defers them. Either
                // way, FullLoadWaitEvent stays unset until this step ends.
                if (!m_autoComplete.Options.LoadSubObjectsOnDemand)
                {
                    ReloadScripting(scripting, true);
                }

                item.Value.ScriptingHintDataSource.ScriptingLoadingComplete = true;
            }
            catch (System.Exception ex)
            {
                // Errors are only logged here; ReloadScripting has already passed its own failures
                // to the host.
                FormattingLogger.Instance.Info("Error in loading scripting!" + ex.Message);
            }
            finally
            {
                item.Value.ObjectListLoadWaitEvent.Set();
                item.Value.FullLoadWaitEvent.Set();

                RaiseLoadedDatabaseEvent(item);

                FormattingLogger.Instance.Info("Load database metadata for {0} finished", secureConnString);
                m_autoComplete.ShowSplashScreen?.Invoke(false, string.Empty, StopLoading, m_loadedDatabases);
                // The counter stops at 0 and never goes negative. It returns to 0 after as many
                // finished loads as the count taken in GetDatabaseConnectionData.
                if (m_loadedDatabases != 0)
                {
                    m_loadedDatabases--;
                }
            }
        }

        /// <summary>
        /// Load server metadata. 
        /// </summary>
        /// <param name="loadingParameter">Thread parameter.</param>
        private void LoadServerMetadata(object loadingParameter)
        {
            // Runs on the thread started for a new server entry; the key is the connection string
            // without a catalog.
            KeyValuePair<string, ServerManagerItem> item = (KeyValuePair<string, ServerManagerItem>)loadingParameter;

            string secureConnString = HidePasswordInConnectionString(item.Key);

            Scripting scripting = null;
            // A scripting object from the host's handler is used as it is. Otherwise a new one
            // loads a light object list, with system objects off and every object class unchecked.
            if (m_autoComplete.GetScriptingObject != null)
            {
                scripting = m_autoComplete.GetScriptingObject(item.Key) as Scripting;

                if (scripting != null)
                {
                    FormattingLogger.Instance.Info("LoadServerMetadata: Metadata of [{0}] was loaded from the outside", HidePasswordInConnectionString(item.Key));
                }
            }

            try
            {
                DbDescription description;
                if (scripting == null)
                {
                    FormattingLogger.Instance.Info("Load server metadata for {0} started", secureConnString);
                    scripting = new Scripting();
                    var connection = new System.Data.SqlClient.SqlConnection(item.Key);
                    scripting.Init(connection);

                    scripting.FormatProvider.Options.LoadSystemObjects = false;
                    scripting.FormatProvider.Options.Load.UncheckAll();

                    scripting.FormatProvider.Options.LightLoadingWithoutScript = true;

                    scripting.ReloadObjectsList();
                }

                // Both data sources of the entry are switched to this scripting's databases and
                // server objects. After a failure, they keep the empty sources they were created
                // with.
                item.Value.DataSource.ChangeConnection(scripting.Databases);
                item.Value.ServerObjectsHintDataSource.ChangeConnection(scripting);

                // Only the server name is registered with the manager, under this catalog-free
                // connection string.
                description = new DbDescription { ServerName = scripting.Description.ServerName };

                m_connectionStringManager.AddConnectionString(description, item.Key);
            }
            catch (SystemException ex)
            {
                // SystemException covers most runtime and SqlClient errors, and these are only
                // logged. Only exceptions outside that hierarchy reach the host's
                // ProcessAutoCompleteError.
                FormattingLogger.Instance.Info("Error while loading server metadata! - " + ex.Message);
            }
            catch (System.Exception ex)
            {
                m_autoComplete.ProcessAutoCompleteError(ex);
            }
            finally
            {
                // This is set in the finally block, so a failed or aborted load still releases every
                // waiter. Their data sources then stay in their empty initial state.
                item.Value.WaitEvent.Set();
            }

            // Reached only when no exception escapes the catch blocks above.
            FormattingLogger.Instance.Info("Load server metadata for {0} finished", secureConnString);
        }

        /// <summary>
        /// Reports server and database names parsed from the key, with an object count, to the host
        /// if it listens. LoadScripting calls this after setting FullLoadWaitEvent, so the count is
        /// the number of loaded objects when a description exists and 0 otherwise.
        /// </summary>
        private void RaiseLoadedDatabaseEvent(KeyValuePair<string, DatabaseConnectionData> item)
        {
            if (m_autoComplete.ProcessLoadedDatabase != null)
            {
                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(item.Key);

                int objectCount;
                if (item.Value.FullLoadWaitEvent.WaitOne(0) && item.Value.ScriptingHintDataSource != null &&
                    item.Value.ScriptingHintDataSource.Scripting != null && item.Value.ScriptingHintDataSource.Scripting.Description != null)
                {
                    objectCount = item.Value.ScriptingHintDataSource.Scripting.Objects.Count;
                }
                else
                {
                    objectCount = 0;
                }

                m_autoComplete.ProcessLoadedDatabase(connectionStringBuilder.DataSource,
                    connectionStringBuilder.InitialCatalog,
                    objectCount);
            }
        }

        /// <summary>
        /// Reload scripting.
        /// </summary>
        /// <param name="scripting"><see cref="Scripting"/></param>
        /// <param name="loadSubObjects">If parameter is true - will reload subobject. Otherwise - will reload objects list.</param>
        /// <returns><see cref="Scripting"/></returns>
        private Scripting ReloadScripting(Scripting scripting, bool loadSubObjects)
        {
            // With loadSubObjects false it loads the object list and reports how long that took;
            // with true it loads all sub-objects. A failure of either kind falls back to a light
            // object list load. The scripting object is then returned, or null if that light load
            // also fails.
            try
            {
                if (!loadSubObjects)
                {
                    Stopwatch watch = new Stopwatch();

                    FormattingLogger.Instance.Info("Load database objects list started");
                    watch.Start();
                    scripting.ReloadObjectsList();
                    watch.Stop();
                    TimeSpan timeSpan = watch.Elapsed;
                    // Formats elapsed time as hours:minutes:seconds.hundredths. For example, 1,234
                    // ms gives '00:00:01.23', since 234 / 10 is 23.
                    string loadingTime =
                        $"{timeSpan.Hours:00}:{timeSpan.Minutes:00}:{timeSpan.Seconds:00}.{timeSpan.Milliseconds / 10:00}";
                    FormattingLogger.Instance.Info(loadingTime);
                    FormattingLogger.Instance.Info("Load database objects list finished");

                    Telemetry.Instance.FeatureClick("Loading database hints", "Loading database hints",
                        new Dictionary<string, string>() { { "LoadingTime", loadingTime } });
                }
                else
                {
                    ReloadOnDemandHelper.LoadAllSubObjects(scripting);
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    Stopwatch watch = new Stopwatch();

                    FormattingLogger.Instance.Info("Load lite database objects list started");
                    watch.Start();
                    // When the full load fails, a light object list load is tried. Its result is
                    // kept when it succeeds.
                    scripting.ReloadObjectsListLight();
                    watch.Stop();
                    TimeSpan timeSpan = watch.Elapsed;
                    string loadingTime =
                        $"{timeSpan.Hours:00}:{timeSpan.Minutes:00}:{timeSpan.Seconds:00}.{timeSpan.Milliseconds / 10:00}";
                    FormattingLogger.Instance.Info(loadingTime);
                    FormattingLogger.Instance.Info("Load lite database list finished");

                    Telemetry.Instance.FeatureClick("Loading lite database hints", "Loading lite database hints",
                        new Dictionary<string, string>() { { "LoadingTime", loadingTime } });
                }
                catch (System.Exception ex2)
                {
                    FormattingLogger.Instance.Info("Reload lite object list exception ::" + ex2);
                    scripting = null;
                }

                // An aborted thread gets no error report.
                if (ex is System.Threading.ThreadAbortException)
                {
                    return null;
                }

                try
                {
                    // The cause is wrapped in an AutocompleteException, thrown and caught at once,
                    // then passed to the host's error handler. The method still returns the light
                    // result or null.
                    throw new AutocompleteException(ex);
                }
                catch (AutocompleteException aex)
                {
                    m_autoComplete.ProcessAutoCompleteError(aex);
                }
            }

            return scripting;
        }

        /// <summary>
        /// Remove finished threads from thread list.
        /// </summary>
        private void RemoveDeadThreads()
        {
            // The index advances only when nothing is removed, because RemoveAt shifts the next
            // thread into slot i. For example, [dead, dead, alive] removes twice at index 0 and
            // then steps past the live thread.
            lock (m_aliveThreads)
            {
                int i = 0;
                while (i < m_aliveThreads.Count)
                {
                    if (!m_aliveThreads[i].IsAlive)
                    {
                        m_aliveThreads.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        private void ScriptingOnOnInitProgress(string text, int step, int max, bool useLoop)
        {
            // Only the progress text is forwarded, and only when the host has set a status
            // callback.
            m_autoComplete.SetStatus?.Invoke(text);
        }

        private bool TryReceiveScripting(string connectionString, DatabaseConnectionData databaseConnectionData)
        {
            // Asks the host's handler for a ready scripting object. The static SharedScriptingMode
            // is set on every call, so it reflects the most recent database attempt: false with no
            // handler or a null result, true when an object is used.
            GetScripterObjectHandler getScripterObjectHandler = m_autoComplete?.GetScriptingObject;

            if (getScripterObjectHandler == null)
            {
                Autocomplete.SharedScriptingMode = false;
                return false;
            }

            IScripting scripting = getScripterObjectHandler(connectionString);

            if (scripting == null)
            {
                Autocomplete.SharedScriptingMode = false;
                return false;
            }

            // A received object completes the entry at once. The hints are switched to it, loading
            // is marked complete and both events are set, so no loader thread is needed.
            ScriptingHintDataSource dataSource = databaseConnectionData.ScriptingHintDataSource;
            dataSource.ChangeScripting(scripting, databaseConnectionData);
            dataSource.ScriptingLoadingComplete = true;

            databaseConnectionData.ObjectListLoadWaitEvent.Set();
            databaseConnectionData.FullLoadWaitEvent.Set();

            // Registered like a loaded description, so the manager can build connection strings
            // for this database.
            m_connectionStringManager.AddConnectionString(scripting.Description, connectionString);

            Autocomplete.SharedScriptingMode = true;

            return true;
        }

        #endregion

        #region Nested classes

        /// <summary>
        /// Connection manager database item. Can say, wrapper around retreived metadata information.
        /// Contains database metadata retrieved from server connection string, loaded database hints, list of already retrieved tables names
        /// </summary>
        internal sealed class DatabaseConnectionData : System.IDisposable
        {
            /// <summary>
            /// Used for waiting by database loading in synchronous mode.
            /// </summary>
            private readonly AutoResetEvent m_loadByTypeWaitEvent = new AutoResetEvent(true);

            #region Internal properties

            /// <summary>
            /// Scripting loading wait event.
            /// </summary>
            public ManualResetEvent FullLoadWaitEvent
            {
                // Set when the entry's loading has ended, whether it succeeded or not, or at once
                // when the host supplied a scripting object. Being manual-reset, it stays set for
                // every later waiter.
                get;
            } = new ManualResetEvent(false);

            /// <summary>
            /// Scripting loading wait event.
            /// </summary>
            public ManualResetEvent ObjectListLoadWaitEvent
            {
                // Set once the object list is available, before sub-objects load; it is always set
                // no later than FullLoadWaitEvent.
                get;
            } = new ManualResetEvent(false);

            /// <summary>
            /// Database hints data source.
            /// </summary>
            public ScriptingHintDataSource ScriptingHintDataSource
            {
                get;
            }

            /// <summary>
            /// Database hints for system objects data source.
            /// </summary>
            public ScriptingSystemHintDataSource ScriptingSystemHintDataSource
            {
                get;
            }

            #endregion

            #region Constructors

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="autoComplete">AutoComplete object.</param>
            public DatabaseConnectionData(Autocomplete autoComplete)
            {
                // Both hint data sources start empty and are switched to a scripting object once
                // one is loaded or received.
                ScriptingHintDataSource = new ScriptingHintDataSource(autoComplete);
                ScriptingSystemHintDataSource = new ScriptingSystemHintDataSource(autoComplete);
            }

            #endregion

            /// <summary>
            /// Dispose.
            /// </summary>
            public void Dispose()
            {
                FullLoadWaitEvent.Close();
                ObjectListLoadWaitEvent.Close();
                m_loadByTypeWaitEvent.Close();

                System.GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Server data wrapper keeps <see cref="ServerObjectsHintDataSource"/> and <see cref="DatabasesHintDataSource"/>.
        /// </summary>
        internal sealed class ServerConnectionData
        {
            /// <summary>
            /// Gets or sets the data base hints data source.
            /// </summary>
            /// <value>
            /// The data base hints data source.
            /// </value>
            public DatabasesHintDataSource DatabasesHintDataSource { get; set; }

            /// <summary>
            /// Gets or sets the server object hints data source.
            /// </summary>
            /// <value>
            /// The server object hints data source.
            /// </value>
            public ServerObjectsHintDataSource ServerObjectsHintDataSource { get; set; }
        }

        /// <summary>
        /// Holds one cached server: its database list and server objects data sources, plus a
        /// manual-reset event that starts unset. LoadServerMetadata sets that event when its load
        /// ends, whether it succeeded or not. Dispose closes only the event; ClearServers frees the
        /// data sources first.
        /// </summary>
        private sealed class ServerManagerItem : System.IDisposable
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="ServerManagerItem"/> class.
            /// </summary>
            internal ServerManagerItem(DatabasesHintDataSource dataSource, ServerObjectsHintDataSource serverObjectsHintDataSource)
            {
                DataSource = dataSource;
                ServerObjectsHintDataSource = serverObjectsHintDataSource;
            }

            #endregion

            #region Internal properties

            /// <summary>
            /// Scripting loading wait event.
            /// </summary>
            public ManualResetEvent WaitEvent
            {
                get;
            } = new ManualResetEvent(false);

            /// <summary>
            /// Database hints data source.
            /// </summary>
            public DatabasesHintDataSource DataSource
            {
                get;
            }

            /// <summary>
            /// Gets hints for server objects data source.
            /// </summary>
            /// <value>
            /// The server object hints data source.
            /// </value>
            public ServerObjectsHintDataSource ServerObjectsHintDataSource
            {
                get;
            }

            #endregion

            #region Public methods

            /// <summary>
            /// Dispose.
            /// </summary>
            public void Dispose()
            {
                WaitEvent?.Close();

                System.GC.SuppressFinalize(this);
            }

            #endregion
        }

        /// <summary>
        /// Bit flags tested with &amp; in GetDatabaseConnectionData: Server 1, ObjectList 2,
        /// ObjectMetadata 4. All is 5, Server | ObjectMetadata, without the ObjectList bit. The
        /// list is still covered, because FullLoadWaitEvent is only set after
        /// ObjectListLoadWaitEvent.
        /// </summary>
        [System.Flags]
        internal enum LoadingTypes
        {
            None = 0,
            Server = 1,
            ObjectList = 2,
            ObjectMetadata = 4,
            All = 5,
        }

        #endregion
    }
}
