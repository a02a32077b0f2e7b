using SelsaRen.Common.Db;
using SelsaRen.Common.Formatting.Alerts;
using SelsaRen.Common.Formatting.Autocomplete.Exceptions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Snippets;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Object.ScriptsNested;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static SelsaRen.Common.GrammarParser.MsSQLTokens;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete
{
	public sealed partial class Autocomplete : IDisposable
	{
		#region Fields

		/// <summary>
		/// Schema assumed when a name gives none.
		/// </summary>
		internal const string DEFAULT_SCHEMA = "dbo";
		/// <summary>
		/// Part counts for a multi-part name: four parts reach the object, three the schema, two
		/// the database, one the server, and zero means no parts were given.
		/// </summary>
		internal const int OBJECT_NAME_PARTS_COUNT = 4;
		internal const int SCHEMA_NAME_PARTS_COUNT = 3;
		internal const int DATABASE_NAME_PARTS_COUNT = 2;
		internal const int SERVER_NAME_PARTS_COUNT = 1;
		internal const int ZERO_PARTS_COUNT = 0;

		private static HintDataSource s_globalVariables;
		private static HintDataSource s_systemFunctions;

		private static CustomHintDataSource s_sysTypes2000;
		private static CustomHintDataSource s_sysTypes2005;
		private static CustomHintDataSource s_sysTypes2008;

		private Location m_lastLocationForGeneratedHints;

		/// <summary>
		/// Holds one tab per key supplied by the host. Every read or write of this map goes through
		/// lock (m_tabs).
		/// </summary>
		private readonly Dictionary<object, BaseAutoCompleteTab> m_tabs = new Dictionary<object, BaseAutoCompleteTab>();
		private static readonly Dictionary<CaseType, CustomHintDataSource> s_writeKeywordHint = new Dictionary<CaseType, CustomHintDataSource>();
		private static readonly Dictionary<CaseType, CustomHintDataSource> s_hintsLimited = new Dictionary<CaseType, CustomHintDataSource>();
		private static readonly Dictionary<CaseType, CustomHintDataSource> s_hintsLimited2005 = new Dictionary<CaseType, CustomHintDataSource>();
		private static readonly Dictionary<CaseType, CustomHintDataSource> s_hints2000 = new Dictionary<CaseType, CustomHintDataSource>();
		private static readonly Dictionary<CaseType, CustomHintDataSource> s_hints2005 = new Dictionary<CaseType, CustomHintDataSource>();
		private static readonly Dictionary<CaseType, CustomHintDataSource> s_hints2008 = new Dictionary<CaseType, CustomHintDataSource>();
		private static readonly Dictionary<CaseType, CustomHintDataSource> s_hints2012 = new Dictionary<CaseType, CustomHintDataSource>();

		private readonly BitSet m_notAllowedTerminalsForAuto = new BitSet(new [] {
			40, 4, 5, 1
		});
		#endregion

		#region Properties

		/// <summary>
		/// CheckForUpdatesAtStartup is on unless the host replaces the options object.
		/// </summary>
		public AutocompleteOptions Options { get; set; } = new AutocompleteOptions() { CheckForUpdatesAtStartup = true };
		/// <summary>
		/// List of the <code>GlobalAlias</code> objects that contain all highlighted aliases
		/// </summary>
		public GlobalAliases GlobalAliases { get; } = new GlobalAliases();
		/// <summary>
		/// List of the loaded local and remote servers
		/// </summary>
		public List<LinkedServerObject> LinkedServers { get; set; } = new List<LinkedServerObject>();
		internal ConnectionStringManager ConnectionStringManager { get; } = new ConnectionStringManager();
		/// <summary>
		/// Provides common HintListProvider for easy function call
		/// </summary>
		public HintListProvider HintListProvider { get; } = new HintListProvider();

		/// <summary>
		/// Triggers when a tooltip is shown
		/// Used to hide intellisense tooltip and than reshow it because there is no good way of showing multiple tooltips
		/// </summary>
		public bool IsShowedToolTip { get; set; } = false;
		/// <summary>
		/// Triggers when alias is entered in dropdown list
		/// Used to show splash screen with load notices if cache should be loaded
		/// </summary>
		public ShowSplashScreen ShowSplashScreen { get; set; } = null;
		/// <summary>
		/// Triggers when alias is entered in dropdown list
		/// Used to set status in status bar when object is inserted from dropdown list
		/// </summary>
		public SetStatus SetStatus { get; set; } = null;
		/// <summary>
		/// Triggers when alias is entered in dropdown list
		/// Used to dismiss host intellisense dropdown box when autocomplete is using it
		/// </summary>
		public DismissHostIntelliSense DismissHostIntelliSense { get; set; } = null;
		/// <summary>
		/// Triggers when database object is inserted from the incomplete statement dropdown list
		/// Used to perform rollback of the incomplete statement
		/// </summary>
		public bool IsDatabaseObjectLocation { get; set; }
		/// <summary>
		/// Describes whether SSMS is using this instance of Autocomplete
		/// </summary>
		public static bool SharedScriptingMode { get; internal set; }
		/// <summary>
		/// Error processing action for hosting applications
		/// </summary>
		public ProcessError ProcessErrorAction { get; set; }
		/// <summary>
		/// Text area Get action for hosting applications
		/// </summary>
		public GetTextRangeHandler GetTextRange { get; set; }
		/// <summary>
		/// Text area Insert action for hosting applications
		/// </summary>
		public InsertTextRangeHandler InsertTextRange { get; set; }
		/// <summary>
		/// Text area Delete action for hosting applications
		/// </summary>
		public DeleteTextRangeHandler DeleteTextRange { get; set; }
		/// <summary>
		/// Snippet Insert action for hosting applications
		/// </summary>
		public InsertTextRangeHandler InsertSnippet { get; set; }
		/// <summary>
		/// Text area Select action for hosting applications
		/// </summary>
		public SelectTextRangeHandler SelectTextRange { get; set; }
		/// <summary>
		/// Text area highlight action for hosting applications
		/// </summary>
		public HighlightTextHandler HighlightText { get; set; }
		/// <summary>
		/// Text area highlight clear markers for hosting applications
		/// </summary>
		public ClearMarkersHandler ClearMarkers { get; set; }
		/// <summary>
		/// Alias credentials dialog handler
		/// </summary>
		public PromptForUserCredentialsHandler PromptForUserCred { get; set; }
		/// <summary>
		/// Returns handler of Host application to run some method when new credentials have being entered
		/// </summary>
		public NewCredentialsEnteredHandler NewCredentialsEntered { get; set; }
		/// <summary>
		/// Handler to perform credentials cleanup if linked server is reloaded
		/// </summary>
		public ClearCredentialsForLinkedServerHandler ClearCredentialsForLinkedServer { get; set; }
		/// <summary>
		/// Cursor shape change handler
		/// </summary>
		public SetCursorHandler SetCursor { get; set; }
		/// <summary>
		/// Returns Scripting needed for data sources
		/// </summary>
		[CLSCompliant(false)]
		public GetScripterObjectHandler GetScriptingObject { get; set; }
		/// <summary>
		/// Handler for opening the process spinner and informing user of the downloading progress
		/// </summary>
		public ProcessLoadedDatabaseHandler ProcessLoadedDatabase { get; set; }
		/// <summary>
		/// Handler for sending information to host application about the inserted snippet syntax
		/// </summary>
		public ProcessSnippetObjectHandler ProcessSnippetObject { get; set; }
		/// <summary>
		/// Manager for snippets that are imported in the syntax editor
		/// </summary>
		public SnippetsManager SnippetsManager { get; }
		/// <summary>
		/// Manager for alerts that are imported in the syntax editor
		/// </summary>
		public AlertsManager AlertsManager { get; }
		/// <summary>
		/// Currently selected snippet source
		/// </summary>
		public ISnippetSource SnippetSource { get; set; }

		/// <summary>
		/// Loaded once on first access and then shared as a static list by all instances.
		/// </summary>
		internal static HintDataSource GlobalVariables => s_globalVariables
			?? (s_globalVariables = SystemVariableHintHelper.LoadSystemVariables());

		/// <summary>
		/// Loaded lazily once and shared, like GlobalVariables.
		/// </summary>
		internal static HintDataSource SystemFunctions => s_systemFunctions
			?? (s_systemFunctions = SystemFunctionHintHelper.LoadSystemAggregates());

		internal HintDataSource Snippets => SnippetsManager.SnippetsHintDatasource;

		internal DatabaseConnectionManager DatabaseConnectionManager { get; }

		/// <summary>
		/// Built once on first use and shared by all instances. The 2005 and 2008 sets below hold
		/// only the types added in those versions, so a newer server's full type list has to
		/// combine them with this one.
		/// </summary>
		private static CustomHintDataSource SysTypes2000
		{
			get
			{
				if (s_sysTypes2000 == null)
				{
					s_sysTypes2000 = new CustomHintDataSource();
					s_sysTypes2000.Hints.Add(new SystemTypeHint("bigint", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("binary", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("bit", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("char", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("datetime", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("decimal", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("float", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("image", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("int", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("money", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("nchar", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("ntext", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("numeric", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("nvarchar", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("real", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("smalldatetime", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("smallint", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("smallmoney", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("sql_variant", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("sysname", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("text", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("timestamp", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("tinyint", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("uniqueidentifier", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("varbinary", s_sysTypes2000));
					s_sysTypes2000.Hints.Add(new SystemTypeHint("varchar", s_sysTypes2000));
				}

				return s_sysTypes2000;
			}
		}

		/// <summary>
		/// Holds only xml, the type added on top of the 2000 set.
		/// </summary>
		private static CustomHintDataSource SysTypes2005
		{
			get
			{
				if (s_sysTypes2005 == null)
				{
					s_sysTypes2005 = new CustomHintDataSource();
					s_sysTypes2005.Hints.Add(new SystemTypeHint("xml", s_sysTypes2005));
				}

				return s_sysTypes2005;
			}
		}

		/// <summary>
		/// Holds only the types added on top of the 2000 and 2005 sets.
		/// </summary>
		private static CustomHintDataSource SysTypes2008
		{
			get
			{
				if (s_sysTypes2008 == null)
				{
					s_sysTypes2008 = new CustomHintDataSource();
					s_sysTypes2008.Hints.Add(new SystemTypeHint("date", s_sysTypes2008));
					s_sysTypes2008.Hints.Add(new SystemTypeHint("time", s_sysTypes2008));
					s_sysTypes2008.Hints.Add(new SystemTypeHint("datetime2", s_sysTypes2008));
					s_sysTypes2008.Hints.Add(new SystemTypeHint("datetimeoffset", s_sysTypes2008));
					s_sysTypes2008.Hints.Add(new SystemTypeHint("hierarchyid", s_sysTypes2008));
					s_sysTypes2008.Hints.Add(new SystemTypeHint("geometry", s_sysTypes2008));
					s_sysTypes2008.Hints.Add(new SystemTypeHint("geography", s_sysTypes2008));
				}

				return s_sysTypes2008;
			}
		}

		private CustomHintDataSource TableHintsLimited
		{
			get
			{
				// The cache is static and keyed by keyword case, so every Autocomplete instance
				// shares one hint list per case type. The lock keeps two threads from both
				// building and adding the same key, which would make Dictionary.Add throw.
				lock (s_hintsLimited)
				{
					if (!s_hintsLimited.TryGetValue(Options.KeywordCaseType, out CustomHintDataSource customHintDataSource))
					{
						var keywords = new[] {
							"RepeatableRead", "RowLock", "Serializable", "TabLock", "TabLockX", "UpdLock",
							"FastFirstRow", "HoldLock", "PagLock", "ReadCommitted"
						};

						// The keywords are converted to the configured case before the hints are
						// built, so each cached list holds its case type's spelling. For example,
						// once for upper case and once for lower case gives two separate entries.
						ConvertKeywordArrayToKeywordCase(keywords);

						customHintDataSource = new CustomHintDataSource();
						foreach (string keyword in keywords)
						{
							customHintDataSource.Hints.Add(new KeywordHint(keyword, customHintDataSource));
						}

						s_hintsLimited.Add(Options.KeywordCaseType, customHintDataSource);
					}

					return customHintDataSource;
				}
			}
		}

		/// <summary>
		/// Holds the table hints in addition to the limited set, keyed by keyword case like the
		/// other lists.
		/// </summary>
		private CustomHintDataSource TableHintsLimited2005
		{
			get
			{
				lock (s_hintsLimited2005)
				{
					if (!s_hintsLimited2005.TryGetValue(Options.KeywordCaseType, out CustomHintDataSource customHintList))
					{
						var keywords = new[] {
							"KeepIdentity", "KeepDefaults", "Ignore_Constraints", "Ignore_Triggers", "NoWait", "ReadCommittedLock", "ReadPast",
							"XLock"
						};

						ConvertKeywordArrayToKeywordCase(keywords);

						customHintList = new CustomHintDataSource();
						foreach (string keyword in keywords)
						{
							customHintList.Hints.Add(new KeywordHint(keyword, customHintList));
						}

						s_hintsLimited2005.Add(Options.KeywordCaseType, customHintList);
					}

					return customHintList;
				}
			}
		}

		private CustomHintDataSource TableHints2000
		{
			get
			{
				lock (s_hints2000)
				{
					if (!s_hints2000.TryGetValue(Options.KeywordCaseType, out CustomHintDataSource customHintDatasource))
					{
						// Entries such as "Index (index_value)" are inserted as whole hint text,
						// including the placeholder in parentheses.
						var keywords = new[] {
							"NoExpand Index (index_value)", "Index (index_value)", "FastFirstRow", "HoldLock", "NoLock", "PagLock", "ReadCommitted",
							"ReadPast", "ReadUncommitted", "RepeatableRead", "RowLock", "Serializable", "TabLock", "TabLockX",
							"UpdLock", "XLock"
						};

						ConvertKeywordArrayToKeywordCase(keywords);

						customHintDatasource = new CustomHintDataSource();
						foreach (string keyword in keywords)
						{
							customHintDatasource.Hints.Add(new KeywordHint(keyword, customHintDatasource));
						}

						s_hints2000.Add(Options.KeywordCaseType, customHintDatasource);
					}

					return customHintDatasource;
				}
			}
		}

		private CustomHintDataSource TableHints2005
		{
			get
			{
				lock (s_hints2005)
				{
					if (!s_hints2005.TryGetValue(Options.KeywordCaseType, out CustomHintDataSource customHintDatasource))
					{
						var keywords = new[] {
							"NoWait", "ReadCommittedLock"
						};

						ConvertKeywordArrayToKeywordCase(keywords);

						customHintDatasource = new CustomHintDataSource();
						foreach (string keyword in keywords)
						{
							customHintDatasource.Hints.Add(new KeywordHint(keyword, customHintDatasource));
						}

						s_hints2005.Add(Options.KeywordCaseType, customHintDatasource);
					}

					return customHintDatasource;
				}
			}
		}

		private CustomHintDataSource TableHints2008
		{
			get
			{
				lock (s_hints2008)
				{
					if (!s_hints2008.TryGetValue(Options.KeywordCaseType, out CustomHintDataSource customHintDatasource))
					{
						var keywords = new[] {
							"ForceSeek", "ForceScan"
						};

						ConvertKeywordArrayToKeywordCase(keywords);

						customHintDatasource = new CustomHintDataSource();
						foreach (string keyword in keywords)
						{
							customHintDatasource.Hints.Add(new KeywordHint(keyword, customHintDatasource));
						}

						s_hints2008.Add(Options.KeywordCaseType, customHintDatasource);
					}

					return customHintDatasource;
				}
			}
		}

		private CustomHintDataSource TableHints2012
		{
			get
			{
				lock (s_hints2012)
				{
					if (!s_hints2012.TryGetValue(Options.KeywordCaseType, out CustomHintDataSource customHintDatasource))
					{
						var keywords = new[] {
							"Spatial_Window_Max_Cells"
						};

						ConvertKeywordArrayToKeywordCase(keywords);

						customHintDatasource = new CustomHintDataSource();
						foreach (string keyword in keywords)
						{
							customHintDatasource.Hints.Add(new KeywordHint(keyword, customHintDatasource));
						}

						s_hints2012.Add(Options.KeywordCaseType, customHintDatasource);
					}

					return customHintDatasource;
				}
			}
		}

		private CustomHintDataSource WriteKeywordHint
		{
			get
			{
				// Like the table hint lists, the result is cached per keyword case type, but built
				// with WriteKeywordHint instead of KeywordHint.
				if (!s_writeKeywordHint.TryGetValue(Options.KeywordCaseType, out CustomHintDataSource customHintDatasource))
				{
					customHintDatasource = new CustomHintDataSource();

					var keywords = new[] {
						"Write"
					};

					ConvertKeywordArrayToKeywordCase(keywords);

					foreach (string keyword in keywords)
					{
						customHintDatasource.Hints.Add(new WriteKeywordHint(keyword, customHintDatasource));
					}

					s_writeKeywordHint.Add(Options.KeywordCaseType, customHintDatasource);
				}

				return customHintDatasource;
			}
		}

		#endregion

		#region Methods

		public Autocomplete()
		{
			// The connection manager is given this instance and the shared connection string
			// store, so both refer to the same string store that ResetCache and LoadCache use.
			DatabaseConnectionManager = new DatabaseConnectionManager(ConnectionStringManager, this);
			SnippetsManager = new SnippetsManager();
			AlertsManager = new AlertsManager();
		}

		/// <summary>
		/// Adds a tab
		/// </summary>
		/// <param name="key">Optional unique key to represent this tab</param>
		/// <param name="connectionString">Connection string used by this tab</param>
		public void AddTab(object key, string connectionString)
		{
			lock (m_tabs)
			{
				// For a new key, Create runs before Initialize and the tab is added only after
				// both, so other callers never see a half-built tab under this key. For an
				// existing key, only the connection is recreated and the tab is not initialized
				// again.
				if (!m_tabs.TryGetValue(key, out BaseAutoCompleteTab tab))
				{
					tab = CreateTab(key);
					tab.Create(connectionString);
					tab.Initialize();
					m_tabs.Add(key, tab);
				}
				else
				{
					tab.Create(connectionString);
				}
			}
		}

		/// <summary>
		/// Removes a tab
		/// </summary>
		/// <param name="key">Tab key</param>
		public void RemoveTab(object key)
		{
			// The tab is looked up before the lock and disposed after it is released, so Dispose
			// never runs while m_tabs is locked; a key that is not present only leads to a no-op
			// remove.
			var tab = GetTab(key);

			lock (m_tabs)
			{
				m_tabs.Remove(key);
			}

			tab?.Dispose();
		}

		/// <summary>
		/// Destroys all tabs
		/// </summary>
		public void FreeTabs()
		{
			// Every tab is disposed while the lock is held, and the map is emptied afterwards, so
			// no key is left pointing at a disposed tab.
			lock (m_tabs)
			{
				foreach (var tab in m_tabs)
				{
					tab.Value.Dispose();
				}

				m_tabs.Clear();
			}
		}

		/// <summary>
		/// Gets all keys
		/// </summary>
		/// <returns>ReadOnlyCollection of current tab keys</returns>
		public ReadOnlyCollection<object> GetAllKeys()
		{
			var keys = new List<object>();

			lock (m_tabs)
			{
				// The keys are copied under the lock, so the returned collection is a snapshot and
				// later tab changes do not alter it.
				keys.AddRange(m_tabs.Select(tab => tab.Key));
			}

			return new ReadOnlyCollection<object>(keys);
		}

		/// <summary>
		/// Clean up on using Autocomplete assemblies
		/// </summary>
		public void DisposeContexts()
		{
			ParserContextHelper.DisposeContexts();
		}

		/// <summary>
		/// Changes connection for tab by key
		/// </summary>
		/// <param name="key">Tab key</param>
		/// <param name="connectionString">New connection string</param>
		public void ChangeConnection(object key, string connectionString)
		{
			lock (m_tabs)
			{
				if (!m_tabs.TryGetValue(key, out BaseAutoCompleteTab tab))
				{
					// Unlike AddTab, a new tab is initialized and added to m_tabs before Create
					// runs with the connection string. An existing tab goes through
					// ChangeConnection instead of Create.
					tab = CreateTab(key);
					tab.Initialize();
					m_tabs.Add(key, tab);
					tab.Create(connectionString);
				}
				else
				{
					tab.ChangeConnection(connectionString);
				}
			}
		}

		/// <summary>
		/// Gets current connection string for tab by key
		/// </summary>
		/// <param name="tabKey">Tab key</param>
		public string GetConnectionString(object tabKey)
		{
			return GetTab(tabKey).CurrentConnection;
		}

		public string GetUseDatabase(object tabKey)
		{
			var tab = GetTab(tabKey);
			// The USE database is resolved at the location where hints were last generated, not at
			// a location passed in by the caller.
			return tab.GetUseDatabase(m_lastLocationForGeneratedHints);
		}

		public void ChangeTextProcess(object tabKey, Location deleteStartLocation, Location deleteEndLocation, Location insertStartLocation, Location insertEndLocation)
		{
			var tab = GetTab(tabKey);

			if (tab != null)
			{
				tab.ChangeTextProcess(deleteStartLocation, deleteEndLocation, insertStartLocation, insertEndLocation);
			}
		}

		public void ChangeTextProcess(object tabKey)
		{
			var tab = GetTab(tabKey);

			tab?.ChangeTextProcess();
		}

		/// <summary>
		/// <para>Resets all cached object lists and all created scripter connections.</para>
		/// <para>Use this when objects from linked server are dropped and created again, without SSMS restart.</para>
		/// </summary>
		public void ResetCache()
		{
			ResetCache(null, null);
		}

		/// <summary>
		/// <para>Resets cached object lists and all created scripter connections for specified linked server and database.</para>
		/// <para>Use this method or overloaded one without parameters when objects from linked server are dropped and created again, without SSMS restart.</para>
		/// </summary>
		[CLSCompliant(false)]
		public void ResetCache(string server, string database)
		{
			if (DatabaseConnectionManager != null)
			{
				DatabaseConnectionManager.Clear(server, database);
			}

			// The connection string store is cleared only on a full reset, when both server and
			// database are null or empty; a reset scoped to one server or database clears just the
			// connection manager's data for it.
			if (ConnectionStringManager != null && string.IsNullOrEmpty(server) && string.IsNullOrEmpty(database))
			{
				ConnectionStringManager.Clear();
			}
		}

		/// <summary>
		/// Loads cache for specified server and database.
		/// <para>Any database or cache loading while Autocomplete is connected will lead to performance loss.</para>
		/// </summary>
		public void LoadCache(string server, string database, int progresSplashCounter = 0)
		{
			// Both server and database are required; with either missing, nothing is loaded and no
			// error is raised.
			if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database))
			{
				return;
			}

			if (ConnectionStringManager != null)
			{
				// A server and database pair with no stored connection string is skipped silently,
				// so only pairs already known to the connection string manager can be loaded.
				string connectionString = ConnectionStringManager.GetConnectionString(server, database);
				if (string.IsNullOrEmpty(connectionString))
				{
					return;
				}

				// Queue the object loading
				var builder = new Microsoft.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
				// The database name passed on is the Initial Catalog from the stored connection
				// string, not the database argument. LoadingTypes.None queues the load;
				// progresSplashCounter is handed through unchanged.
				DatabaseConnectionManager.GetDatabaseConnectionData(connectionString, builder.InitialCatalog, DatabaseConnectionManager.LoadingTypes.None, progresSplashCounter);
			}
		}

		public void PreloadCache(string connectionString, string serverName, string databaseName)
		{
			// Queue a scripting object parsing
			DatabaseConnectionManager.GetDatabaseDescription(connectionString, databaseName);
			LoadCache(serverName, databaseName);
		}

		/// <summary>
		/// Tests connection
		/// </summary>
		/// <param name="server">Server name</param>
		/// <param name="database">Database name</param>
		public bool TestConnection(string server, string database)
		{
			// Returns false rather than throwing for a missing server or database, a missing
			// manager, or a pair with no stored connection string; only a resolved connection
			// string is actually tested.
			if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database))
			{
				return false;
			}

			if (ConnectionStringManager == null)
			{
				return false;
			}

			string conString = ConnectionStringManager.GetConnectionString(server, database);
			if (string.IsNullOrEmpty(conString))
			{
				return false;
			}

			return SqlHelper.TestConnection(conString);
		}

		public void ReloadHintsFromScripter(string server, string database)
		{
			// Reloading from the scripter depends on the host having supplied GetScriptingObject;
			// without it the call does nothing.
			if (GetScriptingObject != null && DatabaseConnectionManager != null)
			{
				DatabaseConnectionManager.ReloadHintsFromScripter(server, database);
			}
		}

		/// <summary>
		/// <para>Returns scripting engine for host application.</para>
		/// <para>Any database loading while engine is being queried will lead to performance loss.</para>
		/// </summary>
		/// <param name="session">Connection info</param>
		/// <param name="scripter">Scripting reference reloaded at its loading status</param>
		public void GetScriptingObjectFromEngine(MsSQLConnectionInfo session, ref Scripting.Scripting scripter)
		{
			Scripting.Scripting scripting = DatabaseConnectionManager.ReturnScriptingObjectForTheDatabase(session.ServerName, session.DatabaseName);

			// The cached scripting object for the server and database is preferred; only when
			// there is none is the object list loaded through the connection data, and scripter is
			// overwritten only when one of the two yields a result.
			scripting = scripting ?? DatabaseConnectionManager.GetDatabaseConnectionData(session.ConnectionString, session.DatabaseName, DatabaseConnectionManager.LoadingTypes.ObjectList).ScriptingHintDataSource.Scripting as Scripting.Scripting;
			if (scripting != null)
			{
				scripter = scripting;
			}
		}

		/// <summary>
		/// <para>Destroying and creating new connections and getting scripting objects from scripting engine</para>
		/// <para>Any database loading while engine is being queried will lead to performance loss.</para>
		/// </summary>
		/// <param name="sqlObjects">List of all sql objects</param>
		/// <param name="sqlSubobjects">List of all sql subobjects </param>
		/// <param name="session">Connection info</param>
		/// <param name="scripter">Scripting reference reloaded at its loading status</param>
		public void GetScriptingObjectFromEngine(ref List<SqlObject> sqlObjects, ref List<SqlSubObject> sqlSubobjects, MsSQLConnectionInfo session, ref Scripting.Scripting scripter)
		{
			// Both lists are cleared before anything else, so when no scripting object can be
			// found the caller gets empty lists rather than stale entries from an earlier call;
			// the scripter reference is then left as passed in.
			sqlObjects.Clear();
			sqlSubobjects.Clear();

			Scripting.Scripting scripting = DatabaseConnectionManager.ReturnScriptingObjectForTheDatabase(session.ServerName, session.DatabaseName);

			// Same lookup order as the single-scripter overload: cached scripting object first,
			// then loading the object list from the session's connection string.
			scripting = scripting ?? DatabaseConnectionManager.GetDatabaseConnectionData(session.ConnectionString, session.DatabaseName, DatabaseConnectionManager.LoadingTypes.ObjectList).ScriptingHintDataSource.Scripting as Scripting.Scripting;
			if (scripting != null)
			{
				scripter = scripting;

				// System objects are left out of the objects list, and the two loops below skip
				// the columns and parameters of system tables and procedures too.
				sqlObjects.AddRange(scripting.Objects.Cast<SqlObject>().Where(obj => !obj.IsSystemObject));

				// Table columns are reloaded before the tables are walked, so the Columns
				// collections read below reflect the current subobject list.
				scripting.ReloadSubObjectsList(SqlSubObjectClass.Column);

				foreach (SqlTable table in scripting.Tables)
				{
					if (!table.IsSystemObject)
					{
						foreach (SqlSubObject subobject in table.Columns)
						{
							sqlSubobjects.Add(subobject);
						}
					}
				}

				// Procedure parameters get the same reload before the procedures are walked; the
				// cast to SqlCommentedObject is what exposes Parameters here.
				scripting.ReloadSubObjectsList(SqlSubObjectClass.Parameter);

				foreach (SqlProcedure proc in scripting.Procedures)
				{
					if (!proc.IsSystemObject)
					{
						foreach (SqlParameter subobject in ((SqlCommentedObject)proc).Parameters)
						{
							sqlSubobjects.Add(subobject);
						}
					}
				}
			}
		}
		#endregion
	}
}
