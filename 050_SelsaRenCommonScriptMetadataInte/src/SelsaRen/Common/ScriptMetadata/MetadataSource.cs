/*
 * Builds database metadata from T-SQL scripts rather than from a live server, and serves it
 * through the IMetadataSource members. A constructor queues the sources: script text, file paths
 * or a stream. TryConnect parses the sources in order with the shared parser. A per-statement
 * callback walks each parse tree and sends every recognised nonterminal to the loader registered
 * for its grammar symbol index. The loaders write into a DataObjectsStore, which this class
 * creates for each load and shares with them, along with file and object counters that record
 * script order; after loading, dependent objects may be fetched through GetObjectScript, and
 * PostProcess and PostProcessMetadata copy results onto a scripting model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Loaders;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Search;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using DataObjectReader = SelsaRen.Common.ScriptMetadata.Internal.DataObjectReader;

namespace SelsaRen.Common.ScriptMetadata
{
	/// <summary>
	///  This class is used to collect all metadata from SQL script(s). 
	///  File, single instance of the script and stream with script are supported as script sources.
	/// </summary>
	public class MetadataSource : IMetadataSource
	{
		// Grammar symbol indexes
		private const int STerminatorSemicolon = 25;
		/// <summary>
		/// Each constant is compared with a token's Symbol.Index, so its value must equal the index
		/// the parser's grammar gives that symbol. A mismatch sends a statement to no loader, or to
		/// the wrong one, without any error.
		/// </summary>
		private const int NtColumnCreateTableOptions = 547;
		private const int NtGo = 792;
		private const int NtCreateUniquePrimaryConstraintWithName = 1165;
		private const int NtAlterRole = 1658;
		private const int NtAlterAssembly = 1660;
		private const int NtAuthorizationStatement = 1665;
		private const int NtAlterCertificate = 1668;
		private const int NtAlterCredential = 1670;
		private const int ALterDatabaseTerminatingClause = 1679;
		private const int NtAlterDdlTrigger = 1680;
		private const int NtAlterDmlTrigger = 1681;
		private const int NtAlterFulltextCatalog = 1692;
		private const int NtAlterFulltextIndex = 1693;
		private const int NtAlterFulltextStoplist = 1694;
		private const int NtAlterFunction = 1695;
		private const int NtAlterIndex = 1697;
		private const int NtAlterMessageType = 1701;
		private const int NtAlterPartitionFunction = 1702;
		private const int NtAlterPartitionScheme = 1703;
		private const int NtAlterProcedure = 1704;
		private const int NtAlterQueue = 1707;
		private const int NtAlterRemoteServiceBinding = 1710;
		private const int NtAlterUser = 1713;
		private const int NtAlterRoute = 1714;
		private const int NtAlterSchema = 1715;
		private const int NtAlterSearchPropertyList = 1716;
		private const int NtAlterSequence = 1721;
		private const int NtAlterService = 1732;
		private const int NtCreateTableSimple = 1739;
		private const int NtAlterLogin = 1742;
		private const int NtCreateView = 1743;
		private const int NtAlterXmlSchemaCollection = 1745;
		private const int NtBlockOperatorNoSubquery = 1812;
		private const int NtCollFieldDefWithFunction = 1895;
		private const int NtCollFieldDefWithComputed = 1896;
		private const int NtTableForeignKeyConstraint = 1898;
		private const int NtCreateCheckConstraintWithName = 1907;
		private const int NtAggregate = 1921;
		private const int NtCreateRole = 1922;
		private const int NtCreateAssembly = 1923;
		private const int NtCreateAsymmetricKey = 1924;
		private const int NtCreateCertificate = 1927;
		private const int NtCreateOnlyColumnstoreIndex = 1930;
		private const int NtCreateContract = 1931;
		private const int NtCreateCredential = 1932;
		/// <summary>
		/// This symbol is routed to the SQL 2016 loader, while NtCreateRule below goes to
		/// RuleLoader.
		/// </summary>
		private const int NtCreateRule2016 = 1938;
		private const int CreateOrAlterDatabaseQuery = 1939;
		private const int NtCreateDdlTrigger = 1940;
		private const int NtCreateDefault = 1941;
		private const int NtCreateDmlTrigger = 1942;
		private const int NtCreateEventNotification = 1947;
		private const int NtCreateExternalDataSource = 1949;
		private const int NtCreateExternalFileFormat = 1950;
		private const int NtCreateSecurityPolicy = 1952;
		private const int NtAlterTable = 1953;
		private const int NtCreateFulltextCatalog = 1954;
		private const int NtCreateFulltextIndex = 1955;
		private const int NtCreateFulltextStoplist = 1956;
		private const int NtCreateFunction = 1957;
		private const int NtCreateIndex = 1959;
		private const int NtCreateMessageType = 1965;
		private const int NtCreatePartitionFunction = 1972;
		private const int NtCreatePartitionScheme = 1973;
		private const int NtCreateOrAlterProcedure = 1974;
		private const int NtCreateQueue = 1975;
		private const int NtCreateRemoteServiceBinding = 1978;
		private const int NtCreateUser = 1980;
		private const int NtCreateRoute = 1981;
		private const int NtCreateRule = 1982;
		private const int NtCreateSchema = 1983;
		private const int NtCreateSearchPropertyList = 1984;
		private const int NtCreateAlterEncrypted = 1986;
		private const int NtAlterSecurityPolicy = 1988;
		private const int NtCreateSequence = 1989;
		private const int NtCreateService = 1997;
		private const int NtCreateSpatialIndex = 1998;
		private const int NtCreateStatistics = 1999;
		private const int NtCreateSymmetricKey = 2000;
		private const int NtCreateSynonym = 2001;
		private const int NtCreateTable = 2002;
		private const int NtCreateTypeExternal = 2003;
		private const int NtCreateLogin = 2004;
		private const int NtCreateViewWithBodyBlock = 2005;
		private const int NtCreateXmlIndex = 2007;
		private const int NtCreateXmlSchemaCollection = 2008;
		private const int NtColumnGenericDefaultWithName = 2130;
		private const int NtApplyStatement = 2132;
		private const int NtEnableDisableTriggerSql = 2134;
		private const int SimpleDropCeremonyComplement = 2153;
		private const int NtTriggerAlterStatement = 2158;
		private const int NtExecute = 2203;
		private const int NtExecuteSql = 2204;
		private const int NtBatch = 2278;
		private const int NtApplyPermission = 2283;
		private const int NtBlockOperator = 2310;
		private const int NtQueryClause = 2478;
		private const int NtSqlQuery = 2485;
		private const int NtApplyRoleCommand = 2547;
		private const int NtSelectStatementSet = 2568;
		private const int NtSet = 2595;
		private const int NtAlterTableAlterColumn = 2642;
		private const int NtFunctionColumnDef = 2644;
		private const int NtColumnDefCreateTable = 2645;
		private const int NtColumnSetDefForAdd = 2649;
		private const int NtTableConstraintForFunction = 2652;
		private const int NtTableConstraintAlterTable = 2653;
		private const int NtAlterForeignKey = 2659;
		private const int NtTableIndexDefTable = 2667;
		private const int NtCreateType = 2685;
		private const int BlockTableAliasList = 2706;
		private const int NtUpdateStatisticsStatement = 2714;
		private const int NtBlockOperatorOptional = 2732;

		/// <summary>
		/// Created anew by each TryConnect that actually loads, so it is null until the first load.
		/// The reader properties and the loaders all read through it, so they need TryConnect or
		/// one of the Fill methods to have run first.
		/// </summary>
		internal DataObjectsStore DataObjectsStore { get; private set; }

		/// <summary>
		/// Script positions of indexed objects in load order, filled by AddObjectIndex and read by
		/// PostProcess.
		/// </summary>
		private readonly List<ObjectIndexItem> m_objectItems = new List<ObjectIndexItem>();

		/// <summary>
		/// Full path of the file now being parsed. It is an empty string for string sources, stream
		/// sources and fetched dependent scripts, and it is reset at the start of every source.
		/// </summary>
		internal string CurrentScriptName { get; private set; }

		/// <summary>
		/// Sources in the order they will be parsed; this order decides the FileIndex each source
		/// receives.
		/// </summary>
		private readonly List<ScriptSource> m_sqlScripts = new List<ScriptSource>();

		/// <summary>
		/// Occurs when checking whether the operation should be cancelled.
		/// </summary>
		public event OnCheckCancel OnCheckCancel;

		/// <summary>
		/// Describes the single virtual database. Initialize fills in defaults, and its
		/// IsCaseInsensitive flag drives every name comparison in this class.
		/// </summary>
		public DbDescription Description { get; } = new DbDescription();

		/// <summary>
		/// Chooses how ScriptSource.GetScript produces the script text.
		/// </summary>
		private enum ScriptSourceType
		{
			String,     // SQL scripts added as string arrays
			File,      // SQL scripts added as file path names
			Stream      // SQL scripts added as streams
		}

		/// <summary>
		/// Set only after all sources, and any dependent objects, have loaded without an exception;
		/// once it is true, TryConnect and the Fill methods return without parsing again.
		/// </summary>
		private bool m_isLoaded;


		/// <summary>
		/// The argument is the script text itself, which ScriptSource keeps in Name.
		/// </summary>
		public MetadataSource(string sqlScript)
		{
			m_sqlScripts.Add(new ScriptSource(sqlScript, ScriptSourceType.String));
			Initialize();
		}

		/// <summary>
		/// The sequence is enumerated once, here. Files are not opened until TryConnect runs, so a
		/// missing path only surfaces during loading.
		/// </summary>
		public MetadataSource(IEnumerable<string> files)
		{
			if (files == null)
			{
				throw new ArgumentNullException(nameof(files));
			}

			foreach (var fileName in files)
			{
				m_sqlScripts.Add(new ScriptSource(fileName, ScriptSourceType.File));
			}

			Initialize();
		}

		/// <summary>
		/// The stream is read to its end and disposed on the first load, so it cannot feed a second
		/// one.
		/// </summary>
		public MetadataSource(Stream stream)
		{
			m_sqlScripts.Add(new ScriptSource(stream));
			Initialize();
		}

		/// <summary>
		/// 1-based ordinal of the source being loaded. It stays 0 until InitializeFileIndex runs,
		/// and AddObjectIndex records nothing while it is 0.
		/// </summary>
		internal int FileIndex { get; set; }

		/// <summary>
		/// 1-based position of the next indexed object within the current source; it goes back to 1
		/// for every new source.
		/// </summary>
		internal int ObjectIndex { get; set; }

		/// <summary>
		/// Wraps one queued source. For a String source, Name holds the script text; for a File
		/// source, it holds the path.
		/// </summary>
		private class ScriptSource
		{
			internal ScriptSource(string inName, ScriptSourceType inScriptSourceType)
			{
				Name = inName;
				ScriptSourceType = inScriptSourceType;
			}
			/// <summary>
			/// A stream source has no Name, so CurrentScriptName ends up empty for it.
			/// </summary>
			internal ScriptSource(Stream inStream)
			{
				m_stream = inStream;
				ScriptSourceType = ScriptSourceType.Stream;
			}

			public string Name { get; }

			private readonly Stream m_stream;

			public ScriptSourceType ScriptSourceType { get; }

			/// <summary>
			/// Returns the whole script as one string; an enum value outside the three members
			/// falls through to an empty script.
			/// </summary>
			internal string GetScript()
			{
				switch (ScriptSourceType)
				{
					case ScriptSourceType.String:
						return Name;
					case ScriptSourceType.File:
						// Reads the entire file at once, and any I/O exception propagates to the
						// caller.
						using (var file = new StreamReader(Name))
						{
							return file.ReadToEnd();
						}
					case ScriptSourceType.Stream:
						// Disposing the reader also disposes the wrapped stream, so a second call
						// on the same source would fail.
						using (var file = new StreamReader(m_stream))
						{
							return file.ReadToEnd();
						}
					default:
						return string.Empty;
				}
			}
		}

		/// <summary>
		/// Sets fixed defaults, because scripts carry no server information: case-insensitive
		/// naming, a dbo owner, and fixed version numbers. With ServerVersion 140, which is above
		/// 90, TablesColumns picks the 2016 column set.
		/// </summary>
		private void Initialize()
		{

			Description.Id = 1;
			Description.Collation = "SQL_Latin1_General_CP1_CI_AS";
			// Local time at construction, not the time of the load.
			Description.DateCreated = DateTime.Now;
			Description.IsCaseInsensitive = true;
			Description.Name = "DefaultDb";
			Description.Owner = "dbo";
			Description.ServerCaseSensitivity = "MIXED";
			Description.ServerName = "DefaultServer";
			Description.Version = 120;
			Description.ServerVersion = 140;
			IncludeScriptFilenameInError = true;
		}

		/// <summary>
		/// Try to connect to the metadata source and retrieve database objects.
		/// </summary>
		public bool TryConnect()
		{
			// An empty source list is the only case that returns false. Parse errors go into the
			// store, and exceptions propagate to the caller.
			if (m_sqlScripts.Count == 0)
			{
				return false;
			}

			var errors = new List<ParserError>();

			// A finished load is reused as it is.
			if (m_isLoaded)
			{
				return true;
			}

			// Ids restart for every fresh load, and this happens before the store that uses them
			// is created.
			GeneratingHelper.ResetIds();

			DataObjectsStore = new DataObjectsStore(this);

			try
			{
				// Initialize parsers.
				ParserList.Instance.GetParser();
				// Loaders must exist before any parsing starts, because the statement callback
				// looks them up for every statement.
				InitializeLoaders();
				InitializeFileIndex();
				foreach (var source in m_sqlScripts)
				{
					// Cancellation is checked once per top-level source, not within a source. The
					// result is ignored, so a handler can stop the load only by throwing, and the
					// finally block below still runs.
					CheckCancel();
					LoadObjectsFromSource(source, errors);
					// Each source gets its own FileIndex. After two files FileIndex is 3, and
					// every dependent object loaded below shares that value.
					IncrementFileIndex();
				}
				// Dependent objects are fetched only when a GetObjectScript callback has been
				// supplied.
				if (GetObjectScript != null)
				{
					LoadingDependentObjects(errors);
				}

				m_isLoaded = true;
			}
			finally
			{
				// Runs even when loading throws or is cancelled, so whatever was loaded is still
				// linked and exported. In that case m_isLoaded stays false, and a later call
				// starts over with a new store.
				DataObjectsStore.ResolvedLink();
				DataObjectsStore.ExportToMetadataSource();
				// Loaders exist only during a load; after this line, the GetLoaderForToken
				// overloads would dereference null.
				Loaders = null;
				// Forces a full collection once the loaders are released.
				System.GC.Collect();
			}

			return true;
		}

		/// <summary>
		/// Terminal tokens return false without a lookup, since only nonterminals are registered.
		/// </summary>
		internal bool GetLoaderForToken(Token token, out ILoader loader)
		{
			loader = null;

			return token.IsNonterminal && Loaders.TryGetValue(token.Symbol.Index, out loader);
		}
		/// <summary>
		/// Looks up by raw symbol index, for callers that already know it.
		/// </summary>
		internal bool GetLoaderForToken(int tokenId, out ILoader loader)
		{
			return Loaders.TryGetValue(tokenId, out loader);
		}
		/// <summary>
		/// Returns null when no loader is registered for the index.
		/// </summary>
		internal ILoader GetLoaderForToken(int tokenId)
		{
			return Loaders.TryGetValue(tokenId, out var loader) ? loader : null;
		}

		/// <summary>
		/// Keyed by grammar symbol index; null outside TryConnect.
		/// </summary>
		internal Dictionary<int, ILoader> Loaders { get; private set; }

		/// <summary>
		/// Registers one loader per handled symbol. Some instances are shared by several keys: the
		/// table loader serves create, simple create and alter table. Others are built separately
		/// for each key, such as the two ViewLoaders. Each key may appear only once, because the
		/// collection initializer calls Add, and a duplicate would throw ArgumentException at the
		/// start of every load.
		/// </summary>
		private void InitializeLoaders()
		{
			var tableLoader = new TableLoader(this);
			var schemaLoader = new SchemaLoader(this);
			var xmlSchemaCollectionLoader = new XmlSchemaCollectionLoader(this);
			var foreignKeyLoader = new ForeignKeyLoader(this);
			var fulltextCatalogLoader = new FulltextCatalogLoader(this);
			var fullTextIndexLoader = new FullTextIndexLoader(this);
			var fulltextStopListLoader = new FulltextStopListLoader(this);
			var statisticsLoader = new StatisticsLoader(this);
			var procedureLoader = new ProcedureLoader(this);
			var credentialLoader = new CredentialLoader(this);
			var functionLoader = new FunctionLoader(this);
			var principalLoader = new PrincipalLoader(this);
			var indexLoader = new IndexLoader(this);
			var routeLoader = new RouteLoader(this);
			var permissionLoader = new PermissionLoader(this);
			var queueLoader = new QueueLoader(this);
			var databaseLoader = new DatabaseLoader(this);
			ILoader blockOperatorLoader = new BlockOperatorLoader(this);
			var enableDisableTriggerLoader = new EnableDisableTriggerLoader(this);
			var searchPropertyListLoader = new SearchPropertyListLoader(this);
			var sql2016Loader = new Sql2016Loader(this);

			Loaders = new Dictionary<int, ILoader>
					  {
						  // SET
						  {NtSet, new SetLoader(this)},

						  // Table
						  {NtCreateTable, tableLoader},
						  {NtCreateTableSimple, tableLoader},
						  {NtAlterTable, tableLoader},

						  // Table Type
						  {NtCreateType, new TableTypeLoader(this)},

						  // Schema
						  {NtCreateSchema, schemaLoader},
						  {NtAlterSchema, schemaLoader},

						  // XML Schema Collection
						  {NtCreateXmlSchemaCollection, xmlSchemaCollectionLoader},
						  {NtAlterXmlSchemaCollection, xmlSchemaCollectionLoader},

						  // Types
						  {NtCreateTypeExternal, new TypeLoader(this)},

						  // View
						  {NtCreateViewWithBodyBlock, new ViewLoader(this)},
						  {NtCreateView, new ViewLoader(this)},

						  // Synonym
						  {NtCreateSynonym, new SynonymLoader(this)},

						  // Symmetric Key
						  {NtCreateSymmetricKey, new SymmetricKeyLoader(this)},

						  // Asymmetric Key
						  {NtCreateAsymmetricKey, new AsymmetricKeyLoader(this)},

						  // Assembly
						  {NtCreateAssembly, new AssemblyLoader(this)},
						  {NtAlterAssembly, new AssemblyLoader(this)},

						  // Foreign Key Constraint
						  {NtAlterForeignKey, foreignKeyLoader},
						  {NtTableForeignKeyConstraint, foreignKeyLoader},

						  // FullTextCatalog
						  {NtCreateFulltextCatalog, fulltextCatalogLoader},
						  {NtAlterFulltextCatalog, fulltextCatalogLoader},

						  // FulltextIndex
						  {NtCreateFulltextIndex, fullTextIndexLoader},
						  {NtAlterFulltextIndex, fullTextIndexLoader},

						  // FulltextStopList
						  {NtCreateFulltextStoplist, fulltextStopListLoader},
						  {NtAlterFulltextStoplist, fulltextStopListLoader},

						  // Statistics
						  {NtCreateStatistics, statisticsLoader},
						  {NtUpdateStatisticsStatement, statisticsLoader},

						  // Procedures
						  {NtCreateOrAlterProcedure, procedureLoader},
						  {NtAlterProcedure, procedureLoader},

						  // Credential
						  {NtCreateCredential, credentialLoader},
						  {NtAlterCredential, credentialLoader},

						  // FunctionLoader
						  {NtCreateFunction, functionLoader},
						  {NtAlterFunction, functionLoader},

						  // PrincipalLoader
						  {NtCreateUser, principalLoader},
						  {NtAlterUser, principalLoader},
						  {NtCreateRole, principalLoader},
						  {NtAlterRole, principalLoader},
						  {NtCreateLogin, principalLoader},
						  {NtAlterLogin, principalLoader},

						  // CERTIFICATE
						  {NtCreateCertificate, new CertificateLoader(this)},
						  {NtAlterCertificate, new CertificateLoader(this)},

						  // AGGREGATE
						  {NtAggregate, new AggregateLoader(this)},

						  // DML Trigger
						  {NtCreateDmlTrigger, new DMLTriggerLoader(this)},
						  {NtAlterDmlTrigger, new DMLTriggerLoader(this)},

						  // DDL Trigger
						  {NtCreateDdlTrigger, new DDLTriggerLoader(this)},
						  {NtAlterDdlTrigger, new DDLTriggerLoader(this)},

						  // Table Simple Column Loader
						  {NtColumnDefCreateTable, new TableSimpleColumnLoader(this)},

						  // Table Xml Column Set Loader
						  {NtColumnSetDefForAdd, new TableXmlColumnSetLoader(this)},

						  // Table Computed Column Loader
						  {NtCollFieldDefWithComputed, new TableComputedColumnLoader(this)},

						  // Function Computed Column Loader
						  {NtCollFieldDefWithFunction, new FunctionComputedColumnLoader(this)},


						  // Alter Column Loader
						  {NtAlterTableAlterColumn, new TableAlterColumnLoader(this)},

						  // Function Column Definition
						  {NtFunctionColumnDef, new FunctionColumnDefinitionLoader(this)},

						  // Default Loader
						  {NtCreateDefault, new DefaultLoader(this)},

						  // Rule Loader
						  {NtCreateRule, new RuleLoader(this)},

						  // Table Constraint Loader
						  {NtTableConstraintAlterTable, new TableConstraintLoader(this)},

						  // Table Constraint For Function Loader
						  {NtTableConstraintForFunction, new TableConstrainForFunctionLoader(this)},

						  // Check Constraint Loader
						  {NtCreateCheckConstraintWithName, new CheckConstraintLoader(this)},

						  // Default Constraint Loader
						  {NtColumnCreateTableOptions, new DefaultConstraintLoader(this)},
						  {NtColumnGenericDefaultWithName, new DefaultConstraintLoader(this)},

						  // Unique/Primary Constraint Loader
						  {NtCreateUniquePrimaryConstraintWithName, new PrimaryUniqueConstraintLoader(this)},

						  // Index From Table Loader
						  {NtTableIndexDefTable, new TableIndexLoader(this)},

						  // Xml Index Loader
						  {NtCreateXmlIndex, new XmlIndexLoader(this)},

						  // IndexLoader
						  {NtCreateIndex, indexLoader},
						  {NtAlterIndex, indexLoader},

						  // Spatial Index Loader
						  {NtCreateSpatialIndex, new SpatialIndexLoader(this)},

						  // Columnstore index Loader
						  {NtCreateOnlyColumnstoreIndex, new ColumnstoreIndexLoader(this)},

						  // Partition Function Loader
						  {NtCreatePartitionFunction, new PartitionFunctionLoader(this)},
						  {NtAlterPartitionFunction, new PartitionFunctionLoader(this)},

						  // Partition Scheme Loader
						  {NtCreatePartitionScheme, new PartitionSchemeLoader(this)},
						  {NtAlterPartitionScheme, new PartitionSchemeLoader(this)},

						  // Message Type Loader
						  {NtCreateMessageType, new MessageTypeLoader(this)},
						  {NtAlterMessageType, new MessageTypeLoader(this)},

						  // Execute Loader
						  {NtExecute, new ExecuteLoader(this)},
						  {NtExecuteSql, new ExecuteSqlLoader(this)},

						  // Routes Loader
						  {NtCreateRoute, routeLoader},
						  {NtAlterRoute, routeLoader},

						  // Permissions Loader
						  {NtApplyPermission, permissionLoader},
						  {NtApplyStatement, permissionLoader},
						  {NtApplyRoleCommand, permissionLoader},

						  // Contract Loader
						  {NtCreateContract, new ContractLoader(this)},

						  // Queue Loader
						  {NtCreateQueue, queueLoader},
						  {NtAlterQueue, queueLoader},

						  // Remote Service Binding Loader
						  {NtCreateRemoteServiceBinding, new RemoteServiceBindingLoader(this)},
						  {NtAlterRemoteServiceBinding, new RemoteServiceBindingLoader(this)},

						  // Database Loader
						  {CreateOrAlterDatabaseQuery, databaseLoader},
						  {ALterDatabaseTerminatingClause, databaseLoader},

						  // Service Loader
						  {NtCreateService, new ServiceLoader(this)},
						  {NtAlterService, new ServiceLoader(this)},

						  // Event Notification Loader
						  {NtCreateEventNotification, new EventNotificationLoader(this)},

						  // BlockOperatorLoader
						  {NtBlockOperator, blockOperatorLoader},
						  {NtBlockOperatorOptional, blockOperatorLoader},
						  {NtBlockOperatorNoSubquery, blockOperatorLoader},
						  {BlockTableAliasList, blockOperatorLoader},

						  // Drop statement Loader
						  {SimpleDropCeremonyComplement, new DropStatementLoader(this)},

						  // Enable or Disable Trigger Loader
						  {NtTriggerAlterStatement, enableDisableTriggerLoader},
						  {NtEnableDisableTriggerSql, enableDisableTriggerLoader},

						  // Authorization Loader
						  {NtAuthorizationStatement, new AuthorizationLoader(this)},

						  // Sequence Loader
						  {NtCreateSequence, new SequenceLoader(this)},
						  {NtAlterSequence, new SequenceLoader(this)},

						  // SearchPropertyList Loader
						  {NtCreateSearchPropertyList, searchPropertyListLoader},
						  {NtAlterSearchPropertyList, searchPropertyListLoader},

						  // SelectVariableSet
						  {NtSelectStatementSet, new SelectVariableSetLoader(this)},

						  // External data source Loader
						  {NtCreateExternalDataSource, new ExternalDataSourceLoader(this)},

						  // External file format Loader
						  {NtCreateExternalFileFormat, new ExternalFileFormatLoader(this)},

						  // SQL 2016
						  {NtCreateAlterEncrypted, sql2016Loader},
						  {NtCreateRule2016, sql2016Loader},
						  {NtCreateSecurityPolicy, sql2016Loader},
						  {NtAlterSecurityPolicy, sql2016Loader},

					  };
		}

		/// <summary>
		/// Called after each source. ObjectIndex restarts, so object order numbers count within a
		/// source.
		/// </summary>
		internal void IncrementFileIndex()
		{
			FileIndex++;
			ObjectIndex = 1;
		}

		/// <summary>
		/// Both counters start at 1, which also allows AddObjectIndex to record objects.
		/// </summary>
		internal void InitializeFileIndex()
		{
			FileIndex = 1;
			ObjectIndex = 1;
		}

		/// <summary>
		/// Loads scripts for objects that the loaded code refers to but no source defined. Each
		/// pass reads the store's current dependent objects and fetches a script for every one not
		/// yet tried. A fetched script is parsed like a string source and may add new dependencies,
		/// so passes repeat until one pass tries nothing new. Example: a view needs table T, and T
		/// needs type X; pass one loads T, pass two loads X, and pass three finds nothing untried
		/// and stops.
		/// </summary>
		private void LoadingDependentObjects(List<ParserError> errors)
		{
			var loadedObjects = new SortedCollection<DependentObject>();
			var missedObjects = new SortedCollection<DependentObject>();
			bool loaded = false;
			// Matches names the same way EqualsString does, following the database's case setting.
			var stringComparer = Description.IsCaseInsensitive ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
			var comparer = new DependentObjectEqualityComparer();
			// Missed objects are matched with a separately configured comparer.
			var missedObjectsComparer = new DependentObjectEqualityComparer(true);
			while (!loaded)
			{
				// Read again on every pass, because parsing fetched scripts can add entries.
				var dependentObjects = DataObjectsStore.GetDependentObjects();
				// The pass counts as final unless an untried object turns up.
				loaded = true;
				foreach (var dependentObject in dependentObjects)
				{
					// Set before the FindItem calls, so the lookups use the case rule.
					dependentObject.Comparer = stringComparer;
					// Once an object has been tried, it sits in one of the two collections, so
					// each object is requested at most once.
					if (loadedObjects.FindItem(dependentObject, comparer) == null
						&& missedObjects.FindItem(dependentObject, missedObjectsComparer) == null)
					{
						loaded = false;
						var strScript = this.GetObjectScript(
							dependentObject.ObjClass, dependentObject.Schema, dependentObject.Name);
						// A null or empty script counts as a miss, and a missed object is never
						// requested again.
						if (!string.IsNullOrEmpty(strScript))
						{
							LoadObjectsFromSource(new ScriptSource(strScript, ScriptSourceType.String), errors);
							loadedObjects.Add(dependentObject);
						}
						else
						{
							missedObjects.Add(dependentObject);
						}
					}
				}
			}
		}

		/// <summary>
		/// Parses one source, sending each statement to StatementActionHandler, and then stores
		/// every error that Parse returned, with a "Parsing errors:" prefix. Only the parser's
		/// BaseException is caught and stored; other exceptions, such as a missing file, propagate
		/// to TryConnect after the finally block has run.
		/// </summary>
		private void LoadObjectsFromSource(ScriptSource source, List<ParserError> errors)
		{
			try
			{
				// Only file sources get a name for error reporting, and it is the absolute path.
				CurrentScriptName = source.ScriptSourceType == ScriptSourceType.File ? Path.GetFullPath(source.Name) : "";
				// Each source starts as if no GO came before it.
				DataObjectsStore.PreviousGo = false;
				// Rebinding the parameter keeps the returned errors local to this call, so the
				// caller's list does not grow; if Parse throws, the finally loop walks the
				// caller's list instead.
				errors = new List<ParserError>(ParserList.Instance.Parse(source.GetScript(), StatementActionHandler));
			}
			catch (SelsaRen.Common.GrammarParser.Exceptions.BaseException ex)
			{
				DataObjectsStore.SaveError("Parsing errors: " + ex.Message);
			}
			finally
			{
				foreach (var err in errors)
				{
					DataObjectsStore.SaveError($"Parsing errors: {err}");
				}
			}
		}

		/// <summary>
		/// Parser callback invoked for each statement. A parsed statement root is walked for
		/// metadata; otherwise the failing statement's text is stored as an error.
		/// </summary>
		private void StatementActionHandler(ParserState action, Location location, NonterminalToken statementRoot, string errorStatement)
		{
			if (statementRoot != null)
			{
				ReloadMetadata(statementRoot);
				return;
			}

			DataObjectsStore.SaveError(errorStatement);
		}

		private void CheckCancel()
		{
			// Raised only when a handler is attached; with no handler, loading never stops early.
			OnCheckCancel?.Invoke();
		}

		/// <summary>
		/// Walks the children of a top-level query node and ignores roots of any other symbol. A
		/// batch child marks a GO, clears batch-scoped variables and completes the pending body
		/// object. A query clause made only of semicolons is appended to that body, and any other
		/// clause ends the body and goes to a loader. Children of other symbols fall through the
		/// switch untouched.
		/// </summary>
		internal void ReloadMetadata(NonterminalToken root)
		{
			if (root.Symbol.Index != NtSqlQuery)
			{
				return;
			}
			var len = root.Tokens.Length;
			for (var i = 0; i < len; i++)
			{
				var query = root.Tokens[i].AsNonterminal;
				switch (query.Symbol.Index)
				{
					case NtBatch:
						DataObjectsStore.PreviousGo = true;
						// Variables declared in one batch do not carry past GO.
						DataObjectsStore.Variables.Clear();
						// The object whose body is being collected receives the batch text up to
						// the GO token. The whitespace and comments in front of GO are kept, but
						// GO itself is not, and collection then stops.
						if (DataObjectsStore.LatestBodyObject != null)
						{
							var sb = new StringBuilder();
							for (var j = 0; j < query.Tokens.Length; j++)
							{
								var token = query.Tokens[j];
								if (token.Symbol.Index == NtGo)
								{
									sb.Append(token.PrecedingGarbageText);
									break;
								}

								sb.Append(token.TextWithGarbage);
							}

							// Appends using the invariant culture, so the result does not depend
							// on machine settings.
							DataObjectsStore.LatestBodyObject.Definition = string.Format(CultureInfo.InvariantCulture, "{0}{1}",
								DataObjectsStore.LatestBodyObject.Definition, sb);
							DataObjectsStore.LatestBodyObject = null;
						}
						break;
					case NtQueryClause:
						// A stray ";" after a body still belongs to that body's definition, for
						// example the terminator after a procedure's last statement.
						if (IsSemicolonQuery(query))
						{
							if (DataObjectsStore.LatestBodyObject != null)
							{
								DataObjectsStore.LatestBodyObject.Definition = string.Format(CultureInfo.InvariantCulture, "{0}{1}",
									DataObjectsStore.LatestBodyObject.Definition, query.TextWithGarbage);
							}
						}
						else
						{
							// Any real statement ends body collection before its own loader may
							// start a new body.
							DataObjectsStore.LatestBodyObject = null;
							ReloadOperator(query);
						}
						DataObjectsStore.PreviousGo = false;
						break;
				}
			}
		}

		/// <summary>
		/// Returns true when every child is a comment or a semicolon terminator; a clause with no
		/// children also returns true.
		/// </summary>
		private static bool IsSemicolonQuery(NonterminalToken token)
		{
			var len = token.Tokens.Length;
			for (var i = 0; i < len; i++)
			{
				if (!(token.Tokens[i] is CommentToken) && token.Tokens[i].Symbol.Index != STerminatorSemicolon)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Goes down through nested query clauses to the innermost one found, then dispatches that
		/// clause's first non-comment child. The loop always runs at least once, because the cursor
		/// starts at the root, and it stops when FindToken finds no further query clause under the
		/// current root.
		/// </summary>
		internal void ReloadOperator(NonterminalToken root)
		{
			if (root == null)
			{
				return;
			}

			var operatorToken = (Token)root;
			while (operatorToken != null)
			{
				operatorToken = ParsedTreeHelper.FindToken(root, NtQueryClause, false);

				if (operatorToken != null)
				{
					root = operatorToken.AsNonterminal;
				}
			}

			// The cast yields null when the first child is a terminal, and ReloadToken ignores
			// null.
			var token = ParsedTreeHelper.GetFirstChildSkipComments(root) as NonterminalToken;
			ReloadToken(token);
		}

		/// <summary>
		/// Dispatch only: a token without a registered loader is skipped with no error.
		/// </summary>
		private void ReloadToken(NonterminalToken token)
		{
			if (token == null)
			{
				return;
			}

			if (GetLoaderForToken(token, out var loader))
			{
				Debug.Assert(loader != null, "loader != null");
				loader.LoadObject(token);
			}
		}

		/// <summary>
		/// Records the source and in-source position of objects whose class has any of the listed
		/// flag bits set, so PostProcess can later give them script order. ObjectIndex moves
		/// forward only for recorded objects. If the first file defines table A and then view B,
		/// they are stored as (1,1) and (1,2), and the first object of the second file is stored as
		/// (2,1).
		/// </summary>
		internal void AddObjectIndex(DataObject dataObject)
		{
			// FileIndex is 0 only before InitializeFileIndex has run, so objects created outside a
			// load are not indexed.
			if (FileIndex == 0)
				return;
			if ((dataObject.ObjectClass & SqlTypes.Function) > 0
				|| (dataObject.ObjectClass & SqlTypes.View) > 0
				|| (dataObject.ObjectClass & SqlTypes.Table) > 0
				|| (dataObject.ObjectClass & SqlTypes.Procedure) > 0
				|| (dataObject.ObjectClass & SqlTypes.Default) > 0
				|| (dataObject.ObjectClass & SqlTypes.Rule) > 0
				|| (dataObject.ObjectClass & SqlTypes.Trigger) > 0
				|| (dataObject.ObjectClass & SqlTypes.Synonym) > 0
				|| (dataObject.ObjectClass & SqlTypes.DdlTrigger) > 0
				|| (dataObject.ObjectClass & SqlTypes.Queue) > 0
				|| (dataObject.ObjectClass & SqlTypes.Principal) > 0
				|| (dataObject.ObjectClass & SqlTypes.DataSpace) > 0
				|| (dataObject.ObjectClass & SqlTypes.Assembly) > 0
				|| (dataObject.ObjectClass & SqlTypes.DataType) > 0
				|| (dataObject.ObjectClass & SqlTypes.SymmetricKey) > 0
				|| (dataObject.ObjectClass & SqlTypes.AsymmetricKey) > 0
				|| (dataObject.ObjectClass & SqlTypes.XmlSchemaCollection) > 0
				|| (dataObject.ObjectClass & SqlTypes.Synonym) > 0
				|| (dataObject.ObjectClass & SqlTypes.FulltextCatalog) > 0
				|| (dataObject.ObjectClass & SqlTypes.PartitionFunction) > 0
				|| (dataObject.ObjectClass & SqlTypes.DdlTrigger) > 0
				|| (dataObject.ObjectClass & SqlTypes.MessageType) > 0
				|| (dataObject.ObjectClass & SqlTypes.Credential) > 0
				|| (dataObject.ObjectClass & SqlTypes.Queue) > 0
				|| (dataObject.ObjectClass & SqlTypes.Contract) > 0
				|| (dataObject.ObjectClass & SqlTypes.EventNotification) > 0
				|| (dataObject.ObjectClass & SqlTypes.Service) > 0
				|| (dataObject.ObjectClass & SqlTypes.Route) > 0
				|| (dataObject.ObjectClass & SqlTypes.RemoteServiceBinding) > 0
				|| (dataObject.ObjectClass & SqlTypes.Certificate) > 0
				|| (dataObject.ObjectClass & SqlTypes.Schema) > 0
				|| (dataObject.ObjectClass & SqlTypes.Sequence) > 0
				|| (dataObject.ObjectClass & SqlTypes.SearchPropertyList) > 0)

			{
				// Stores the class and id rather than the object, so PostProcess matches by id
				// within a class.
				m_objectItems.Add(new ObjectIndexItem(dataObject.ObjectClass, dataObject.Id, FileIndex, ObjectIndex));
				ObjectIndex++;
			}

		}

		/// <summary>
		/// Copies each recorded script position onto the matching object of the scripting model.
		/// Objects are first bucketed by class and id. A recorded item is skipped when
		/// GeneralHelper.TypeTransform has no entry for its class, when the bucket or id is absent,
		/// or when the object is not a SqlObject.
		/// </summary>
		public void PostProcess(IScripting scripting)
		{
			if (scripting == null)
			{
				// A null argument raises ArgumentException carrying the parameter name as its
				// message, not ArgumentNullException.
				throw new ArgumentException(nameof(scripting));
			}

			var objects = new Dictionary<SqlObjClass, Dictionary<int, ISqlObject>>();
			AddToQuickSearch(objects, scripting.Objects);

			foreach (var dataObject in m_objectItems)
			{
				SqlObjClass type;
				if (GeneralHelper.TypeTransform.TryGetValue(dataObject.ObjectType, out type))
				{
					if (objects.TryGetValue(type, out var typeObjects))
					{
						if (typeObjects.TryGetValue(dataObject.ObjectId, out var item))
						{
							if (item is SqlObject sqlObject)
							{
								// ScriptIndex takes the source ordinal, and ObjectOrderNumber the
								// position within that source.
								sqlObject.ScriptIndex = dataObject.FileIndex;
								sqlObject.ObjectOrderNumber = dataObject.ObjectIndex;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Buckets objects by class, then by id. Constraint and UserJob objects share the DataType
		/// bucket, so their ids must not collide with data type ids. The current bucket is reused
		/// while consecutive items share a class, which saves a lookup; a repeated id within one
		/// bucket makes Dictionary.Add throw ArgumentException.
		/// </summary>
		private void AddToQuickSearch(Dictionary<SqlObjClass, Dictionary<int, ISqlObject>> data, IObjectsCollection objectsCollection)
		{
			Dictionary<int, ISqlObject> dictionary = null;
			var currentType = SqlObjClass.None;
			foreach (var item in objectsCollection)
			{

				var types = item.ObjectClass;
				if (types == SqlObjClass.Constraint || types == SqlObjClass.UserJob)
				{
					types = SqlObjClass.DataType;
				}
				if (currentType != types)
				{
					if (!data.TryGetValue(types, out dictionary))
					{
						dictionary = new Dictionary<int, ISqlObject>();
						data.Add(types, dictionary);
					}

					currentType = types;
				}

				// Leading items whose class is None are skipped, because currentType starts as
				// None and no bucket has been chosen yet.
				dictionary?.Add(item.Id, item);
			}
		}

		/// <summary>
		/// Gives tables that have HasBlobs set, but no image filegroup, the database's default
		/// filegroup, unless that default is a FILESTREAM group. A filegroup that is not a
		/// Sql2008FileGroup counts as non-FILESTREAM. When several qualify, the last one wins; when
		/// none do, the tables are left as they are.
		/// </summary>
		public void PostProcessMetadata(IScripting scripting)
		{
			SqlFileGroup defaultFileGroup = null;
			foreach (var fileGroup in scripting.FileGroups)
			{
				var fg = fileGroup as Sql2008FileGroup;
				if (fileGroup.IsDefault)
				{
					// A failed cast yields null, which the coalesce turns into false, so such a
					// default filegroup is accepted.
					if (!(fg?.IsFileStream ?? false))
					{
						defaultFileGroup = fileGroup;
					}
				}

			}
			if (defaultFileGroup == null)
			{
				return;
			}

			foreach (var table in scripting.Tables)
			{
				// All three checks must hold, so a table that already has an image filegroup id or
				// object keeps it.
				if (table.FileGroupImage == null && table.FileGroupImageId == 0 && table.HasBlobs == true)
				{
					table.FileGroupImageId = defaultFileGroup.Id;
					table.FileGroupImage = defaultFileGroup;
				}
			}

		}

		/// <summary>
		/// Two names match only when both the name and the schema match under the case rule from
		/// Description.
		/// </summary>
		internal bool EqualsObjectName(ObjectName name1, ObjectName name2)
		{
			return EqualsString(name1.Name, name2.Name) && EqualsString(name1.SchemaName, name2.SchemaName);
		}

		internal bool EqualsString(string s1, string s2)
		{
			// Uses StringHelper's case-insensitive comparison when the database is
			// case-insensitive, and ordinal equality otherwise.
			return Description.IsCaseInsensitive ? StringHelper.CaseInsensitiveCompareString(s1, s2) == 0 : s1 == s2;
		}

		public bool IncludeScriptFilenameInError { get; set; }

		/// <summary>
		/// Occurs when invalid SQL syntax has been found.
		/// </summary>
		public OnParseError OnParseError { get; set; }

		/// <summary>
		/// Object class filter; not used when loading from SQL scripts.
		/// </summary>
		public SqlObjClass ObjectClassFilter
		{
			get
			{
				return SqlObjClass.None;
			}
			set
			{
				// Assigned values are discarded, so the getter keeps returning None.
				_ = value;
			}
		}

		/// <summary>
		/// Objects filter; not used when loading from SQL scripts.
		/// </summary>
		public ISqlObject[] ObjectsFilter
		{
			get
			{
				return null;
			}
			set
			{
				// Assigned values are discarded, so the getter keeps returning null.
				_ = value;
			}
		}

		/// <summary>
		/// Specifies if currently active user is dbo.
		/// </summary>
		public bool IsDbo => true;

		/// <summary>
		/// Specifies if metadata should be retrieved offline (from file).
		/// </summary>
		public bool IsOffline => false;

		/// <summary>
		/// Specific server name
		/// </summary>
		public string ServerName => Description.ServerName;

		/// <summary>
		/// Specific version
		/// </summary>
		public int DbVersion => Description.Version;

		/// <summary>
		/// Specific version
		/// </summary>
		public int ServerVersion => Description.ServerVersion;

		/// <summary>
		/// Specify server case sensitive
		/// </summary>
		public string ServerCase => Description.ServerCaseSensitivity;

		/// <summary>
		/// Specific Database name
		/// </summary>
		public string DbName => Description.Name;


		/// <summary>
		/// It's useless in offline mode.
		/// </summary>
		public DbDataReader DatabaseInfo
		{
			get
			{
				return null;
			}
			set
			{
				// Assigned values are discarded, so the getter keeps returning null.
				_ = value;
			}
		}

		/// <summary>
		/// Each read returns a new one-element array around the same Description instance.
		/// </summary>
		public DbDescription[] Databases => new[] { Description };

		/// <summary>
		/// Specifies the query format when SQL scripts are generated.
		/// </summary>
		public IScriptFormatProvider FormatProvider { get; set; }

		//It's useless in offline mode
		public string CurrentUser => "dbo";

		/// <summary>
		/// No server supplies a database GUID, so this is Guid.Empty.
		/// </summary>
		public Guid DbGuid => Guid.Empty;

		public void CloseConnection()
		{
			//It's useless in offline mode
		}

		/// <summary>
		/// Loads metadata from the SQL scripts if it is not loaded yet.
		/// </summary>
		public void FillDataTables()
		{
			// The three Fill methods share this guard, so whichever runs first performs the single
			// load.
			if (!m_isLoaded)
			{
				TryConnect();
			}
		}

		/// <summary>
		/// Loads metadata from the SQL scripts if it is not loaded yet. See available properties.
		/// </summary>
		public void FillMetadata()
		{
			if (!m_isLoaded)
			{
				TryConnect();
			}
		}

		/// <summary>
		/// Loads metadata about all objects from the SQL scripts if it is not loaded yet.
		/// </summary>
		public void FillObjectsList()
		{
			if (!m_isLoaded)
			{
				TryConnect();
			}
		}

		/// <summary>
		/// Specifies whether to use a decrypt functionality.
		/// </summary>
		public bool UseDecrypt { get; set; }

		/// <summary>
		/// Specifies if statements is SQL 2005.
		/// </summary>
		public bool IsSql2005 => false;

		/// <summary>
		/// Specifies if statements is SQL 2008 .
		/// </summary>
		public bool IsSql2008 => false;

		/// <summary>
		/// Specifies if statements is SQL 2012.
		/// </summary>
		public bool IsSql2012 => true;

		/// Allow to specify an external Decryption provider
		//Not needed in offline mode
		public Decry.Decryptor Decryptor => null;

		/// <summary>
		/// Specifies whether to use a decrypt functionality for SQL 2005 objects in the table DataObjects 
		/// </summary>
		public bool UseDecrypt2005 { get; set; }


		/// <summary>
		/// Callback that returns the script of an object given its class, schema and name. When it
		/// is set, TryConnect uses it after all sources to load dependent objects, and a null or
		/// empty result marks that object as missing.
		/// </summary>
		public GetObjectScript GetObjectScript { get; set; }

		#region IMetadataSource Members

		/// <summary>
		/// Columns of Assembly table.
		/// </summary>
		public DbDataReader Assemblies => new DataObjectReader((new Assemblies2008()).Columns, DataObjectsStore.Assemblies, SaveDataEnum.assemblies);

		/// <summary>
		/// Columns of AssemblyFile table.
		/// </summary>
		public DbDataReader AssembliesFiles => new DataObjectReader((new AssemblyFiles2005()).Columns, DataObjectsStore.AssembliesFiles, SaveDataEnum.assembliesFiles);

		/// <summary>
		/// Columns of AssemblyModule table.
		/// </summary>
		public DbDataReader AssemblyModules => new DataObjectReader((new AssemblyModules2005()).Columns, DataObjectsStore.AssemblyModules, SaveDataEnum.assemblyModules);

		/// <summary>
		/// Columns of AsymmetricKey table.
		/// </summary>
		public DbDataReader AsymmetricKeys => new DataObjectReader((new AsymmetricKeys2008()).Columns, DataObjectsStore.AsymmetricKeys, SaveDataEnum.asymmetricKeys);

		/// <summary>
		/// Columns of CDCColumns table.
		/// </summary>
		public DbDataReader CDCColumns => new DataObjectReader((new CDCColumns2008()).Columns, DataObjectsStore.CdcColumns, SaveDataEnum.cdcColumns);

		/// <summary>
		/// Columns of CDCTable table.
		/// </summary>
		public DbDataReader CDCTables => new DataObjectReader((new CDCTables2008()).Columns, DataObjectsStore.CdcTables, SaveDataEnum.cdcTables);

		/// <summary>
		/// Columns of Certificate table.
		/// </summary>
		public DbDataReader Certificates => new DataObjectReader((new Certificates2005()).Columns, DataObjectsStore.Certificates, SaveDataEnum.certificates);

		/// <summary>
		/// Columns of CheckConstraints table.
		/// </summary>
		public DbDataReader CheckConstraints => new DataObjectReader((new CheckConstraints2005()).Columns, DataObjectsStore.CheckConstraints, SaveDataEnum.checkConstraints);

		/// <summary>
		/// Columns of Contracts table.
		/// </summary>
		public DbDataReader Contracts => new DataObjectReader((new Contracts2005()).Columns, DataObjectsStore.Contracts, SaveDataEnum.contracts);

		/// <summary>
		/// Columns of ContractsMessageUsages table.
		/// </summary>
		public DbDataReader ContractsMessageUsages => new DataObjectReader((new ContractMessageUsages2005()).Columns, DataObjectsStore.ContractsMessageUsages, SaveDataEnum.contractsMessageUsages);

		/// <summary>
		/// Columns of Credentials table.
		/// </summary>
		public DbDataReader Credentials => new DataObjectReader((new Credentials2008()).Columns, DataObjectsStore.Credentials, SaveDataEnum.credentials);

		/// <summary>
		/// Columns of DatabaseScopedCredential table.
		/// </summary>
		public DbDataReader DatabaseScopedCredentials => new DataObjectReader((new DatabaseScopedCredential2016()).Columns, DataObjectsStore.DatabaseScopedCredentials, SaveDataEnum.databaseScopedCredentials);

		/// <summary>
		/// Columns of DataSpaces table.
		/// </summary>
		public DbDataReader DataSpaces => new DataObjectReader((new DataSpaces2005()).Columns, DataObjectsStore.DataSpaces, SaveDataEnum.dataSpaces);

		/// <summary>
		/// Columns of DdlTriggers table.
		/// </summary>
		public DbDataReader DdlTriggers => new DataObjectReader((new DdlTriggers2005()).Columns, DataObjectsStore.DdlTrigger, SaveDataEnum.ddlTriggers);

		/// <summary>
		/// Columns of DefaultConstraints table.
		/// </summary>
		public DbDataReader DefaultConstraints => new DataObjectReader((new DefaultConstraints2005()).Columns, DataObjectsStore.DefaultConstraints, SaveDataEnum.defaultConstraints);

		/// <summary>
		/// Columns of EncryptedObjects table.
		/// </summary>
		public DbDataReader EncryptedObjects => new DataObjectReader((new EncryptedObjects2005()).Columns, DataObjectsStore.ObjectsBodies, SaveDataEnum.encryptedObjects);

		/// <summary>
		/// Columns of EncryptedObjectsBodies table.
		/// </summary>
		public DbDataReader EncryptedObjectsBodies => new DataObjectReader((new BodiesEncrypted2000()).Columns, DataObjectsStore.EncryptedObjectsBodies, SaveDataEnum.encryptedObjectsBodies);

		/// <summary>
		/// Columns of EventNotifications table.
		/// </summary>
		public DbDataReader EventNotifications => new DataObjectReader((new EventNotifications2005()).Columns, DataObjectsStore.EventNotifications, SaveDataEnum.eventNotifications);

		/// <summary>
		/// Columns of EventTypesForNotifications table.
		/// </summary>
		public DbDataReader EventTypesForNotifications => new DataObjectReader((new EventTypesForNotifications2005()).Columns, DataObjectsStore.EventTypesForNotifications, SaveDataEnum.eventTypesForNotifications);

		/// <summary>
		/// Columns of ExtendedProperties table.
		/// </summary>
		public DbDataReader ExtendedProperties => new DataObjectReader((new ExtendedProperties2005()).Columns, DataObjectsStore.ExtendedProperties, SaveDataEnum.extendedProperties);

		/// <summary>
		/// Columns of ExternalDataSources table.
		/// </summary>
		public DbDataReader ExternalDataSources => new DataObjectReader((new ExternalDataSources2016()).Columns, DataObjectsStore.ExternalDataSources, SaveDataEnum.externalDataSources);

		/// <summary>
		/// Columns of ExternalFileFormats table.
		/// </summary>
		public DbDataReader ExternalFileFormats => new DataObjectReader((new ExternalFileFormats2016()).Columns, DataObjectsStore.ExternalFileFormats, SaveDataEnum.externalFileFormats);

		/// <summary>
		/// Columns of ExternalResourcePoolAffinities table.
		/// </summary>
		public DbDataReader ExternalResourcePoolAffinities => new DataObjectReader((new ExternalResourcePoolAffinity2016()).Columns, DataObjectsStore.ExternalResourcePoolAffinities, SaveDataEnum.externalResourcePoolAffinities);

		/// <summary>
		/// Columns of ExternalResourcePools table.
		/// </summary>
		public DbDataReader ExternalResourcePools => new DataObjectReader((new ExternalResourcePool2016()).Columns, DataObjectsStore.ExternalResourcePools, SaveDataEnum.externalResourcePools);

		/// <summary>
		/// Columns of Filegroups table.
		/// </summary>
		public DbDataReader Filegroups => new DataObjectReader((new Filegroups2000()).Columns, DataObjectsStore.Filegroups, SaveDataEnum.filegroups);

		/// <summary>
		/// Columns of Files table.
		/// </summary>
		public DbDataReader Files => new DataObjectReader((new Files2000()).Columns, DataObjectsStore.Files, SaveDataEnum.files);

		/// <summary>
		/// Columns of FileTablesList table.
		/// </summary>
		public DbDataReader FileTablesList => new DataObjectReader((new FileTablesList2012()).Columns, DataObjectsStore.Tables, SaveDataEnum.fileTablesList);

		/// <summary>
		/// Columns of ForeignKeysColumns table.
		/// </summary>
		public DbDataReader ForeignKeysColumns => new DataObjectReader((new ForeignKeysColumns2005()).Columns, DataObjectsStore.ForeignKeysColumns, SaveDataEnum.foreignKeysColumns);

		/// <summary>
		/// Columns of FullTextCatalogs table.
		/// </summary>
		public DbDataReader FullTextCatalogs => new DataObjectReader((new FulltextCatalogs2005()).Columns, DataObjectsStore.FullTextCatalogs, SaveDataEnum.fullTextCatalogs);

		/// <summary>
		/// Columns of FullTextIndexes table.
		/// </summary>
		public DbDataReader FullTextIndexes => new DataObjectReader((new FulltextIndexes2012()).Columns, DataObjectsStore.FullTextIndexes, SaveDataEnum.fullTextIndexes);

		/// <summary>
		/// Columns of FullTextIndexesColumns table.
		/// </summary>
		public DbDataReader FullTextIndexesColumns => new DataObjectReader((new FulltextIndexColumns2012()).Columns, DataObjectsStore.FullTextIndexesColumns, SaveDataEnum.fullTextIndexesColumns);

		/// <summary>
		/// Columns of FullTextStopList table.
		/// </summary>
		public DbDataReader FulltextStopList => new DataObjectReader((new FulltextStopLists2008()).Columns, DataObjectsStore.FulltextStopList, SaveDataEnum.fulltextStopList);

		/// <summary>
		/// Columns of FullTextStopWords table.
		/// </summary>
		public DbDataReader FulltextStopWords => new DataObjectReader((new FulltextStopWords2008()).Columns, DataObjectsStore.FulltextStopWords, SaveDataEnum.fulltextStopWords);

		/// <summary>
		/// Columns of FunctionOrderColumns table.
		/// </summary>
		public DbDataReader FunctionOrderColumns => new DataObjectReader((new FunctionOrderColumn2008()).Columns, DataObjectsStore.FunctionOrderColumns, SaveDataEnum.functionOrderColumns);

		/// <summary>
		/// Columns of Indexes table.
		/// </summary>
		public DbDataReader Indexes => new DataObjectReader((new Indexes2016()).Columns, DataObjectsStore.Indexes, SaveDataEnum.indexes);

		/// <summary>
		/// Columns of IndexesKeys table.
		/// </summary>
		public DbDataReader IndexesKeys => new DataObjectReader((new IndexKeys2014()).Columns, DataObjectsStore.IndexesKeys, SaveDataEnum.indexesKeys);

		/// <summary>
		/// Columns of MemoryOptimizedTablesList table.
		/// </summary>
		public DbDataReader MemoryOptimizedTablesList => new DataObjectReader((new MemoryOptimizedTablesList2014()).Columns, DataObjectsStore.Tables, SaveDataEnum.memoryOptimizedTablesList);

		/// <summary>
		/// Columns of MessageTypes table.
		/// </summary>
		public DbDataReader MessageTypes => new DataObjectReader((new MessageTypes2005()).Columns, DataObjectsStore.MessageTypes, SaveDataEnum.messageTypes);

		/// <summary>
		/// Columns of NumberedProcedures table.
		/// </summary>
		public DbDataReader NumberedProcedures => new DataObjectReader((new NumberedProcedures2005()).Columns, DataObjectsStore.NumberedProcedures, SaveDataEnum.numberedProcedures);

		/// <summary>
		/// Columns of Objects table.
		/// </summary>
		public DbDataReader Objects => new DataObjectReader((new Objects2008()).Columns, DataObjectsStore.Objects, SaveDataEnum.objects);

		/// <summary>
		/// Columns of ObjectsBodies table.
		/// </summary>
		public DbDataReader ObjectsBodies => new DataObjectReader((new Bodies2014()).Columns, DataObjectsStore.ObjectsBodies, SaveDataEnum.objectsBodies);

		/// <summary>
		/// Columns of ObjectsMetadata table.
		/// </summary>
		public DbDataReader ObjectsMetadata => new DataObjectReader((new ObjectsMetadata2008()).Columns, DataObjectsStore.Objects, SaveDataEnum.objectsMetadata);

		/// <summary>
		/// Columns of Parameters table.
		/// </summary>
		public DbDataReader Parameters => new DataObjectReader((new Parameters2008()).Columns, DataObjectsStore.Parameters, SaveDataEnum.parameters);

		/// <summary>
		/// Columns of PartitionColumns table.
		/// </summary>
		public DbDataReader PartitionColumns => new DataObjectReader((new PartitionColumns2005()).Columns, DataObjectsStore.PartitionColumns, SaveDataEnum.partitionColumns);

		/// <summary>
		/// Columns of PartitionFunctions table.
		/// </summary>
		public DbDataReader PartitionFunctions => new DataObjectReader((new PartitionFunctions2005()).Columns, DataObjectsStore.PartitionFunctions, SaveDataEnum.partitionFunctions);

		/// <summary>
		/// Columns of PartitionFunctionsValues table.
		/// </summary>
		public DbDataReader PartitionFunctionsValues => new DataObjectReader((new PartitionFunctionsValues2005()).Columns, DataObjectsStore.PartitionFunctionsValues, SaveDataEnum.partitionFunctionsValues);

		/// <summary>
		/// Columns of Partitions table.
		/// </summary>
		public DbDataReader Partitions => new DataObjectReader((new Partitions2008()).Columns, DataObjectsStore.Partitions, SaveDataEnum.partitions);

		/// <summary>
		/// Columns of PartitionsSchemas table.
		/// </summary>
		public DbDataReader PartitionsSchemas => new DataObjectReader((new PartitionSchemas2005()).Columns, DataObjectsStore.PartitionsSchemas, SaveDataEnum.partitionsSchemas);

		/// <summary>
		/// Columns of Permissions table.
		/// </summary>
		public DbDataReader Permissions => new DataObjectReader((new Permissions2005()).Columns, DataObjectsStore.Permissions, SaveDataEnum.permissions);

		/// <summary>
		/// Columns of Queues table.
		/// </summary>
		public DbDataReader Queues => new DataObjectReader((new Queues2012()).Columns, DataObjectsStore.Queues, SaveDataEnum.queues);

		/// <summary>
		/// Columns of References table.
		/// </summary>
		public DbDataReader References => new DataObjectReader((new ForeignKeys2005()).Columns, DataObjectsStore.References, SaveDataEnum.references);

		/// <summary>
		/// Columns of RemoteServiceBindings table.
		/// </summary>
		public DbDataReader RemoteServiceBindings => new DataObjectReader((new RemoteServiceBindings2005()).Columns, DataObjectsStore.RemoteServiceBindings, SaveDataEnum.remoteServiceBindings);

		/// <summary>
		/// Columns of RoleMembers table.
		/// </summary>
		public DbDataReader RoleMembers => new DataObjectReader((new RoleMembers2005()).Columns, DataObjectsStore.RoleMembers, SaveDataEnum.roleMembers);

		/// <summary>
		/// Columns of Routes table.
		/// </summary>
		public DbDataReader Routes => new DataObjectReader((new Routes2005()).Columns, DataObjectsStore.Routes, SaveDataEnum.routes);

		/// <summary>
		/// Columns of Schemas table.
		/// </summary>
		public DbDataReader Schemas => new DataObjectReader((new Schemas2005()).Columns, DataObjectsStore.Schemas, SaveDataEnum.schemas);

		/// <summary>
		/// Columns of SearchProperties table.
		/// </summary>
		public DbDataReader SearchProperties => new DataObjectReader((new SearchProperties2012()).Columns, DataObjectsStore.SearchProperties, SaveDataEnum.search_properties);

		/// <summary>
		/// Columns of SearchPropertyLists table.
		/// </summary>
		public DbDataReader SearchPropertyLists => new DataObjectReader((new SearchPropertyList2012()).Columns, DataObjectsStore.SearchPropertyList, SaveDataEnum.search_property_list);

		/// <summary>
		/// Columns of SecurityPolicies table.
		/// </summary>
		public DbDataReader SecurityPolicies => new DataObjectReader((new SecurityPolicy2016()).Columns, DataObjectsStore.SecurityPolicies, SaveDataEnum.securityPolicies);

		/// <summary>
		/// Columns of SecurityPolicyPredicates table.
		/// </summary>
		public DbDataReader SecurityPolicyPredicates => new DataObjectReader((new SecurityPolicyPredicate2016()).Columns, DataObjectsStore.SecurityPolicyPredicates, SaveDataEnum.securityPolicyPredicates);

		/// <summary>
		/// Columns of Sequences table.
		/// </summary>
		public DbDataReader Sequences => new DataObjectReader((new Sequences2012()).Columns, DataObjectsStore.Sequences, SaveDataEnum.sequences);

		/// <summary>
		/// Columns of Services table.
		/// </summary>
		public DbDataReader Services => new DataObjectReader((new Services2005()).Columns, DataObjectsStore.Services, SaveDataEnum.services);

		/// <summary>
		/// Columns of ServicesContractUsages table.
		/// </summary>
		public DbDataReader ServicesContractUsages => new DataObjectReader((new ServiceContractUsages2005()).Columns, DataObjectsStore.ServicesContractUsages, SaveDataEnum.servicesContractUsages);

		/// <summary>
		/// Columns of Statistics table.
		/// </summary>
		public DbDataReader Statistics => new DataObjectReader((new Statistics2014()).Columns, DataObjectsStore.Statistics, SaveDataEnum.statistics);

		/// <summary>
		/// Columns of Subobjects table.
		/// </summary>
		public DbDataReader Subobjects => new DataObjectReader((new Subobjects2005()).Columns, DataObjectsStore.Subobjects, SaveDataEnum.subobjects);

		/// <summary>
		/// Columns of SymmetricKeys table.
		/// </summary>
		public DbDataReader SymmetricKeys => new DataObjectReader((new SymmetricKeys2008()).Columns, DataObjectsStore.SymmetricKeys, SaveDataEnum.symmetricKeys);

		/// <summary>
		/// Columns of Synonyms table.
		/// </summary>
		public DbDataReader Synonyms => new DataObjectReader((new Synonyms2005()).Columns, DataObjectsStore.Synonyms, SaveDataEnum.synonyms);

		/// <summary>
		/// Columns of Tables table.
		/// </summary>
		public DbDataReader Tables => new DataObjectReader((new Tables2017()).Columns, DataObjectsStore.Tables, SaveDataEnum.tables);

		/// <summary>
		/// Columns of TablesColumns table.
		/// </summary>
		public DbDataReader TablesColumns => new DataObjectReader((ServerVersion <= 90) ? (new TableColumns2005()).Columns : (new TableColumns2016()).Columns, DataObjectsStore.TablesColumns, SaveDataEnum.tablesColumns);

		/// <summary>
		/// Columns of Triggers table.
		/// </summary>
		public DbDataReader Triggers => new DataObjectReader((new Triggers2005()).Columns, DataObjectsStore.Triggers, SaveDataEnum.triggers);

		/// <summary>
		/// Columns of TriggersEvents table.
		/// </summary>
		public DbDataReader TriggersEvents => new DataObjectReader((new TriggersEvents2005()).Columns, DataObjectsStore.TriggerEvents, SaveDataEnum.triggerEvents);

		/// <summary>
		/// Columns of Types table.
		/// </summary>
		public DbDataReader Types => new DataObjectReader((new Types2014()).Columns, DataObjectsStore.Types, SaveDataEnum.types);

		/// <summary>
		/// Columns of Users table.
		/// </summary>
		public DbDataReader Users => new DataObjectReader((new Users2016()).Columns, DataObjectsStore.Users, SaveDataEnum.users);

		/// <summary>
		/// Columns of Views table.
		/// </summary>
		public DbDataReader Views => new DataObjectReader((new Views2005()).Columns, DataObjectsStore.Views, SaveDataEnum.views);

		/// <summary>
		/// Columns of XmlIndex table.
		/// </summary>
		public DbDataReader XmlIndexes => new DataObjectReader((new XmlIndex2017()).Columns, DataObjectsStore.XmlIndexes, SaveDataEnum.xmlIndexes);

		/// <summary>
		/// Columns of XmlIndexNamespace table.
		/// </summary>
		public DbDataReader XmlIndexNamespaces => new DataObjectReader((new XmlIndexNamespace2017()).Columns, DataObjectsStore.XmlIndexNamespaces, SaveDataEnum.xmlIndexNamespaces);

		/// <summary>
		/// Columns of XmlIndexPath table.
		/// </summary>
		public DbDataReader XmlIndexPaths => new DataObjectReader((new XmlIndexPath2017()).Columns, DataObjectsStore.XmlIndexPaths, SaveDataEnum.xmlIndexPaths);

		/// <summary>
		/// Columns of XmlSchemaCollections table.
		/// </summary>
		public DbDataReader XmlSchemaCollections => new DataObjectReader((new XmlSchemaCollections2005()).Columns, DataObjectsStore.XmlSchemaCollections, SaveDataEnum.xmlSchemaCollections);

		#endregion
	}
}
