using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	/// <summary>
	/// Manages server and database metadata loading for autocomplete
	/// </summary>
	internal class DatabaseConnectionManager
	{
        #region Constants

		private const string INITIAL_CATALOG = "Initial catalog";

        #endregion

		#region Required classes and enums

		/// <summary>
		/// Info about connection DB object
		/// </summary>
		internal sealed class DatabaseConnectionData : IDisposable
		{
			#region Fields

			private readonly ScriptingHintDataSource m_scriptingHintDataSource;
			private readonly ScriptingSystemHintDataSource m_scriptingSystemHintDataSource;
			private readonly ManualResetEvent m_objectListLoadWaitEvent = new ManualResetEvent(false);
			private readonly ManualResetEvent m_fullLoadWaitEvent = new ManualResetEvent(false);
			private readonly AutoResetEvent m_loadByTypeWaitEvent = new AutoResetEvent(true);

			#endregion

			#region Constructors

			public DatabaseConnectionData(Autocomplete autoComplete)
			{
				this.m_scriptingHintDataSource = new ScriptingHintDataSource(autoComplete);
				this.m_scriptingSystemHintDataSource = new ScriptingSystemHintDataSource(autoComplete);
			}

			#endregion

			#region Properties

			public ScriptingHintDataSource ScriptingHintDataSource
			{
				get
				{
					return m_scriptingHintDataSource;
				}
			}

			public ScriptingSystemHintDataSource ScriptingSystemHintDataSource
			{
				get
				{
					return m_scriptingSystemHintDataSource;
				}
			}

			public ManualResetEvent ObjectListLoadWaitEvent
			{
				get
				{
					return m_objectListLoadWaitEvent;
				}
			}

			public ManualResetEvent FullLoadWaitEvent
			{
				get
				{
					return m_fullLoadWaitEvent;
				}
			}

			#endregion

			#region Methods

			public void Dispose()
			{
				m_fullLoadWaitEvent.Close();
				m_objectListLoadWaitEvent.Close();
				m_loadByTypeWaitEvent.Close();
				GC.SuppressFinalize(this);
			}

			#endregion
		}

		internal sealed class ServerConnectionData
		{
			#region Fields

			private DatabasesHintDataSource m_databasesHintDataSource;
			private ServerObjectsHintDataSource m_serverObjectsHintDataSource;

			#endregion

			#region Properties

			/// <summary>
			/// Grouped list of database objects hint data source
			/// </summary>
			public DatabasesHintDataSource DatabasesHintDataSource
			{
				get
				{
					return m_databasesHintDataSource;
				}

				set
				{
					m_databasesHintDataSource = value;
				}
			}

			/// <summary>
			/// Grouped list of server objects hint data source
			/// </summary>
			public ServerObjectsHintDataSource ServerObjectsHintDataSource
			{
				get
				{
					return m_serverObjectsHintDataSource;
				}

				set
				{
					m_serverObjectsHintDataSource = value;
				}
			}

			#endregion

		}

		/// <summary>
		/// Internal class for sending data between autocomplete and loading thread
		/// </summary>
		private sealed class ServerManagerItem : IDisposable
		{
			#region Fields

			private readonly DatabasesHintDataSource m_dataSource;
			private readonly ServerObjectsHintDataSource m_serverObjectsHintDataSource;
			private readonly ManualResetEvent m_waitEvent = new ManualResetEvent(false);

			#endregion

			#region Constructors

			internal ServerManagerItem(DatabasesHintDataSource dataSource,
				ServerObjectsHintDataSource serverObjectsHintDataSource)
			{
				m_dataSource = dataSource;
				m_serverObjectsHintDataSource = serverObjectsHintDataSource;
			}

			#endregion

			#region Properties

			/// <summary>
			/// Event with result info about loading databases
			/// </summary>
			public ManualResetEvent WaitEvent
			{
				get
				{
					return m_waitEvent;
				}
			}

			/// <summary>
			/// Grouped list of database objects hint data source
			/// </summary>
			public DatabasesHintDataSource DataSource
			{
				get
				{
					return m_dataSource;
				}
			}

			/// <summary>
			/// Grouped list of server objects hint data source
			/// </summary>
			public ServerObjectsHintDataSource ServerObjectsHintDataSource
			{
				get
				{
					return m_serverObjectsHintDataSource;
				}
			}

			#endregion

			#region Methods

			public void Dispose()
			{
				if (m_waitEvent != null)
				{
					m_waitEvent.Close();
				}

				GC.SuppressFinalize(this);
			}

			#endregion
		}

		[Flags]
		internal enum LoadingTypes
		{
			None = 0,

			Server = 1,

			ObjectList = 2,

			ObjectMetadata = 4,

			All = Server |
				ObjectMetadata,
		}

        #endregion

        #region Fields

		private readonly ConnectionStringManager m_connectionStringManager;
		private readonly Dictionary<string, DbDescription> m_dbDescriptions = new Dictionary<string, DbDescription>();
		private readonly Autocomplete m_autoComplete;
		private readonly Dictionary<string, DatabaseConnectionData> m_databases = new Dictionary<string, DatabaseConnectionData>();
		private readonly Dictionary<string, ServerManagerItem> m_servers = new Dictionary<string, ServerManagerItem>();

		/// <summary>
		/// List of background threads
		/// </summary>
		private readonly List<Thread> m_aliveThreads = new List<Thread>();

		/// <summary>
		/// Remember connection string which metadata is currently loaded
		/// </summary>
		private string m_currentLoadingConnString = string.Empty;

		/// <summary>
		/// Auto-complete loaded database count (this info is needed for SplashScreen)
		/// </summary>
		private int m_loadedDatabases = 0; 

        #endregion

        #region Cosntructors

        /// <summary>
		/// Constructor
		/// </summary>
		internal DatabaseConnectionManager(ConnectionStringManager connectionStringManager, Autocomplete autoComplete)
		{
            m_connectionStringManager = connectionStringManager;
			m_autoComplete = autoComplete;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Information about loaded databases
		/// </summary>
		internal List<DatabaseInfo> LoadedDatabases
		{
			get
			{
				var result = new List<DatabaseInfo>();
				lock (m_databases)
				{
					foreach (var keyValuePair in m_databases)
					{
						if (!string.IsNullOrEmpty(keyValuePair.Key) &&
							(keyValuePair.Value != null))
						{
							int objCount;
							// A non-blocking check. A database still loading is reported with -1
							// objects, so the caller can tell it apart from a loaded, empty
							// database (0).
							if (keyValuePair.Value.FullLoadWaitEvent.WaitOne(0))
							{
								objCount = keyValuePair.Value.ScriptingHintDataSource != null
								           && keyValuePair.Value.ScriptingHintDataSource.Scripting != null
								           && keyValuePair.Value.ScriptingHintDataSource.Scripting.Description != null
									           ? keyValuePair.Value.ScriptingHintDataSource.Scripting.Objects.Count
									           : 0;
							}
							else
							{
								objCount = -1;
							}

							var connectionStringBuilder = new SqlConnectionStringBuilder(keyValuePair.Key);
							result.Add(new DatabaseInfo(connectionStringBuilder.DataSource,
							                            connectionStringBuilder.InitialCatalog, objCount));
						}
					}
				}

				return result;
			}
		}

		internal List<ServerInfo> AllDatabases
		{
			get
			{
				var result = new List<ServerInfo>();
				lock (m_servers)
				{
					foreach (var keyValuePair in m_servers)
					{
						// WaitOne(0) skips servers whose database list is still loading. It does
						// not block while the lock is held.
						if (keyValuePair.Value.WaitEvent.WaitOne(0) &&
							keyValuePair.Value.ServerObjectsHintDataSource != null &&
							keyValuePair.Value.ServerObjectsHintDataSource.Scripting != null &&
							keyValuePair.Value.ServerObjectsHintDataSource.Scripting.Description != null &&
							keyValuePair.Value.DataSource != null)
						{
							var serverInfo =
								new ServerInfo(keyValuePair.Value.ServerObjectsHintDataSource.Scripting.Description.ServerName);
							foreach (var dataSource in keyValuePair.Value.DataSource.Databases)
							{
								serverInfo.AddDatabase(dataSource.Name);
							}

							result.Add(serverInfo);
						}
					}
				}

				return result;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Hide password in connection string
		/// </summary>
		/// <param name="connectionString">Connection string</param>
		/// <returns>Connection string without password</returns>
		internal static string HidePasswordInConnectionString(string connectionString)
		{
			var connectionBuild = new SqlConnectionStringBuilder(connectionString);
			connectionBuild.Password = "******";
			return connectionBuild.ToString();
		}

		/// <summary>
		/// Free component resources
		/// </summary>
		internal void Free()
		{
			// Threads are stopped first, so that no loader writes into data sources while they are
			// being freed.
			AbortAllThreads();

			//	Free database link resources
			Clear(null, null);
		}

		/// <summary>
		/// Delete hints for concrete database on server. If property server is null or empty it will delete all databases with this name from all servers.
		/// If database is null or empty it will delete all databases from selected server.
		/// If both variables are empty, it will delete databases and server hint data sources from all servers.
		/// </summary>
		/// <param name="server">Server cache which needs to be cleared</param>
		/// <param name="database">Database cache which needs to be cleared</param>
		internal void Clear(string server, string database)
		{
			// Each dictionary is locked only while it is being cleared. The three are cleared in
			// turn rather than under one lock.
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

			GC.Collect();
		}

		/// <summary>
		/// Retargeting ScriptingHint link to a specific scripting instance which guaranties proper results
		/// (Metadata synchronization)
		/// </summary>
		/// <returns>
		/// Scripting object which is used for hints for database. 
		/// Null if scripting object isn't exists for given database.
		/// </returns>
		internal Scripting.Scripting ReturnScriptingObjectForTheDatabase(string server, string database)
		{
			if (!string.IsNullOrEmpty(database))
			{
				lock (m_databases)
				{
					foreach (var keyValuePair in m_databases)
					{
						//	iterate through all scripting objects to find currently used
						var ds = keyValuePair.Value.ScriptingHintDataSource;
						if (ds.Scripting != null && 
							CheckForName(server, ds.Scripting.Description.ServerName) && 
							CheckForName(database, ds.Scripting.Description.Name))
						{
							var sc = ds.Scripting as Scripting.Scripting;
							if (sc != null)
							{
								FormattingLogger.Instance.Info("Refreshing database hints for {0}|{1}", server, database);
								// Re-applies the current scripting to its data source so the hints
								// are rebuilt. It returns the first match. An empty server name
								// matches any server.
								ds.ChangeScripting(sc);
								return sc;
							}
						}
					}
				}
			}

			return null;
		}

		
		/// <summary>
		/// Forcefully trigger reloading of scripting objects. (For external usage, scenarios when database changed and it should reload all objects)
		/// </summary>
		internal void ReloadHintsFromScripter(string server, string database)
		{
			if (!string.IsNullOrEmpty(database))
			{
				lock (m_databases)
				{
					foreach (var keyValuePair in m_databases)
					{
						//	iterate through all scripting objects to find currently used
						var ds = keyValuePair.Value.ScriptingHintDataSource;
						if (ds.Scripting != null &&
							CheckForName(server, ds.Scripting.Description.ServerName) &&
							CheckForName(database,ds.Scripting.Description.Name))
						{
							var sc = ds.Scripting as Scripting.Scripting;
							if (sc != null)
							{
								FormattingLogger.Instance.Info("Refreshing database hints for {0}|{1}", server, database);
								ds.ChangeScripting(sc);
								return;
							}
						}
					}
				}
			}

			lock (m_servers)
			{
				foreach (var keyValuePair in m_servers)
				{
					if (keyValuePair.Value.ServerObjectsHintDataSource != null &&
						keyValuePair.Value.DataSource.Databases.Count > 0 &&
						CheckForName(server, keyValuePair.Value.DataSource.Databases[0].ServerName))
					{
						var sc = keyValuePair.Value.ServerObjectsHintDataSource.Scripting;
						keyValuePair.Value.ServerObjectsHintDataSource.ChangeConnection(sc);
						if (keyValuePair.Value.DataSource != null)
						{
							FormattingLogger.Instance.Info("Refreshing server hints for {0}", server);
							keyValuePair.Value.DataSource.ChangeConnection(sc.Databases);							
						}
					}
				}
			}
		}

		/// <summary>
		/// Load server metadata (Database list)
		/// !! This is SYNCHRONOUS function - get full loaded 
		/// </summary>
		/// <param name="connectionString">Connection string of database</param>
		internal void LoadServerMetadataIfNeed(string connectionString)
		{
			InternalStartServerScriptingLoading(connectionString);
		}

		/// <summary>
		/// Get connection data by connection string. If there is no cached metadata object for connection string, 
		/// creates it and load database metadata
		/// </summary>
		/// <param name="connectionString">Connection string of server</param>
		/// <returns>Server data object</returns>
		internal ServerConnectionData GetServerConnectionData(string connectionString)
		{
			var result = new ServerConnectionData();
			if (string.IsNullOrEmpty(connectionString))
			{
				result.DatabasesHintDataSource = new DatabasesHintDataSource(m_autoComplete, new List<DbDescription>());
				result.ServerObjectsHintDataSource = new ServerObjectsHintDataSource();
				return result;
			}

			var newConnectionBuilder = new SqlConnectionStringBuilder(connectionString);
			// Drops the catalog so that every database on one server shares one m_servers entry
			// and one database-list load. "srv;Initial catalog=A" and "srv;Initial catalog=B" both
			// become the key "Data Source=srv".
			newConnectionBuilder.Remove(INITIAL_CATALOG);

			ServerManagerItem serverManagerItem;
			lock (m_servers)
			{
				// The entry is added before its thread starts, all under the lock, so concurrent
				// callers find it and wait on the same event instead of starting a second load.
				if (!m_servers.TryGetValue(newConnectionBuilder.ToString(), out serverManagerItem))
				{
					serverManagerItem =
						new ServerManagerItem(new DatabasesHintDataSource(m_autoComplete, new List<DbDescription>()),
						                      new ServerObjectsHintDataSource());
					m_servers.Add(newConnectionBuilder.ToString(), serverManagerItem);

					var thread = CreateThread(LoadServerMetadata);
					thread.Name = "Load database list thread";
					thread.Start(
						new KeyValuePair<string, ServerManagerItem>(newConnectionBuilder.ToString(), serverManagerItem));
				}
			}


			// Blocks outside the lock until LoadServerMetadata sets the event. That happens on
			// success and on failure, but not if the thread is aborted first.
			serverManagerItem.WaitEvent.WaitOne();
			result.DatabasesHintDataSource = serverManagerItem.DataSource;
			result.ServerObjectsHintDataSource = serverManagerItem.ServerObjectsHintDataSource;

			return result;
		}

		/// <summary>
		/// Get connection data by connection string. If there is no cached metadata object for connection string, 
		/// creates it and load database metadata. Loading all metadata.
		/// </summary>
		/// <param name="connectionString">Connection string of database</param>
		/// <param name="database">Database to connect</param>
		/// <returns>Scripting metadata object</returns>
		internal DatabaseConnectionData GetDatabaseConnectionData(string connectionString, string database)
		{
			return GetDatabaseConnectionData(connectionString, database, LoadingTypes.All, 0);
		}

		/// <summary>
		/// Get connection data by connection string. If there is no cached metadata object for connection string, 
		/// creates it and load database metadata
		/// </summary>
		/// <param name="connectionString">Connection string of database</param>
		/// <param name="database">Database to connect</param>
		/// <param name="loadingTypes">Types of metadata need to be loaded</param>
		/// <param name="loadedDatabases">Count of databases whose metadata is still being loaded</param>
		/// <returns>Scripting metadata object</returns>
		internal DatabaseConnectionData GetDatabaseConnectionData(string connectionString, string database,
												LoadingTypes loadingTypes, int loadedDatabases = 0)
		{
			//  Set it once per connection
			if ((m_loadedDatabases == 0))
				m_loadedDatabases = loadedDatabases;

			// With no connection string there is nothing to load. An empty, already-completed
			// object is returned so that waiters never block. It is not cached.
			if (string.IsNullOrEmpty(connectionString))
			{
				var result = new DatabaseConnectionData(m_autoComplete);
				result.ScriptingHintDataSource.ScriptingLoadingComplete = true;
				result.ObjectListLoadWaitEvent.Set();
				result.FullLoadWaitEvent.Set();
				FormattingLogger.Instance.Info("Connection string is empty!");
				return result;
			}

			var keyPair = InternalStartScriptingLoading(connectionString, database);
			// Each LoadingTypes flag picks one event to wait on. With None the call returns
			// without waiting, and the data may still be loading. Note that All does not include
			// ObjectList, but the full-load event is set after the object-list event.
			if ((keyPair.Key != null) && (keyPair.Key.WaitEvent != null) && ((loadingTypes & LoadingTypes.Server) != 0))
			{
				keyPair.Key.WaitEvent.WaitOne();
			}
			if ((keyPair.Value != null))
			{
				if ((keyPair.Value.ObjectListLoadWaitEvent != null) && ((loadingTypes & LoadingTypes.ObjectList) != 0))
				{
					keyPair.Value.ObjectListLoadWaitEvent.WaitOne();
				}
				if ((keyPair.Value.FullLoadWaitEvent != null) && ((loadingTypes & LoadingTypes.ObjectMetadata) != 0))
				{
					keyPair.Value.FullLoadWaitEvent.WaitOne();
				}
			}
			// Null when the database is not on the server's list.
			return keyPair.Value;
		}

		/// <summary>
		/// This function should be called when we need database list for tables with 4 and 3 part names and expect that loading
		/// will be completed at latest 100 ms from now
		/// </summary>
		internal DbDescription GetDatabaseDescription(string connectionString, string database)
		{
			if (string.IsNullOrEmpty(connectionString))
			{
				return new DbDescription();
			}
			var serverManagerItem = InternalStartServerScriptingLoading(connectionString);
			if (!string.IsNullOrEmpty(database))
			{
				//  Get an "base" datasource
				var serverName = serverManagerItem.DataSource.Databases.Count > 0
					? serverManagerItem.DataSource.Databases[0].ServerName
					: string.Empty;
				if (string.IsNullOrEmpty(serverName) && serverManagerItem.ServerObjectsHintDataSource != null && serverManagerItem.ServerObjectsHintDataSource.Scripting != null && serverManagerItem.ServerObjectsHintDataSource.Scripting.Description != null)
					serverName = serverManagerItem.ServerObjectsHintDataSource.Scripting.Description.ServerName;
				connectionString = m_connectionStringManager.GetConnectionString(serverName, database);
				if (connectionString == null)
				{
					return new DbDescription();
				}
			}
			lock (m_databases)
			{
				DatabaseConnectionData exists;
				// Waits at most 100 ms, and it does so while holding the m_databases lock. After
				// the timeout it falls back to the lighter description load.
				if (m_databases.TryGetValue(connectionString, out exists) && (exists.FullLoadWaitEvent.WaitOne(100, false)) && (exists.ScriptingHintDataSource != null) && (exists.ScriptingHintDataSource.Scripting != null))
				{
					//  Original scripting is fully loaded
					return exists.ScriptingHintDataSource.Scripting.Description;
				}
			}
			//  Load databases descriptions quietly  	
			return LoadDatabaseDescription(connectionString);
		}

		/// <summary>
		/// Load database metadata
		/// </summary>
		/// <param name="connectionString">Connection string of database</param>
		/// <returns>Initialized server metadata class</returns>
		private DbDescription LoadDatabaseDescription(string connectionString)
		{
			lock (m_dbDescriptions)
			{
				DbDescription result;
				// Descriptions are cached by connection string. A failed load returns an empty
				// description and is not cached, so it is retried on the next call.
				if (m_dbDescriptions.TryGetValue(connectionString, out result))
				{
					return result;
				}
				Scripting.Scripting scripting = null;
				if (m_autoComplete.GetScriptingObject != null)
				{
					scripting = m_autoComplete.GetScriptingObject(connectionString) as Scripting.Scripting;
					if (scripting != null)
					{
						FormattingLogger.Instance.Info("GetDatabaseDescription: Metadata of [{0}] was loaded from the outside", HidePasswordInConnectionString(connectionString));
					}
				}
				if (scripting == null)
				{
					scripting = new Scripting.Scripting();
					var conn = new SqlConnection(connectionString);
					scripting.Init(conn);
					scripting.FormatProvider.Options.LoadSystemObjects = false;
					scripting.FormatProvider.Options.Load.UncheckAll();
					try
					{
						scripting.LoadDatabasesDescription();
						scripting.Description.ServerName = conn.DataSource;
					}
					catch (SqlException)
					{
						return new DbDescription();
					}
				}
				// Registers the connection string under this description, which lets later
				// server/database lookups map back to it.
				m_connectionStringManager.AddConnectionString(scripting.Description, connectionString);
				m_dbDescriptions.Add(connectionString, scripting.Description);
				return scripting.Description;
			}
		}

		/// <summary>
		/// Check if names are equal
		/// </summary>
		/// <param name="expectedName">Expected name</param>
		/// <param name="actualName">Actual name</param>
		/// <returns>Result of comparation</returns>
		private static bool CheckForName(string expectedName, string actualName)
		{
			// An empty expected name matches anything, so empty filters act as wildcards.
			// actualName must not be null when expectedName is set.
			return string.IsNullOrEmpty(expectedName) ||
				actualName.Equals(expectedName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Check for server name
		/// </summary>
		/// <param name="serverName">Server name</param>
		/// <param name="descriptionServerName">Server name from connection string</param>
		/// <param name="connectionString">Connection string</param>
		/// <returns>Validation result</returns>
		private static bool CheckServerName(string serverName, string descriptionServerName, string connectionString)
		{
			// The server name is unquoted first, so a quoted name such as [srv] matches srv. It
			// matches if it equals either the description's server name or the Data Source of the
			// key.
			if (serverName != null)
				ObjectName.UnquoteString(ref serverName);

			return CheckForName(serverName, descriptionServerName) ||
			       CheckForName(serverName, new SqlConnectionStringBuilder(connectionString).DataSource);
		}

		/// <summary>
		/// Clear servers hints
		/// </summary>
		/// <param name="server">Server name</param>
		private void ClearServers(string server)
		{
			var delList = new List<string>();
			var clearAll = string.IsNullOrEmpty(server);
			// Removal is deferred to the loop below, because changing a Dictionary while
			// enumerating it throws.
			foreach (var item in m_servers)
			{
				var keyConnString = item.Key;
				var value = item.Value;
				var shds = value.ServerObjectsHintDataSource;
				var scr = shds != null ? shds.Scripting : null;
				if (clearAll ||
				    ((scr != null) && (scr.Description != null) && CheckServerName(server, scr.Description.ServerName, keyConnString)))
				{
					if (shds != null)
					{
						if (scr != null)
						{
							scr.Free();
						}
						shds.Free();
					}
					if (value.DataSource != null)
					{
						value.DataSource.Free();
					}
					// Closes the item's wait event. Any thread still waiting on it at that moment
					// is not released.
					value.Dispose();

					delList.Add(keyConnString);
				}
			}

			foreach (var ds in delList)
			{
				m_servers.Remove(ds);
			}
		}

		/// <summary>
		/// Clear databases hints
		/// </summary>
		/// <param name="server">Server name</param>
		/// <param name="database">Database name</param>
		private void ClearDatabases(string server, string database)
		{
			var delList = new List<string>();
			var clearAll = string.IsNullOrEmpty(server) && string.IsNullOrEmpty(database);
			foreach (var item in m_databases)
			{
				var keyConnString = item.Key;
				var value = item.Value;
				var ds = value != null ? value.ScriptingHintDataSource : null;
				var scr = ds != null ? ds.Scripting : null;
				string connServer = string.Empty;
				string connDatabase = string.Empty;
				// An entry with no loaded description is matched by the Data Source and Initial
				// Catalog of its key instead, so failed or pending loads can still be cleared.
				if (!clearAll && ((scr == null) || (scr.Description == null)))
				{
					var connBuilder = new SqlConnectionStringBuilder(keyConnString);
					connServer = connBuilder.DataSource;
					connDatabase = connBuilder.InitialCatalog;
				}
				if (clearAll ||
				    ((scr != null) && (scr.Description != null) &&
				     (CheckServerName(server, scr.Description.ServerName, keyConnString) &&
				      CheckForName(database, scr.Description.Name))) ||
				    (CheckForName(server, connServer) && CheckForName(database, connDatabase)))
				{
					if (ds != null)
					{
						if (scr != null)
						{
							scr.Free();
						}

						ds.Free();
					}
					delList.Add(keyConnString);
				}
			}

			foreach (var ds in delList)
			{
				m_databases.Remove(ds);
			}
		}

		/// <summary>
		/// Clear database descriptions
		/// </summary>
		/// <param name="server">Server name</param>
		/// <param name="database">Database name</param>
		private void ClearDatabaseDescriptions(string server, string database)
		{
			var delList = new List<string>();
			foreach (var item in m_dbDescriptions)
			{
				var keyConnString = item.Key;
				var description = item.Value;
				// With both names empty, every description matches and is removed.
				if (CheckServerName(server, description.ServerName, keyConnString) && (CheckForName(database, description.Name)))
				{
					delList.Add(keyConnString);
				}
			}

			foreach (var ds in delList)
			{
				m_dbDescriptions.Remove(ds);
			}
		}

		/// <summary>
		/// Do real work to synchronously start loading scripting object
		/// </summary>
		/// <param name="connectionString">Server connection string</param>
		private ServerManagerItem InternalStartServerScriptingLoading(string connectionString)
		{
			// Unlike GetServerConnectionData, the catalog is kept here. Each catalog therefore
			// gets its own key and its own load of the database list.
			var connectionBuilder = new SqlConnectionStringBuilder(connectionString);

			ServerManagerItem serverManagerItem;
			lock (m_servers)
			{
				if (!m_servers.TryGetValue(connectionBuilder.ToString(), out serverManagerItem))
				{
					serverManagerItem =
						new ServerManagerItem(new DatabasesHintDataSource(m_autoComplete, new List<DbDescription>()),
						                      new ServerObjectsHintDataSource());
					// Always true at this point, because TryGetValue just failed under the same
					// lock.
					if (!m_servers.ContainsKey(connectionBuilder.ToString()))
					{
						m_servers.Add(connectionBuilder.ToString(), serverManagerItem);
					}

					var thread = CreateThread(LoadServerMetadata);
					thread.Name = "Load database list thread";
					thread.Start(
						new KeyValuePair<string, ServerManagerItem>(connectionBuilder.ToString(), serverManagerItem));
				}
			}


			// Synchronous: the caller blocks until the database list for this key has finished
			// loading or failed.
			serverManagerItem.WaitEvent.WaitOne();
			return serverManagerItem;
		}

		/// <summary>
		/// Do real work to asynchronously start loading scripting object
		/// </summary>
		/// <param name="connectionString">Database connection string</param>
		/// <param name="database">Database name</param>
		private KeyValuePair<ServerManagerItem, DatabaseConnectionData> InternalStartScriptingLoading(string connectionString, string database)
		{
			var serverManagerItem = InternalStartServerScriptingLoading(connectionString);

			if (!string.IsNullOrEmpty(database))
			{
				//  Get an "base" example from this server
				var orgConnString = connectionString;

				// Assumption is that all databases on one server belong to the same Server Name.
				// It is done so to avoid Parsing issue here.
				var serverName = serverManagerItem.DataSource.Databases.Count > 0
					? serverManagerItem.DataSource.Databases[0].ServerName
					: string.Empty;
				connectionString = m_connectionStringManager.GetConnectionString(serverName, database);
				if (string.IsNullOrEmpty(connectionString))
				{
					connectionString = new SqlConnectionStringBuilder(orgConnString)
					{
						InitialCatalog = database
					}.ConnectionString;
				}
			}

			lock (m_databases)
			{
				DatabaseConnectionData dataConnection;
				if (!m_databases.TryGetValue(connectionString, out dataConnection))
				{
					// A database that is not in the server's list is not cached, and it is not
					// loaded. The caller gets the server item with null connection data.
					if (serverManagerItem.DataSource.Databases.Any(p => string.Equals(p.Name, database, StringComparison.InvariantCultureIgnoreCase)))
					{
						dataConnection = new DatabaseConnectionData(m_autoComplete);
						m_databases.Add(connectionString, dataConnection);
						// Scripting supplied by the host takes priority. A background load starts
						// only when the host has none.
						if (!TryReceiveScripting(connectionString, dataConnection))
						{
							// Remembered so that StopLoading knows a database load was in
							// progress.
							m_currentLoadingConnString = connectionString;
							var thread = CreateThread(LoadScripting);
							thread.Priority = ThreadPriority.AboveNormal;
							thread.Name = "Load scripting thread";
							thread.Start(
								new KeyValuePair<string, DatabaseConnectionData>(connectionString, dataConnection));
						}
					}
					else
					{
						return new KeyValuePair<ServerManagerItem, DatabaseConnectionData>(serverManagerItem, null);
					}
				}
				else
				{
					FormattingLogger.Instance.Info("ScriptingLoading: Metadata of [{0}] was loaded from the outside", HidePasswordInConnectionString(connectionString));
				}

				return new KeyValuePair<ServerManagerItem, DatabaseConnectionData>(serverManagerItem, dataConnection);
			}
		}

		/// <summary>
		/// Execute metadata database load in background mode
		/// </summary>
		/// <param name="loadingParameter">Connection string</param>
		private void LoadServerMetadata(object loadingParameter)
		{
			var pair = (KeyValuePair<string, ServerManagerItem>)loadingParameter;
			var connectionString = HidePasswordInConnectionString(pair.Key);

			Scripting.Scripting scripting = null;
			if (m_autoComplete.GetScriptingObject != null)
			{
				scripting = m_autoComplete.GetScriptingObject(pair.Key) as Scripting.Scripting;
				if (scripting != null)
				{
					FormattingLogger.Instance.Info("LoadServerMetadata: Metadata of [{0}] was loaded from the outside", HidePasswordInConnectionString(pair.Key));
				}
			}

			try
			{
				if (scripting == null)
				{
					FormattingLogger.Instance.Info("Load server metadata for {0} started", connectionString);
					scripting = new Scripting.Scripting();
					var conn = new SqlConnection(pair.Key);

					scripting.Init(conn);
					scripting.FormatProvider.Options.LoadSystemObjects = false;
					scripting.FormatProvider.Options.Load.UncheckAll();
					// Only the object list is needed for the server-level load, so script text is
					// not loaded.
					scripting.FormatProvider.Options.LightLoadingWithoutScript = true;

					// For Version150, role and user permissions are excluded from the server load.
					// For any other version they are loaded.
					if ((scripting.FormatProvider.Options.ScriptCompatibility == SqlServerVersion.Version150))
					{
						scripting.FormatProvider.Options.Load[SqlObjClass.RolePermission] = false;
						scripting.FormatProvider.Options.Load[SqlObjClass.UserPermission] = false;
					}
					else
					{
						scripting.FormatProvider.Options.Load[SqlObjClass.RolePermission] = true;
						scripting.FormatProvider.Options.Load[SqlObjClass.UserPermission] = true;
					}

					scripting.ReloadObjectsList();
				}

				pair.Value.DataSource.ChangeConnection(scripting.Databases);
				pair.Value.ServerObjectsHintDataSource.ChangeConnection(scripting);

				var description = new DbDescription();
				description.ServerName = scripting.Description.ServerName;
				m_connectionStringManager.AddConnectionString(description, pair.Key);
			}
			catch (SystemException sysEx)
			{
				FormattingLogger.Instance.Info("Error while loading server metadata! - " + sysEx.Message);
			}
			catch (Exception e)
			{
				m_autoComplete.ProcessAutoCompleteError(e);
			}

			// Set after both catch blocks, so waiters in GetServerConnectionData and
			// InternalStartServerScriptingLoading are released on failure too, and then see empty
			// data sources.
			pair.Value.WaitEvent.Set();
			FormattingLogger.Instance.Info("Load server metadata for {0} finished", connectionString);
		}

		/// <summary>
		/// Return scripting object from the external environment
		/// </summary>
		private bool TryReceiveScripting(string connectionString, DatabaseConnectionData databaseConnectionData)
		{
			var scriptingObject = m_autoComplete == null ? null : m_autoComplete.GetScriptingObject;
			if (scriptingObject == null)
			{
				// Records whether the last database came from the host's shared scripting object,
				// and writes it into a static flag on Autocomplete.
				Autocomplete.SharedScriptingMode = false;
				return false;
			}

			var scripting = scriptingObject(connectionString);
			if (scripting == null)
			{
				Autocomplete.SharedScriptingMode = false;
				return false;
			}

			var shd = databaseConnectionData.ScriptingHintDataSource;
			// Host scripting is taken as fully loaded. Both events are set at once, so waiters do
			// not block.
			shd.ChangeScripting(scripting, databaseConnectionData);
			shd.ScriptingLoadingComplete = true;
			databaseConnectionData.ObjectListLoadWaitEvent.Set();
			databaseConnectionData.FullLoadWaitEvent.Set();
			m_connectionStringManager.AddConnectionString(scripting.Description, connectionString);

			Autocomplete.SharedScriptingMode = true;

			return true;
		}

		public void StopLoading(object param)
		{
			try
			{
				AbortAllThreads();
				if (!string.IsNullOrEmpty(m_currentLoadingConnString))
				{
					var connectionString = new SqlConnectionStringBuilder(m_currentLoadingConnString);
					// The builder that was created is not used. Only the field is cleared.
					m_currentLoadingConnString = null;
				}
			}
			catch (Exception exc)
			{
				FormattingLogger.Instance.Exception(exc);
			}
		}

		/// <summary>
		/// Execute metadata database load in background mode
		/// </summary>
		/// <param name="loadingParameter">Connection string</param>
		private void LoadScripting(object loadingParameter)
		{
			var connectionString = string.Empty;
			var keyValuePair = new KeyValuePair<string, DatabaseConnectionData>();
			try
			{
				// The splash screen gets StopLoading as its cancel callback, which aborts every
				// registered thread, this one included.
				if (m_autoComplete.ShowSplashScreen != null)
				{
					m_autoComplete.ShowSplashScreen(true, "Reloading objects...",
													StopLoading, m_loadedDatabases);
				}
				keyValuePair = (KeyValuePair<string, DatabaseConnectionData>)loadingParameter;
				connectionString = HidePasswordInConnectionString(keyValuePair.Key);

				FormattingLogger.Instance.Info("Load database metadata for {0} started", connectionString);

				var scripting = new Scripting.Scripting();
				var conn = new SqlConnection(keyValuePair.Key);

				scripting.OnInitProgress += ScriptingOnOnInitProgress;

				scripting.Init(conn);
				scripting.LoadDatabasesDescription();

				scripting.FormatProvider.Options.LoadSystemObjects = (m_autoComplete.Options.ShowProcedureAndFunctionsMemberLists 
																	&& m_autoComplete.Options.ShowSystemFunctions)
																	|| m_autoComplete.Options.ShowSystemTables;
				scripting.FormatProvider.Options.LoadProcedures = m_autoComplete.Options.ShowProcedureAndFunctionsMemberLists;
				scripting.FormatProvider.Options.LoadFunctions = m_autoComplete.Options.ShowProcedureAndFunctionsMemberLists;
				scripting.FormatProvider.Options.LoadLinkedServers = m_autoComplete.Options.ShowLinkedServersHints;

				// The extra object classes and decryption options are only set when compatibility
				// is not Version150.
				if (scripting.FormatProvider.Options.ScriptCompatibility !=
				    SqlServerVersion.Version150)
				{
					scripting.FormatProvider.Options.LightLoadingWithoutScript = true;
					scripting.FormatProvider.Options.Load[SqlObjClass.SystemTrigger] = true;
					scripting.FormatProvider.Options.Load[SqlObjClass.Synonym] = true;
					scripting.FormatProvider.Options.Load[SqlObjClass.Assembly] = true;
					scripting.FormatProvider.Options.Load[SqlObjClass.SystemUdf] = true;
					scripting.FormatProvider.Options.Load[SqlObjClass.Sequence] = true;
					scripting.FormatProvider.Options.Load[SqlObjClass.Type] = true;

					scripting.UseDecry = m_autoComplete.Options.DecryptEncryptedObjects;
					scripting.UseDecry2005 = m_autoComplete.Options.DecryptEncryptedObjects;
				}

				// May return null after a failed load. The data sources then get a null scripting,
				// and AddConnectionString is skipped below.
				scripting = ReloadScripting(scripting, false);

				keyValuePair.Value.ScriptingHintDataSource.ChangeScripting(scripting, keyValuePair.Value);
				if (keyValuePair.Value.ScriptingSystemHintDataSource != null)
				{
					keyValuePair.Value.ScriptingSystemHintDataSource.ChangeScripting(scripting, keyValuePair.Value);
				}
				// Releases waiters that only need the object list before sub-objects are loaded.
				// The full-load event stays unset until the finally block.
				keyValuePair.Value.ObjectListLoadWaitEvent.Set();

				if (scripting != null)
				{
					m_connectionStringManager.AddConnectionString(scripting.Description, keyValuePair.Key);
				}

				// When sub-objects load on demand, this second, slower pass is skipped and
				// FullLoadWaitEvent is set without it.
				if (!m_autoComplete.Options.LoadSubObjectsOnDemand)
				{
					ReloadScripting(scripting, true);
				}

				keyValuePair.Value.ScriptingHintDataSource.ScriptingLoadingComplete = true;
			}
			catch (Exception ex)
			{
				FormattingLogger.Instance.Info("Error in loading scripting!" + ex.Message);
			}
			finally
			{
				// Runs even when loading failed or the thread was aborted, so callers blocked in
				// GetDatabaseConnectionData always wake. If the cast at the start of the method
				// threw, keyValuePair is still default and Value is null here.
				keyValuePair.Value.ObjectListLoadWaitEvent.Set();
				keyValuePair.Value.FullLoadWaitEvent.Set();

				//  Raise processes loaded databases
				RaiseLoadedDatabaseEvent(keyValuePair);

				FormattingLogger.Instance.Info("Load database metadata for {0} finished", connectionString);
				if (m_autoComplete.ShowSplashScreen != null)
				{
					m_autoComplete.ShowSplashScreen(
						false, string.Empty, StopLoading, m_loadedDatabases);
				}

				//  Is not zero only in case when it has been set before first call of GetDatabaseConnectionData
				if (m_loadedDatabases != 0)
					m_loadedDatabases--;
			}
		}

		/// <summary>
		/// Raise event to tell what database in added to the autocompletion cache
		/// </summary>
		/// <param name="item">Database info</param>
		private void RaiseLoadedDatabaseEvent(KeyValuePair<string, DatabaseConnectionData> item)
		{
			if (m_autoComplete.ProcessLoadedDatabase != null)
			{
				var connectionString = new SqlConnectionStringBuilder(item.Key);
				var objCount = item.Value.FullLoadWaitEvent.WaitOne(0) && item.Value.ScriptingHintDataSource != null
				               && item.Value.ScriptingHintDataSource.Scripting != null &&
				               item.Value.ScriptingHintDataSource.Scripting.Description != null
					               ? item.Value.ScriptingHintDataSource.Scripting.Objects.Count
					               : 0;
				m_autoComplete.ProcessLoadedDatabase(connectionString.DataSource, connectionString.InitialCatalog,
				                                   objCount);
			}
		}

		private Scripting.Scripting ReloadScripting(Scripting.Scripting scripting, bool loadSubObjects)
		{
			try
			{
				if (!loadSubObjects)
				{
					var stopWatch = new Stopwatch();
					FormattingLogger.Instance.Info("Load database objects list started");
					stopWatch.Start();
					scripting.ReloadObjectsList();
					stopWatch.Stop();
					var t = stopWatch.Elapsed;
					// Elapsed is formatted as hh:mm:ss.cc. For example, 1.234 s gives
					// "00:00:01.23".
					string time = string.Format("{0:00}:{1:00}:{2:00}.{3:00}",
						t.Hours, t.Minutes, t.Seconds, t.Milliseconds / 10);
					FormattingLogger.Instance.Info(time);
					FormattingLogger.Instance.Info("Load database objects list finished");
					Telemetry.Instance.FeatureClick("Loading database hints", "Loading database hints", 
													new Dictionary<string, string> { {"LoadingTime", time} });
				}
				else
				{
					ReloadOnDemandHelper.LoadAllSubObjects(scripting);
				}
			}
			catch (Exception exc)
			{
				// When the full object list fails, the light list is tried as a fallback. Its own
				// failure is only logged, so the original error is still the one reported.
				try
				{
					var stopWatch = new Stopwatch();
					FormattingLogger.Instance.Info("Load lite database objects list started");
					stopWatch.Start();
					scripting.ReloadObjectsListLight();
					stopWatch.Stop();
					var t = stopWatch.Elapsed;
					string time = string.Format("{0:00}:{1:00}:{2:00}.{3:00}",
						t.Hours, t.Minutes, t.Seconds, t.Milliseconds / 10);
					FormattingLogger.Instance.Info(time);
					FormattingLogger.Instance.Info("Load lite database list finished");
					Telemetry.Instance.FeatureClick("Loading lite database hints", "Loading lite database hints",
													 new Dictionary<string, string> { { "LoadingTime", time } });
				}
				catch (Exception ex)
				{
					FormattingLogger.Instance.Info("Reload lite object list exception ::" + ex);
					// When the light reload also fails, the caller gets null.
					scripting = null;
				}
				// An aborted thread gets null back without being reported as an autocomplete
				// error. The runtime re-raises the abort at the end of this catch block anyway.
				if (exc is ThreadAbortException)
				{
					return null;
				}
				// Throwing and catching at once wraps the failure in an AutocompleteException that
				// carries a stack trace before it is passed to ProcessAutoCompleteError.
				try
				{
					throw (new AutocompleteException(exc));
				}
				catch (AutocompleteException ex)
				{
					m_autoComplete.ProcessAutoCompleteError(ex);
				}
			}
			return scripting;
		}

		private void ScriptingOnOnInitProgress(string text, int step, int max, bool useLoop)
		{
			if (m_autoComplete.SetStatus != null)
			{
				m_autoComplete.SetStatus(text);
			}
		}

		/// <summary>
		/// Delete threads which are not alive anymore
		/// </summary>
		private void RemoveDeadThreads()
		{
			lock (m_aliveThreads)
			{
				// The index only advances when no item is removed, so no elements are skipped
				// during in-place removal.
				for (int i = 0; i < m_aliveThreads.Count; )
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

		/// <summary>
		/// Abort all alive threads
		/// </summary>
		private void AbortAllThreads()
		{
			lock (m_aliveThreads)
			{
				foreach (var thread in m_aliveThreads)
				{
					if (thread.IsAlive)
					{
						// Thread.Abort raises ThreadAbortException in the target. The loaders'
						// catch/finally blocks then set their events.
						thread.Abort();
					}
				}
				m_aliveThreads.Clear();
			}
		}

		/// <summary>
		/// Create and register thread.  
		/// </summary>
		/// <param name="start">Method which will start</param>
		/// <returns>Thread</returns>
		private Thread CreateThread(ParameterizedThreadStart start)
		{
			// Finished threads are removed on each creation, which stops the list from growing
			// without limit.
			RemoveDeadThreads();
			var result = new Thread(start);
			lock (m_aliveThreads)
			{
				m_aliveThreads.Add(result);
			}
			return result;
		} 
        #endregion
    }
}
