/*
 * Provides an autocomplete hint for a query data source that is reached by alias or by name, and
 * lazily builds its child column hints. Each constructor chooses the display name, the preview
 * name used to qualify columns, and the description. LoadSubItems first obtains two metadata
 * sources: script metadata from the alias hint data source and base metadata from the connection
 * for the current database. If neither is present it loads nothing. With a DataSource it loads
 * columns through SelectStatementData. With only a name it looks the object up through FindObject,
 * which tries base metadata, then script metadata, then connections to other databases or servers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	
	internal class AliasDatasourceHint : BaseHint
	{
		private readonly string m_name;

		private readonly string m_description;

		private readonly DataSource m_ds;

		private readonly ObjectName m_dsName;

		private readonly DbDescription m_dbDescription;

		private readonly Autocomplete m_autoComplete;

		/// <summary>
		/// Used only with m_autoComplete and m_hintLocation to look up variables in scope when
		/// columns are loaded.
		/// </summary>
		private readonly object m_tabKey;

		private readonly Location m_hintLocation;

		private readonly string m_connectionString;

		private readonly ObjectName m_previewObjectName;

		private readonly bool m_isDestinationDs;

		private readonly ColumnHintsFilter m_columnHintsFilter;

		/// <summary>
		/// Holds a copy of the WITH data sources given at construction; it is passed to column
		/// loading.
		/// </summary>
		private readonly List<DataSource> m_withAliases = new List<DataSource>();

		/// <summary>
		/// Stays empty unless the alias-by-name constructor sets it; GetFullName checks it to
		/// decide between the base full name and the name-derived one.
		/// </summary>
		private readonly string m_customAlias = string.Empty;

		private readonly bool m_dataSourceHasAlias;

		private MetadataHelper m_currentBaseMetaData;

		private MetadataHelper m_scriptMetaData;

		/// <summary>
		/// Stored as given, but the QueryLevel getter returns it negated.
		/// </summary>
		private int m_queryLevel;

		/// <summary>
		/// Shared setup for every public constructor, which then fills in the name fields. AddRange
		/// throws if withDatasources is null. The column filter is bound to this hint before any
		/// children exist.
		/// </summary>
		private AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation, string connectionString, DbDescription dbDescription, HintDataSource dataSource, IEnumerable<DataSource> withDatasources)
			: base(HintType.LocalAlias, dataSource)
		{
			m_dbDescription = dbDescription;
			m_autoComplete = autoComplete;
			m_connectionString = connectionString;
			m_withAliases.AddRange(withDatasources);
			m_tabKey = tabKey;
			m_hintLocation = hintLocation;
			m_columnHintsFilter = new ColumnHintsFilter(this);
		}

		/// <summary>
		/// Name-only form and the only one that marks the hint as a destination. The display name
		/// is the full text of the name, and the preview reuses the same ObjectName instance. m_ds
		/// stays null, so LoadSubItems resolves columns by name.
		/// </summary>
		internal AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation, string connectionString, DbDescription dbDescription, ObjectName name, HintDataSource dataSource, IEnumerable<DataSource> withDataSources)
			: this(autoComplete, tabKey, hintLocation, connectionString, dbDescription, dataSource, withDataSources)
		{
			m_dsName = name;
			m_previewObjectName = name;
			m_name = m_dsName.GetText();
			m_isDestinationDs = true;
		}

		/// <summary>
		/// Name plus alias form: columns are qualified by a preview holding only the alias as its
		/// Name part. m_ds stays null, so columns come from looking up m_dsName.
		/// </summary>
		internal AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation, string connectionString, DbDescription dbDescription, ObjectName name, string alias, HintDataSource dataSource, IEnumerable<DataSource> withDatasources)
			: this(autoComplete, tabKey, hintLocation, connectionString, dbDescription, dataSource, withDatasources)
		{
			m_dsName = name;
			m_previewObjectName = new ObjectName();
			m_previewObjectName.Name = alias;
			m_customAlias = alias;
			m_name = alias;
		}

		/// <summary>
		/// DataSource with an explicit alias; the description is the source text of the original
		/// name when one exists.
		/// </summary>
		internal AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation, string connectionString, DbDescription dbDescription, DataSource aliasDs, HintDataSource dataSource, string alias, IEnumerable<DataSource> withDatasources)
			: this(autoComplete, tabKey, hintLocation, connectionString, dbDescription, dataSource, withDatasources)
		{
			m_ds = aliasDs;
			m_previewObjectName = new ObjectName();
			m_previewObjectName.Name = alias;
			m_name = alias;
			m_description = ((m_ds.OriginalName != null) ? GetTextWithRequiredGarbage(m_ds.OriginalName) : string.Empty);
		}

		/// <summary>
		/// Uses the first alias when the data source has any; otherwise it uses its plain name and
		/// a preview built from the data source itself.
		/// </summary>
		internal AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation, string connectionString, DbDescription dbDescription, DataSource aliasDs, HintDataSource dataSource, IEnumerable<DataSource> withDataSources)
			: this(autoComplete, tabKey, hintLocation, connectionString, dbDescription, dataSource, withDataSources)
		{
			m_ds = aliasDs;
			if (aliasDs.Aliases.Count > 0)
			{
				m_name = aliasDs.Aliases[0];
				m_dataSourceHasAlias = true;
				m_previewObjectName = new ObjectName();
				m_previewObjectName.Name = m_name;
			}
			else
			{
				m_name = aliasDs.Name;
				m_dataSourceHasAlias = false;
				m_previewObjectName = new ObjectName(aliasDs);
			}
			m_description = ((m_ds.OriginalName != null) ? GetTextWithRequiredGarbage(m_ds.OriginalName) : string.Empty);
		}

		public bool DataSourceHasAlias => m_dataSourceHasAlias;

		internal AliasHintDataSource AliasHintDataSource => DataSource as AliasHintDataSource;

		internal DbDescription DbDescription => m_dbDescription;

		internal DataSource Ds => m_ds;

		internal MetadataHelper CurrentBaseMetaData
		{
			get
			{
				return m_currentBaseMetaData;
			}
			set
			{
				m_currentBaseMetaData = value;
			}
		}

		internal MetadataHelper ScriptMetaData
		{
			set
			{
				m_scriptMetaData = value;
			}
		}

		internal ObjectName PreviewObjectName => m_previewObjectName;

		internal string CustomAlias => m_customAlias;

		internal bool IsDestinationDs => m_isDestinationDs;

		internal int QueryLevel
		{
			get
			{
				// Negates the stored value, so setting 2 reads back as -2.
				return -m_queryLevel;
			}
			set
			{
				m_queryLevel = value;
			}
		}

		internal override bool IsAllowedQuoteName => true;

		public override string Description => m_description;

		public override bool HasChilds => true;

		public override string DisplayName => m_name;

		internal override void LoadSubItems()
		{
			// Children load once: a non-empty list stops any further work, including after
			// AddColumnAsChild.
			if (Childs == null)
			{
				Childs = new List<IHint>();
			}
			if (Childs.Count > 0)
			{
				return;
			}
			if (m_scriptMetaData == null)
			{
				// Script metadata is taken from the alias data source only when none was assigned
				// through ScriptMetaData.
				m_scriptMetaData = ((AliasHintDataSource?.MetadataScriptingHintDataSource != null) ? AliasHintDataSource.MetadataScriptingHintDataSource.Metadata : null);
			}
			if (m_currentBaseMetaData == null)
			{
				// Base metadata comes from the connection for this hint's own database name,
				// unless CurrentBaseMetaData was set beforehand.
				DatabaseConnectionManager.DatabaseConnectionData databaseConnectionData = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_connectionString, DbDescription.Name);
				if (databaseConnectionData.ScriptingHintDataSource.Scripting != null)
				{
					m_currentBaseMetaData = new MetadataHelper(databaseConnectionData.ScriptingHintDataSource.Scripting as SelsaRen.Common.Scripting.Scripting);
				}
			}
			// With neither metadata source, the list stays empty and a later call will try again.
			if (!HasMetadata())
			{
				return;
			}
			if (m_ds == null)
			{
				if (m_dsName == null)
				{
					return;
				}
				// An object found in metadata supplies the columns directly. The table-variable
				// fallback below runs only when the lookup fails.
				Refactoring.Types.ObjectItem objectItem = FindObject(m_dsName);
				if (objectItem != null)
				{
					Childs.AddRange(LoadColumnsHelper.GenerateColumnHintsForObjectItem(objectItem, DataSource, this, m_previewObjectName, m_dbDescription, m_autoComplete.GetMetadataProvider()));
					return;
				}
				AliasHintDataSource aliasHintDataSource = DataSource as AliasHintDataSource;
				if (aliasHintDataSource != null)
				{
					// The scripting used for table-variable columns is requested with an empty
					// ObjectName; a null result passes null metadata on.
					SelsaRen.Common.Scripting.Scripting scripting = m_autoComplete.GetMetadataProvider().GetScripting(new ObjectName(), m_dbDescription);
					Childs.AddRange(aliasHintDataSource.GenerateColumnsFromTableVariable(m_dsName, this, (scripting != null) ? new MetadataHelper(scripting) : null));
					ChildsAreLoaded = true;
				}
				return;
			}
			// Variables are gathered only when the autocomplete, tab key and location are all
			// present; otherwise null is passed.
			IEnumerable<Variable> variables = (m_autoComplete != null && m_tabKey != null && m_hintLocation != null) ? m_autoComplete.GetVariables(m_tabKey, m_hintLocation) : null;
			// Both metadata helpers are passed in order, and either one may be null.
			IEnumerable<ColumnItem> columns = SelectStatementData.LoadColumns(m_ds, m_dbDescription, new MetadataHelper[2]
			{
				m_currentBaseMetaData,
				m_scriptMetaData
			}, m_autoComplete.GetMetadataProvider(), m_withAliases, variables);
			Refactoring.Types.ObjectItem dsObjectItem = SelectStatementData.GetObjectItem(m_ds, m_autoComplete.GetMetadataProvider(), m_dbDescription, new MetadataHelper[2]
			{
				m_currentBaseMetaData,
				m_scriptMetaData
			}, variables);
			if (dsObjectItem != null)
			{
				// Writes the resolved schema back into the shared DataSource object, which changes
				// it for every other user of that object.
				m_ds.SchemaName = dsObjectItem.Schema;
			}
			List<IHint> columnHints = new List<IHint>();
			AliasHintDataSource aliasHintDataSource2 = DataSource as AliasHintDataSource;
			ColumnWildcardHint columnWildcardHint = null;
			// The wildcard hint is created only when the alias data source asks for it, and it is
			// added only if the name check below matches.
			if (aliasHintDataSource2 != null && aliasHintDataSource2.ShowColumnAstericks)
			{
				columnWildcardHint = new ColumnWildcardHint(DataSource, this, m_previewObjectName, m_dbDescription);
			}
			foreach (ColumnItem item in columns)
			{
				columnHints.Add(new ColumnAliasHint(HintType.Column, DataSource, this, item, m_previewObjectName, m_dbDescription));
			}
			if (aliasHintDataSource2 != null && aliasHintDataSource2.ShowColumnAstericks && columnHints.Count > 0 && aliasHintDataSource2.EnteredObjectName != null)
			{
				// Works on a clone so the entered name is not changed. The clone is compared with
				// the preview name and advanced with MoveRight until it matches or becomes empty.
				ObjectName objectName = aliasHintDataSource2.EnteredObjectName.Clone();
				bool isMatch = false;
				while (!objectName.IsEmpty)
				{
					if (m_previewObjectName.Equals(objectName))
					{
						isMatch = true;
						break;
					}
					objectName.MoveRight();
				}
				if (isMatch && columnWildcardHint != null)
				{
					// The wildcard receives the column hints and is added before them in Childs.
					columnWildcardHint.SetColumnsNames(columnHints);
					Childs.Add(columnWildcardHint);
				}
			}
			Childs.AddRange(columnHints);
		}

		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			// Matching is against the display name, so an alias is matched rather than the table
			// name; case sensitivity follows the database.
			return BaseHint.CheckOnPartialName(m_name, partialName, CommonHelper.IsCaseInsensitiveDb(m_dbDescription), isQuotedName);
		}

		internal override bool CheckOnObjectName(ObjectName inName)
		{
			if (DataSource == null)
			{
				return false;
			}
			// Server and database parts are checked first. Schema and name are then compared
			// against the DataSource when present, or else against the stored name.
			if (!BaseHint.CheckServerName(DbDescription, inName) || !BaseHint.CheckDatabaseName(DbDescription, inName))
			{
				return false;
			}
			if (m_ds != null)
			{
				return BaseHint.CheckSchemaName(DbDescription, new ObjectName(m_ds), inName) && BaseHint.CheckName(DbDescription, new ObjectName(m_ds), inName);
			}
			return BaseHint.CheckSchemaName(DbDescription, m_dsName, inName) && BaseHint.CheckName(DbDescription, m_dsName, inName);
		}

		internal override bool FilterChildColumns(bool isParentChecked, string partialName, string unquotedName)
		{
			return m_columnHintsFilter.Filter(isParentChecked, partialName, unquotedName);
		}

		internal override ObjectName GetFullName(out ObjectNamePart[] parts)
		{
			// Aliased data sources defer to the base full name. Others build the name and its part
			// list from the data source or stored name.
			if (m_ds != null)
			{
				if (m_ds.Aliases.Count > 0)
				{
					return base.GetFullName(out parts);
				}
				return GenerateFullObjectName(new ObjectName(m_ds), out parts);
			}
			if (string.IsNullOrEmpty(m_customAlias))
			{
				return GenerateFullObjectName(m_dsName, out parts);
			}
			return base.GetFullName(out parts);
		}

		/// <summary>
		/// Lists which name parts are present. A server name forces every following part. For
		/// example, database "d" and name "t" with no server give [Database, Name], while any
		/// server gives all four parts. A clone is returned so callers cannot alter the source
		/// name.
		/// </summary>
		private static ObjectName GenerateFullObjectName(ObjectName dsName, out ObjectNamePart[] parts)
		{
			List<ObjectNamePart> partList = new List<ObjectNamePart>();
			bool hasServer = false;
			if (!string.IsNullOrEmpty(dsName.ServerName))
			{
				partList.Add(ObjectNamePart.Server);
				hasServer = true;
			}
			if (!string.IsNullOrEmpty(dsName.DatabaseName) || hasServer)
			{
				partList.Add(ObjectNamePart.Database);
			}
			if (!string.IsNullOrEmpty(dsName.SchemaName) || hasServer)
			{
				partList.Add(ObjectNamePart.Schema);
			}
			if (!string.IsNullOrEmpty(dsName.Name) || hasServer)
			{
				partList.Add(ObjectNamePart.Name);
			}
			parts = partList.ToArray();
			return dsName.Clone();
		}

		internal override IComparer<IHint> GetComparerForChild(HintCollection hintCollection)
		{
			return ObjectHint.GetObjectComparerForChild(hintCollection);
		}

		private bool HasMetadata()
		{
			return m_currentBaseMetaData != null || m_scriptMetaData != null;
		}

		private Refactoring.Types.ObjectItem FindObject(ObjectName objectName)
		{
			// Wrapper for callers that do not need the case-sensitivity flag.
			bool isCaseInsensitive;
			return FindObject(objectName, out isCaseInsensitive);
		}

		private Refactoring.Types.ObjectItem FindObject(ObjectName objectName, out bool isCaseInsensitive)
		{
			// Base metadata is searched only when the name's server and database match this hint's
			// database.
			if (m_currentBaseMetaData != null && CheckServerName(DbDescription, objectName) && CheckDatabaseName(DbDescription, objectName))
			{
				Refactoring.Types.ObjectItem objectItem = CommonHelper.FindObject(objectName, out isCaseInsensitive, m_currentBaseMetaData);
				if (objectItem != null)
				{
					return objectItem;
				}
			}
			if (m_scriptMetaData != null)
			{
				Refactoring.Types.ObjectItem scriptObjectItem = CommonHelper.FindObject(objectName, out isCaseInsensitive, m_scriptMetaData);
				if (scriptObjectItem != null)
				{
					return scriptObjectItem;
				}
			}
			// Same server but a different database: metadata is loaded through the current
			// connection string for the named database.
			if (CheckServerName(DbDescription, objectName) && !CheckDatabaseName(DbDescription, objectName))
			{
				DatabaseConnectionManager.DatabaseConnectionData databaseConnectionData = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_connectionString, objectName.DatabaseName);
				if (databaseConnectionData != null && databaseConnectionData.ScriptingHintDataSource.Scripting != null)
				{
					MetadataHelper metaData = new MetadataHelper(databaseConnectionData.ScriptingHintDataSource.Scripting as SelsaRen.Common.Scripting.Scripting);
					return CommonHelper.FindObject(objectName, out isCaseInsensitive, metaData);
				}
			}
			// Neither server nor database matches: a connection string is built from the name's
			// server and database.
			if (!CheckServerName(DbDescription, objectName) && !CheckDatabaseName(DbDescription, objectName))
			{
				DatabaseConnectionManager.DatabaseConnectionData serverConnectionData = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_autoComplete.ConnectionStringManager.GetConnectionString(objectName.ServerName, objectName.DatabaseName), objectName.DatabaseName);
				if (serverConnectionData.ScriptingHintDataSource.Scripting != null)
				{
					MetadataHelper serverMetaData = new MetadataHelper(serverConnectionData.ScriptingHintDataSource.Scripting as SelsaRen.Common.Scripting.Scripting);
					return CommonHelper.FindObject(objectName, out isCaseInsensitive, serverMetaData);
				}
			}
			// Reached when no source yields an object; the flag is set to true before null is
			// returned.
			isCaseInsensitive = true;
			return null;
		}

		/// <summary>
		/// Rebuilds a token's text from its first terminal to its last, skipping comments. A single
		/// space is inserted only where the formatter says one is required between terminals, and
		/// never before the first one.
		/// </summary>
		private static string GetTextWithRequiredGarbage(Token token)
		{
			StringBuilder stringBuilder = new StringBuilder();
			TerminalToken terminal = SqlFormatterHelper.GetFirstTerminal(token, true);
			TerminalToken lastTerminal = SqlFormatterHelper.GetLastTerminal(token, true);
			while (terminal != null)
			{
				if (stringBuilder.Length != 0 && SqlFormatterHelper.IsRequiredGarbageBeforeTerminal2(terminal, true))
				{
					stringBuilder.Append(' ');
				}
				stringBuilder.Append(terminal.Text);
				if (terminal == lastTerminal)
				{
					break;
				}
				terminal = terminal.NextTerminalNonComment;
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Adds one column by name and type and marks children as loaded. Because Childs is then
		/// non-empty, a later LoadSubItems returns without loading metadata columns.
		/// </summary>
		internal void AddColumnAsChild(string columnName, string columnType)
		{
			if (Childs == null)
			{
				Childs = new List<IHint>();
			}
			ColumnAliasHint item = new ColumnAliasHint(HintType.Column, DataSource, this, columnName, columnType, m_previewObjectName, m_dbDescription);
			Childs.Add(item);
			ChildsAreLoaded = true;
		}
	}
}
