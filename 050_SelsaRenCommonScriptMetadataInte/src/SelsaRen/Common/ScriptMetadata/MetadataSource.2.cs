using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Loaders;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Search;
using SelsaRen.Common.ScriptMetadata.Properties;
using ObjectName = SelsaRen.Common.ScriptMetadata.Internal.ObjectName;
using SqlObject = SelsaRen.Common.Scripting.SqlObject;
#pragma warning disable 618

namespace SelsaRen.Common.ScriptMetadata
{
	/// <summary>
	/// Metadata source that reads database objects from SQL scripts.
	/// </summary>
	public class MetadataSource : IMetadataSource
	{
		#region Class members

		/// <summary>
		/// Source type for the script
		/// </summary>
		private enum ScriptSourceType
		{
			/// <summary>
			/// String 
			/// </summary>
			String,

			/// <summary>
			/// File
			/// </summary>
			File,

			/// <summary>
			/// Stream
			/// </summary>
			Stream
		}

		/// <summary>
		/// Inner class that keeps script source
		/// </summary>
		private class ScriptSource
		{
			/// <summary>
			/// Name of the file or script body
			/// </summary>
			private readonly string name;

			/// <summary>
			/// Script source type
			/// </summary>
			private readonly ScriptSourceType scriptSourceType;

			/// <summary>
			/// Stream
			/// </summary>
			private readonly Stream stream;

			/// <summary>
			/// Creates script source from a string or a file name
			/// </summary>
			/// <param name="inName">String name</param>
			/// <param name="inScriptSourceType">Script source type</param>
			internal ScriptSource(string inName, ScriptSourceType inScriptSourceType)
			{
				name = inName;
				scriptSourceType = inScriptSourceType;
			}

			/// <summary>
			/// Creates script source from a stream
			/// </summary>
			/// <param name="inStream">Source stream</param>
			internal ScriptSource(Stream inStream)
			{
				stream = inStream;
				scriptSourceType = ScriptSourceType.Stream;
			}

			/// <summary>
			/// Gets the name of the source
			/// </summary>
			public string Name
			{
				get
				{
					return name;
				}
			}

			/// <summary>
			/// Gets source type
			/// </summary>
			public ScriptSourceType ScriptSourceType
			{
				get
				{
					return scriptSourceType;
				}
			}

			/// <summary>
			/// Gets the script for parsing
			/// </summary>
			/// <returns>String</returns>
			internal string GetScript()
			{
				switch (scriptSourceType)
				{
					case ScriptSourceType.String:
						// For a String source the name field holds the script text itself, not a
						// name.
						return name;
					case ScriptSourceType.File:
						// StreamReader detects the encoding from a byte order mark and otherwise
						// reads UTF-8. The file is opened only here, during TryConnect, so a
						// missing file fails then and not in the constructor.
						using (var stream = new StreamReader(name))
						{
							return stream.ReadToEnd();
						}
					case ScriptSourceType.Stream:
						// Disposing the reader also closes the caller's stream, so a Stream source
						// can be read only once.
						using (var inStream = new StreamReader(stream))
						{
							return inStream.ReadToEnd();
						}
					default:
						// Reached only for values outside the declared enum.
						return String.Empty;
				}
			}
		}

		/// <summary>
		/// Scripts array
		/// </summary>
		private readonly List<ScriptSource> m_sqlScripts = new List<ScriptSource>();

		/// <summary>
		/// List of objects index
		/// </summary>
		private readonly List<ObjectIndexItem> m_objectItems = new List<ObjectIndexItem>();

		/// <summary>
		/// Current script Name
		/// </summary>
		private string m_currentScriptName;

		/// <summary>
		/// Indicator that parsing files is done
		/// </summary>
		private bool m_isLoaded;

		/// <summary>
		/// Dictionary of loaders
		/// </summary>
		private Dictionary<int, ILoader> m_loaders;

		/// <summary>
		/// Data objects store
		/// </summary>
		private DataObjectsStore m_dataObjectsStore;

		/// <summary>
		/// Provider for doing SQL formatting
		/// </summary>
		private IScriptFormatProvider m_formatProvider;

		/// <summary>
		/// Indicator to decrypt source script before parsing
		/// </summary>
		private bool m_useDecrypt;

		/// <summary>
		/// Indicator to decrypt source script before parsing
		/// </summary>
		private bool m_useDecrypt2005;

		/// <summary>
		/// Event for parsing error
		/// </summary>
		private OnParseError m_onOnParseError;

		/// <summary>
		/// Event for getting object script
		/// </summary>
		private GetObjectScript m_getObjectScript;

		/// <summary>
		/// Description of the source database
		/// </summary>
		private readonly DbDescription m_dbDescription = new DbDescription();

		/// <summary>
		/// Include script file name in error message
		/// </summary>
		private bool m_includeScriptFilenameInError;

		#endregion

		#region Dependent objects default parameters

		/// <summary>
		/// Index of file with dependent objects scripts. If 0, objects are defined in script.
		/// </summary>
		private int m_fileIndex;

		/// <summary>
		/// Index of object within the script with dependent objects. If 0, objects is defined in script.
		/// </summary>
		private int m_objectIndex;
		#endregion

		/// <summary>
		/// Event raised when check for cancel operation is made 
		/// </summary>
		public event OnCheckCancel OnCheckCancel;

		#region Construction

		/// <summary>
		/// Creates MetadataSource instance from a script
		/// </summary>
		/// <param name="sqlScript">SQL Script to read</param>
		public MetadataSource(string sqlScript)
		{
			// Every constructor ends with Initialize, so the database description always starts
			// from the same defaults.
			m_sqlScripts.Add(new ScriptSource(sqlScript, ScriptSourceType.String));
			Initialize();
		}

		/// <summary>
		/// Creates MetadataSource instance from script files
		/// </summary>
		/// <param name="files">List of files to read</param>
		public MetadataSource(IEnumerable<string> files)
		{
			if (files == null)
			{
				// A null list is rejected. An empty list is accepted, but TryConnect then returns
				// false.
				throw new ArgumentNullException("files");
			}

			// Only the names are stored here; the files are not opened until TryConnect.
			foreach (var fileName in files)
			{
				m_sqlScripts.Add(new ScriptSource(fileName, ScriptSourceType.File));
			}
			Initialize();
		}

