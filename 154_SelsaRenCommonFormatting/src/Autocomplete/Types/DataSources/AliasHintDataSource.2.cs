/*
 * Builds autocomplete hints for the data sources visible at the cursor: table sources, WITH
 * aliases, table variables, the INSERTED/DELETED trigger aliases and the statement's destination.
 * It also loads those sources' column hints as a queued task. Callers first register parse results
 * with AddProcessingItems, AddWithProcessingItems, AddWithAlias, AddDestinationDs and
 * AddTriggerAliases, then call ChangeDbDescription. That call rebuilds the data source hints in a
 * fixed order, raises update events and queues a column-loading task whose completion sets the
 * returned wait handle. GetHints returns a locked snapshot of both the data source hints and the
 * column hints.
 */
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using static SelsaRen.Common.Formatting.Autocomplete.Helpers.DatabaseConnectionManager;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    #region Class AliasHintDataSource

    /// <summary>
    /// Class AliasHintDataSource.
    /// Implements the <see cref="SelsaRen.Common.Formatting.Autocomplete.Types.DataSources.HintDataSource" />
    /// Implements the <see cref="System.IDisposable" />
    /// </summary>
    /// <seealso cref="SelsaRen.Common.Formatting.Autocomplete.Types.DataSources.HintDataSource" />
    /// <seealso cref="System.IDisposable" />
    internal class AliasHintDataSource : HintDataSource, IDisposable
    {
        /// <summary>
        /// Class ColumnsLoadingParameter.
        /// </summary>
        private class ColumnsLoadingParameter
        {
            /// <summary>
            /// The m_datasources
            /// </summary>
            private readonly List<IHint> m_datasources;
            /// <summary>
            /// The m_database description
            /// </summary>
            private readonly DbDescription m_dbDescription;
            /// <summary>
            /// Initializes a new instance of the <see cref="ColumnsLoadingParameter" /> class.
            /// </summary>
            /// <param name="datasources">The datasources.</param>
            /// <param name="dbDescription">The database description.</param>
            internal ColumnsLoadingParameter(IEnumerable<IHint> datasources, DbDescription dbDescription)
            {
                // The incoming sequence is copied into a new list, so a queued task keeps its own
                // set even after ChangeDbDescription clears m_datasourcesForColumns for the next
                // call. A null argument becomes an empty list, so GenerateHintsForColumns finds no
                // local-alias sources to expand.
                m_datasources = datasources != null ? new List<IHint>(datasources) : new List<IHint>();
                m_dbDescription = dbDescription;
            }
            /// <summary>
            /// Gets the datasources.
            /// </summary>
            /// <value>The datasources.</value>
            public List<IHint> Datasources
            {
                get { return m_datasources; }
            }
            /// <summary>
            /// Gets the database description.
            /// </summary>
            /// <value>The database description.</value>
            public DbDescription DbDescription
            {
                get { return m_dbDescription; }
            }
        }
        /// <summary>
        /// The m_auto complete
        /// </summary>
        private readonly Autocomplete m_autoComplete;
        /// <summary>
        /// The m_metadata scripting hint data source
        /// </summary>
        private readonly IMetadataHintDataSource m_metadataScriptingHintDataSource;
        /// <summary>
        /// The m_destination system aliases
        /// </summary>
        private readonly List<string> m_destinationSystemAliases = new List<string>();
        /// <summary>
        /// The m_processing items
        /// </summary>
        private readonly List<ProcessingItem> m_processingItems;
        /// <summary>
        /// The m_tab key
        /// </summary>
        private readonly object m_tabKey;
        /// <summary>
        /// The m_hint location
        /// </summary>
        private readonly Location m_hintLocation;
        /// <summary>
        /// The m_is manual mode
        /// </summary>
        private readonly bool m_isManualMode;
        /// <summary>
        /// The m_with aliases
        /// </summary>
        private readonly List<WithAlias> m_withAliases = new List<WithAlias>();

        /// <summary>
        /// The m_with processing items
        /// </summary>
        private readonly List<ProcessingItem> m_withProcessingItems;
        /// <summary>
        /// The m_aliases
        /// </summary>
        private readonly List<string> m_aliases;
        /// <summary>
        /// The m_with aliases datasources
        /// </summary>
        private readonly List<DataSource> m_withAliasesDatasources = new List<DataSource>();
        /// <summary>
        /// The m_trigger aliases data sources
        /// </summary>
        private readonly List<DataSource> m_triggerAliasesDataSources = new List<DataSource>();
        /// <summary>
        /// The m_datasources hints
        /// </summary>
        private readonly List<IHint> m_datasourcesHints = new List<IHint>();
        /// <summary>
        /// The m_datasources for columns
        /// </summary>
        private readonly List<IHint> m_datasourcesForColumns = new List<IHint>();
        /// <summary>
        /// The m_columns hints
        /// </summary>
        private readonly List<IHint> m_columnsHints = new List<IHint>();
        /// <summary>
        /// The m_context type
        /// </summary>
        private readonly ParserContext m_contextType;
        /// <summary>
        /// The m_database description
        /// </summary>
        private DbDescription m_dbDescription;
        /// <summary>
        /// The m_selected columns
        /// </summary>
        private List<SelectedColumn> m_selectedColumns;
        /// <summary>
        /// The m_connection string
        /// </summary>
        private string m_connectionString;
        /// <summary>
        /// The m_destination datasource
        /// </summary>
        private ObjectName m_destinationDatasource;
        /// <summary>
        /// The m_show column astericks
        /// </summary>
        private bool m_showColumnAstericks = false;
        /// <summary>
        /// The m_entered object name
        /// </summary>
        private ObjectName m_enteredObjectName;
        /// <summary>
        /// The m_background processor
        /// </summary>
        private BackgroundProcessorOnDelegate<ColumnsLoadingParameter> m_backgroundProcessor = new BackgroundProcessorOnDelegate<ColumnsLoadingParameter>();
        /// <summary>
        /// The m_columns event
        /// </summary>
        private readonly ManualResetEvent m_columnsEvent = new ManualResetEvent(true);
        /// <summary>
        /// The m_current metadata
        /// </summary>
        private SelectMetadataHelper m_currentMetadata;
        /// <summary>
        /// The m_insert alias
        /// </summary>
        private const string INSERTED_ALIAS = "INSERTED";
        /// <summary>
        ///  The m_delete alias
        /// </summary>
        private const string DELETED_ALIAS = "DELETED";

        /// <summary>
        /// The m_trigger datasource name
        /// </summary>
        private Refactoring.Types.ObjectName m_triggerDataSourceName;
        /// <summary>
        /// The m_possible schema name
        /// </summary>
        private string m_possibleSchemaName;
        /// <summary>
        /// The m_current query level
        /// </summary>
        private int m_currentQueryLevel;

        /// <summary>
        /// Initializes a new instance of the <see cref="AliasHintDataSource" /> class.
        /// </summary>
        /// <param name="autoComplete">The auto complete.</param>
        /// <param name="metadataScriptingHintDataSource">The metadata scripting hint data source.</param>
        /// <param name="contextType">Type of the context.</param>
        /// <param name="tabKey">The tab key.</param>
        /// <param name="hintLocation">The hint location.</param>
        /// <param name="isManualMode">if set to <c>true</c> [is manual mode].</param>
        internal AliasHintDataSource(Autocomplete autoComplete, IMetadataHintDataSource metadataScriptingHintDataSource,
            ParserContext contextType, object tabKey, Location hintLocation, bool isManualMode)
        {
            m_autoComplete = autoComplete;
            m_metadataScriptingHintDataSource = metadataScriptingHintDataSource;
            m_contextType = contextType;
            m_tabKey = tabKey;
            m_hintLocation = hintLocation;

            // These lists are filled only through the Add* methods. ChangeDbDescription clears
            // m_aliases but never the two processing item lists, so registered items are replayed
            // on every later ChangeDbDescription call.
            m_processingItems = new List<ProcessingItem>();
            m_withProcessingItems = new List<ProcessingItem>();
            m_aliases = new List<string>();

            // Each ColumnsLoadingParameter later passed to AddTask is handed to
            // GenerateHintsForColumns. That method checks the processor's IsEmpty flag to drop
            // requests that a newer one has superseded.
            m_backgroundProcessor.ProcessWorkHandler = GenerateHintsForColumns;
            m_backgroundProcessor.Initialize("AliasHintDataSource.LoadSubItems");

            m_isManualMode = isManualMode;
        }

        /// <summary>
        /// Property ContextType
        /// </summary>
        public ParserContext ContextType
        {
            get { return m_contextType; }
        }

        /// <summary>
        /// Gets the database description.
        /// </summary>
        /// <value>The database description.</value>
        internal DbDescription DbDescription
        {
            get { return m_dbDescription; }
        }

        /// <summary>
        /// Gets or sets the selected columns.
        /// </summary>
        /// <value>The selected columns.</value>
        internal List<SelectedColumn> SelectedColumns
        {
            get { return m_selectedColumns; }
            set { m_selectedColumns = value; }
        }

        /// <summary>
        /// Gets the metadata scripting hint data source.
        /// </summary>
        /// <value>The metadata scripting hint data source.</value>
        internal IMetadataHintDataSource MetadataScriptingHintDataSource
        {
            get { return m_metadataScriptingHintDataSource; }
        }

        /// <summary>
        /// Gets or sets the name of the entered object.
        /// </summary>
        /// <value>The name of the entered object.</value>
        internal ObjectName EnteredObjectName
        {
            get { return m_enteredObjectName; }
            set { m_enteredObjectName = value; }
        }

        /// <summary>
        /// Gets the aliases.
        /// </summary>
        /// <value>The aliases.</value>
        internal IList<string> Aliases
        {
            get { return m_aliases; }
        }

        /// <summary>
        /// Gets the data sources for columns.
        /// </summary>
        /// <value>The data sources for columns.</value>
        internal IList<IHint> DataSourcesForColumns
        {
            get { return m_datasourcesForColumns; }
        }

        /// <summary>
        /// Gets the auto complete.
        /// </summary>
        /// <value>The auto complete.</value>
        internal Autocomplete AutoComplete
        {
            get { return m_autoComplete; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show column astericks].
        /// </summary>
        /// <value><c>true</c> if [show column astericks]; otherwise, <c>false</c>.</value>
        internal bool ShowColumnAstericks
        {
            get { return m_showColumnAstericks; }
            set { m_showColumnAstericks = value; }
        }

        /// <summary>
        /// Gets the show column alias from select list.
        /// </summary>
        /// <value>The show column alias from select list.</value>
        private bool ShowColumnAliasFromSelectList
        {
            // Column aliases defined in the select list are offered as column hints only in an
            // ORDER BY column context.
            get { return m_contextType == ParserContext.OrderByColumn; }
        }

        /// <summary>
        /// Gets the variables.
        /// </summary>
        /// <value>The variables.</value>
        private IEnumerable<Variable> Variables
        {
            get
            {
                // Returns an empty list instead of null when there is no autocomplete or no
                // position, so the foreach in GetChildHint needs no null check.
                if (AutoComplete == null || m_tabKey == null || m_hintLocation == null)
                {
                    return new List<Variable>();
                }

                return AutoComplete.GetVariables(m_tabKey, m_hintLocation);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [need generate with aliases hints].
        /// </summary>
        /// <value><c>true</c> if [need generate with aliases hints]; otherwise, <c>false</c>.</value>
        private bool NeedGenerateWithAliasesHints
        {
            get
            {
                // Lists the contexts in which ProcessWithAliases turns every WITH data source into
                // its own hint. ProcessDestinationDatasources tests the negation so that, in these
                // contexts, a destination naming a WITH alias does not get a second plain hint.
                return  m_contextType == ParserContext.FromDataSource ||
                    m_contextType == ParserContext.DeleteFromDataSource ||
                    m_contextType == ParserContext.UpdateFromDataSource ||
                    m_contextType == ParserContext.SelectList ||
                    m_contextType == ParserContext.ForClauseUpdateOf ||
                    m_contextType == ParserContext.JoinDataSource ||
                    m_contextType == ParserContext.DeleteDestination ||
                    m_contextType == ParserContext.InsertTable ||
                    m_contextType == ParserContext.UpdateDestination ||
                    m_contextType == ParserContext.PivotFunction ||
                    m_contextType == ParserContext.UpdateSet ||
                    m_contextType == ParserContext.HavingCondition;
            }
        }

        #region Implementation of IHintDataSource

        /// <summary>
        /// Changes the database description.
        /// </summary>
        /// <param name="inDbDescription">The in database description.</param>
        /// <returns>System.Threading.WaitHandle.</returns>
        public override WaitHandle ChangeDbDescription(DbDescription inDbDescription)
        {
            m_dbDescription = inDbDescription;
            // The previous hints are copied before the clears below, so GenerateUpdateEvents can
            // compare the old set against the rebuilt one.
            var oldDatasources = new List<IHint>(m_datasourcesHints);

            // All derived state is reset here. m_columnsHints is not cleared at this point;
            // GenerateHintsForColumns replaces it when its task completes.
            m_datasourcesHints.Clear();
            m_datasourcesForColumns.Clear();
            m_withAliasesDatasources.Clear();
            m_triggerAliasesDataSources.Clear();
            m_aliases.Clear();

            // Without a database description there is no metadata, so the old data source hints
            // are only reported as removed. The column task still runs, with an empty source list;
            // that run can produce at most the select-list alias hints.
            if (m_dbDescription == null)
            {
                GenerateUpdateEvents(new List<IHint>(), oldDatasources, new List<IHint>());

                if (AutoComplete.Options.ShowColumnMemberLists)
                {
                    // The event is reset before the task is queued, so anyone waiting on the
                    // returned handle blocks until GenerateHintsForColumns sets it. When
                    // ShowColumnMemberLists is off the handle is left as it was; it starts out
                    // signalled.
                    m_columnsEvent.Reset();
                    m_backgroundProcessor.AddTask(new ColumnsLoadingParameter(null, m_dbDescription));
                }

                return m_columnsEvent;
            }

            // These two values must be set before the Process* calls below. Every
            // AliasDatasourceHint receives m_connectionString, and every DataSource and
            // FindColumnsHelper is built on m_currentMetadata.
            m_connectionString = AutoComplete.ConnectionStringManager.GetConnectionString(m_dbDescription);
            m_currentMetadata = new SelectMetadataHelper(m_dbDescription);

            // The order matters. WITH data sources come first, so that FindWithAlias can resolve
            // table sources against them. Trigger aliases come next, so that FindTriggerAlias can
            // resolve INSERTED and DELETED. The destination comes last, because it looks up
            // m_aliases filled by the table sources and may replace hints those sources added.
            ProcessWithAliases();
            ProcessTriggerAliases();
            ProcessTableSourceScript(m_processingItems);
            ProcessDestinationDatasources();

            // Raises the change notification, comparing the previous data source hints against a
            // copy of the rebuilt list.
            GenerateUpdateEvents(new List<IHint>(), oldDatasources, new List<IHint>(m_datasourcesHints));

            if (AutoComplete.Options.ShowColumnMemberLists)
            {
                m_columnsEvent.Reset();
                // Passes the current column sources; the parameter's constructor takes its own
                // list copy of them.
                m_backgroundProcessor.AddTask(new ColumnsLoadingParameter(m_datasourcesForColumns, m_dbDescription));
            }

            return m_columnsEvent;
        }

        /// <summary>
        /// Gets the hints.
        /// </summary>
        /// <returns>IEnumerable&lt;IHint&gt;.</returns>
        public override IEnumerable<IHint> GetHints()
        {
            // Each list is copied under its own lock, so callers get a snapshot that later
            // rebuilds cannot change. Data source hints always come before column hints.
            List<IHint> hints = new List<IHint>();

            lock (m_datasourcesHints)
            {
                hints.AddRange(m_datasourcesHints);
            }

            lock (m_columnsHints)
            {
                hints.AddRange(m_columnsHints);
            }

            return hints;
        }


        #endregion

        /// <summary>
        /// Adds the trigger aliases.
        /// </summary>
        /// <param name="dataSourceName">Name of the data source.</param>
        public void AddTriggerAliases(Refactoring.Types.ObjectName dataSourceName)
        {
            // Only records the table name. The INSERTED and DELETED data sources are created by
            // ProcessTriggerAliases on the next ChangeDbDescription call.
            m_triggerDataSourceName = dataSourceName;
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            // Setting m_backgroundProcessor to null at the end turns a second Dispose call into a
            // no-op. The processor is disposed before the wait handle it signals is closed.
            if (m_backgroundProcessor != null)
            {
                m_backgroundProcessor.Dispose();
                m_columnsEvent.Close();
                m_columnsHints.Clear();
                m_datasourcesHints.Clear();
                m_backgroundProcessor = null;
            }
        }

        #endregion

        /// <summary>
        /// Adds the processing items.
        /// </summary>
        /// <param name="statement">The statement.</param>
        /// <param name="starColumnToken">The star column token.</param>
        /// <param name="indefiniteDs">The indefinite ds.</param>
        /// <param name="useWithAliases">if set to <c>true</c> [use with aliases].</param>
        /// <param name="generateOnlyDestinationDs">The generate only destination ds.</param>
        /// <param name="generateHints">if set to <c>true</c> [generate hints].</param>
        /// <param name="queryLevel">The query level.</param>
        internal void AddProcessingItems(NonterminalToken statement, Token starColumnToken, ObjectName indefiniteDs,
            bool useWithAliases, bool generateOnlyDestinationDs, bool generateHints, int queryLevel)
        {
            // An item without a statement or without a star token is dropped without notice.
            if (statement != null && starColumnToken != null)
            {
                // Each item is expanded by ProcessTableSourceScript into alias hints. Its
                // QueryLevel is stamped on those hints, and IndefiniteDs restricts them only when
                // GenerateOnlyDestinationDs is set.
                m_processingItems.Add(new ProcessingItem(statement, starColumnToken, indefiniteDs,
                                                useWithAliases, generateOnlyDestinationDs, generateHints, queryLevel));
            }
        }

        /// <summary>
        /// Adds the with processing items.
        /// </summary>
        /// <param name="statement">The statement.</param>
        /// <param name="starColumnToken">The star column token.</param>
        /// <param name="indefiniteDs">The indefinite ds.</param>
        /// <param name="useWithAliases">if set to <c>true</c> [use with aliases].</param>
        /// <param name="generateOnlyDestinationDs">The generate only destination ds.</param>
        /// <param name="generateHints">if set to <c>true</c> [generate hints].</param>
        /// <param name="queryLevel">The query level.</param>
        internal void AddWithProcessingItems(NonterminalToken statement, Token starColumnToken, ObjectName indefiniteDs,
            bool useWithAliases, bool generateOnlyDestinationDs, bool generateHints, int queryLevel)
        {
            // Items registered here are processed with isWithDataSources set. Their data sources
            // are flagged as WITH sources and kept as lookup targets rather than added as hints
            // directly.
            if (statement != null && starColumnToken != null)
            {
                m_withProcessingItems.Add(new ProcessingItem(statement, starColumnToken, indefiniteDs,
                                                useWithAliases, generateOnlyDestinationDs, generateHints, queryLevel));
            }
        }

        /// <summary>
        /// Adds the destination ds.
        /// </summary>
        /// <param name="ds">The ds.</param>
        /// <param name="inAliases">The in aliases.</param>
        internal void AddDestinationDs(ObjectName ds, IEnumerable<string> inAliases)
        {
            // The destination is replaced on each call, but the system aliases accumulate, because
            // ChangeDbDescription does not clear them. inAliases must not be null, since
            // List.AddRange throws on null.
            m_destinationDatasource = ds;
            m_destinationSystemAliases.AddRange(inAliases);
        }

        /// <summary>
        /// Adds the with alias.
        /// </summary>
        /// <param name="aliasName">Name of the alias.</param>
        /// <param name="columns">The columns.</param>
        internal void AddWithAlias(ObjectName aliasName, List<string> columns)
        {
            // The column list is stored as given. ProcessWithAliases turns each entry into a WITH
            // DataSource every time ChangeDbDescription runs.
            m_withAliases.Add(new WithAlias(aliasName, columns));
        }

        /// <summary>
        /// Finds the variable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Variable.</returns>
        internal Variable FindVariable(string name)
        {
            if (AutoComplete == null)
            {
                return null;
            }

            // The variables in scope are re-read for each lookup, using the same tab and position
            // as the Variables property.
            List<Variable> variables = AutoComplete.GetVariables(m_tabKey, m_hintLocation);

            if (variables != null)
            {
                foreach (Variable variable in variables)
                {
                    // The match ignores case regardless of the database collation, so "@T" finds a
                    // variable declared as "@t". The first match in list order wins.
                    if (string.Equals(variable.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return variable;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Generates the columns from table variable.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="metadataHelper">The metadata helper.</param>
        /// <returns>List&lt;IHint&gt;.</returns>
        internal List<IHint> GenerateColumnsFromTableVariable(ObjectName variableName, IHint parent,
            MetadataHelper metadataHelper)
        {
            List<IHint> result = new List<IHint>();

            // Only the Name part is used to find the variable. An unknown name returns an empty
            // list, not null.
            Variable variable = FindVariable(variableName.Name);
            if (variable == null)
            {
                return result;
            }

            // A table variable supplies its declared columns directly. Any other variable is
            // treated as having a user-defined type, and the columns of that type are looked up in
            // the given metadata.
            TableVariable tableVariable = variable as TableVariable;

            if (tableVariable != null)
            {
                foreach (TableVariableColumn column in tableVariable.Columns)
                {
                    // Each column hint carries variableName as its parent name, so an inserted
                    // column can be qualified with the variable.
                    ColumnAliasHint hint = new ColumnAliasHint(HintType.Column, this, parent, column.Name,
                        column.Type, variableName, m_dbDescription, null, null);

                    result.Add(hint);
                }
            }
            else
            {
                if (metadataHelper != null)
                {
                    // The variable's declared type string is looked up as a data type object. If
                    // no metadata helper is given or the type is not found, the result stays
                    // empty.
                    ObjectItem item = metadataHelper.FindObject(new Refactoring.Types.ObjectName(variable.Type), SqlTypes.DataType);

                    if (item != null)
                    {
                        foreach (ColumnItem column in item.Columns)
                        {
                            ColumnAliasHint hint = new ColumnAliasHint(HintType.Column, this, parent, column.Name, column.ColumnType, variableName, m_dbDescription, null, null);

                            result.Add(hint);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the alias hint.
        /// </summary>
        /// <param name="objectName">Name of the object.</param>
        /// <param name="hints">The hints.</param>
        /// <returns>AliasDatasourceHint.</returns>
        private static AliasDatasourceHint FindAliasHint(ObjectName objectName, IEnumerable<IHint> hints)
        {
            // Returns the first alias hint whose effective alias matches the name. A hint without
            // a data source uses its custom alias; an alias-source data source uses its display
            // name; a data source with exactly one alias uses that alias.
            foreach (IHint hint in hints)
            {
                AliasDatasourceHint child = hint as AliasDatasourceHint;

                if (child != null)
                {
                    string childAlias;

                    if (child.Ds == null)
                    {
                        childAlias = child.CustomAlias;
                    }
                    else if (child.Ds.IsAliasSource)
                    {
                        childAlias = child.DisplayName;
                    }
                    else if (child.Ds.Aliases.Count == 1)
                    {
                        childAlias = child.Ds.Aliases[0];
                    }
                    else
                    {
                        // A data source with no alias, or with several, is skipped here;
                        // FindAliasHintForObject handles unaliased tables.
                        continue;
                    }

                    // An empty effective alias falls back to matching the hint's object name
                    // through CheckOnObjectName.
                    if (string.IsNullOrEmpty(childAlias) && child.CheckOnObjectName(objectName))
                    {
                        return child;
                    }

                    // Otherwise the entered name must equal the alias, ignoring case. For example,
                    // an entered "O" matches a source written as "Orders o".
                    if (string.Equals(objectName.Name, childAlias, StringComparison.OrdinalIgnoreCase))
                    {
                        return child;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the alias hint for object.
        /// </summary>
        /// <param name="objectName">Name of the object.</param>
        /// <param name="hints">The hints.</param>
        /// <returns>List&lt;AliasDatasourceHint&gt;.</returns>
        private static List<AliasDatasourceHint> FindAliasHintForObject(ObjectName objectName, IEnumerable<IHint> hints)
        {
            List<AliasDatasourceHint> filterResult = new List<AliasDatasourceHint>();
            List<AliasDatasourceHint> result = new List<AliasDatasourceHint>();

            foreach (IHint hint in hints)
            {
                AliasDatasourceHint child = hint as AliasDatasourceHint;

                // Only data sources with no alias take part, because an aliased table must be
                // referenced through its alias.
                if (child != null && child.Ds != null && child.Ds.Aliases.Count <= 0)
                {
                    ObjectName differentAliasObjectName = new ObjectName(child.Ds);

                    // filterResult collects possible matches (PossibleInclude), while result
                    // collects exact name matches.
                    if (ObjectName.PossibleInclude(differentAliasObjectName, objectName))
                    {
                        filterResult.Add(child);
                    }

                    if (objectName.Equals(differentAliasObjectName))
                    {
                        result.Add(child);
                    }
                }
            }

            // When several sources possibly match, a single exact match wins. With zero or several
            // exact matches the first possible match is returned. For example, two candidates with
            // one exact match return that one, while two candidates with no exact match return the
            // first candidate.
            if (filterResult.Count > 1)
            {
                if (result.Count == 1)
                {
                    return result;
                }
                else
                {
                    return new List<AliasDatasourceHint>() { filterResult[0] };
                }
            }

            // Zero or one possible match is returned as found. An empty list tells
            // GenerateColumnsOfAliasObject that nothing matched.
            return filterResult;
        }

        /// <summary>
        /// Finds the alias.
        /// </summary>
        /// <param name="aliases">The aliases.</param>
        /// <param name="alias">The alias.</param>
        /// <param name="caseInSensitive">if set to <c>true</c> [case in sensitive].</param>
        /// <returns>System.String.</returns>
        private static string FindAlias(IEnumerable<string> aliases, string alias, bool caseInSensitive)
        {
            // Invariant-culture comparison is used, optionally case-insensitive. The stored
            // spelling is returned, not the searched one.
            StringComparer comparer = caseInSensitive ? StringComparer.InvariantCultureIgnoreCase : StringComparer.InvariantCulture;

            foreach (string item in aliases)
            {
                if (comparer.Equals(item, alias))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the type without schema.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="dbDescription">The database description.</param>
        /// <returns>System.String.</returns>
        private static string GetTypeWithoutSchema(string typeName, DbDescription dbDescription)
        {
            // Whether case is ignored follows the database's case sensitivity.
            var comparisonType = CommonHelper.IsCaseInsensitiveDb(dbDescription)
                ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

            // Strips a leading "sys." so that system type names match the method table. For
            // example, "sys.xml" becomes "xml", but on a case-sensitive database "SYS.xml" is left
            // unchanged.
            return typeName.StartsWith("sys.", comparisonType) ? typeName.Remove(0, "sys.".Length) : typeName;
        }

        /// <summary>
        /// Gets the name of the parent.
        /// </summary>
        /// <param name="hint">The hint.</param>
        /// <returns>ObjectName.</returns>
        private static ObjectName GetParentName(IHint hint)
        {
            // A variable hint yields a variable name made from its display name.
            VariableHint variableHint = hint as VariableHint;

            if (variableHint != null)
            {
                var result = new ObjectName { Name = variableHint.DisplayName, IsVariable = true };

                return result;
            }

            ColumnAliasHint columnHint = hint as ColumnAliasHint;

            // A column hint yields its parent's name with ColumnName set to the column and the
            // parts passed through MoveLeft. Any other hint, or a column hint without a parent,
            // gives null, which ObjectMethodHint then receives as the parent name.
            if (columnHint != null && columnHint.ParentName != null)
            {
                ObjectName result = columnHint.ParentName.Clone();

                result.ColumnName = columnHint.DisplayName;
                result.MoveLeft();

                return result;
            }

            return null;
        }

        /// <summary>
        /// Determines whether [is object by name] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="objectName">Name of the object.</param>
        /// <returns><c>true</c> if [is object by name] [the specified name]; otherwise, <c>false</c>.</returns>
        private bool IsObjectByName(string name, ObjectName objectName)
        {
            // Only a one-part name can match, compared by the current metadata's string rules.
            // m_currentMetadata must already have been set by ChangeDbDescription.
            return objectName.HasOnlyName && m_currentMetadata.EqualsString(name, objectName.Name);
        }

        /// <summary>
        /// Finds the with alias.
        /// </summary>
        /// <param name="aliasName">Name of the alias.</param>
        /// <param name="caseInSensitive">if set to <c>true</c> [case in sensitive].</param>
        /// <returns>DataSource.</returns>
        private DataSource FindWithAlias(string aliasName, bool caseInSensitive)
        {
            // Only entries flagged as WITH sources are considered, which includes the trigger data
            // source. The first entry whose Name matches wins.
            foreach (DataSource with in m_withAliasesDatasources)
            {
                if (with.IsWithSource)
                {
                    if (string.Equals(aliasName, with.Name, caseInSensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    {
                        return with;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the with alias for destination.
        /// </summary>
        /// <param name="aliasName">Name of the alias.</param>
        /// <param name="caseInSensitive">if set to <c>true</c> [case in sensitive].</param>
        /// <returns>DataSource.</returns>
        private DataSource FindWithAliasForDestination(string aliasName, bool caseInSensitive)
        {
            // Uses the same lookup rule as FindWithAlias. ProcessDestinationDatasources always
            // calls it case-insensitively.
            foreach (DataSource with in m_withAliasesDatasources)
            {
                if (with.IsWithSource)
                {
                    if (string.Equals(aliasName, with.Name, caseInSensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    {
                        return with;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Adds the hint.
        /// </summary>
        /// <param name="hint">The hint.</param>
        /// <param name="generateColumns">if set to <c>true</c> [generate columns].</param>
        private void AddHint(IHint hint, bool generateColumns = true)
        {
            // HintComparer(true) is used for the duplicate check. The lists are not kept sorted,
            // so each entry is compared in turn.
            IComparer<IHint> hintComparer = new HintComparer(true);

            // The data source list is checked for an equal hint first, so a source reached twice,
            // for example through two processing items, appears only once. Every caller here
            // passes an AliasDatasourceHint.
            if (!m_datasourcesHints.Any(item => hintComparer.Compare(item, hint) == 0))
            {
                AliasDatasourceHint aliasHint = hint as AliasDatasourceHint;
                bool wasAdded = false;

                // A hint is listed as a data source hint only when it has an alias, has a custom
                // alias, or has a data source while WITH aliases are registered. For example, a
                // plain "FROM Orders" with no WITH aliases is not listed, but it still goes to the
                // column sources below.
                if (aliasHint.Ds != null && aliasHint.DataSourceHasAlias)
                {
                    m_datasourcesHints.Add(hint);
                    wasAdded = true;
                }

                if (!string.IsNullOrEmpty(aliasHint.CustomAlias) && !wasAdded)
                {
                    m_datasourcesHints.Add(hint);
                    wasAdded = true;
                }

                if (aliasHint.Ds != null && m_withAliases.Count > 0 && !wasAdded)
                {
                    m_datasourcesHints.Add(hint);
                }
            }

            // Every call in this class passes true, so each hint also becomes a column source.
            if (!generateColumns)
            {
                return;
            }

            // Column sources are deduplicated separately, with the same comparer as the data
            // source hints.
            if (!m_datasourcesForColumns.Any(item => hintComparer.Compare(item, hint) == 0))
            {
                m_datasourcesForColumns.Add(hint);
            }
        }

        /// <summary>
        /// Generates the hints for columns.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void GenerateHintsForColumns(ColumnsLoadingParameter parameter)
        {
            try
            {
                // If newer tasks are already queued, this request is stale and is skipped. The
                // newest task does the work and sets the event.
                if (!m_backgroundProcessor.IsEmpty)
                {
                    return;
                }

                // The current column hints are copied so that the update event can report what was
                // replaced.
                List<IHint> oldColumns = new List<IHint>(m_columnsHints);
                List<IHint> columns = new List<IHint>();

                // An entered object name, for example text typed before a dot, is expanded on its
                // own. It yields that object's columns plus methods for its data type, and only
                // when a database description exists.
                if (m_enteredObjectName != null)
                {
                    if (parameter.DbDescription != null)
                    {
                        columns = GenerateHintsOfColumns(m_enteredObjectName);
                        columns.AddRange(GenerateTypeMethodsHints(parameter.DbDescription));
                    }
                }
                else
                {
                    columns = new List<IHint>();

                    int datasourceCounter = 0;

                    // Only hints of type LocalAlias are expanded, and datasourceCounter counts
                    // them for the wildcard choice below.
                    foreach (IHint datasource in parameter.Datasources)
                    {
                        var datasourceHint = datasource as BaseHint;

                        if (datasourceHint != null && datasource.HintType == HintType.LocalAlias)
                        {
                            datasourceCounter++;
                            datasourceHint.LoadSubItems();
                            columns.AddRange(datasourceHint.GetChilds(null));
                        }
                    }

                    // With more than one source the wildcard is unqualified. With one source it is
                    // qualified by the parent of the first column: the WITH name for a WITH
                    // source, the display name for an aliased source, or otherwise its
                    // Description.
                    if (ShowColumnAstericks)
                    {
                        if (columns.Count > 0)
                        {
                            if (datasourceCounter > 1)
                            {
                                columns.Insert(0, new ColumnWildcardHint(this, null, null, m_dbDescription, columns));
                            }
                            else
                            {
                                var aliasColumns = columns[0].Parent as AliasDatasourceHint;

                                if (aliasColumns != null && aliasColumns.Ds != null)
                                {
                                    if (aliasColumns.Ds.IsWithSource)
                                    {
                                        columns.Insert(0, new ColumnWildcardHint(this, null, new ObjectName(aliasColumns.DisplayName), m_dbDescription, columns));
                                    }
                                    else if (aliasColumns.DataSourceHasAlias)
                                    {
                                        columns.Insert(0, new ColumnWildcardHint(this, null, new ObjectName(columns[0].Parent.DisplayName), m_dbDescription, columns));
                                    }
                                    else
                                    {
                                        columns.Insert(0, new ColumnWildcardHint(this, null, new ObjectName(columns[0].Parent.Description), m_dbDescription, columns));
                                    }

                                }
                            }
                        }
                    }

                    // In an ORDER BY context each named select-list column alias is added as a
                    // column hint without a type or parent.
                    if (ShowColumnAliasFromSelectList && SelectedColumns != null)
                    {
                        foreach (SelectedColumn item in SelectedColumns)
                        {
                            if (!string.IsNullOrEmpty(item.ColumnAlias))
                            {
                                var hint = new ColumnAliasHint(HintType.Column, this, null, item.ColumnAlias, string.Empty, null, m_dbDescription, null, null);

                                columns.Add(hint);
                            }
                        }
                    }
                }

                // The queue is checked again before publishing, so a result computed while a newer
                // request arrived does not overwrite it. The event is set only when results are
                // actually published.
                if (m_backgroundProcessor.IsEmpty)
                {
                    lock (m_columnsHints)
                    {
                        m_columnsHints.Clear();
                        m_columnsHints.AddRange(columns);
                    }

                    GenerateUpdateEvents(new List<IHint>(), new List<IHint>(oldColumns), new List<IHint>(m_columnsHints));

                    m_columnsEvent.Set();
                }
            }
            catch (Exception ex)
            {
                // The event is set even on failure, so waiters on the handle returned by
                // ChangeDbDescription do not block forever, and then the exception is rethrown to
                // the processor.
                FormattingLogger.Instance.Exception(ex);
                m_columnsEvent.Set();
                throw;
            }
        }

        /// <summary>
        /// Generates the type methods hints.
        /// </summary>
        /// <param name="inDbDescription">The in database description.</param>
        /// <returns>IEnumerable&lt;IHint&gt;.</returns>
        private IEnumerable<IHint> GenerateTypeMethodsHints(DbDescription inDbDescription)
        {
            List<IHint> result = new List<IHint>();
            // The entered name is resolved to a variable or column hint first. If nothing
            // resolves, no method hints are produced.
            IHint childHint = GetChildHint(inDbDescription);

            if (childHint != null)
            {
                // Every method hint carries the same parent name, derived from the resolved
                // variable or column.
                ObjectName parentName = GetParentName(childHint);

                foreach (string methodName in GetMethodsForHint(inDbDescription, childHint))
                {
                    result.Add(new ObjectMethodHint(methodName, parentName, inDbDescription, this));
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the methods for type.
        /// </summary>
        /// <param name="inDbDescription">The in database description.</param>
        /// <param name="hint">The parent hint.</param>
        /// <returns>IEnumerable&lt;System.String&gt;.</returns>
        private IEnumerable<string> GetMethodsForHint(DbDescription inDbDescription, IHint hint)
        {
            // The hint's Description is treated as its type name. In manual mode, an empty type
            // offers every method for the database.
            if (string.IsNullOrEmpty(hint.Description) && m_isManualMode)
            {
                return DataTypesObjectMethodsHelper.GetAllMethods(inDbDescription);
            }

            // The schema prefix is removed before the lookup, so that "sys."-qualified type names
            // still find their methods.
            List<string> methods =
                DataTypesObjectMethodsHelper.GetMethodsByType(GetTypeWithoutSchema(hint.Description, inDbDescription), inDbDescription);

            // In manual mode an unknown type also falls back to every method. Otherwise the list
            // may be empty.
            if (methods.Count <= 0 && m_isManualMode)
            {
                methods = DataTypesObjectMethodsHelper.GetAllMethods(inDbDescription);
            }

            return methods;
        }

        /// <summary>
        /// Gets the child hint.
        /// </summary>
        /// <param name="inDbDescription">The in database description.</param>
        /// <returns>IHint.</returns>
        private IHint GetChildHint(DbDescription inDbDescription)
        {
            // For a variable name, the variables in scope are compared by the database's string
            // rules. When none matches, the code falls through to the column lookup.
            if (m_enteredObjectName.IsVariable)
            {
                foreach (Variable variable in Variables)
                {
                    if (CommonHelper.AreEqualStrings(variable.Name, m_enteredObjectName.Name, inDbDescription))
                    {
                        return new VariableHint(variable.Name, variable.Type, this);
                    }
                }
            }

            // The column lookup uses a second ObjectName obtained through Clone, with its parts
            // shifted by MoveRight. m_enteredObjectName itself is not touched.
            ObjectName columnObjectName = m_enteredObjectName.Clone();

            columnObjectName.MoveRight();
            return GetColumnHint(inDbDescription, columnObjectName);
        }

        /// <summary>
        /// Gets the column hint.
        /// </summary>
        /// <param name="inDbDescription">The in database description.</param>
        /// <param name="enteredObjectName">Name of the entered object.</param>
        /// <returns>IHint.</returns>
        private IHint GetColumnHint(DbDescription inDbDescription, ObjectName enteredObjectName)
        {
            // Only the column-name search is used to resolve the entered name.
            return GetColumnHintByColumnName(enteredObjectName, inDbDescription);
        }

        /// <summary>
        /// Gets the column hints by full name.
        /// </summary>
        /// <param name="enteredObjectName">Name of the entered object.</param>
        /// <param name="inDbDescription">The in database description.</param>
        /// <returns>IEnumerable&lt;IHint&gt;.</returns>
        private IHint GetColumnHintsByFullName(ObjectName enteredObjectName, DbDescription inDbDescription)
        {
            // Builds the column hints for the name and returns the first one whose display name
            // equals the name under the database's string rules, or null.
            return
                GenerateHintsOfColumns(enteredObjectName).FirstOrDefault(
                    hint => CommonHelper.AreEqualStrings(enteredObjectName.Name, hint.DisplayName, inDbDescription));
        }

        /// <summary>
        /// Gets the column hint by column name.
        /// </summary>
        /// <param name="enteredObjectName">Name of the entered object.</param>
        /// <param name="inDbDescription">The in database description.</param>
        /// <returns>IHint.</returns>
        private IHint GetColumnHintByColumnName(ObjectName enteredObjectName, DbDescription inDbDescription)
        {
            try
            {
                // The connection data is looked up for the current database through the
                // DbDescription property.
                var databaseConnectionData =
                    AutoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_connectionString, DbDescription.Name);

                MetadataHelper dbMetadataHelper = null;

                // Script-based metadata is used only when the connection's scripting object
                // exists. Otherwise each hint receives null for it.
                if (databaseConnectionData.ScriptingHintDataSource.Scripting != null)
                {
                    dbMetadataHelper =
                        new MetadataHelper(databaseConnectionData.ScriptingHintDataSource.Scripting as Scripting.Scripting);
                }

                MetadataHelper baseMetaData = MetadataScriptingHintDataSource != null && MetadataScriptingHintDataSource.Metadata != null ? MetadataScriptingHintDataSource.Metadata : null; 

                lock (new object())
                {
                    // Every entry is cast to AliasDatasourceHint, which holds because AddHint is
                    // only ever given that type.
                    foreach (AliasDatasourceHint hint in m_datasourcesForColumns)
                    {
                        if (hint != null)
                        {
                            // Both metadata sources are assigned before LoadSubItems, since the
                            // loaded children are built from them.
                            hint.CurrentBaseMetaData = baseMetaData;
                            hint.ScriptMetaData = dbMetadataHelper;

                            hint.LoadSubItems();

                            // The first column whose display name matches, in the first source
                            // that has one, is returned.
                            IHint column = hint.GetChilds(null).FirstOrDefault(child =>
                            CommonHelper.AreEqualStrings(enteredObjectName.Name, child.DisplayName, inDbDescription));

                            if (column != null)
                            {
                                return column;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure is logged and null is returned, so GenerateTypeMethodsHints then
                // offers no methods instead of failing.
                FormattingLogger.Instance.Exception(ex);
            }

            return null;
        }

        /// <summary>
        /// Processes the trigger aliases.
        /// </summary>
        private void ProcessTriggerAliases()
        {
            // Nothing happens until AddTriggerAliases has supplied the trigger's table.
            if (m_triggerDataSourceName == null)
            {
                return;
            }

            // One data source, named after the trigger's table, carries both the INSERTED and
            // DELETED aliases. It is flagged as a WITH source so that the WITH lookups can also
            // find it.
            DataSource datasource = new DataSource(m_triggerDataSourceName, m_currentMetadata);
            datasource.OriginalName = ParsedTreeHelper.CreateObjectName(datasource);
            datasource.AddAlias(INSERTED_ALIAS);
            datasource.AddAlias(DELETED_ALIAS);
            datasource.IsWithSource = true;

            // Its single child is the same table with one "*" column. LoadHintFromTriggerAlias
            // copies this child structure into the hint's data source.
            DataSource child = new DataSource(m_triggerDataSourceName, m_currentMetadata);
            ParsedColumn column = new ParsedColumn(new Refactoring.Types.ObjectName("*"), m_currentMetadata);

            column.Parent = child;
            child.AddColumn(column);
            datasource.Childs = new List<DataSource>() { child };

            // The data source joins both lists: the WITH list for name lookups and the trigger
            // list for FindTriggerAlias.
            m_withAliasesDatasources.Add(datasource);
            m_triggerAliasesDataSources.Add(datasource);

            // m_triggerAliasesDataSources was cleared in ChangeDbDescription, so this lookup finds
            // the data source just added. LoadHintFromTriggerAlias therefore receives the same
            // object twice. m_dbDescription is non-null here because ChangeDbDescription returns
            // early for null.
            DataSource aliasDataSource = FindTriggerAlias(INSERTED_ALIAS, m_dbDescription.IsCaseInsensitive);

            if (aliasDataSource != null)
            {
                LoadHintFromTriggerAlias(datasource, aliasDataSource);
            }
        }

        /// <summary>
        /// Processes the destination datasources.
        /// </summary>
        private void ProcessDestinationDatasources()
        {
            // With no destination registered through AddDestinationDs there is nothing to add.
            if (m_destinationDatasource == null)
            {
                return;
            }

            // Only a one-part destination name can be a WITH name or a table-source alias, so
            // qualified names skip straight to the plain hints at the end.
            if (string.IsNullOrEmpty(m_destinationDatasource.SchemaName) && string.IsNullOrEmpty(m_destinationDatasource.DatabaseName) &&
                string.IsNullOrEmpty(m_destinationDatasource.ServerName))
            {
                DataSource withFound = FindWithAliasForDestination(m_destinationDatasource.Name, true);

                if (withFound != null)
                {
                    // In contexts where ProcessWithAliases has already added every WITH source,
                    // the plain hint is skipped to avoid listing it twice.
                    if (!NeedGenerateWithAliasesHints)
                    {
                        AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, m_dbDescription, withFound, this, m_withAliasesDatasources), true);
                    }

                    // Each system alias adds a further hint over the same WITH source, named by
                    // that alias.
                    foreach (string withAlias in m_destinationSystemAliases)
                    {
                        AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, m_dbDescription, withFound, this, withAlias, m_withAliasesDatasources), true);
                    }

                    return;
                }

                // The destination names an alias of a table source, as in an UPDATE that targets
                // an alias defined in its FROM clause. m_aliases was filled by
                // ProcessTableSourceScript, which ran just before this method.
                if (FindAlias(m_aliases, m_destinationDatasource.Name, m_dbDescription.IsCaseInsensitive) != null)
                {
                    if (m_destinationSystemAliases.Count > 0)
                    {
                        AliasDatasourceHint hintFound = null;

                        foreach (IHint hint in m_datasourcesHints)
                        {
                            AliasDatasourceHint aliasDatasourceHint = hint as AliasDatasourceHint;

                            if (aliasDatasourceHint != null)
                            {
                                // This match uses plain ordinal equality, unlike the case-aware
                                // lookups elsewhere.
                                if (aliasDatasourceHint.DisplayName == m_destinationDatasource.Name)
                                {
                                    hintFound = aliasDatasourceHint;
                                    break;
                                }
                            }
                        }

                        // The alias hint is replaced by one hint per system alias. If none was
                        // found, Remove(null) changes nothing and the new hints are built with a
                        // null object name.
                        m_datasourcesHints.Remove(hintFound);

                        foreach (string systemAlias in m_destinationSystemAliases)
                        {
                            AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, m_dbDescription,
                                                    hintFound == null ? null : new ObjectName(hintFound.Ds), systemAlias, this, m_withAliasesDatasources), true);
                        }
                    }

                    // Without system aliases the existing alias hint is kept as it is and nothing
                    // is added.
                    return;
                }
            }

            // Otherwise the destination is a real object. It gets one plain hint when there are no
            // system aliases, or one hint per system alias when there are.
            if (m_destinationSystemAliases.Count == 0)
            {
                AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, m_dbDescription, m_destinationDatasource, this, m_withAliasesDatasources), true);
            }
            else
            {
                foreach (string aliasName in m_destinationSystemAliases)
                {
                    AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, m_dbDescription,
                         m_destinationDatasource, aliasName, this, m_withAliasesDatasources), true);
                }
            }
        }

        /// <summary>
        /// Processes the with aliases.
        /// </summary>
        private void ProcessWithAliases()
        {
            foreach (WithAlias withAlias in m_withAliases)
            {
                // Each WITH alias registered through AddWithAlias becomes a WITH data source with
                // its explicit column list.
                DataSource dataSource = new DataSource(withAlias.Name.ConvertToRefactoringObjectName(), m_currentMetadata);
                dataSource.IsWithSource = true;
                dataSource.AddColumns(withAlias.Columns);
                m_withAliasesDatasources.Add(dataSource);
            }

            // The parsed WITH bodies are appended after the explicit ones, also as lookup targets
            // rather than hints.
            ProcessTableSourceScript(m_withProcessingItems, true);

            // Only in the listed contexts does each WITH source become a hint; otherwise they
            // serve only for resolving names.
            if (NeedGenerateWithAliasesHints)
            {
                foreach (DataSource with in m_withAliasesDatasources)
                {
                    AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, m_dbDescription, with, this, m_withAliasesDatasources), true);
                }
            }
        }

        /// <summary>
        /// Processes the table source script.
        /// </summary>
        private void ProcessTableSourceScript(ICollection<ProcessingItem> items, bool isWithDataSources = false)
        {
            // An empty collection returns before a FindColumnsHelper is created.
            if (items.Count == 0)
            {
                return;
            }

            FindColumnsHelper finder = new FindColumnsHelper(m_currentMetadata);

            foreach (ProcessingItem processingItem in items)
            {
                // The level is kept in a field because GenerateAliasHints, LoadHintFromAlias and
                // LoadHintFromTriggerAlias stamp it on every hint they create.
                m_currentQueryLevel = processingItem.QueryLevel;

                var dataSources = finder.ProcessTableSourceScript(processingItem);

                if (dataSources.Count > 0)
                {
                    // The last data source's schema is remembered; GenerateHintsOfColumns uses it
                    // as the default schema for an unqualified name. Each item with data sources
                    // overwrites it, so the last such item decides; for example, a last source
                    // "sales.Orders" leaves "sales".
                    m_possibleSchemaName = dataSources[dataSources.Count - 1].SchemaName;
                }

                foreach (DataSource ds in dataSources)
                {
                    if (isWithDataSources)
                    {
                        ds.IsWithSource = true;
                        m_withAliasesDatasources.Add(ds);
                    }
                    else
                    {
                        // The indefinite data source is passed only for destination-only items. A
                        // null value lets every generated hint through.
                        GenerateAliasHints(ds, processingItem.GenerateHints, processingItem.UseWithAliases,
                                   processingItem.GenerateOnlyDestinationDs ? processingItem.IndefiniteDs : null);
                    }
                }
            }
        }

        /// <summary>
        /// Generates the alias hints.
        /// </summary>
        /// <param name="ds">The ds.</param>
        /// <param name="generateAliasHints">if set to <c>true</c> [generate alias hints].</param>
        /// <param name="currentUseWithAliases">if set to <c>true</c> [current use with aliases].</param>
        /// <param name="currentIndefiniteDs">The current indefinite ds.</param>
        private void GenerateAliasHints(DataSource ds, bool generateAliasHints, bool currentUseWithAliases, ObjectName currentIndefiniteDs)
        {
            // An alias source whose aliases pair up one-to-one with its children is split up, with
            // each child processed on its own. For example, two aliases over two children give two
            // separate hints.
            if (ds.IsAliasSource && ds.Aliases.Count > 1 && ds.Aliases.Count == ds.Childs.Count)
            {
                foreach (DataSource child in ds.Childs)
                {
                    GenerateAliasHints(child, generateAliasHints, currentUseWithAliases, currentIndefiniteDs);
                }
            }
            else
            {
                if (generateAliasHints)
                {
                    // A local variable name that is in scope becomes a hint. For a table variable,
                    // its declared columns are added as the hint's children.
                    if (CommonHelper.IsLocalVariable(ds.Name) && FindVariable(ds.Name) != null)
                    {
                        Variable variable = FindVariable(ds.Name);

                        if (variable != null)
                        {
                            AliasDatasourceHint hint = new AliasDatasourceHint(AutoComplete, m_tabKey,
                                                                   m_hintLocation, m_connectionString, m_dbDescription, ds,
                                                               this, m_withAliasesDatasources);

                            hint.QueryLevel = m_currentQueryLevel;

                            TableVariable tableVariable = variable as TableVariable;

                            if (tableVariable != null)
                            {
                                foreach (TableVariableColumn column in tableVariable.Columns)
                                {
                                    hint.AddColumnAsChild(column.Name, column.Type);
                                }
                            }

                            AddHint(hint, true);
                        }
                    }
                    else
                    {
                        if (currentUseWithAliases)
                        {
                            bool withFound = false;
                            var parsedDataSourceName = ObjectName.GetObjectName(ds.OriginalName);
                            // A WITH alias can only be written as a one-part name, so qualified
                            // sources skip the WITH lookup.
                            bool hasOnlyName = parsedDataSourceName != null && string.IsNullOrEmpty(parsedDataSourceName.SchemaName)
                                && string.IsNullOrEmpty(parsedDataSourceName.DatabaseName) && string.IsNullOrEmpty(parsedDataSourceName.ServerName);

                            if (hasOnlyName)
                            {
                                // then search in WITH aliases
                                DataSource withDsFound = FindWithAlias(ds.Name, m_dbDescription.IsCaseInsensitive);

                                if (withDsFound != null)
                                {
                                    // A match copies the WITH source's structure into ds and adds
                                    // the hint from there.
                                    LoadHintFromAlias(ds, withDsFound);
                                    withFound = true;
                                }
                            }

                            if (!withFound)
                            {
                                AliasDatasourceHint hint = new AliasDatasourceHint(AutoComplete, m_tabKey,
                                                                      m_hintLocation, m_connectionString, m_dbDescription, ds,
                                                              this, m_withAliasesDatasources);

                                hint.QueryLevel = m_currentQueryLevel;

                                // Earlier hints with the same display name, data source name and
                                // selected-column count are removed first. That way AddHint's
                                // duplicate check does not keep the older one in place of this
                                // hint with the current query level. The loop runs backwards so
                                // that removals do not skip entries.
                                for (int i = m_datasourcesHints.Count - 1; i >= 0; i--)
                                {
                                    AliasDatasourceHint aliasDatasourceHint = m_datasourcesHints[i] as AliasDatasourceHint;

                                    if (aliasDatasourceHint != null && aliasDatasourceHint.Ds != null &&
                                        hint.Ds != null && aliasDatasourceHint.AliasHintDataSource != null &&
                                        hint.AliasHintDataSource != null && aliasDatasourceHint.AliasHintDataSource.SelectedColumns != null &&
                                        hint.AliasHintDataSource.SelectedColumns != null && aliasDatasourceHint.DisplayName == hint.DisplayName &&
                                        aliasDatasourceHint.Ds.Name == hint.Ds.Name && 
                                        aliasDatasourceHint.AliasHintDataSource.SelectedColumns.Count == hint.AliasHintDataSource.SelectedColumns.Count)
                                    {
                                        m_datasourcesHints.Remove(m_datasourcesHints[i]);
                                    }
                                }

                                AddHint(hint, true);
                            }

                        }
                        else
                        {
                            // Without WITH lookups, a name matching INSERTED or DELETED is
                            // resolved to the trigger data source instead of a table.
                            DataSource triggerAliasFound = FindTriggerAlias(ds.Name, m_dbDescription.IsCaseInsensitive);
                            if (triggerAliasFound != null)
                            {
                                LoadHintFromAlias(ds, triggerAliasFound);
                            }
                            else
                            {
                                AliasDatasourceHint hint = new AliasDatasourceHint(AutoComplete, m_tabKey,
                                                                       m_hintLocation, m_connectionString, m_dbDescription, ds,
                                                               this, m_withAliasesDatasources);
                                hint.QueryLevel = m_currentQueryLevel;

                                // For destination-only items, the hint is added only if its
                                // display name is the single-part destination name.
                                if (currentIndefiniteDs != null)
                                {
                                    if (IsObjectByName(hint.DisplayName, currentIndefiniteDs))
                                    {
                                        AddHint(hint, true);
                                    }
                                }
                                else
                                {
                                    AddHint(hint, true);
                                }
                            }

                        }
                    }
                }

                // The aliases are recorded even when no hint is generated, because
                // ProcessDestinationDatasources searches them. An alias source that was split
                // above records only its children's aliases.
                m_aliases.AddRange(ds.Aliases);
            }
        }

        /// <summary>
        /// Loads the hint from alias.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="aliasDataSource">The alias data source.</param>
        private void LoadHintFromAlias(DataSource dataSource, DataSource aliasDataSource)
        {
            // The target's children are replaced by the alias source's children, and its columns
            // are extended with the alias source's columns. The columns also mark it as an alias
            // source, so that FindAliasHint uses its display name.
            if (dataSource.Childs != null)
            {
                dataSource.Childs.Clear();
            }
            else
            {
                dataSource.Childs = new List<DataSource>();
            }

            if (aliasDataSource.Childs != null)
            {
                dataSource.Childs.AddRange(aliasDataSource.Childs);
            }

            if (aliasDataSource.Columns != null)
            {
                dataSource.IsAliasSource = true;
                dataSource.Columns.AddRange(aliasDataSource.Columns);
            }

            AliasDatasourceHint hint = new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, m_dbDescription, dataSource,
            this, m_withAliasesDatasources);

            // The hint is stamped with the level of the processing item being handled.
            hint.QueryLevel = m_currentQueryLevel;

            AddHint(hint, true);
        }

        /// <summary>
        /// Loads the hint from trigger alias.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="aliasDataSource">The alias data source.</param>
        private void LoadHintFromTriggerAlias(DataSource dataSource, DataSource aliasDataSource)
        {
            // ProcessTriggerAliases passes the same object for both arguments. Skipping Clear in
            // that case avoids erasing the very child list that would be copied back.
            if (!ReferenceEquals(dataSource, aliasDataSource))
            {
                if (dataSource.Childs != null)
                {
                    dataSource.Childs.Clear();
                }
                else
                {
                    dataSource.Childs = new List<DataSource>();
                }

                if (aliasDataSource.Childs != null)
                {
                    dataSource.Childs.AddRange(aliasDataSource.Childs);
                }
            }

            if (aliasDataSource.Columns != null)
            {
                dataSource.IsAliasSource = true;

                // Columns are appended only when the objects differ; appending a list to itself
                // would double its columns.
                if (!ReferenceEquals(dataSource, aliasDataSource))
                {
                    dataSource.Columns.AddRange(aliasDataSource.Columns);
                }
            }

            // One hint is added for each alias of each trigger data source. With the single
            // trigger data source that gives an INSERTED hint and a DELETED hint, each resolved
            // against the trigger list.
            foreach (DataSource triggerAliasesDataSource in m_triggerAliasesDataSources)
            {
                foreach (string aliasForHint in triggerAliasesDataSource.Aliases)
                {
                    var objectName = new ObjectName(triggerAliasesDataSource);

                    AliasDatasourceHint hint = new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, m_dbDescription, objectName,
                        aliasForHint, this, m_triggerAliasesDataSources);

                    hint.QueryLevel = m_currentQueryLevel;
                    AddHint(hint, true);
                }
            }
        }

        /// <summary>
        /// Finds the trigger alias.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="isCaseInsensitive">if set to <c>true</c> [is case insensitive].</param>
        /// <returns>DataSource.</returns>
        private DataSource FindTriggerAlias(string alias, bool isCaseInsensitive)
        {
            foreach (DataSource datasource in m_triggerAliasesDataSources)
            {
                foreach (string aliasName in datasource.Aliases)
                {
                    // Case sensitivity follows the caller's flag. The first data source holding a
                    // matching alias is returned.
                    StringComparison comparisonType = isCaseInsensitive
                        ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

                    if (aliasName.Equals(alias, comparisonType))
                    {
                        return datasource;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Generates the hints of columns.
        /// </summary>
        /// <param name="enteredObjectName">Name of the entered object.</param>
        /// <returns>List&lt;IHint&gt;.</returns>
        private List<IHint> GenerateHintsOfColumns(ObjectName enteredObjectName)
        {
            ObjectItem item = null;
            bool isTempObject;
            DbDescription scriptingDbDescription = null;
            MetadataHelper scriptMetaData = null;
            // objectName is adjusted below, while enteredObjectName's own flags are read again
            // afterwards.
            ObjectName objectName = enteredObjectName.Clone();

            // Non-variable names, and names carrying only a schema, have their parts shifted with
            // MoveRight before the lookup.
            if (!enteredObjectName.IsVariable || enteredObjectName.HasOnlySchemaName)
            {
                objectName.MoveRight();
            }

            // A name that possibly equals the statement's destination is swapped for the
            // destination's full name.
            ObjectName destinationName = FindPossibleDestinationDataSourceName(objectName);

            if (destinationName != null)
            {
                objectName = destinationName;
            }

            string databaseName = string.Empty;

            // Linked-server names are resolved against the current database. Otherwise the name's
            // database part is used when present; for example, "otherdb.dbo.T" selects otherdb.
            if (enteredObjectName.IsLinkedServer)
            {
                databaseName = DbDescription.Name;
            }
            else
            {
                databaseName = !string.IsNullOrEmpty(objectName.DatabaseName) ? objectName.DatabaseName : DbDescription.Name;
            }

            // Script metadata comes from that database's connection data. It stays null when the
            // connection data or its scripting object is missing.
            DatabaseConnectionData databaseConnectionData = AutoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_connectionString, databaseName);

            if (databaseConnectionData != null)
            {
                if (databaseConnectionData.ScriptingHintDataSource.Scripting != null)
                {
                    scriptMetaData = new MetadataHelper(databaseConnectionData.ScriptingHintDataSource.Scripting as Scripting.Scripting);
                }
            }

            MetadataHelper baseMetaData = MetadataScriptingHintDataSource != null && MetadataScriptingHintDataSource.Metadata != null ? MetadataScriptingHintDataSource.Metadata : null;

            // Variables are expanded from their declaration, not from metadata.
            if (enteredObjectName.IsVariable)
            {
                return GenerateColumnsFromTableVariable(objectName, baseMetaData);
            }

            // Alias and data source hints are tried first. A non-null result, even an empty one,
            // means a hint matched and ends the search.
            List<IHint> result = GenerateColumnsOfAliasObject(objectName, scriptMetaData, baseMetaData);

            if (result != null)
            {
                return result;
            }

            // Object can be temp table
            if (scriptMetaData != null)
            {
                // An unqualified name takes the schema remembered from the last table source
                // before it is searched as a possible temporary object.
                if (string.IsNullOrEmpty(objectName.SchemaName) && !string.IsNullOrEmpty(m_possibleSchemaName))
                {
                    objectName.SchemaName = m_possibleSchemaName;
                }

                item = CommonHelper.FindObject(objectName, out isTempObject, scriptMetaData);
                scriptingDbDescription = scriptMetaData.Description;
            }

            // Base metadata is consulted only when script metadata found nothing and the name's
            // server and database parts pass the checks against the current description.
            if ((item == null && baseMetaData != null) &&
                BaseHint.CheckServerName(m_dbDescription, objectName) &&
                BaseHint.CheckDatabaseName(m_dbDescription, objectName))
            {
                item = CommonHelper.FindObject(objectName, out isTempObject, baseMetaData);
                scriptingDbDescription = baseMetaData.Description;
            }

            // Column hints are built from whichever object was found, with the description of the
            // metadata it came from. A null item is passed on to GenerateColumnHintsForObjectItem
            // as it is.
            return LoadColumnsHelper.GenerateColumnHintsForObjectItem(item, this, null, objectName,
                scriptingDbDescription, AutoComplete.GetMetadataProvider());
        }

        /// <summary>
        /// Finds the possible destination data source name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>ObjectName.</returns>
        private ObjectName FindPossibleDestinationDataSourceName(ObjectName name)
        {
            if (name == null)
            {
                return null;
            }

            // When the name possibly equals the registered destination, the destination's full
            // name is returned in its place.
            if (name.PossibleEquals(m_destinationDatasource))
            {
                return m_destinationDatasource.Clone();
            }

            return null;
        }

        /// <summary>
        /// Generates the columns of alias object.
        /// </summary>
        /// <param name="objectName">Name of the object.</param>
        /// <param name="scriptMetaData">The script meta data.</param>
        /// <param name="currentBaseMetaData">The current base meta data.</param>
        /// <returns>List&lt;IHint&gt;.</returns>
        private List<IHint> GenerateColumnsOfAliasObject(ObjectName objectName, MetadataHelper scriptMetaData, MetadataHelper currentBaseMetaData)
        {
            List<IHint> lstHints = new List<IHint>();
            List<AliasDatasourceHint> lstColumnHints = null;

            // A one-part name is first tried as an alias. Otherwise the search falls back to
            // unaliased tables.
            if (string.IsNullOrEmpty(objectName.ServerName) && string.IsNullOrEmpty(objectName.DatabaseName) && string.IsNullOrEmpty(objectName.SchemaName))
            {
                var columnHint = FindAliasHint(objectName, m_datasourcesHints);

                if (columnHint != null)
                {
                    lstColumnHints = new List<AliasDatasourceHint>();
                    lstColumnHints.Add(columnHint);
                }
            }

            if (lstColumnHints == null)
            {
                lstColumnHints = FindAliasHintForObject(objectName, m_datasourcesHints);
            }

            if (lstColumnHints.Count == 0)
            {
                // Returning null, rather than an empty list, tells GenerateHintsOfColumns to look
                // the name up in metadata.
                return null;
            }
            // Assign values to the alias item
            foreach (AliasDatasourceHint columnHint in lstColumnHints)
            {
                if (columnHint != null)
                {
                    // The metadata sources are set before LoadSubItems, since the children are
                    // built from them.
                    columnHint.CurrentBaseMetaData = currentBaseMetaData;
                    columnHint.ScriptMetaData = scriptMetaData;

                    columnHint.LoadSubItems();

                    foreach (var item in columnHint.GetChilds(null))
                    {
                        ColumnAliasHint colHint = item as ColumnAliasHint;

                        if (colHint != null)
                        {
                            // Each column is re-created with no parent and with the matched
                            // source's preview name as its parent name, so the result stands on
                            // its own in the column list.
                            lstHints.Add(new ColumnAliasHint(HintType.Column, this, null, colHint.DisplayName,
                                                colHint.Description, columnHint.PreviewObjectName, colHint.DbDescription, colHint.SqlColumn, colHint.Scripting));
                        }
                        else if (item is ColumnWildcardHint)
                        {
                            var wildcardHint = item as ColumnWildcardHint;

                            if (wildcardHint != null)
                            {
                                // A wildcard child is re-created the same way, keeping its column
                                // names.
                                lstHints.Add(new ColumnWildcardHint(this, null, columnHint.PreviewObjectName, wildcardHint.DbDescription, wildcardHint.ColumnsNames));
                            }
                        }

                    }
                }
            }

            return lstHints;
        }

        /// <summary>
        /// Generates the columns from table variable.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="metadataHelper">The metadata helper.</param>
        /// <returns>List&lt;IHint&gt;.</returns>
        private List<IHint> GenerateColumnsFromTableVariable(ObjectName variableName, MetadataHelper metadataHelper)
        {
            // Passes a null parent, so the column hints it returns have no parent hint.
            return GenerateColumnsFromTableVariable(variableName, null, metadataHelper);
        }
    }

    #endregion
}
