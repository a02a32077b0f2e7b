/*
 * Provides an autocomplete hint for a data source written in a query, by its alias or its name,
 * and supplies that source's columns as child hints. Four constructors share one private
 * constructor. Each sets the display name and preview name, and wraps either a parsed DataSource
 * (Ds) or a plain ObjectName (m_dsName), never both. LoadSubItems fills Childs lazily. It first
 * settles which metadata to use, from the alias data source's script metadata and the connection's
 * scripting. It then either looks up the named object or loads the columns of Ds, sometimes
 * preceded by a wildcard hint. CheckOnObjectName and GetFullName branch on the same Ds-or-name
 * split.
 */
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using AAComHelper = SelsaRen.Common.Formatting.Autocomplete.Helpers.CommonHelper;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using static SelsaRen.Common.Formatting.Formatting.Formatters.Helpers.SqlFormatterHelper;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class AliasDatasourceHint : BaseHint
    {
        #region Fields

        /// <summary>
        /// Source of the connection managers, the metadata provider and the variables that
        /// LoadSubItems and FindObject need.
        /// </summary>
        private readonly Autocomplete m_autoComplete;
        private readonly ColumnHintsFilter m_columnHintsFilter;
        private readonly string m_connectionString;
        /// <summary>
        /// Set only by the two constructors that take an ObjectName, and null otherwise; used when
        /// Ds is null.
        /// </summary>
        private readonly ObjectName m_dsName;
        private readonly Location m_hintLocation;
        /// <summary>
        /// Returned as DisplayName and matched by CheckOnPartialName.
        /// </summary>
        private readonly string m_name;
        private readonly object m_tabKey;
        /// <summary>
        /// Stored as given and read back negated through QueryLevel.
        /// </summary>
        private int m_queryLevel;
        /// <summary>
        /// Can be supplied through ScriptMetaData; if it is still null, LoadSubItems takes it from
        /// AliasHintDataSource.
        /// </summary>
        private MetadataHelper m_scriptMetaData;
        /// <summary>
        /// WITH data sources passed on to column loading, so that Ds can resolve against them as
        /// well as against database objects.
        /// </summary>
        private readonly List<DataSource> m_withAliases = new List<DataSource>();

        #endregion

        #region Constructors

        /// <summary>
        /// Shared setup only; it leaves m_name, Ds and m_dsName to the public constructors.
        /// List.AddRange throws on a null withDatasources, so callers must pass at least an empty
        /// sequence.
        /// </summary>
        private AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation,
            string connectionString, DbDescription dbDescription,
            HintDataSource dataSource, IEnumerable<DataSource> withDatasources)
            : base(HintType.LocalAlias, dataSource)
        {
            DbDescription = dbDescription;
            m_autoComplete = autoComplete;
            m_connectionString = connectionString;
            m_withAliases.AddRange(withDatasources);
            m_tabKey = tabKey;
            m_hintLocation = hintLocation;
            m_columnHintsFilter = new ColumnHintsFilter(this);
        }

        /// <summary>
        /// Hint for the destination data source, identified by object name only. Its display text
        /// is the full name text, the name itself is the preview name, and IsDestinationDs becomes
        /// true. The name must not be null, because GetText is called on it.
        /// </summary>
        internal AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation,
            string connectionString, DbDescription dbDescription, ObjectName name,
            HintDataSource dataSource, IEnumerable<DataSource> withDataSources)
            : this(autoComplete, tabKey, hintLocation, connectionString, dbDescription, dataSource, withDataSources)
        {
            m_dsName = name;
            PreviewObjectName = name;

            m_name = m_dsName.GetText();
            IsDestinationDs = true;
        }

        /// <summary>
        /// Hint for a named object with an explicit alias. The alias is displayed and previewed,
        /// and a non-empty CustomAlias makes GetFullName defer to the base implementation.
        /// </summary>
        internal AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation,
            string connectionString, DbDescription dbDescription,
            ObjectName name, string alias,
            HintDataSource dataSource, IEnumerable<DataSource> withDatasources)
            : this(autoComplete, tabKey, hintLocation, connectionString, dbDescription, dataSource, withDatasources)
        {
            m_dsName = name;
            PreviewObjectName = new ObjectName {Name = alias};

            CustomAlias = alias;
            m_name = alias;
        }

        /// <summary>
        /// Hint for a parsed data source shown under a caller-given alias rather than one of its
        /// own aliases.
        /// </summary>
        internal AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation,
            string connectionString, DbDescription dbDescription,
            DataSource aliasDs,
            HintDataSource dataSource,
            string alias, IEnumerable<DataSource> withDatasources)
            : this(autoComplete, tabKey, hintLocation, connectionString, dbDescription, dataSource, withDatasources)
        {
            Ds = aliasDs;
            PreviewObjectName = new ObjectName {Name = alias};

            m_name = alias;
            // Description is the source text of the original name, rebuilt by
            // GetTextWithRequiredGarbage; it is empty when there is no original name.
            Description = Ds.OriginalName != null ? GetTextWithRequiredGarbage(Ds.OriginalName) : string.Empty;
        }

        /// <summary>
        /// Hint for a parsed data source named by its own first alias when it has any. For example,
        /// Aliases ["o","x"] gives DisplayName "o" and DataSourceHasAlias true, while no aliases
        /// gives aliasDs.Name and a preview built from the whole data source.
        /// </summary>
        internal AliasDatasourceHint(Autocomplete autoComplete, object tabKey, Location hintLocation,
            string connectionString, DbDescription dbDescription,
            DataSource aliasDs,
            HintDataSource dataSource, IEnumerable<DataSource> withDataSources)
            : this(autoComplete, tabKey, hintLocation, connectionString, dbDescription, dataSource, withDataSources)
        {
            Ds = aliasDs;

            if (aliasDs.Aliases.Count > 0)
            {
                m_name = aliasDs.Aliases[0];
                DataSourceHasAlias = true;
                PreviewObjectName = new ObjectName {Name = m_name};
            }
            else
            {
                m_name = aliasDs.Name;
                DataSourceHasAlias = false;
                PreviewObjectName = new ObjectName(aliasDs);
            }

            Description = Ds.OriginalName != null ? GetTextWithRequiredGarbage(Ds.OriginalName) : string.Empty;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Stays empty unless the alias constructor for a named object was used.
        /// </summary>
        internal string CustomAlias { get; } = string.Empty;

        /// <summary>
        /// Null when the hint's data source is not an AliasHintDataSource.
        /// </summary>
        internal AliasHintDataSource AliasHintDataSource => DataSource as AliasHintDataSource;

        /// <summary>
        /// Metadata of the current connection's database. If it is null, LoadSubItems fills it from
        /// the connection's scripting.
        /// </summary>
        internal MetadataHelper CurrentBaseMetaData
        {
            get;
            set;
        }

        public bool DataSourceHasAlias
        {
            get;
        }

        internal DbDescription DbDescription
        {
            get;
        }

        public override string Description
        {
            get;
        }

        public override string DisplayName
        {
            get { return m_name; }
        }

        internal DataSource Ds
        {
            get;
        }

        /// <summary>
        /// Reports children even before LoadSubItems has run.
        /// </summary>
        public override bool HasChilds
        {
            get { return true; }
        }

        internal override bool IsAllowedQuoteName => true;

        internal bool IsDestinationDs
        {
            get;
        }

        internal ObjectName PreviewObjectName
        {
            get;
        }

        /// <summary>
        /// Negates on read, so setting 2 reads back as -2.
        /// </summary>
        internal int QueryLevel
        {
            get { return -m_queryLevel; }
            set { m_queryLevel = value; }
        }

        /// <summary>
        /// Write-only. LoadSubItems uses whatever is set here before falling back to the alias data
        /// source's metadata.
        /// </summary>
        internal MetadataHelper ScriptMetaData
        {
            set { m_scriptMetaData = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appends one column hint and marks the children as loaded. Because LoadSubItems returns
        /// early once Childs is non-empty, columns added here replace the lazy load entirely.
        /// </summary>
        internal void AddColumnAsChild(string columnName, string columnType)
        {
            if (Childs == null)
            {
                Childs = new List<IHint>();
            }

            ColumnAliasHint columnAliasHint = new ColumnAliasHint(HintType.Column, DataSource, this,
                columnName, columnType, PreviewObjectName, DbDescription);
            Childs.Add(columnAliasHint);
            ChildsAreLoaded = true;
        }

        /// <summary>
        /// Returns false when there is no data source. Server and database are compared with
        /// DbDescription first; schema and name are then compared with Ds when present, otherwise
        /// with m_dsName.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            if (DataSource != null)
            {
                if (!CheckServerName(DbDescription, inName))
                {
                    return false;
                }

                if (!CheckDatabaseName(DbDescription, inName))
                {
                    return false;
                }

                if (Ds != null)
                {
                    if (!CheckSchemaName(DbDescription, new ObjectName(Ds), inName))
                    {
                        return false;
                    }

                    return CheckName(DbDescription, new ObjectName(Ds), inName);
                }

                if (!CheckSchemaName(DbDescription, m_dsName, inName))
                {
                    return false;
                }

                return CheckName(DbDescription, m_dsName, inName);
            }

            return false;
        }

        /// <summary>
        /// Matches typed text against the display name, with case sensitivity taken from the
        /// database description.
        /// </summary>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            return CheckOnPartialName(m_name, partialName, AAComHelper.IsCaseInsensitiveDb(DbDescription),
                isQuotedName);
        }

        internal override bool FilterChildColumns(bool isParentChecked, string partialName, string unquotedName)
        {
            return m_columnHintsFilter.Filter(isParentChecked, partialName, unquotedName);
        }

        internal override IComparer<IHint> GetComparerForChild(HintCollection hintCollection)
        {
            return ObjectHint.GetObjectComparerForChild(hintCollection);
        }

        /// <summary>
        /// When no alias is involved (Ds with no aliases, or a named object without CustomAlias),
        /// the full object name and its part list come from GenerateFullObjectName. Otherwise the
        /// base class builds the aliased name.
        /// </summary>
        internal override ObjectName GetFullName(out ObjectNamePart[] parts)
        {
            if (Ds != null)
            {
                if (Ds.Aliases.Count == 0)
                {
                    return GenerateFullObjectName(new ObjectName(Ds), out parts);
                }

                return base.GetFullName(out parts);
            }

            if (string.IsNullOrEmpty(CustomAlias))
                return GenerateFullObjectName(m_dsName, out parts);

            return base.GetFullName(out parts);
        }

        /// <summary>
        /// Loads the column hints once. The steps are: settle the metadata sources, then take the
        /// destination-name path when Ds is null, or the Ds path otherwise.
        /// </summary>
        internal override void LoadSubItems()
        {
            if (Childs == null)
            {
                Childs = new List<IHint>();
            }

            // Already populated, either by an earlier call or by AddColumnAsChild, so nothing is
            // loaded twice.
            if (Childs.Count > 0)
            {
                return;
            }

            if ((m_scriptMetaData == null) && (AliasHintDataSource?.MetadataScriptingHintDataSource != null))
            {
                m_scriptMetaData = AliasHintDataSource.MetadataScriptingHintDataSource.Metadata;
            }

            // The base metadata is created only when the connection for DbDescription's database
            // has scripting available.
            if (CurrentBaseMetaData == null)
            {
                var dbConnection = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_connectionString, DbDescription.Name);
                
                if (dbConnection.ScriptingHintDataSource.Scripting != null)
                    CurrentBaseMetaData = new MetadataHelper(dbConnection.ScriptingHintDataSource.Scripting as Scripting);
            }

            // With neither metadata source, Childs stays empty, so a later call tries again.
            if (HasMetadata())
            {
                if (Ds == null)
                {
                    //is destination datasource
                    if (m_dsName != null)
                    {
                        var obj = FindObject(m_dsName);
                        if (obj != null)
                        {
                            Childs.AddRange(LoadColumnsHelper.GenerateColumnHintsForObjectItem(obj, DataSource, this,
                               PreviewObjectName, DbDescription, m_autoComplete.GetMetadataProvider()));
                        }
                        else
                        {
                            // The name was not found in any metadata, so it is treated as a table
                            // variable and its columns are generated by the alias data source.
                            // Scripting is fetched from the provider using an empty ObjectName.
                            var aliasHintDataSource = DataSource as AliasHintDataSource;

                            if (aliasHintDataSource != null)
                            {
                                var scripting = m_autoComplete.GetMetadataProvider()
                                    .GetScripting(new ObjectName(), DbDescription);

                                Childs.AddRange(
                                    aliasHintDataSource.GenerateColumnsFromTableVariable(m_dsName, this,
                                        scripting != null ? new MetadataHelper(scripting) : null));
                                ChildsAreLoaded = true;
                            }
                        }
                    }

                    // The remaining code needs Ds, so the destination path ends here.
                    return;
                }

                // Variables are gathered only when the autocomplete instance, tab key and location
                // are all present; otherwise null is passed on.
                IEnumerable<Variable> variables =
                    m_autoComplete != null && m_tabKey != null && m_hintLocation != null
                        ? m_autoComplete.GetVariables(m_tabKey, m_hintLocation)
                        : null;

                // Both metadata sources are passed in the order base, then script, and either may
                // be null.
                IEnumerable<ColumnItem> columns = SelectStatementData.LoadColumns(Ds, DbDescription,
                    new[] { CurrentBaseMetaData, m_scriptMetaData },
                    m_autoComplete.GetMetadataProvider(), m_withAliases, variables);
                ObjectItem obj =
                    SelectStatementData.GetObjectItem(Ds, m_autoComplete.GetMetadataProvider(), DbDescription,
                        new[] {CurrentBaseMetaData, m_scriptMetaData}, variables);
                if (obj != null)
                {
                    // Writes the resolved schema back onto the shared Ds, so it also changes every
                    // other user of that data source.
                    Ds.SchemaName = obj.Schema;
                }

                var columnsList = new List<IHint>();
                var ahs = DataSource as AliasHintDataSource;
                ColumnWildcardHint columnAsteriskHint = null;
                // The wildcard hint exists only when the alias data source asks for it.
                if (ahs != null && ahs.ShowColumnAstericks)
                {
                    columnAsteriskHint = new ColumnWildcardHint(DataSource, this, PreviewObjectName, DbDescription);
                }

                foreach (ColumnItem columnItem in columns)
                {
                    columnsList.Add(new ColumnAliasHint(HintType.Column, DataSource, this,
                        columnItem, PreviewObjectName, DbDescription));
                }

                // The wildcard is added only when there are columns and the name the user entered,
                // shortened step by step with MoveRight until empty, matches the preview name at
                // some step.
                if (ahs != null && ahs.ShowColumnAstericks && columnsList.Count > 0 && ahs.EnteredObjectName != null)
                {
                    ObjectName tempName = ahs.EnteredObjectName.Clone();
                    bool add = false;

                    while (!tempName.IsEmpty)
                    {
                        if (PreviewObjectName.Equals(tempName))
                        {
                            add = true;
                            break;
                        }

                        tempName.MoveRight();
                    }

                    if (add)
                    {
                        if (columnAsteriskHint != null)
                        {
                            // The wildcard receives the full column list and is placed ahead of
                            // the individual columns.
                            columnAsteriskHint.SetColumnsNames(columnsList);
                            Childs.Add(columnAsteriskHint);
                        }
                    }
                }

                Childs.AddRange(columnsList);
            }
        }

        private ObjectItem FindObject(ObjectName objectName)
        {
            bool isEmptyIsCaseSensative;

            return FindObject(objectName, out isEmptyIsCaseSensative);
        }

        /// <summary>
        /// Searches in a fixed order. First the base metadata, only when the server and database
        /// match DbDescription; then the script metadata; then another database on the same server;
        /// then another server and database found through the connection string manager. A name
        /// whose server differs but whose database matches reaches none of the connection lookups
        /// and yields null.
        /// </summary>
        private ObjectItem FindObject(ObjectName objectName, out bool isCaseInsensitive)
        {
            if (CurrentBaseMetaData != null)
            {
                if (CheckServerName(DbDescription, objectName) && CheckDatabaseName(DbDescription, objectName))
                {
                    var obj = AAComHelper.FindObject(objectName, out isCaseInsensitive, CurrentBaseMetaData);
                    if (obj != null)
                        return obj;
                }
            }

            if (m_scriptMetaData != null)
            {
                var obj = AAComHelper.FindObject(objectName, out isCaseInsensitive, m_scriptMetaData);
                if (obj != null)
                    return obj;
            }

            // Same server but a different database: its metadata is fetched over the current
            // connection string.
            if (CheckServerName(DbDescription, objectName) && !CheckDatabaseName(DbDescription, objectName))
            {
                var dbConnection = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_connectionString, objectName.DatabaseName);                

                if (dbConnection != null)
                {
                    if (dbConnection.ScriptingHintDataSource.Scripting != null)
                    {
                        var metadata = new MetadataHelper(dbConnection.ScriptingHintDataSource.Scripting as Scripting);
                        return AAComHelper.FindObject(objectName, out isCaseInsensitive, metadata);
                    }
                }
            }

            if (!CheckServerName(DbDescription, objectName) && !CheckDatabaseName(DbDescription, objectName))
            {
                var connection = m_autoComplete.ConnectionStringManager.GetConnectionString(objectName.ServerName, objectName.DatabaseName);                
                var dbConnection = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(connection, objectName.DatabaseName);

                if (dbConnection.ScriptingHintDataSource.Scripting != null)
                {
                    var metadata = new MetadataHelper(dbConnection.ScriptingHintDataSource.Scripting as Scripting);
                    return AAComHelper.FindObject(objectName, out isCaseInsensitive, metadata);
                }
            }

            // Reached only when every lookup fails; the out value defaults to case-insensitive.
            isCaseInsensitive = true;

            return null;
        }

        /// <summary>
        /// Returns a copy of the name and lists the parts to include. Once a server is present,
        /// every lower part is included even if empty. For example, server "S" with name "T" gives
        /// Server, Database, Schema, Name, while schema "dbo" with name "T" and no server gives
        /// Schema, Name.
        /// </summary>
        private static ObjectName GenerateFullObjectName(ObjectName dsName, out ObjectNamePart[] parts)
        {
            List<ObjectNamePart> partsList = new List<ObjectNamePart>();
            bool shouldGenerateOnTheEnd = false;

            if (!string.IsNullOrEmpty(dsName.ServerName))
            {
                partsList.Add(ObjectNamePart.Server);
                shouldGenerateOnTheEnd = true;
            }

            if (!string.IsNullOrEmpty(dsName.DatabaseName) || shouldGenerateOnTheEnd)
            {
                partsList.Add(ObjectNamePart.Database);
            }

            if (!string.IsNullOrEmpty(dsName.SchemaName) || shouldGenerateOnTheEnd)
            {
                partsList.Add(ObjectNamePart.Schema);
            }

            if (!string.IsNullOrEmpty(dsName.Name) || shouldGenerateOnTheEnd)
            {
                partsList.Add(ObjectNamePart.Name);
            }

            parts = partsList.ToArray();

            return dsName.Clone();
        }

        /// <summary>
        /// Rebuilds a token's text from its non-comment terminals. It inserts a single space only
        /// where one is required between two terminals and stops at the token's last terminal.
        /// </summary>
        private static string GetTextWithRequiredGarbage(Token token)
        {
            var text = new StringBuilder();
            var firstTerminal = GetFirstTerminal(token, true);
            var lastTerminal = GetLastTerminal(token, true);

            for (TerminalToken terminal = firstTerminal; terminal != null; terminal = terminal.NextTerminalNonComment)
            {
                // No space is added before the first terminal.
                if (text.Length > 0 && IsRequiredGarbageBeforeTerminal2(terminal, true))
                {
                    text.Append(' ');
                }

                text.Append(terminal.Text);

                if (terminal == lastTerminal)
                {
                    break;
                }
            }

            return text.ToString();
        }

        private bool HasMetadata()
        {
            return CurrentBaseMetaData != null || m_scriptMetaData != null;
        }

        #endregion
    }
}