		/// <summary>
		/// Creates MetadataSource instance from a stream
		/// </summary>
		/// <param name="stream">Stream to read</param>
		public MetadataSource(Stream stream)
		{
			m_sqlScripts.Add(new ScriptSource(stream));
			Initialize();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets delegate for parsing errors
		/// </summary>
		public OnParseError OnParseError
		{
			get
			{
				return m_onOnParseError;
			}
			set
			{
				m_onOnParseError = value;
			}
		}

		/// <summary>
		/// Gets or sets boolean value that indicate if the errors should contain script file name
		/// </summary>
		public bool IncludeScriptFilenameInError
		{
			get
			{
				return m_includeScriptFilenameInError;
			}
			set
			{
				m_includeScriptFilenameInError = value;
			}
		}

		/// <summary>
		/// Gets or sets delegate for getting object script
		/// </summary>
		public GetObjectScript GetObjectScript
		{
			get
			{
				return m_getObjectScript;
			}
			set
			{
				m_getObjectScript = value;
			}
		}

		/// <summary>
		/// Gets the loaders
		/// </summary>
		internal Dictionary<int, ILoader> Loaders
		{
			get
			{
				return m_loaders;
			}
		}

		/// <summary>
		/// Gets data objects store
		/// </summary>
		internal DataObjectsStore DataObjectsStore
		{
			get
			{
				return m_dataObjectsStore;
			}
		}

		/// <summary>
		/// Gets current script Name
		/// </summary>
		internal string CurrentScriptName
		{
			get
			{
				return m_currentScriptName;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Load database metadata in object model
		/// </summary>
		/// <returns>True if object model is OK, false otherwise</returns>
		public bool TryConnect()
		{
			// With no sources at all this is the only path that reports false; parse errors are
			// recorded in the store and never turn the result to false.
			if (m_sqlScripts.Count == 0)
			{
				return false;
			}

			var allParserErrors = new List<ParserError>();

			// Parsing happens once per instance. Later calls, including those from the Fill
			// methods, return true without re-reading the sources.
			if (m_isLoaded == false)
			{
				// Ids are reset before a new store is built so every load numbers its objects from
				// the same start.
				GeneratingHelper.ResetIds();

				m_dataObjectsStore = new DataObjectsStore(this);

				try
				{
					ParserList.Instance.GetParser();

					InitializeLoaders();
					InitializeFileIndex();

					foreach (ScriptSource script in m_sqlScripts)
					{
						CheckCancel();
						LoadObjectsFromSource(script, allParserErrors);
						// Each source gets its own file index and restarts its object index at 1.
						// For three files, their objects are indexed under files 1, 2 and 3, and
						// the counter ends at 4.
						IncrementFileIndex();
					}

					// Dependent objects are fetched only when a script callback is set, and after
					// all sources, so they are indexed under the file index left after the last
					// source (for two files, index 3).
					if (GetObjectScript != null)
					{
						LoadingDependentObjects(allParserErrors);
					}

					m_isLoaded = true;
				}
				finally
				{
					// The finally block runs even when CheckCancel or a loader throws, so whatever
					// was parsed so far is still linked and exported. m_isLoaded stays false in
					// that case, and a later call re-parses everything into a fresh store.
					m_dataObjectsStore.ResolvedLink();
					m_dataObjectsStore.ExportToMetadataSource();
					// The loader table exists only while loading. The GetLoaderForToken overloads
					// rely on m_loaders being set, so they may only be called from inside
					// TryConnect.
					m_loaders = null;

					//  Release some resources early
					GC.Collect();

				}
			}
			return true;
		}

		/// <summary>
		/// Check cancel func
		/// </summary>
		void CheckCancel()
		{
			// The handler returns nothing, so the only way it can stop loading is by throwing.
			// That exception leaves TryConnect through its finally block.
			if(OnCheckCancel != null)
			{
				OnCheckCancel();
			}
		}

		#region Dependent objects

		/// <summary>
		/// Loading dependent objects scripts
		/// </summary>
		/// <param name="errors">Parser errors</param>
		private void LoadingDependentObjects(List<ParserError> errors)
		{
			SortedCollection<DependentObject> loadedObjects = new SortedCollection<DependentObject>();
			SortedCollection<DependentObject> notFoundObjects = new SortedCollection<DependentObject>();
			bool allLoaded = false;

			// Dependent names are matched with the database's case rule, which Initialize sets to
			// case-insensitive.
			StringComparer stringComparer = m_dbDescription.IsCaseInsensitive ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
			IEqualityComparer<DependentObject> comparer = new DependentObjectEqualityComparer();
			// Not-found items are compared without their type, so a name that could not be fetched
			// is asked for only once, whatever object class requested it.
			IEqualityComparer<DependentObject> ignoreTypeComparer = new DependentObjectEqualityComparer(true);

			// Each pass re-reads the dependents from the store, because loading one script can add
			// new ones. The loop ends only after a pass where every dependent was already loaded
			// or already known missing.
			while (allLoaded == false)
			{
				IEnumerable<DependentObject> objects = m_dataObjectsStore.GetDependentObjects();
				allLoaded = true;

				foreach (DependentObject dependent in objects)
				{
					dependent.Comparer = stringComparer;

					//	if not found already loaded
					//  and not found in already not found items 
					if ((loadedObjects.FindItem(dependent, comparer) == null) && (notFoundObjects.FindItem(dependent, ignoreTypeComparer) == null))
					{
						// Any fetch in this pass may have added dependents, so another pass is
						// forced.
						allLoaded = false;
						string script = GetObjectScript(dependent.ObjClass, dependent.Schema, dependent.Name);
						// A null or empty script counts as not found.
						if (false == String.IsNullOrEmpty(script))
						{
							// This nested load clears m_currentScriptName and resets PreviousGo,
							// the same as for a top-level string source.
							LoadObjectsFromSource(new ScriptSource(script, ScriptSourceType.String), errors);
							loadedObjects.Add(dependent);
						}
						else
						{
							//	save not found item, so we cold not have infinite loop
							notFoundObjects.Add(dependent);
						}
					}
				}
			}
		}
		#endregion

		#region Load object from source

		/// <summary>
		/// Load objects form script source
		/// </summary>
		/// <param name="source">Script source</param>
		/// <param name="errors">List of errors</param>
		private void LoadObjectsFromSource(ScriptSource source, List<ParserError> errors)
		{
			try
			{
				if (source.ScriptSourceType == ScriptSourceType.File)
				{
					// Files are named by their full path so error messages do not depend on the
					// working directory. String and stream sources get an empty name.
					m_currentScriptName = Path.GetFullPath(source.Name);
				}
				else
				{
					m_currentScriptName = string.Empty;
				}
				// Each source starts with no preceding batch separator recorded.
				m_dataObjectsStore.PreviousGo = false;

				// Statements reach StatementActionHandler while the parse is still running; the
				// list returned holds only what the parser reports afterwards.
				errors = new List<ParserError>(ParserList.Instance.Parse(source.GetScript(), StatementActionHandler));
			}
			catch (BaseException bexc)
			{
				// Only BaseException is caught and recorded, so the remaining sources still load.
				// Other exceptions, such as I/O failures, leave TryConnect.
				DataObjectsStore.SaveError(String.Format(CultureInfo.InvariantCulture, Resources.ParseErrorMessage, bexc.Message));
			}
			finally
			{
				foreach (ParserError error in errors)
				{
					DataObjectsStore.SaveError(String.Format(CultureInfo.InvariantCulture, Resources.ParseErrorMessage, error));
				}
			}
		}
		#endregion

		#region Loaders

		/// <summary>
		/// Create loaders for all supported SQL Server versions
		/// </summary>
		private void InitializeLoaders()
		{
			// Keys are parser symbol indices, matched against Symbol.Index in GetLoaderForToken.
			// Several keys may share one loader instance, which then sees statements of all those
			// kinds. Dictionary.Add throws on a repeated key, so each index may appear only once.
			m_loaders = new Dictionary<int, ILoader>();

			m_loaders.Add(2595, new SetLoader(this));

			var loader = new TableLoader(this);
			m_loaders.Add(2002, loader);
			m_loaders.Add(1739, loader);
			m_loaders.Add(1953, loader);

			m_loaders.Add(2685, new TableTypeLoader(this));

			var schemaLoader = new SchemaLoader(this);
			m_loaders.Add(1983, schemaLoader);
			m_loaders.Add(1715, schemaLoader);

			var xmlSchemaCollectionLoader = new XmlSchemaCollectionLoader(this);
			m_loaders.Add(2008, xmlSchemaCollectionLoader);
			m_loaders.Add(1745, xmlSchemaCollectionLoader);

			m_loaders.Add(2003, new TypeLoader(this));

			m_loaders.Add(2005, new ViewLoader(this));
			m_loaders.Add(1743, new ViewLoader(this));

			m_loaders.Add(2001, new SynonymLoader(this));

			m_loaders.Add(2000, new SymmetricKeyLoader(this));

			m_loaders.Add(1924, new AsymmetricKeyLoader(this));

			m_loaders.Add(1923, new AssemblyLoader(this));
			m_loaders.Add(1660, new AssemblyLoader(this));

			var foreignKeyLoader = new ForeignKeyLoader(this);
			m_loaders.Add(2659, foreignKeyLoader);
			m_loaders.Add(1898, foreignKeyLoader);

			var fulltextCatalogLoader = new FulltextCatalogLoader(this);
			m_loaders.Add(1954, fulltextCatalogLoader);
			m_loaders.Add(1692, fulltextCatalogLoader);

			var fullTextIndexLoader = new FullTextIndexLoader(this);
			m_loaders.Add(1955, fullTextIndexLoader);
			m_loaders.Add(1693, fullTextIndexLoader);

			var fulltextStopListLoader = new FulltextStopListLoader(this);
			m_loaders.Add(1956, fulltextStopListLoader);
			m_loaders.Add(1694, fulltextStopListLoader);

			var statisticsLoader = new StatisticsLoader(this);
			m_loaders.Add(1999, statisticsLoader);
			m_loaders.Add(2714, statisticsLoader);

			var procedureLoader = new ProcedureLoader(this);
			m_loaders.Add(1974, procedureLoader);
			m_loaders.Add(1704, procedureLoader);

			var credentialLoader = new CredentialLoader(this);
			m_loaders.Add(1932, credentialLoader);
			m_loaders.Add(1670, credentialLoader);

			var functionLoader = new FunctionLoader(this);
			m_loaders.Add(1957, functionLoader);
			m_loaders.Add(1695, functionLoader);

			var principalLoader = new PrincipalLoader(this);
			m_loaders.Add(1980, principalLoader);
			m_loaders.Add(1713, principalLoader);
			m_loaders.Add(1922, principalLoader);
			m_loaders.Add(1658, principalLoader);
			m_loaders.Add(2004, principalLoader);
			m_loaders.Add(1742, principalLoader);

			m_loaders.Add(1927, new CertificateLoader(this));
			m_loaders.Add(1668, new CertificateLoader(this));

			m_loaders.Add(1921, new AggregateLoader(this));

			m_loaders.Add(1942, new DMLTriggerLoader(this));
			m_loaders.Add(1681, new DMLTriggerLoader(this));

			m_loaders.Add(1940, new DDLTriggerLoader(this));
			m_loaders.Add(1680, new DDLTriggerLoader(this));

			m_loaders.Add(2645, new TableSimpleColumnLoader(this));
			m_loaders.Add(2649, new TableXmlColumnSetLoader(this));
			m_loaders.Add(1896, new TableComputedColumnLoader(this));
			m_loaders.Add(1895, new FunctionComputedColumnLoader(this));
			m_loaders.Add(2642, new TableAlterColumnLoader(this));
			m_loaders.Add(2644, new FunctionColumnDefinitionLoader(this));

			m_loaders.Add(1941, new DefaultLoader(this));

			m_loaders.Add(1982, new RuleLoader(this));

			m_loaders.Add(2653, new TableConstraintLoader(this));
			m_loaders.Add(2652, new TableConstrainForFunctionLoader(this));

			m_loaders.Add(1907, new CheckConstraintLoader(this));

			m_loaders.Add(547, new DefaultConstraintLoader(this));
			m_loaders.Add(2130, new DefaultConstraintLoader(this));

			m_loaders.Add(1165, new PrimaryUniqueConstraintLoader(this));

			m_loaders.Add(2667, new TableIndexLoader(this));
			m_loaders.Add(2007, new XmlIndexLoader(this));

			var indexLoader = new IndexLoader(this);
			m_loaders.Add(1959, indexLoader);
			m_loaders.Add(1697, indexLoader);

			m_loaders.Add(1998, new SpatialIndexLoader(this));
			m_loaders.Add(1930, new ColumnstoreIndexLoader(this));

			m_loaders.Add(1972, new PartitionFunctionLoader(this));
			m_loaders.Add(1702, new PartitionFunctionLoader(this));

			m_loaders.Add(1973, new PartitionSchemeLoader(this));
			m_loaders.Add(1703, new PartitionSchemeLoader(this));

			m_loaders.Add(1965, new MessageTypeLoader(this));
			m_loaders.Add(1701, new MessageTypeLoader(this));

			m_loaders.Add(2203, new ExecuteLoader(this));
			m_loaders.Add(2204, new ExecuteSqlLoader(this));

			var routeLoader = new RouteLoader(this);
			m_loaders.Add(1981, routeLoader);
			m_loaders.Add(1714, routeLoader);

			var permissionLoader = new PermissionLoader(this);
			m_loaders.Add(2283, permissionLoader);
			m_loaders.Add(2132, permissionLoader);
			m_loaders.Add(2547, permissionLoader);

			var contractLoader = new ContractLoader(this);
			m_loaders.Add(1931, contractLoader);

			var queueLoader = new QueueLoader(this);
			m_loaders.Add(1975, queueLoader);
			m_loaders.Add(1707, queueLoader);

			m_loaders.Add(1978, new RemoteServiceBindingLoader(this));
			m_loaders.Add(1710, new RemoteServiceBindingLoader(this));

			var databaseLoader = new DatabaseLoader(this);
			m_loaders.Add(1939, databaseLoader);
			m_loaders.Add(1679, databaseLoader);

			m_loaders.Add(1997, new ServiceLoader(this));
			m_loaders.Add(1732, new ServiceLoader(this));

			m_loaders.Add(1947, new EventNotificationLoader(this));

			ILoader blockOperatorLoader = new BlockOperatorLoader(this);
			m_loaders.Add(2310, blockOperatorLoader);
			m_loaders.Add(2731, blockOperatorLoader);
			m_loaders.Add(1812, blockOperatorLoader);
			m_loaders.Add(2706, blockOperatorLoader);

			m_loaders.Add(2153, new DropStatementLoader(this));

			var enableDisableTriggerLoader = new EnableDisableTriggerLoader(this);
			m_loaders.Add(2158, enableDisableTriggerLoader);
			m_loaders.Add(2134, enableDisableTriggerLoader);

			var authorizationLoader = new AuthorizationLoader(this);
			m_loaders.Add(1665, authorizationLoader);

			m_loaders.Add(1989, new SequenceLoader(this));
			m_loaders.Add(1721, new SequenceLoader(this));

			var searchPropertyListLoader = new SearchPropertyListLoader(this);
			m_loaders.Add(1984, searchPropertyListLoader);
			m_loaders.Add(1716, searchPropertyListLoader);

			m_loaders.Add(2568, new SelectVariableSetLoader(this));

			var externalDataSourceLoader = new ExternalDataSourceLoader(this);
			m_loaders.Add(1949, externalDataSourceLoader);

			var externalFileFormatLoader = new ExternalFileFormatLoader(this);
			m_loaders.Add(1950, externalFileFormatLoader);

			//Multiplied loaders
			var sql2016RelatedLoaders = new Sql2016Loader(this);
			m_loaders.Add(1986, sql2016RelatedLoaders);
			m_loaders.Add(1938, sql2016RelatedLoaders);
			m_loaders.Add(1952, sql2016RelatedLoaders);
			m_loaders.Add(1988, sql2016RelatedLoaders);
		}
		#endregion

		#region Action handlers

		/// <summary>
		/// Handle parser state for each parsed statement
		/// </summary>
		/// <param name="action">Parser state</param>
		/// <param name="location">Parser location</param>
		/// <param name="statementRoot">Token for statement in result text file</param>
		/// <param name="errorStatement">Error statement text</param>
		private void StatementActionHandler(ParserState action, Location location,
											NonterminalToken statementRoot, string errorStatement)
		{
			// A null root means the statement did not parse; its text is stored as an error
			// instead.
			if (statementRoot != null)
			{
				ReloadMetadata(statementRoot);
			}
			else
			{
				m_dataObjectsStore.SaveError(errorStatement);
			}
		}

		/// <summary>
		/// Check if token is ';' or special token
		/// </summary>
		private static bool IsSemicolonQuery(NonterminalToken token)
		{
			// True when every child is a comment or symbol 25. A token with no children also gives
			// true.
			for (int i = 0; i < token.Tokens.Length; i++)
			{
				if (!(token.Tokens[i] is CommentToken)
					&& token.Tokens[i].Symbol.Index != 25)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Reload objects by result token from parser
		/// </summary>
		/// <param name="root">Result token from parser</param>
		internal void ReloadMetadata(NonterminalToken root)
		{
			// Roots of any other symbol are ignored without an error.
			if (root.Symbol.Index == 2485)
			{
				for (int i = 0; i < root.Tokens.Length; i++)
				{
					var child = root.Tokens[i].AsNonterminal;
					switch (child.Symbol.Index)
					{
						case 2278:
							// Variables are cleared here, so they never carry over past this
							// token.
							m_dataObjectsStore.PreviousGo = true;
							m_dataObjectsStore.Variables.Clear();
							if (m_dataObjectsStore.LatestBodyObject != null)
							{
								// if trailing text exist, we must append it here
								var trailingText = new StringBuilder();
								// The text before symbol 792, and the garbage preceding it, is
								// added to the open body, so its definition keeps any trailing
								// comments. The body is then closed so that later text cannot be
								// appended to it.
								for (int trailingIndex = 0; trailingIndex < child.Tokens.Length; trailingIndex++)
								{
									Token currentToken = child.Tokens[trailingIndex];
									if (currentToken.Symbol.Index == 792)
									{
										trailingText.Append(currentToken.PrecedingGarbageText);
										break;
									}
									trailingText.Append(currentToken.TextWithGarbage);
								}
								m_dataObjectsStore.LatestBodyObject.Definition = String.Format(CultureInfo.InvariantCulture, "{0}{1}", m_dataObjectsStore.LatestBodyObject.Definition, trailingText);
								m_dataObjectsStore.LatestBodyObject = null;
							}
							break;
						case 2478:
							// A query holding only comments and symbol 25 leaves the open body
							// open and adds the query's text to its definition.
							if (IsSemicolonQuery(child))
							{
								if (m_dataObjectsStore.LatestBodyObject != null)
								{
									m_dataObjectsStore.LatestBodyObject.Definition = String.Format(CultureInfo.InvariantCulture, "{0}{1}",
							m_dataObjectsStore.LatestBodyObject.Definition, child.TextWithGarbage);
								}
							}
							else
							{
								// Any real statement closes the open body before its own loader
								// runs.
								m_dataObjectsStore.LatestBodyObject = null;
								ReloadOperator(child);
							}
							// PreviousGo is true only while the last item seen was the 2278 case.
							m_dataObjectsStore.PreviousGo = false;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Relold object from token
		/// </summary>
		/// <param name="root">Token for object</param>
		internal void ReloadOperator(NonterminalToken root)
		{
			if (root == null)
			{
				return;
			}

			// Query: since query can be simple/complex, only an operator should be parsed
			Token find = root;
			// Descends to the innermost nested 2478 token; the loop ends when FindToken finds no
			// deeper one.
			while (find != null)
			{
				find = ParsedTreeHelper.FindToken(root, 2478, false);

				if (find != null)
				{
					root = find.AsNonterminal;
				}
			}

			// The first non-comment child chooses the loader. If it is not a nonterminal the cast
			// gives null and ReloadToken does nothing.
			var operatorToken = ParsedTreeHelper.GetFirstChildSkipComments(root) as NonterminalToken;

			ReloadToken(operatorToken);
		}

		/// <summary>
		/// Reload object infromation from specified token in parsed tree 
		/// </summary>
		/// <param name="token">Token for object</param>
		private void ReloadToken(NonterminalToken token)
		{
			if (token == null)
			{
				return;
			}

			ILoader loader;
			if (GetLoaderForToken(token, out loader))
			{
				// Statements whose symbol has no loader are skipped without an error.
				loader.LoadObject(token);
			}
		}

		/// <summary>
		/// Get loader for specified token
		/// </summary>
		/// <param name="token">Token</param>
		/// <param name="loader">Loader</param>
		/// <returns>True if loader exist, false otherwise</returns>
		internal bool GetLoaderForToken(Token token, out ILoader loader)
		{
			loader = null;

			// Terminal tokens never get a loader, even if their index is a key in the table.
			return (token.IsNonterminal == true && m_loaders.TryGetValue(token.Symbol.Index, out loader));
		}

		/// <summary>
		/// Get loader for specified token
		/// </summary>
		/// <param name="tokenId">Token ID</param>
		/// <param name="loader">Loader</param>
		/// <returns>True if loader exist, false otherwise</returns>
		internal bool GetLoaderForToken(int tokenId, out ILoader loader)
		{
			return m_loaders.TryGetValue(tokenId, out loader);
		}

		/// <summary>
		/// Get loader
		/// </summary>
		/// <param name="tokenId">Token ID</param>
		/// <returns>Loader</returns>
		internal ILoader GetLoaderForToken(int tokenId)
		{
			ILoader loader;
			// Returns null instead of false for an unknown index.
			return !m_loaders.TryGetValue(tokenId, out loader) ? null : loader;
		}
		#endregion

		#region Implement IMetadataSource
		/// <summary>
		/// Close current connection
		/// </summary>
		public void CloseConnection()
		{

		}

		/// <summary>
		/// Fill DataTables with metadata on Objects
		/// </summary>
		public void FillDataTables()
		{
			if (!m_isLoaded)
			{
				TryConnect();
			}
		}

		/// <summary>
		/// Fill DataTables with objects list
		/// </summary>
		public void FillObjectsList()
		{
			if (!m_isLoaded)
			{
				TryConnect();
			}
		}

		/// <summary>
		/// Fill DataTables with metadata on Objects
		/// </summary>
		public void FillMetadata()
		{
			if (!m_isLoaded)
			{
				TryConnect();
			}
		}

		/// <summary>
		/// Gets Objects
		/// </summary>
		public DbDataReader Objects
		{
			get
			{
				return new DataObjectReader(new Objects2008().Columns, m_dataObjectsStore.Objects, SaveDataEnum.objects);
			}
		}

		/// <summary>
		/// Gets ObjectsMetadata
		/// </summary>
		public DbDataReader ObjectsMetadata
		{
			get
			{
				return new DataObjectReader(new ObjectsMetadata2008().Columns, m_dataObjectsStore.Objects, SaveDataEnum.objectsMetadata);
			}
		}

		/// <summary>
		/// Gets Partition Schemas
		/// </summary>
		public DbDataReader PartitionsSchemas
		{
			get
			{
				return new DataObjectReader(new PartitionSchemas2005().Columns, m_dataObjectsStore.PartitionsSchemas, SaveDataEnum.partitionsSchemas);
			}
		}

		/// <summary>
		/// Gets Credentials
		/// </summary>
		public DbDataReader Credentials
		{
			get
			{
				return new DataObjectReader(new Credentials2008().Columns, m_dataObjectsStore.Credentials, SaveDataEnum.credentials);
			}
		}

		/// <summary>
		/// Gets fulltext index columns information
		/// </summary>
		public DbDataReader FullTextIndexesColumns
		{
			get
			{
				return new DataObjectReader(new FulltextIndexColumns2012().Columns, m_dataObjectsStore.FullTextIndexesColumns, SaveDataEnum.fullTextIndexesColumns);
			}
		}

		/// <summary>
		/// Gets Service queues
		/// </summary>
		public DbDataReader Queues
		{
			get
			{
				return new DataObjectReader(new Queues2012().Columns, m_dataObjectsStore.Queues, SaveDataEnum.queues);
			}
		}

		/// <summary>
		/// Gets .NET assemblies
		/// </summary>
		public DbDataReader Assemblies
		{
			get
			{
				return new DataObjectReader(new Assemblies2008().Columns, m_dataObjectsStore.Assemblies, SaveDataEnum.assemblies);
			}
		}

		/// <summary>
		/// Gets foreign keys columns information
		/// </summary>
		public DbDataReader ForeignKeysColumns
		{
			get
			{
				return new DataObjectReader(new ForeignKeysColumns2005().Columns, m_dataObjectsStore.ForeignKeysColumns, SaveDataEnum.foreignKeysColumns);
			}
		}

		/// <summary>
		/// Gets database users
		/// </summary>
		public DbDataReader Users
		{
			get
			{
				return new DataObjectReader(new Users2016().Columns, m_dataObjectsStore.Users, SaveDataEnum.users);
			}
		}

		/// <summary>
		/// Gets datatable for table columns information
		/// </summary>
		public DbDataReader TablesColumns
		{
			get
			{
				// A ServerVersion of 90 or less selects the 2005 column layout. Initialize sets
				// 140, so the 2016 layout is used unless the version is changed.
				return new DataObjectReader(ServerVersion <= 90 ? new TableColumns2005().Columns : new TableColumns2016().Columns, m_dataObjectsStore.TablesColumns, SaveDataEnum.tablesColumns);
			}
		}

		/// <summary>
		/// Gets datatable for partition function values
		/// </summary>
		public DbDataReader PartitionFunctionsValues
		{
			get
			{
				return new DataObjectReader(new PartitionFunctionsValues2005().Columns, m_dataObjectsStore.PartitionFunctionsValues, SaveDataEnum.partitionFunctionsValues);
			}
		}

		/// <summary>
		/// Gets statistics
		/// </summary>
		public DbDataReader Statistics
		{
			get
			{
				return new DataObjectReader(new Statistics2014().Columns, m_dataObjectsStore.Statistics, SaveDataEnum.statistics);
			}
		}

		/// <summary>
		/// Gets information about numbered procedures
		/// </summary>
		public DbDataReader NumberedProcedures
		{
			get
			{
				return new DataObjectReader(new NumberedProcedures2005().Columns, m_dataObjectsStore.NumberedProcedures, SaveDataEnum.numberedProcedures);
			}
		}

		/// <summary>
		/// Gets indexes keys
		/// </summary>
		public DbDataReader IndexesKeys
		{
			get
			{
				// Columns is read through the IndexKeys2008 type, so if the derived class
				// redeclares Columns, the IndexKeys2008 member is the one bound.
				return new DataObjectReader(((IndexKeys2008)new IndexKeys2014()).Columns, m_dataObjectsStore.IndexesKeys, SaveDataEnum.indexesKeys);
			}
		}

		/// <summary>
		/// Gets routes
		/// </summary>
		public DbDataReader Routes
		{
			get
			{
				return new DataObjectReader(new Routes2005().Columns, m_dataObjectsStore.Routes, SaveDataEnum.routes);
			}
		}

		/// <summary>
		/// Gets extended properties
		/// </summary>
		public DbDataReader ExtendedProperties
		{
			get
			{
				return new DataObjectReader(new ExtendedProperties2005().Columns, m_dataObjectsStore.ExtendedProperties, SaveDataEnum.extendedProperties);
			}
		}

        
		/// <summary>
		/// Gets information about schemas
		/// </summary>
		public DbDataReader Schemas
		{
			get
			{
				return new DataObjectReader(new Schemas2005().Columns, m_dataObjectsStore.Schemas, SaveDataEnum.schemas);
			}
		}

		/// <summary>
		/// Gets partition functions
		/// </summary>
		public DbDataReader PartitionFunctions
		{
			get
			{
				return new DataObjectReader(new PartitionFunctions2005().Columns, m_dataObjectsStore.PartitionFunctions, SaveDataEnum.partitionFunctions);
			}
		}

		/// <summary>
		/// Gets assemblied files
		/// </summary>
		public DbDataReader AssembliesFiles
		{
			get
			{
				return new DataObjectReader(new AssemblyFiles2005().Columns, m_dataObjectsStore.AssembliesFiles, SaveDataEnum.assembliesFiles);
			}
		}

		/// <summary>
		/// Gets views
		/// </summary>
		public DbDataReader Views
		{
			get
			{
				return new DataObjectReader(new Views2005().Columns, m_dataObjectsStore.Views, SaveDataEnum.views);
			}
		}

		/// <summary>
		/// Gets filegroups
		/// </summary>
		public DbDataReader Filegroups
		{
			get
			{
				return new DataObjectReader(new Filegroups2000().Columns, m_dataObjectsStore.Filegroups, SaveDataEnum.filegroups);
			}
		}

		/// <summary>
		/// Gets file
		/// </summary>
		public DbDataReader Files
		{
			get
			{
				return new DataObjectReader(new Files2000().Columns, m_dataObjectsStore.Files, SaveDataEnum.files);
			}
		}

		/// <summary>
		/// Gets XML indexes
		/// </summary>
		public DbDataReader XmlIndexes
		{
			get
			{
				return new DataObjectReader(new XmlIndex2017().Columns, m_dataObjectsStore.XmlIndexes, SaveDataEnum.xmlIndexes);
			}
		}

		/// <summary>
		/// Gets services
		/// </summary>
		public DbDataReader Services
		{
			get
			{
				return new DataObjectReader(new Services2005().Columns, m_dataObjectsStore.Services, SaveDataEnum.services);
			}
		}

		/// <summary>
		/// Gets DDL triggers
		/// </summary>
		public DbDataReader DdlTriggers
		{
			get
			{
				return new DataObjectReader(new DdlTriggers2005().Columns, m_dataObjectsStore.DdlTrigger, SaveDataEnum.ddlTriggers);
			}
		}

		/// <summary>
		/// Gets trigger events
		/// </summary>
		public DbDataReader TriggersEvents
		{
			get
			{
				return new DataObjectReader(new TriggersEvents2005().Columns, m_dataObjectsStore.TriggerEvents, SaveDataEnum.triggerEvents);
			}
		}

		/// <summary>
		/// Gets contracts
		/// </summary>
		public DbDataReader Contracts
		{
			get
			{
				return new DataObjectReader(new Contracts2005().Columns, m_dataObjectsStore.Contracts, SaveDataEnum.contracts);
			}
		}

		/// <summary>
		/// Gets encrypted objects bodies
		/// </summary>
		public DbDataReader EncryptedObjectsBodies
		{
			get
			{
				return new DataObjectReader(new BodiesEncrypted2000().Columns, m_dataObjectsStore.EncryptedObjectsBodies, SaveDataEnum.encryptedObjectsBodies);
			}
		}

		/// <summary>
		/// Gets remote service bindings
		/// </summary>
		public DbDataReader RemoteServiceBindings
		{
			get
			{
				return new DataObjectReader(new RemoteServiceBindings2005().Columns, m_dataObjectsStore.RemoteServiceBindings, SaveDataEnum.remoteServiceBindings);
			}
		}

		/// <summary>
		/// Gets certificates
		/// </summary>
		public DbDataReader Certificates
		{
			get
			{
				return new DataObjectReader(new Certificates2005().Columns, m_dataObjectsStore.Certificates, SaveDataEnum.certificates);
			}
		}

		/// <summary>
		/// Gets asymmetric keys
		/// </summary>
		public DbDataReader AsymmetricKeys
		{
			get
			{
				return new DataObjectReader(new AsymmetricKeys2008().Columns, m_dataObjectsStore.AsymmetricKeys, SaveDataEnum.asymmetricKeys);
			}
		}

		/// <summary>
		/// Gets symmetric keys
		/// </summary>
		public DbDataReader SymmetricKeys
		{
			get
			{
				return new DataObjectReader(new SymmetricKeys2008().Columns, m_dataObjectsStore.SymmetricKeys, SaveDataEnum.symmetricKeys);
			}
		}

		/// <summary>
		/// Gets fulltext catalogs
		/// </summary>
		public DbDataReader FullTextCatalogs
		{
			get
			{
				return new DataObjectReader(new FulltextCatalogs2005().Columns, m_dataObjectsStore.FullTextCatalogs, SaveDataEnum.fullTextCatalogs);
			}
		}

		/// <summary>
		/// Gets synonyms
		/// </summary>
		public DbDataReader Synonyms
		{
			get
			{
				return new DataObjectReader(new Synonyms2005().Columns, m_dataObjectsStore.Synonyms, SaveDataEnum.synonyms);
			}
		}

		/// <summary>
		/// Gets fulltext indexes
		/// </summary>
		public DbDataReader FullTextIndexes
		{
			get
			{
				return new DataObjectReader(new FulltextIndexes2012().Columns, m_dataObjectsStore.FullTextIndexes, SaveDataEnum.fullTextIndexes);
			}
		}

		/// <summary>
		/// Gets tables
		/// </summary>
		public DbDataReader Tables
		{
			get
			{
				// Same as above: Columns binds to the member declared on Tables2012.
				return new DataObjectReader(((Tables2012)new Tables2017()).Columns, m_dataObjectsStore.Tables, SaveDataEnum.tables);
			}
		}

		/// <summary>
		/// Gets role memberships
		/// </summary>
		public DbDataReader RoleMembers
		{
			get
			{
				return new DataObjectReader(new RoleMembers2005().Columns, m_dataObjectsStore.RoleMembers, SaveDataEnum.roleMembers);
			}
		}

		/// <summary>
		/// Gets indexes
		/// </summary>
		public DbDataReader Indexes
		{
			get
			{
				return new DataObjectReader(((Indexes2008)new Indexes2016()).Columns, m_dataObjectsStore.Indexes, SaveDataEnum.indexes);
			}
		}

		/// <summary>
		/// Gets objects bodies
		/// </summary>
		public DbDataReader ObjectsBodies
		{
			get
			{
				return new DataObjectReader(((Bodies2005)new Bodies2014()).Columns, m_dataObjectsStore.ObjectsBodies, SaveDataEnum.objectsBodies);
			}
		}

		/// <summary>
		/// Gets encrypted objects
		/// </summary>
		public DbDataReader EncryptedObjects
		{
			get
			{
				// Reads the same body store as ObjectsBodies; the SaveDataEnum value selects what
				// the reader exposes.
				return new DataObjectReader(new EncryptedObjects2005().Columns, m_dataObjectsStore.ObjectsBodies, SaveDataEnum.encryptedObjects);
			}
		}

		/// <summary>
		/// Gets information about types
		/// </summary>
		public DbDataReader Types
		{
			get
			{
				return new DataObjectReader(((Types2008)new Types2014()).Columns, m_dataObjectsStore.Types, SaveDataEnum.types);
			}
		}

		/// <summary>
		/// Gets contract messages usages
		/// </summary>
		public DbDataReader ContractsMessageUsages
		{
			get
			{
				return new DataObjectReader(new ContractMessageUsages2005().Columns, m_dataObjectsStore.ContractsMessageUsages, SaveDataEnum.contractsMessageUsages);
			}
		}

		/// <summary>
		/// Gets datatable for dataspaces information
		/// </summary>
		public DbDataReader DataSpaces
		{
			get
			{
				return new DataObjectReader(new DataSpaces2005().Columns, m_dataObjectsStore.DataSpaces, SaveDataEnum.dataSpaces);
			}
		}

		/// <summary>
		/// Gets event types for notifications
		/// </summary>
		public DbDataReader EventTypesForNotifications
		{
			get
			{
				return new DataObjectReader(new EventTypesForNotifications2005().Columns, m_dataObjectsStore.EventTypesForNotifications, SaveDataEnum.eventTypesForNotifications);
			}
		}

		/// <summary>
		/// Gets message types
		/// </summary>
		public DbDataReader MessageTypes
		{
			get
			{
				return new DataObjectReader(new MessageTypes2005().Columns, m_dataObjectsStore.MessageTypes, SaveDataEnum.messageTypes);
			}
		}

		/// <summary>
		/// Gets references
		/// </summary>
		public DbDataReader References
		{
			get
			{
				return new DataObjectReader(new ForeignKeys2005().Columns, m_dataObjectsStore.References, SaveDataEnum.references);
			}
		}

		/// <summary>
		///  Gets triggers
		/// </summary>
		public DbDataReader Triggers
		{
			get
			{
				return new DataObjectReader(new Triggers2005().Columns, m_dataObjectsStore.Triggers, SaveDataEnum.triggers);
			}
		}

		/// <summary>
		/// Gets services contract usages
		/// </summary>
		public DbDataReader ServicesContractUsages
		{
			get
			{
				return new DataObjectReader(new ServiceContractUsages2005().Columns, m_dataObjectsStore.ServicesContractUsages, SaveDataEnum.servicesContractUsages);
			}
		}

		/// <summary>
		/// Gets check constraints
		/// </summary>
		public DbDataReader CheckConstraints
		{
			get
			{
				return new DataObjectReader(new CheckConstraints2005().Columns, m_dataObjectsStore.CheckConstraints, SaveDataEnum.checkConstraints);
			}
		}

		/// <summary>
		/// Gets permissions
		/// </summary>
		public DbDataReader Permissions
		{
			get
			{
				return new DataObjectReader(new Permissions2005().Columns, m_dataObjectsStore.Permissions, SaveDataEnum.permissions);
			}
		}

		/// <summary>
		/// Gets event notifications
		/// </summary>
		public DbDataReader EventNotifications
		{
			get
			{
				return new DataObjectReader(new EventNotifications2005().Columns, m_dataObjectsStore.EventNotifications, SaveDataEnum.eventNotifications);
			}
		}

		/// <summary>
		/// Gets subobjects
		/// </summary>
		public DbDataReader Subobjects
		{
			get
			{
				return new DataObjectReader(new Subobjects2005().Columns, m_dataObjectsStore.Subobjects, SaveDataEnum.subobjects);
			}
		}

		/// <summary>
		/// Gets XML schema collections
		/// </summary>
		public DbDataReader XmlSchemaCollections
		{
			get
			{
				return new DataObjectReader(new XmlSchemaCollections2005().Columns, m_dataObjectsStore.XmlSchemaCollections, SaveDataEnum.xmlSchemaCollections);
			}
		}

		/// <summary>
		/// Gets partition columns
		/// </summary>
		public DbDataReader PartitionColumns
		{
			get
			{
				return new DataObjectReader(new PartitionColumns2005().Columns, m_dataObjectsStore.PartitionColumns, SaveDataEnum.partitionColumns);
			}
		}

		/// <summary>
		/// Gets information about default constraints
		/// </summary>
		public DbDataReader DefaultConstraints
		{
			get
			{
				return new DataObjectReader(new DefaultConstraints2005().Columns, m_dataObjectsStore.DefaultConstraints, SaveDataEnum.defaultConstraints);
			}
		}

		/// <summary>
		/// Gets parameters
		/// </summary>
		public DbDataReader Parameters
		{
			get
			{
				return new DataObjectReader(new Parameters2008().Columns, m_dataObjectsStore.Parameters, SaveDataEnum.parameters);
			}
		}

		/// <summary>
		/// Gets assembly modules
		/// </summary>
		public DbDataReader AssemblyModules
		{
			get
			{
				return new DataObjectReader(new AssemblyModules2005().Columns, m_dataObjectsStore.AssemblyModules, SaveDataEnum.assemblyModules);
			}
		}

		/// <summary>
		/// Gets partitions
		/// </summary>
		public DbDataReader Partitions
		{
			get
			{
				return new DataObjectReader(new Partitions2008().Columns, m_dataObjectsStore.Partitions, SaveDataEnum.partitions);
			}
		}

		/// <summary>
		/// Gets function order columns
		/// </summary>
		public DbDataReader FunctionOrderColumns
		{
			get
			{
				return new DataObjectReader(new FunctionOrderColumn2008().Columns, m_dataObjectsStore.FunctionOrderColumns, SaveDataEnum.functionOrderColumns);
			}
		}

		/// <summary>
		/// Gets fulltext stoplist
		/// </summary>
		public DbDataReader FulltextStopList
		{
			get
			{
				return new DataObjectReader(new FulltextStopLists2008().Columns, m_dataObjectsStore.FulltextStopList, SaveDataEnum.fulltextStopList);
			}
		}

		/// <summary>
		/// Gets fulltext stopwords
		/// </summary>
		public DbDataReader FulltextStopWords
		{
			get
			{
				return new DataObjectReader(new FulltextStopWords2008().Columns, m_dataObjectsStore.FulltextStopWords, SaveDataEnum.fulltextStopWords);
			}
		}

		/// <summary>
		/// Gets CDC tables
		/// </summary>
		public DbDataReader CDCTables
		{
			get
			{
				return new DataObjectReader(new CDCTables2008().Columns, m_dataObjectsStore.CdcTables, SaveDataEnum.cdcTables);
			}
		}

		/// <summary>
		/// Gets CDC columns
		/// </summary>
		public DbDataReader CDCColumns
		{
			get
			{
				return new DataObjectReader(new CDCColumns2008().Columns, m_dataObjectsStore.CdcColumns, SaveDataEnum.cdcColumns);
			}
		}

		/// <summary>
		/// Gets view for table sequences
		/// </summary>
		public DbDataReader Sequences
		{
			get
			{
				return new DataObjectReader(new Sequences2012().Columns, m_dataObjectsStore.Sequences, SaveDataEnum.sequences);
			}
		}

		/// <summary>
		/// Gets view for table search property list
		/// </summary>
		public DbDataReader SearchPropertyLists
		{
			get
			{
				return new DataObjectReader(new SearchPropertyList2012().Columns, m_dataObjectsStore.SearchPropertyList, SaveDataEnum.search_property_list);
			}
		}

		/// <summary>
		/// Gets view for table search properties
		/// </summary>
		public DbDataReader SearchProperties
		{
			get
			{
				return new DataObjectReader(new SearchProperties2012().Columns, m_dataObjectsStore.SearchProperties, SaveDataEnum.search_properties);
			}
		}
		/// <summary>
		/// Gets view filetable list
		/// </summary>
		public DbDataReader FileTablesList
		{
			get
			{
				// FileTablesList and MemoryOptimizedTablesList both read the Tables store; only
				// the column set and SaveDataEnum value differ.
				return new DataObjectReader(new FileTablesList2012().Columns, m_dataObjectsStore.Tables, SaveDataEnum.fileTablesList);
			}
		}

		/// <summary>
		/// Gets views with memory optimized enabled
		/// </summary>
		public DbDataReader MemoryOptimizedTablesList
		{
			get
			{
				return new DataObjectReader(new MemoryOptimizedTablesList2014().Columns, m_dataObjectsStore.Tables, SaveDataEnum.memoryOptimizedTablesList);
			}
		}

		/// <summary>
		/// Gets information about external data sources
		/// </summary>
		public DbDataReader ExternalDataSources
		{
			get
			{
				return new DataObjectReader(new ExternalDataSources2016().Columns, m_dataObjectsStore.ExternalDataSources, SaveDataEnum.externalDataSources);
			}
		}

		/// <summary>
		/// Gets all external file formats inside database
		/// </summary>
		public DbDataReader ExternalFileFormats
		{
			get { return new DataObjectReader(new ExternalFileFormats2016().Columns, m_dataObjectsStore.ExternalFileFormats, SaveDataEnum.externalFileFormats); }
		}

		/// <summary>
		/// Gets security policies
		/// </summary>
		public DbDataReader SecurityPolicies
		{
			get { return new DataObjectReader(new SecurityPolicy2016().Columns, m_dataObjectsStore.SecurityPolicies, SaveDataEnum.securityPolicies); }
		}

		/// <summary>
		/// Gets security policy predicates
		/// </summary>
		public DbDataReader SecurityPolicyPredicates
		{
			get { return new DataObjectReader(new SecurityPolicyPredicate2016().Columns, m_dataObjectsStore.SecurityPolicyPredicates, SaveDataEnum.securityPolicyPredicates); }
		}

		/// <summary>
		/// Gets external resource pools
		/// </summary>
		public DbDataReader ExternalResourcePools
		{
			get { return new DataObjectReader(new ExternalResourcePool2016().Columns, m_dataObjectsStore.ExternalResourcePools, SaveDataEnum.externalResourcePools); }
		}

		/// <summary>
		/// Gets external resource pool affinities
		/// </summary>
		public DbDataReader ExternalResourcePoolAffinities
		{
			get { return new DataObjectReader(new ExternalResourcePoolAffinity2016().Columns, m_dataObjectsStore.ExternalResourcePoolAffinities, SaveDataEnum.externalResourcePoolAffinities); }
		}

		/// <summary>
		/// Gets database scoped credentials
		/// </summary>
		public DbDataReader DatabaseScopedCredentials
		{
			get { return new DataObjectReader(new DatabaseScopedCredential2016().Columns, m_dataObjectsStore.DatabaseScopedCredentials, SaveDataEnum.databaseScopedCredentials); }
		}

		/// <summary>
		///  Gets XML index namespaces
		/// </summary>
		public DbDataReader XmlIndexNamespaces
		{
			get { return new DataObjectReader(new XmlIndexNamespace2017().Columns, m_dataObjectsStore.XmlIndexNamespaces, SaveDataEnum.xmlIndexNamespaces); }
		}

		/// <summary>
		/// Gets XML index paths
		/// </summary>
		public DbDataReader XmlIndexPaths
		{
			get { return new DataObjectReader(new XmlIndexPath2017().Columns, m_dataObjectsStore.XmlIndexPaths, SaveDataEnum.xmlIndexPaths); }
		}

		/// <summary>
		/// Fromat provider for SQL format
		/// </summary>
		public IScriptFormatProvider FormatProvider
		{
			get
			{
				return m_formatProvider;
			}

			set
			{
				m_formatProvider = value;
			}
		}

		/// <summary>
		/// Gets indicator is connection to SQL 7.0 server
		/// </summary>
		public bool IsSql70
		{
			get { return false; }
		}

		/// <summary>
		/// Gets indicator is connection to SQL 2000 server
		/// </summary>
		public bool IsSql2000
		{
			get { return false; }
		}

		/// <summary>
		/// Gets indicator is connection to SQL 2005 server
		/// </summary>
		public bool IsSql2005
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets indicator is connection to SQL 2008 server
		/// </summary>
		public bool IsSql2008
		{
			get
			{
				return false;
			}
		}


		/// <summary>
		/// Gets indicator is connection to SQL 2012 server
		/// </summary>
		public bool IsSql2012
		{
			get
			{
				// A script source always reports itself as a 2012 server; every earlier version
				// flag is false.
				return true;
			}
		}

		/// <summary>
		/// use decryption
		/// </summary>
		public bool UseDecrypt
		{
			get
			{
				return m_useDecrypt;
			}
			set
			{
				m_useDecrypt = value;
			}
		}

		/// <summary>
		/// use decryption on new 2005 server
		/// </summary>
		public bool UseDecrypt2005
		{
			get
			{
				return m_useDecrypt2005;
			}
			set
			{
				m_useDecrypt2005 = value;
			}
		}

		/// <summary>
		/// Gets the database version
		/// </summary>
		public int DbVersion
		{
			get
			{
				return m_dbDescription.Version;
			}
		}

		/// <summary>
		/// Gets the database server version
		/// </summary>
		public int ServerVersion
		{
			get
			{
				return m_dbDescription.ServerVersion;
			}
		}

		/// <summary>
		/// Gets the connected server name
		/// </summary>
		public string ServerName
		{
			get
			{
				return m_dbDescription.ServerName;
			}
		}

		/// <summary>
		/// Gets server case for the database
		/// </summary>
		public string ServerCase
		{
			get { return m_dbDescription.ServerCaseSensitivity; }
		}

		/// <summary>
		/// Gets database name
		/// </summary>
		public string DbName
		{
			get
			{
				return m_dbDescription.Name;
			}
		}

		/// <summary>
		/// Gets the current user
		/// </summary>
		public string CurrentUser
		{
			get
			{
				// The user is fixed, which matches IsDbo always being true.
				return "dbo";
			}
		}

		/// <summary>
		/// Gets true if current user is DBO
		/// </summary>
		public bool IsDbo
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets or sets objects filter
		/// </summary>
		public ISqlObject[] ObjectsFilter
		{
			get
			{
				// No filter is kept; values set are discarded.
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets objects filter
		/// </summary>
		public SqlObjClass ObjectClassFilter
		{
			get
			{
				// Returns class 0, which means no filter applies.
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets indicator is current data source is offline
		/// </summary>
		public bool IsOffline
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the database informations
		/// </summary>
		public DbDataReader DatabaseInfo
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets the database GUID
		/// </summary>
		public Guid DbGuid
		{
			// Always the empty Guid.
			get { return new Guid(); }
		}

		/// <summary>
		/// Gets database decryptor
		/// </summary>
		public SelsaRen.Common.Decry.Decryptor Decryptor
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets database description
		/// </summary>
		public DbDescription Description
		{
			get
			{
				return m_dbDescription;
			}
		}

		/// <summary>
		/// Gets array of other available databases
		/// </summary>
		public DbDescription[] Databases
		{
			get
			{
				// A script source always describes exactly one database.
				return new[] { Description };
			}
		}

		/// <summary>
		/// Catch objects
		/// </summary>
		/// <param name="scripting">Scripting metadata to fill</param>
		public void PostProcess(IScripting scripting)
		{
			if (scripting == null)
			{
				throw new ArgumentException("scripting");
			}

			// Outer key is the object class, inner key is the object id.
			var augmentedSearchPool = new Dictionary<SqlObjClass, Dictionary<int, ISqlObject>>();

			AddToQuickSearch(augmentedSearchPool, scripting.Objects);

			foreach (var item in m_objectItems)
			{
				Dictionary<int, ISqlObject> dictionary;
				SqlObjClass sqlClass;
				ISqlObject sqlObject;

				// Index items whose type has no mapping, or whose object is not among the
				// scripting objects, are skipped.
				if (GeneralHelper.TypeTransform.TryGetValue(item.ObjectType, out sqlClass)
					&& augmentedSearchPool.TryGetValue(sqlClass, out dictionary)
					&& dictionary.TryGetValue(item.ObjectId, out sqlObject)
				)
				{
					var obj = sqlObject as SqlObject;

					if (obj != null)
					{
						// File and object indexes are both 1-based. For example, the second
						// indexed object of the first file gets 1 and 2.
						obj.ScriptIndex = item.FileIndex;
						obj.ObjectOrderNumber = item.ObjectIndex;
					}
				}
			}
		}



		/// <summary>
		/// Catch objects
		/// </summary>
		/// <param name="scripting">Scripting metadata to fill</param>
		public void PostProcessMetadata(IScripting scripting)
		{
			// Set tables with blobs DefaultFileGroupImage
			SqlFileGroup defaultFileGroup = null;
			foreach (SqlFileGroup fG in scripting.FileGroups)
			{
				var file = fG as Sql2008FileGroup;

				// Default filegroups that hold FILESTREAM data are skipped
				if (fG.IsDefault && (file == null || file.IsFileStream == false))
				{
					// If several non-FILESTREAM filegroups are marked default, the last one listed
					// wins.
					defaultFileGroup = fG;
				}
			}

			if (defaultFileGroup != null)
			{
				foreach (SqlTable table in scripting.Tables)
				{
					// Only tables with blobs and no image filegroup, by reference or by id,
					// receive the default.
					if (table.FileGroupImage == null && table.FileGroupImageId == 0 && table.HasBlobs == true)
					{
						table.FileGroupImageId = defaultFileGroup.Id;
						table.FileGroupImage = defaultFileGroup;
					}
				}
			}
		}

		/// <summary>
		/// Add values to preselected storage for quicker search
		/// </summary>
		/// <param name="data">Dictionary of Dictionary of objects (by type)</param>
		/// <param name="objectsCollection">Objects collection</param>
		private void AddToQuickSearch(Dictionary<SqlObjClass, Dictionary<int, ISqlObject>> data, IObjectsCollection objectsCollection)
		{
			Dictionary<int, ISqlObject> dictionary = null;
			SqlObjClass currentClass = 0;

			foreach (ISqlObject sqlObject in objectsCollection)
			{
				SqlObjClass classType = sqlObject.ObjectClass;
				// DML and DDL triggers share one dictionary, so their ids must not collide,
				// because Add throws on a repeated id.
				if (classType == SqlObjClass.Trigger || classType == SqlObjClass.DDLTrigger)
				{
					classType = SqlObjClass.Trigger;
				}
				// avoid another dictionary search if type do not change
				if (currentClass != classType)
				{
					if (!data.TryGetValue(classType, out dictionary))
					{
						dictionary = new Dictionary<int, ISqlObject>();
						data.Add(classType, dictionary);
					}

					currentClass = classType;
				}

				// Throws if two objects of the same class share an id.
				dictionary.Add(sqlObject.Id, sqlObject);
			}
		}

		/// <summary>
		/// Compare two strings based on database setting
		/// </summary>
		/// <param name="s1">String 1</param>
		/// <param name="s2">String 2</param>
		/// <returns>True if strings are equal, false otherwise</returns>
		internal bool EqualsString(string s1, string s2)
		{
			// Case-insensitive unless the description is changed, because Initialize sets
			// IsCaseInsensitive to true.
			return Description.IsCaseInsensitive
				? StringHelper.CaseInsensitiveCompareString(s1, s2) == 0
				: s1 == s2;
		}

		/// <summary>
		/// Check are two object names are the same
		/// </summary>
		/// <param name="name1">Object name params 1</param>
		/// <param name="name2">Object name params 2</param>
		/// <returns>True if names are the same, false otherwise</returns>
		internal bool EqualsObjectName(ObjectName name1, ObjectName name2)
		{
			// Both the name and the schema must match under the same case rule.
			return EqualsString(name1.Name, name2.Name) && EqualsString(name1.SchemaName, name2.SchemaName);
		}
		#endregion

		#region Dependent objects

		/// <summary>
		/// Initialize the File Index value
		/// </summary>
		internal void InitializeFileIndex()
		{
			//  start of new file
			FileIndex = 1;
			// reset object index for new file
			ObjectIndex = 1;
		}

		/// <summary>
		/// Increment the File Index value
		/// </summary>
		internal void IncrementFileIndex()
		{
			FileIndex++;
			// The object counter restarts for every source.
			ObjectIndex = 1;
		}
		#endregion

		/// <summary>
		/// Gets and sets the m_FileIndex value.
		/// </summary>
		internal int FileIndex
		{
			get
			{
				return m_fileIndex;
			}
			set
			{
				m_fileIndex = value;
			}
		}

		/// <summary>
		/// Gets and sets the m_ObjectIndex value.
		/// </summary>
		internal int ObjectIndex
		{
			get
			{
				return m_objectIndex;
			}
			set
			{
				m_objectIndex = value;
			}
		}

		/// <summary>
		/// Initialize private values and dependent objects information 
		/// </summary>
		private void Initialize()
		{
			//	Initializing dbdescription
			m_dbDescription.Id = 1;
			// These are the values reported for the database and server unless something changes
			// them later. DateCreated is the construction time, so it differs between instances.
			m_dbDescription.Collation = "SQL_Latin1_General_CP1_CI_AS";
			m_dbDescription.DateCreated = DateTime.Now;
			m_dbDescription.IsCaseInsensitive = true;
			m_dbDescription.Name = "DefaultDb";
			m_dbDescription.Owner = "dbo";
			m_dbDescription.ServerCaseSensitivity = "MIXED";
			m_dbDescription.ServerName = "DefaultServer";
			// Version 120 and ServerVersion 140 decide which column layouts the readers use, for
			// example TablesColumns.
			m_dbDescription.Version = 120;
			m_dbDescription.ServerVersion = 140;
			// Errors name their script file unless the caller turns this off.
			m_includeScriptFilenameInError = true;
		}

        /// <summary>
        /// Add object index item in collection
        /// </summary>
        /// <param name="dataObject">Data object</param>
        internal void AddObjectIndex(DataObject dataObject)
        {
            // Objects created before InitializeFileIndex runs, while FileIndex is still 0, get no
            // index item.
            if (FileIndex == 0)
            {
                return;
            }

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
                // ObjectIndex counts only objects of the listed classes. For example, if a file
                // holds a table, a column and then a view, the table gets 1 and the view gets 2.
                m_objectItems.Add(new ObjectIndexItem(dataObject.ObjectClass, dataObject.Id, FileIndex, ObjectIndex));
                ObjectIndex++;
            }
        }

		#endregion
	}
}
