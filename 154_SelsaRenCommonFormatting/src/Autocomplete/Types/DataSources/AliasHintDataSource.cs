/*
 * Builds autocomplete hints for the data sources visible at one point of a SQL script, and for
 * their columns. These sources are aliased tables, WITH sources, trigger INSERTED/DELETED sources,
 * a statement's destination and table variables. Callers first register statements, WITH aliases,
 * a trigger target and a destination through the Add methods. ChangeDbDescription then rebuilds
 * the data source hints in a fixed order on the calling thread and queues a column load on a
 * background processor. GenerateHintsForColumns runs that load and swaps its result into
 * m_columnsHints under a lock, while GetHints copies both hint lists under their locks. The
 * returned ManualResetEvent is signalled when the latest column load ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.DatabaseConnectionManager;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using RefactoringObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    /// <summary>
    /// Keeps two separate sets of data source hints. m_datasourcesHints holds what the user sees.
    /// m_datasourcesForColumns holds every source whose children feed the column hints. The column
    /// hints themselves live in m_columnsHints and are filled by the background load.
    /// </summary>
    class AliasHintDataSource : HintDataSource, IDisposable
    {
        private const string DELETED_ALIAS = "DELETED";
        private const string INSERTED_ALIAS = "INSERTED";
        private readonly List<string> m_aliases;
        private readonly Location m_hintLocation;
        private readonly List<IHint> m_columnsHints = new List<IHint>();
        /// <summary>
        /// Starts signalled, so waiting on it before any load is queued does not block.
        /// ChangeDbDescription resets it when it queues a load, and GenerateHintsForColumns sets it
        /// when the latest load finishes or throws.
        /// </summary>
        private readonly ManualResetEvent m_columnsEvent = new ManualResetEvent(true);
        private readonly bool m_isManualMode;
        /// <summary>
        /// Receives every hint passed to AddHint with generateColumns true, including hints that
        /// AddHint did not show. ChangeDbDescription hands a copy of it to the background column
        /// load.
        /// </summary>
        private readonly List<IHint> m_datasourcesForColumns = new List<IHint>();
        private readonly List<IHint> m_datasourcesHints = new List<IHint>();
        /// <summary>
        /// Filled by AddDestinationDs with AddRange and never cleared by ChangeDbDescription, so
        /// aliases from repeated calls add up. Each entry yields its own destination hint.
        /// </summary>
        private readonly List<string> m_destinationSystemAliases = new List<string>();
        /// <summary>
        /// Statements queued by AddProcessingItems; ProcessTableSourceScript turns each into alias
        /// hints on every ChangeDbDescription.
        /// </summary>
        private readonly List<ProcessingItem> m_processingItems;
        private readonly object m_tabKey;
        /// <summary>
        /// Holds the INSERTED/DELETED data source built by ProcessTriggerAliases; FindTriggerAlias
        /// and LoadHintFromTriggerAlias read it.
        /// </summary>
        private readonly List<DataSource> m_triggerAliasesDataSources = new List<DataSource>();
        /// <summary>
        /// Statements queued by AddWithProcessingItems; their data sources become WITH sources
        /// rather than hints.
        /// </summary>
        private readonly List<ProcessingItem> m_withProcessingItems;
        private string m_connectionString;
        /// <summary>
        /// Set to null by Dispose, which uses the null as its already-disposed check.
        /// </summary>
        private BackgroundProcessorOnDelegate<ColumnsLoadingParameter> m_backgroundProcessor = new BackgroundProcessorOnDelegate<ColumnsLoadingParameter>();
        private SelectMetadataHelper m_currentMetadata;
        /// <summary>
        /// Query level of the processing item currently being handled; copied into the QueryLevel
        /// of each hint created meanwhile.
        /// </summary>
        private int m_currentQueryLevel;
        private ObjectName m_destinationDatasource;
        /// <summary>
        /// Schema of the last data source found in the most recently processed item.
        /// GenerateHintsOfColumns uses it when an entered object name has no schema.
        /// </summary>
        private string m_possibleSchemaName;
        /// <summary>
        /// WITH aliases with explicit column lists, registered by AddWithAlias and turned into data
        /// sources by ProcessWithAliases.
        /// </summary>
        private readonly List<WithAlias> m_withAliases = new List<WithAlias>();
        /// <summary>
        /// WITH data sources, both from m_withAliases and from WITH processing items, plus the
        /// trigger source. It is passed into each AliasDatasourceHint and searched by
        /// FindWithAlias.
        /// </summary>
        private readonly List<DataSource> m_withAliasesDatasources = new List<DataSource>();
        private RefactoringObjectName m_triggerDataSourceName;

        /// <summary>
        /// Only stores its inputs and wires the background processor; no hints exist until
        /// ChangeDbDescription runs.
        /// </summary>
        internal AliasHintDataSource(Autocomplete autoComplete, IMetadataHintDataSource metadataScriptingHintDataSource, ParserContextAnalyzer.ParserContext contextType, object tabKey, Location hintLocation, bool isManualMode)
        {
            AutoComplete = autoComplete;
            MetadataScriptingHintDataSource = metadataScriptingHintDataSource;
            ContextType = contextType;
            m_tabKey = tabKey;
            m_hintLocation = hintLocation;
            m_isManualMode = isManualMode;
            m_processingItems = new List<ProcessingItem>();
            m_withProcessingItems = new List<ProcessingItem>();
            m_aliases = new List<string>();

            // Every task queued on the processor by ChangeDbDescription is handled by
            // GenerateHintsForColumns.
            m_backgroundProcessor.ProcessWorkHandler =  GenerateHintsForColumns;
            m_backgroundProcessor.Initialize("AliasHintDataSource.LoadSubItems");
        }

        internal IList<string> Aliases
        {
            get { return m_aliases; }
        }

        internal Autocomplete AutoComplete { get; }

        public ParserContext ContextType { get; }

        internal IList<IHint> DataSourcesForColumns
        {
            get { return m_datasourcesForColumns; }
        }

        /// <summary>
        /// Null until ChangeDbDescription assigns it; most lookups below read its name and case
        /// sensitivity.
        /// </summary>
        internal DbDescription DbDescription
        {
            get;
            private set;
        }

        /// <summary>
        /// When set, the background load yields the columns and type methods of this entered object
        /// instead of the columns of all local aliases.
        /// </summary>
        internal ObjectName EnteredObjectName { get; set; }
        internal IMetadataHintDataSource MetadataScriptingHintDataSource { get; }

        internal List<Helpers.Columns.SelectedColumn> SelectedColumns { get; set; }

        /// <summary>
        /// When true and any columns were found, GenerateHintsForColumns puts a wildcard hint at
        /// position 0.
        /// </summary>
        internal bool ShowColumnAstericks { get; set; }

        /// <summary>
        /// Enable to show the column with alias ot of the select list .
        /// </summary>
        private bool ShowColumnAliasFromSelectList
        {
            get { return ContextType == ParserContextAnalyzer.ParserContext.OrderByColumn; }
        }

        private bool NeedGenerateWithAliasesHints
        {
            get
            {
                // In these contexts ProcessWithAliases adds a hint for every WITH data source.
                // ProcessDestinationDatasources then skips its own plain hint for a WITH
                // destination, so the same source is not offered twice.
                return ContextType == ParserContextAnalyzer.ParserContext.FromDataSource ||
                       ContextType == ParserContextAnalyzer.ParserContext.DeleteFromDataSource ||
                       ContextType == ParserContextAnalyzer.ParserContext.UpdateFromDataSource ||
                       ContextType == ParserContextAnalyzer.ParserContext.SelectList ||
                       ContextType == ParserContextAnalyzer.ParserContext.ForClauseUpdateOf ||
                       ContextType == ParserContextAnalyzer.ParserContext.JoinDataSource ||
                       ContextType == ParserContextAnalyzer.ParserContext.DeleteDestination ||
                       ContextType == ParserContextAnalyzer.ParserContext.InsertTable ||
                       ContextType == ParserContextAnalyzer.ParserContext.UpdateDestination ||
                       ContextType == ParserContextAnalyzer.ParserContext.PivotFunction ||
                       ContextType == ParserContextAnalyzer.ParserContext.UpdateSet ||
                       ContextType == ParserContextAnalyzer.ParserContext.HavingCondition;
            }
        }

        /// <summary>
        /// Returns an empty list when AutoComplete, the tab key or the hint location is null, so
        /// GetChildHint can enumerate without checks.
        /// </summary>
        private IEnumerable<Variable> Variables
        {
            get
            {
                if (AutoComplete == null || m_tabKey == null || !(m_hintLocation != null))
                {
                    return new List<Variable>();
                }

                return AutoComplete.GetVariables(m_tabKey, m_hintLocation);
            }
        }

        /// <summary>
        /// The null check on the processor makes a second call do nothing; the first call also
        /// closes the wait handle and empties both shown lists.
        /// </summary>
        public void Dispose()
        {
            if (m_backgroundProcessor != null)
            {
                m_backgroundProcessor.Dispose();
                m_columnsEvent.Close();
                m_columnsHints.Clear();
                m_datasourcesHints.Clear();
                m_backgroundProcessor = null;
            }
        }

        /// <summary>
        /// Only records the trigger's target; the INSERTED and DELETED sources are built from it on
        /// the next ChangeDbDescription.
        /// </summary>
        public void AddTriggerAliases(RefactoringObjectName dataSourceName)
        {
            m_triggerDataSourceName = dataSourceName;
        }

        /// <summary>
        /// Rebuilds all data source hints for the given database and queues the column load. It
        /// returns the column event so a caller can wait for the columns.
        /// </summary>
        public override WaitHandle ChangeDbDescription(DbDescription inDbDescription)
        {
            DbDescription = inDbDescription;
            // Snapshots the current hints before the lists are cleared, so GenerateUpdateEvents
            // still gets the previous set.
            List<IHint> oldHints = new List<IHint>(m_datasourcesHints);

            m_datasourcesHints.Clear();
            m_datasourcesForColumns.Clear();
            // Aliases, WITH sources and trigger sources are all recomputed from the registered
            // items below. The registered items themselves and the destination are kept.
            m_aliases.Clear();
            m_withAliasesDatasources.Clear();
            m_triggerAliasesDataSources.Clear();

            // Without a database no data source hints are built. The old ones are passed as the
            // previous set and an empty list as the new set.
            if (DbDescription == null)
            {
                GenerateUpdateEvents(new List<IHint>(), oldHints, new List<IHint>());

                if (AutoComplete.Options.ShowColumnMemberLists)
                {
                    m_columnsEvent.Reset();
                    // The queued task gets no data sources and a null description, so the rebuilt
                    // column list holds no data source columns.
                    m_backgroundProcessor.AddTask(new ColumnsLoadingParameter(null, DbDescription));
                }
                return m_columnsEvent;
            }
            else
            {
                m_connectionString = AutoComplete.ConnectionStringManager.GetConnectionString(DbDescription);
                m_currentMetadata = new SelectMetadataHelper(DbDescription);

                // WITH sources must exist before the main items run, because GenerateAliasHints
                // resolves names against them.
                ProcessWithAliases();

                // Runs before the main items, so FindTriggerAlias inside GenerateAliasHints can
                // match INSERTED and DELETED.
                ProcessTriggerAliases();

                ProcessTableSourceScript(m_processingItems, false);

                // Runs last because it checks m_aliases and m_datasourcesHints as filled by the
                // steps above.
                ProcessDestinationDatasources();

                GenerateUpdateEvents(new List<IHint>(), oldHints, new List<IHint>(m_datasourcesHints));

                if (AutoComplete.Options.ShowColumnMemberLists)
                {
                    m_columnsEvent.Reset();
                    // ColumnsLoadingParameter copies the list, so the next ChangeDbDescription
                    // clearing it does not affect a load already queued.
                    m_backgroundProcessor.AddTask(new ColumnsLoadingParameter(m_datasourcesForColumns, DbDescription));
                }

                return m_columnsEvent;
            }
        }

        /// <summary>
        /// Copies each list under its own lock and returns a new list, data source hints first and
        /// column hints after. The caller can change the result freely.
        /// </summary>
        public override IEnumerable<IHint> GetHints()
        {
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

        /// <summary>
        /// Replaces the destination but appends the aliases to the ones already stored.
        /// </summary>
        internal void AddDestinationDs(ObjectName ds, IEnumerable<string> inAliases)
        {
            m_destinationDatasource = ds;
            m_destinationSystemAliases.AddRange(inAliases);
        }

        /// <summary>
        /// Calls with a null statement or a null star column token are ignored; the other values
        /// are stored for ProcessTableSourceScript.
        /// </summary>
        internal void AddProcessingItems(NonterminalToken statement, Token starColumnToken, ObjectName indefiniteDs, bool useWithAliases, bool generateOnlyDestinationDs, bool generateHints, int queryLevel)
        {
            if (statement != null && starColumnToken != null)
            {
                m_processingItems.Add(new ProcessingItem(statement, starColumnToken, indefiniteDs, useWithAliases, generateOnlyDestinationDs, generateHints, queryLevel));
            }
        }

        internal void AddWithAlias(ObjectName aliasName, List<string> columns)
        {
            m_withAliases.Add(new WithAlias(aliasName, columns));
        }

        /// <summary>
        /// Same filtering as AddProcessingItems, but these items are later turned into WITH
        /// sources.
        /// </summary>
        internal void AddWithProcessingItems(NonterminalToken statement, Token starColumnToken, ObjectName indefiniteDs, bool useWithAliases, bool generateOnlyDestinationDs, bool generateHints, int queryLevel)
        {
            if (statement != null && starColumnToken != null)
            {
                m_withProcessingItems.Add(new ProcessingItem(statement, starColumnToken, indefiniteDs, useWithAliases, generateOnlyDestinationDs, generateHints, queryLevel));
            }
        }

        /// <summary>
        /// Asks AutoComplete for the variables on every call and returns the first one whose name
        /// matches ignoring case. It returns null when AutoComplete is null or nothing matches.
        /// </summary>
        internal Variable FindVariable(string name)
        {
            var variables = AutoComplete?.GetVariables(m_tabKey, m_hintLocation);

            if (variables != null)
            {
                foreach (var variable in variables)
                {
                    if (string.Equals(variable.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return variable;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A table variable yields its declared columns. For example, columns Id and Name give two
        /// column hints, each with variableName as parent name. Any other variable is resolved
        /// through metadata. An unknown variable gives an empty list.
        /// </summary>
        internal List<IHint> GenerateColumnsFromTableVariable(ObjectName variableName, IHint parent, MetadataHelper metadataHelper)
        {
            List<IHint> columns = new List<IHint>();

            Variable variable = FindVariable(variableName.Name);

            if (variable == null)
            {
                return columns;
            }

            TableVariable tableVariable = variable as TableVariable;
            if (tableVariable != null)
            {
                foreach (var column in tableVariable.Columns)
                {
                    ColumnAliasHint hint = new ColumnAliasHint(HintType.Column, this, parent, column.Name, column.Type, variableName, DbDescription, null, null);
                    columns.Add(hint);
                }
            }
            else
            {
                // The variable's type name is looked up as a data type object, and that object's
                // columns become the hints; a null metadata helper or no match gives an empty
                // list.
                ObjectItem objectItem = metadataHelper?.FindObject(new RefactoringObjectName(variable.Type), SqlTypes.DataType);
                if (objectItem != null)
                {
                    foreach (var column in objectItem.Columns)
                    {
                        ColumnAliasHint hint = new ColumnAliasHint(HintType.Column, this, parent, column.Name, column.ColumnType, variableName, DbDescription, null, null);
                        columns.Add(hint);
                    }
                }
            }

            return columns;
        }

        private void AddHint(IHint hint, bool generateColumns = true)
        {
            // The lists are filled with Add, not sorted inserts, so the duplicate check scans
            // them with HintComparer. The cast below assumes every hint passed in is an
            // AliasDatasourceHint.
            HintComparer hintComparer = new HintComparer(true);
            if (m_datasourcesHints.FindIndex(item => hintComparer.Compare(item, hint) == 0) < 0)
            {
                AliasDatasourceHint aliasDatasource = hint as AliasDatasourceHint;
                var added = false;

                // A hint is shown only in three cases: its data source has an alias, it carries a
                // custom alias, or it has a data source while WITH aliases are registered. The
                // added flag stops one hint being added twice by these checks.
                if (aliasDatasource.Ds != null && aliasDatasource.DataSourceHasAlias)
                {
                    m_datasourcesHints.Add(hint);
                    added = true;
                }

                if (!string.IsNullOrEmpty(aliasDatasource.CustomAlias) && !added)
                {
                    m_datasourcesHints.Add(hint);
                    added = true;
                }

                if (aliasDatasource.Ds != null && m_withAliases.Count > 0 && !added)
                {
                    m_datasourcesHints.Add(hint);
                }
            }

            // Whether or not it was shown, the hint becomes a column source unless generateColumns
            // is false, again skipping duplicates.
            if (!generateColumns)
            {
                return;
            }

            if (m_datasourcesForColumns.FindIndex(item => hintComparer.Compare(item, hint) == 0) < 0)
            {
                m_datasourcesForColumns.Add(hint);
            }
        }

        /// <summary>
        /// Returns the stored spelling, not the argument. For example, with aliases {"T1"} and
        /// alias "t1", it returns "T1" when case-insensitive and null when case-sensitive.
        /// </summary>
        private static string FindAlias(IEnumerable<string> aliases, string alias, bool caseInSensitive)
        {
            StringComparer stringComparer = !caseInSensitive ? StringComparer.InvariantCulture : StringComparer.InvariantCultureIgnoreCase;

            foreach (string curAlias in aliases)
            {
                if (stringComparer.Equals(curAlias, alias))
                {
                    return curAlias;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the first alias hint whose name matches objectName.Name ignoring case. A hint with
        /// no data source is matched by its custom alias, an alias source by its display name, and
        /// any other hint by its only alias. A hint whose alias is empty matches through
        /// CheckOnObjectName instead.
        /// </summary>
        private static AliasDatasourceHint FindAliasHint(ObjectName objectName, IEnumerable<IHint> hints)
        {
            foreach (IHint hintSource in hints)
            {
                AliasDatasourceHint hint = hintSource as AliasDatasourceHint;

                if (hint == null)
                {
                    continue;
                }

                string alias;

                if (hint.Ds == null)
                {
                    alias = hint.CustomAlias;
                }
                else if (hint.Ds.IsAliasSource)
                {
                    alias = hint.DisplayName;
                }
                else
                {
                    // With zero or several aliases there is no single name to compare, so the hint
                    // is skipped.
                    if (hint.Ds.Aliases.Count != 1)
                    {
                        continue;
                    }
                    alias = hint.Ds.Aliases[0];
                }

                if (string.IsNullOrEmpty(alias) && hint.CheckOnObjectName(objectName))
                {
                    return hint;
                }

                if (string.Equals(objectName.Name, alias, StringComparison.OrdinalIgnoreCase))
                {
                    return hint;
                }
            }

            return null;
        }

        /// <summary>
        /// Considers only hints that have a data source and no aliases, that is, unaliased tables.
        /// It collects those whose name could include objectName, and separately those equal to it.
        /// </summary>
        private static List<AliasDatasourceHint> FindAliasHintForObject(ObjectName objectName, IEnumerable<IHint> hints)
        {
            List<AliasDatasourceHint> metadataHints = new List<AliasDatasourceHint>();
            List<AliasDatasourceHint> hotPossibleMatch = new List<AliasDatasourceHint>();

            foreach (IHint hintSource in hints)
            {
                AliasDatasourceHint hint = hintSource as AliasDatasourceHint;

                if (hint == null || hint.Ds == null || hint.Ds.Aliases.Count > 0)
                {
                    continue;
                }

                ObjectName hintObjectName = new ObjectName(hint.Ds);
                
                if (ObjectName.PossibleInclude(hintObjectName, objectName))
                {
                    metadataHints.Add(hint);
                }

                if (objectName.Equals(hintObjectName))
                {
                    hotPossibleMatch.Add(hint);
                }
            }
            
            // With several candidates, a single exact match wins and otherwise the first candidate
            // is used. For example, candidates dbo.T and x.T for "T" with only dbo.T equal gives
            // dbo.T. Zero or one candidate is returned unchanged.
            if (metadataHints.Count > 1)
            {
                if (hotPossibleMatch.Count == 1)
                {
                    return hotPossibleMatch;
                }
                return new List<AliasDatasourceHint>(){metadataHints[0]};
            }

            return metadataHints;
        }

        /// <summary>
        /// A null name counts as a match. The result is a clone, so callers can change it without
        /// altering m_destinationDatasource.
        /// </summary>
        private ObjectName FindPossibleDestinationDataSourceName(ObjectName name)
        {
            if (name?.PossibleEquals(m_destinationDatasource) ?? true)
            {
                return m_destinationDatasource.Clone();
            }

            return null;
        }

        /// <summary>
        /// Searches every alias of every trigger source, ordinal and optionally ignoring case, and
        /// returns the owning data source.
        /// </summary>
        private DataSource FindTriggerAlias(string alias, bool isCaseInsensitive)
        {
            foreach (DataSource triggerAliasesDataSource in m_triggerAliasesDataSources)
            {
                foreach (var innerAlias in triggerAliasesDataSource.Aliases)
                {
                    var strComparison = isCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                    if (innerAlias.Equals(alias, strComparison))
                    {
                        return triggerAliasesDataSource;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only data sources flagged as WITH sources take part; the first whose name matches is
        /// returned.
        /// </summary>
        private DataSource FindWithAlias(string aliasName, bool caseInSensitive)
        {
            foreach (DataSource withAliasesDatasource in m_withAliasesDatasources)
            {
                if (!withAliasesDatasource.IsWithSource)
                {
                    continue;
                }

                if (string.Equals(aliasName, withAliasesDatasource.Name, caseInSensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                {
                    return withAliasesDatasource;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as FindWithAlias. ProcessDestinationDatasources calls it with
        /// case-insensitive matching regardless of the database setting.
        /// </summary>
        private DataSource FindWithAliasForDestination(string aliasName, bool caseInSensitive)
        {
            foreach (DataSource withAliasesDatasource in m_withAliasesDatasources)
            {
                if (!withAliasesDatasource.IsWithSource)
                {
                    continue;
                }

                if (string.Equals(aliasName, withAliasesDatasource.Name, caseInSensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                {
                    return withAliasesDatasource;
                }
            }
            return null;
        }

        /// <summary>
        /// Turns one parsed data source into hints, recursing into children, and records its
        /// aliases in m_aliases.
        /// </summary>
        private void GenerateAliasHints(DataSource ds, bool generateAliasHints, bool currentUseWithAliases, ObjectName currentIndefiniteDs)
        {
            // A multi-alias source with exactly one child per alias is split, so each child gets
            // its own hint; for example, two aliases over two children give two recursive calls.
            if(ds.IsAliasSource && ds.Aliases.Count > 1 && ds.Aliases.Count == ds.Childs.Count)
            {
                foreach(var child in ds.Childs)
                {
                    GenerateAliasHints(child, generateAliasHints, currentUseWithAliases, currentIndefiniteDs);
                }
            }
            else
            {
                if (generateAliasHints)
                {
                    // A name that is both local-variable syntax and a known variable gets a hint
                    // whose children are the table variable's columns, if it is one.
                    if (CommonHelper.IsLocalVariable(ds.Name) && FindVariable(ds.Name) != null)
                    {
                        var variable = FindVariable(ds.Name);
                        if (variable != null)
                        {
                            var newHint = new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, ds, this, m_withAliasesDatasources);
                            newHint.QueryLevel = m_currentQueryLevel;
                            var tableVariable = variable as TableVariable;
                            if (tableVariable != null)
                            {
                                foreach (var tableVariableColumn in tableVariable.Columns)
                                {
                                    newHint.AddColumnAsChild(tableVariableColumn.Name, tableVariableColumn.Type);
                                }
                            }

                            AddHint(newHint);
                        }
                    }
                    else if (currentUseWithAliases)
                    {
                        var isExist = false;

                        var objectName = ObjectName.GetObjectName(ds.OriginalName);
                        // Names with a schema, database or server part can't refer to a WITH
                        // source, so they skip that lookup.
                        if (objectName != null && string.IsNullOrEmpty(objectName.SchemaName) && string.IsNullOrEmpty(objectName.DatabaseName) && string.IsNullOrEmpty(objectName.ServerName))
                        {
                            var alias = FindWithAlias(ds.Name, DbDescription.IsCaseInsensitive);

                            if (alias != null)
                            {
                                LoadHintFromAlias(ds, alias);
                                isExist = true;
                            }
                        }

                        if (!isExist)
                        {
                            AliasDatasourceHint newHint = new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, ds, this, m_withAliasesDatasources);
                            newHint.QueryLevel = m_currentQueryLevel;
                            // Walks backwards so removing an entry does not shift the ones still
                            // to check. Earlier hints with the same display name, data source name
                            // and selected-column count give way to the new one.
                            for (int index = m_datasourcesHints.Count - 1; index >= 0; index--)
                            {
                                var hint = m_datasourcesHints[index] as AliasDatasourceHint;
                                if (hint?.Ds != null && newHint.Ds != null && hint.AliasHintDataSource != null && newHint.AliasHintDataSource != null && hint.AliasHintDataSource.SelectedColumns != null && newHint.AliasHintDataSource.SelectedColumns != null &&
                                    hint.DisplayName == newHint.DisplayName && hint.Ds.Name == newHint.Ds.Name && hint.AliasHintDataSource.SelectedColumns.Count == newHint.AliasHintDataSource.SelectedColumns.Count)
                                {
                                    m_datasourcesHints.Remove(m_datasourcesHints[index]);
                                }
                            }

                            AddHint(newHint);
                        }
                    }
                    else
                    {
                        // Outside WITH mode the name may be INSERTED or DELETED; such a source is
                        // filled from the trigger source instead of getting a plain hint.
                        var alias = FindTriggerAlias(ds.Name, DbDescription.IsCaseInsensitive);

                        if (alias != null)
                        {
                            LoadHintFromAlias(ds, alias);
                        }
                        else
                        {
                            AliasDatasourceHint newHint = new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, ds, this, m_withAliasesDatasources) { QueryLevel = m_currentQueryLevel };
                            // When the item restricts hints to one destination, only a hint whose
                            // display name matches that unqualified name is added.
                            if (currentIndefiniteDs != null)
                            {
                                if (IsObjectByName(newHint.DisplayName, currentIndefiniteDs))
                                {
                                    AddHint(newHint);
                                }
                            }
                            else
                            {
                                AddHint(newHint);
                            }
                        }
                    }
                }
                // Aliases are recorded even when no hint is generated, so
                // ProcessDestinationDatasources can still see them.
                m_aliases.AddRange(ds.Aliases);
            }
        }

        /// <summary>
        /// Same as the public overload, with no parent hint for the created columns.
        /// </summary>
        private List<IHint> GenerateColumnsFromTableVariable(ObjectName variableName, MetadataHelper metadataHelper)
        {
            return GenerateColumnsFromTableVariable(variableName, null, metadataHelper);
        }

        /// <summary>
        /// Produces column hints for an alias or table already shown. It returns null, not an empty
        /// list, when no hint matches, so GenerateHintsOfColumns can fall back to metadata.
        /// </summary>
        private List<IHint> GenerateColumnsOfAliasObject(ObjectName objectName, MetadataHelper scriptMetaData, MetadataHelper currentBaseMetaData)
        {
            List<IHint> newHints = new List<IHint>();

            List<AliasDatasourceHint> hints = null;

            // Only a bare name can be an alias, so FindAliasHint is tried just for unqualified
            // names; otherwise, or on no match, table matching is used.
            if (string.IsNullOrEmpty(objectName.ServerName) && string.IsNullOrEmpty(objectName.DatabaseName) && string.IsNullOrEmpty(objectName.SchemaName))
            {
                AliasDatasourceHint simpleHint = FindAliasHint(objectName, m_datasourcesHints);
                if (simpleHint != null)
                {
                    hints = new List<AliasDatasourceHint>();
                    hints.Add(simpleHint);
                }
            }

            if (hints == null)
            {
                hints = FindAliasHintForObject(objectName, m_datasourcesHints);
            }

            if (hints.Count == 0)
            {
                return null;
            }

            foreach (AliasDatasourceHint hint in hints)
            {
                if (hint != null)
                {
                    // The hint needs both metadata helpers before LoadSubItems can fill its
                    // children.
                    hint.CurrentBaseMetaData = currentBaseMetaData;
                    hint.ScriptMetaData = scriptMetaData;
                    hint.LoadSubItems();

                    foreach (IHint child in hint.GetChilds(null))
                    {
                        ColumnAliasHint columnAliasHint = child as ColumnAliasHint;
                        if (columnAliasHint != null)
                        {
                            // Children are copied with this source as owner, no parent, and the
                            // alias hint's PreviewObjectName as parent name; other child kinds are
                            // dropped.
                            newHints.Add(new ColumnAliasHint(HintType.Column, this, null, columnAliasHint.DisplayName, columnAliasHint.Description, hint.PreviewObjectName, columnAliasHint.DbDescription, columnAliasHint.SqlColumn, columnAliasHint.Scripting));
                        }
                        else
                        {
                            ColumnWildcardHint wildcardHint = child as ColumnWildcardHint;
                            if (wildcardHint != null)
                            {
                                newHints.Add(new ColumnWildcardHint(this, null, hint.PreviewObjectName, wildcardHint.DbDescription, wildcardHint.ColumnsNames));
                            }
                        }
                    }
                }
            }

            return newHints;
        }

        /// <summary>
        /// Background handler. It builds the complete new column list, then replaces m_columnsHints
        /// in one step.
        /// </summary>
        private void GenerateHintsForColumns(ColumnsLoadingParameter parameter)
        {
            try
            {
                // A newer task is already queued and will rebuild everything, so this stale one
                // ends at once.
                if (!m_backgroundProcessor.IsEmpty)
                {
                    return;
                }

                
                List<IHint> oldHints = new List<IHint>(m_columnsHints);
                List<IHint> newHints = new List<IHint>();

                // Text like "x." was typed: columns and type methods of that object replace the
                // alias columns, and only when a database is known.
                if (EnteredObjectName != null)
                {
                    if (parameter.DbDescription != null)
                    {
                        newHints = GenerateHintsOfColumns(EnteredObjectName);

                        newHints.AddRange(GenerateTypeMethodsHints(parameter.DbDescription));
                    }
                }
                else
                {
                    newHints = new List<IHint>();

                    int selectCount = 0;

                    foreach (IHint hintSource in parameter.Datasources)
                    {
                        BaseHint hint = hintSource as BaseHint;
                        // Only LocalAlias hints contribute. Each one's children are loaded and
                        // appended, and selectCount tracks how many contributed.
                        if (hint != null && hintSource.HintType == HintType.LocalAlias)
                        {
                            selectCount++;
                            hint.LoadSubItems();
                            newHints.AddRange(hint.GetChilds(null));
                        }
                    }

                    // With two or more sources the wildcard is unqualified. With one source it is
                    // qualified by the WITH name, the alias, or else the description of the first
                    // column's parent.
                    if (ShowColumnAstericks && newHints.Count > 0)
                    {
                        if (selectCount > 1)
                        {
                            newHints.Insert(0, new ColumnWildcardHint(this, null, null, DbDescription, newHints));
                        }
                        else
                        {
                            AliasDatasourceHint aliasParent = newHints[0].Parent as AliasDatasourceHint;
                            if (aliasParent?.Ds != null)
                            {
                                if (aliasParent.Ds.IsWithSource)
                                {
                                    newHints.Insert(0,
                                        new ColumnWildcardHint(this, null, new ObjectName(aliasParent.DisplayName),
                                            DbDescription, newHints));
                                }
                                else if (aliasParent.DataSourceHasAlias)
                                {
                                    newHints.Insert(0, new ColumnWildcardHint(this, null, new ObjectName(newHints[0].Parent.DisplayName), DbDescription, newHints));
                                }
                                else
                                {
                                    newHints.Insert(0, new ColumnWildcardHint(this, null, new ObjectName(newHints[0].Parent.Description), DbDescription, newHints));
                                }
                            }
                        }
                    }

                    // In ORDER BY, aliases given in the select list are offered too; unaliased
                    // select columns add nothing.
                    if (ShowColumnAliasFromSelectList && SelectedColumns != null)
                    {
                        foreach (var column in SelectedColumns)
                        {
                            if (!string.IsNullOrEmpty(column.ColumnAlias))
                            {
                                ColumnAliasHint aliasHint = new ColumnAliasHint(HintType.Column, this, null, column.ColumnAlias, string.Empty, null, DbDescription, null, null);
                                newHints.Add(aliasHint);
                            }
                        }
                    }
                }

                // Checked again because a task may have been queued while this one worked; only
                // the latest result is published and releases the event.
                if (m_backgroundProcessor.IsEmpty)
                {
                    lock (m_columnsHints)
                    {
                        m_columnsHints.Clear();
                        m_columnsHints.AddRange(newHints);
                    }

                    GenerateUpdateEvents(new List<IHint>(), new List<IHint>(oldHints), new List<IHint>(m_columnsHints));
                    m_columnsEvent.Set();
                }
            }
            catch (Exception exp)
            {
                FormattingLogger.Instance.Exception(exp);
                // The exception is logged and then rethrown, so the background processor still
                // sees the failure. The column event is set first, so waiters are released.
                m_columnsEvent.Set();
                throw;
            }
        }

        /// <summary>
        /// Resolves an entered object name and returns its column hints. The lookups go in order:
        /// table variable, existing alias hint, script metadata, then base metadata.
        /// </summary>
        private List<IHint> GenerateHintsOfColumns(ObjectName enteredObjectName)
        {
            ObjectItem objectItem = null;
            bool isLocalTableDeclaration;

            DbDescription meatDataBaseDesc = null;
            MetadataHelper scriptMetaData = null;

            // The entered name is cloned so the MoveRight shift and schema filling below leave
            // EnteredObjectName unchanged.
            ObjectName objectName = enteredObjectName.Clone();

            if (!enteredObjectName.IsVariable || enteredObjectName.HasOnlySchemaName)
            {
                objectName.MoveRight();
            }

            // If the name could mean the statement's destination, the destination's full name is
            // used instead.
            ObjectName possibleDestObjectName = FindPossibleDestinationDataSourceName(objectName);

            if (possibleDestObjectName != null)
            {
                objectName = possibleDestObjectName;
            }

            string databaseName = string.Empty;
            
            // For a linked server the connection lookup uses the current database name rather than
            // any part of the entered name.
            if (enteredObjectName.IsLinkedServer)
            {
                databaseName = DbDescription.Name;
            }
            else
            {
                databaseName = !string.IsNullOrEmpty(objectName.DatabaseName) ? objectName.DatabaseName : DbDescription.Name;
            }
            var connectionData = AutoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_connectionString, databaseName);
            if (connectionData != null && connectionData.ScriptingHintDataSource.Scripting != null)
            {
                scriptMetaData = new MetadataHelper(connectionData.ScriptingHintDataSource.Scripting as SelsaRen.Common.Scripting.Scripting);
            }

            MetadataHelper currentBaseMetaData = MetadataScriptingHintDataSource != null ? MetadataScriptingHintDataSource.Metadata : null;

            // Variables are resolved only through the base metadata; script metadata is not
            // consulted.
            if (enteredObjectName.IsVariable)
            {
                return GenerateColumnsFromTableVariable(objectName, currentBaseMetaData);
            }

            List<IHint> result = GenerateColumnsOfAliasObject(objectName, scriptMetaData, currentBaseMetaData);

            if (result != null)
            {
                return result;
            }

            if (scriptMetaData != null)
            {
                // A missing schema is taken from the last processed data source before searching
                // script metadata.
                if (string.IsNullOrEmpty(objectName.SchemaName) && !string.IsNullOrEmpty(m_possibleSchemaName))
                {
                    objectName.SchemaName = m_possibleSchemaName;
                }

                objectItem = CommonHelper.FindObject(objectName, out isLocalTableDeclaration, scriptMetaData);
                meatDataBaseDesc = scriptMetaData.Description;
            }

            // The base metadata is searched only if the script found nothing and the name's server
            // and database fit the current database.
            if (objectItem == null && currentBaseMetaData != null && BaseHint.CheckServerName(DbDescription, objectName) && BaseHint.CheckDatabaseName(DbDescription, objectName))
            {
                objectItem = CommonHelper.FindObject(objectName, out isLocalTableDeclaration, currentBaseMetaData);
                meatDataBaseDesc = currentBaseMetaData.Description;
            }

            // objectItem may still be null here, and meatDataBaseDesc then stays null; the helper
            // receives both as they are.
            return LoadColumnsHelper.GenerateColumnHintsForObjectItem(objectItem, this, null, objectName, meatDataBaseDesc, AutoComplete.GetMetadataProvider());
        }

        /// <summary>
        /// Finds the entered object's hint and emits one method hint per method of its type, all
        /// parented under the same name.
        /// </summary>
        private IEnumerable<IHint> GenerateTypeMethodsHints(DbDescription inDbDescription)
        {
            List<IHint> result = new List<IHint>();

            IHint hint = GetChildHint(inDbDescription);
            if (hint != null)
            {
                ObjectName parentName = GetParentName(hint);
                foreach (string methodName in GetMethodsForHint(inDbDescription, hint))
                {
                    result.Add(new ObjectMethodHint(methodName, parentName, inDbDescription, this));
                }
            }

            return result;
        }

        /// <summary>
        /// A variable name is matched against the variables in scope first. Otherwise the shifted
        /// name is matched as a column of the column sources.
        /// </summary>
        private IHint GetChildHint(DbDescription inDbDescription)
        {
            if (EnteredObjectName.IsVariable)
            {
                foreach (Variable variable in Variables)
                {
                    if (CommonHelper.AreEqualStrings(variable.Name, EnteredObjectName.Name, inDbDescription))
                    {
                        return new VariableHint(variable.Name, variable.Type, this);
                    }
                }
            }

            ObjectName objectName = EnteredObjectName.Clone();
            objectName.MoveRight();
            
            return GetColumnHint(inDbDescription, objectName);
        }

        private IHint GetColumnHint(DbDescription inDbDescription, ObjectName enteredObjectName)
        {
            return GetColumnHintByColumnName(enteredObjectName, inDbDescription);
        }

        /// <summary>
        /// Loads the children of each column source in turn and returns the first child whose name
        /// matches. Any exception is logged and ends in null.
        /// </summary>
        private IHint GetColumnHintByColumnName(ObjectName enteredObjectName, DbDescription inDbDescription)
        {
            try
            {
                DatabaseConnectionData connectionData = AutoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_connectionString, DbDescription.Name);
                MetadataHelper scriptMetaData = null;
                if (connectionData.ScriptingHintDataSource.Scripting != null)
                {
                    scriptMetaData = new MetadataHelper(connectionData.ScriptingHintDataSource.Scripting as SelsaRen.Common.Scripting.Scripting);
                }

                MetadataHelper currentBaseMetaData = MetadataScriptingHintDataSource != null ? MetadataScriptingHintDataSource.Metadata : null;

                lock (new object())
                {
                    foreach (AliasDatasourceHint hint in m_datasourcesForColumns)
                    {
                        if (hint != null)
                        {
                            hint.CurrentBaseMetaData = currentBaseMetaData;
                            hint.ScriptMetaData = scriptMetaData;
                            hint.LoadSubItems();

                            // Matching uses CommonHelper.AreEqualStrings with the given
                            // description, so it follows that database's case rules.
                            IHint res = hint.GetChilds(null).FirstOrDefault(child => CommonHelper.AreEqualStrings(enteredObjectName.Name, child.DisplayName, inDbDescription));
                            if (res != null)
                            {
                                return res;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                FormattingLogger.Instance.Exception(exp);
            }

            return null;
        }

        private IHint GetColumnHintsByFullName(ObjectName enteredObjectName, DbDescription inDbDescription)
        {
            List<IHint> columnHints = GenerateHintsOfColumns(enteredObjectName);

            return columnHints.FirstOrDefault(hint => CommonHelper.AreEqualStrings(enteredObjectName.Name, hint.DisplayName, inDbDescription));
        }

        /// <summary>
        /// In manual mode an empty type, or a type with no known methods, falls back to all
        /// methods; otherwise the type's methods are returned, possibly none.
        /// </summary>
        private IEnumerable<string> GetMethodsForHint(DbDescription inDbDescription, IHint hint)
        {
            if (string.IsNullOrEmpty(hint.Description) && m_isManualMode)
            {
                return DataTypesObjectMethodsHelper.GetAllMethods(inDbDescription);
            }

            var methodsByType = DataTypesObjectMethodsHelper.GetMethodsByType(GetTypeWithoutSchema(hint.Description, inDbDescription), inDbDescription);
            return methodsByType.Count <= 0 && m_isManualMode ? DataTypesObjectMethodsHelper.GetAllMethods(inDbDescription) : methodsByType;
        }

        /// <summary>
        /// For a variable the parent is the variable itself. For a column it is the column's parent
        /// name with ColumnName set to the column, then shifted with MoveLeft. Any other hint gives
        /// null.
        /// </summary>
        private static ObjectName GetParentName(IHint hint)
        {
            VariableHint variableHint = hint as VariableHint;
            if (variableHint != null)
            {
                return new ObjectName { Name = variableHint.DisplayName, IsVariable = true };
            }

            ColumnAliasHint columnAliasHint = hint as ColumnAliasHint;
            if (columnAliasHint != null && columnAliasHint.ParentName != null)
            {
                ObjectName objectName = columnAliasHint.ParentName.Clone();
                objectName.ColumnName = columnAliasHint.DisplayName;
                objectName.MoveLeft();

                return objectName;
            }

            return null;
        }

        /// <summary>
        /// Strips a leading "sys." using the database's case rules; for example "sys.Foo" becomes
        /// "Foo", and "dbo.Foo" is returned unchanged.
        /// </summary>
        private static string GetTypeWithoutSchema(string typeName, DbDescription dbDescription)
        {
            StringComparison strComparison = CommonHelper.IsCaseInsensitiveDb(dbDescription) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            if (!typeName.StartsWith("sys.", strComparison))
            {
                return typeName;
            }

            return typeName.Remove(0, "sys.".Length);
        }

        /// <summary>
        /// True only when objectName has just a name part and that part equals name under the
        /// current metadata's string rules.
        /// </summary>
        private bool IsObjectByName(string name, ObjectName objectName)
        {
            return objectName.HasOnlyName && m_currentMetadata.EqualsString(name, objectName.Name);
        }

        /// <summary>
        /// Makes the data source take over the children and columns of the WITH or trigger source
        /// it refers to, then adds a hint for it.
        /// </summary>
        private void LoadHintFromAlias(DataSource dataSource, DataSource aliasDataSource)
        {
            if (dataSource.Childs != null)
            {
                // Existing children are dropped first, so repeated calls do not accumulate
                // children.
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

            // dataSource.Columns must already exist here; the alias's columns are appended to it.
            if (aliasDataSource.Columns != null)
            {
                dataSource.IsAliasSource = true;
                dataSource.Columns.AddRange(aliasDataSource.Columns);
            }
            AliasDatasourceHint newHint = new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, dataSource, this, m_withAliasesDatasources) { QueryLevel = m_currentQueryLevel };
            AddHint(newHint);
        }

        /// <summary>
        /// Variant for the trigger source. It also adds one custom-alias hint for each alias of
        /// each trigger source, one each for INSERTED and DELETED.
        /// </summary>
        private void LoadHintFromTriggerAlias(DataSource dataSource, DataSource aliasDataSource)
        {
            // The caller may pass the same object twice; clearing its children and then adding
            // from itself would leave it empty, so the copy is skipped.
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
                if (!ReferenceEquals(dataSource, aliasDataSource))
                {
                    dataSource.Columns.AddRange(aliasDataSource.Columns);
                }
            }

            foreach (var triggerAliasesDataSource in m_triggerAliasesDataSources)
            {
                foreach (var innerAlias in triggerAliasesDataSource.Aliases)
                {
                    AliasDatasourceHint newHint = new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, new ObjectName(triggerAliasesDataSource), innerAlias, this, m_triggerAliasesDataSources) { QueryLevel = m_currentQueryLevel };
                    AddHint(newHint);
                }
            }
        }

        /// <summary>
        /// Adds hints for the statement's destination. Aliases from AddDestinationDs become
        /// custom-alias hints, and names already covered by WITH sources or aliases are handled
        /// specially.
        /// </summary>
        private void ProcessDestinationDatasources()
        {
            if (m_destinationDatasource == null)
            {
                return;
            }

            // Only an unqualified destination can be a WITH name or an alias defined in the
            // statement.
            if (string.IsNullOrEmpty(m_destinationDatasource.SchemaName) && string.IsNullOrEmpty(m_destinationDatasource.DatabaseName) && string.IsNullOrEmpty(m_destinationDatasource.ServerName))
            {
                DataSource aliasDataSource = FindWithAliasForDestination(m_destinationDatasource.Name, true);

                if (aliasDataSource != null)
                {
                    // In contexts where ProcessWithAliases already showed every WITH source, the
                    // plain hint would be a duplicate.
                    if (!NeedGenerateWithAliasesHints)
                    {
                        AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, aliasDataSource, this, m_withAliasesDatasources));
                    }

                    foreach (string system_alias in m_destinationSystemAliases)
                    {
                        AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, aliasDataSource, this, system_alias, m_withAliasesDatasources));
                    }

                    return;
                }

                // The destination name is an alias defined in the statement, so any existing hint
                // for it is replaced by one hint per system alias; without system aliases nothing
                // changes.
                if (FindAlias(m_aliases, m_destinationDatasource.Name, DbDescription.IsCaseInsensitive) != null)
                {
                    if (m_destinationSystemAliases.Count > 0)
                    {
                        AliasDatasourceHint existedHint = null;
                        

                        foreach (IHint hint in m_datasourcesHints)
                        {
                            AliasDatasourceHint aliasHint = hint as AliasDatasourceHint;

                            if (aliasHint != null && aliasHint.DisplayName == m_destinationDatasource.Name)
                            {
                                existedHint = aliasHint;
                                break;
                            }
                        }

                        // The loop may find nothing, and List.Remove of null then leaves the list
                        // unchanged.
                        m_datasourcesHints.Remove(existedHint);

                        foreach (string system_alias in m_destinationSystemAliases)
                        {
                            AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, existedHint == null ? null : new ObjectName(existedHint.Ds), system_alias, this, m_withAliasesDatasources));
                        }
                    }
                    return;
                }
            }

            // Otherwise the destination gets a plain hint, or one custom-alias hint for each
            // system alias.
            if (m_destinationSystemAliases.Count == 0)
            {
                AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, m_destinationDatasource, this, m_withAliasesDatasources));
            }
            else
            {
                foreach (string system_alias in m_destinationSystemAliases)
                {
                    AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, m_destinationDatasource, system_alias, this, m_withAliasesDatasources));
                }
            }
        }

        /// <summary>
        /// Runs FindColumnsHelper over each item's statement. It either stores the resulting data
        /// sources as WITH sources or turns them into hints.
        /// </summary>
        private void ProcessTableSourceScript(ICollection<ProcessingItem> items, bool isWithDataSources)
        {
            if (items.Count == 0)
            {
                return;
            }

            FindColumnsHelper findColumnsHelper = new FindColumnsHelper(m_currentMetadata);

            foreach (ProcessingItem item in items)
            {
                // Set before the helper runs, so every hint created for this item gets the item's
                // level.
                m_currentQueryLevel = item.QueryLevel;
                List<DataSource> dataSources = findColumnsHelper.ProcessTableSourceScript(item);

                if (dataSources.Count > 0)
                {
                    // Later items overwrite this, so after the loop it holds the schema of the
                    // last data source of the last item that found any.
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
                        // The item's IndefiniteDs is passed on only when it asks for
                        // destination-only hints; null means no name filter.
                        GenerateAliasHints(ds, item.GenerateHints, item.UseWithAliases, item.GenerateOnlyDestinationDs ? item.IndefiniteDs : null);
    }
                }
            }
        }

        /// <summary>
        /// Builds one data source for the trigger target carrying the INSERTED and DELETED aliases
        /// and flagged as a WITH source. Its single child is a copy of the target with a "*"
        /// column.
        /// </summary>
        private void ProcessTriggerAliases()
        {
            if (m_triggerDataSourceName == null)
            {
                return;
            }
            DataSource dataSource = new DataSource(m_triggerDataSourceName, m_currentMetadata);
            dataSource.OriginalName = ParsedTreeHelper.CreateObjectName(dataSource);
            dataSource.AddAlias(INSERTED_ALIAS);
            dataSource.AddAlias(DELETED_ALIAS);
            dataSource.IsWithSource = true;

            // The child with a "*" column is what supplies the columns when hints for this source
            // are loaded.
            DataSource tmpDs = new DataSource(m_triggerDataSourceName, m_currentMetadata);
            ParsedColumn column = new ParsedColumn(new RefactoringObjectName("*"), m_currentMetadata);
            column.Parent = tmpDs;
            tmpDs.AddColumn(column);

            dataSource.Childs = new List<DataSource>() { tmpDs };
            m_withAliasesDatasources.Add(dataSource);
            m_triggerAliasesDataSources.Add(dataSource);

            // Normally finds the source just added; LoadHintFromTriggerAlias then receives the
            // same object twice and adds the alias hints.
            var alias = FindTriggerAlias(INSERTED_ALIAS, DbDescription.IsCaseInsensitive);
            if(alias != null)
            {
                LoadHintFromTriggerAlias(dataSource, alias);
            }
        }

        /// <summary>
        /// Registers WITH sources from explicit aliases and from WITH statements, then shows them
        /// as hints in contexts that need them.
        /// </summary>
        private void ProcessWithAliases()
        {
            foreach (WithAlias item in m_withAliases)
            {
                DataSource withAlias = new DataSource(item.Name.ConvertToRefactoringObjectName(), m_currentMetadata);
                withAlias.IsWithSource = true;
                withAlias.AddColumns(item.Columns);
                m_withAliasesDatasources.Add(withAlias);
            }

            // These data sources are stored as WITH sources, and no hints are generated for them
            // here.
            ProcessTableSourceScript(m_withProcessingItems, true);

            if (NeedGenerateWithAliasesHints)
            {
                foreach (DataSource item in m_withAliasesDatasources)
                {
                    AddHint(new AliasDatasourceHint(AutoComplete, m_tabKey, m_hintLocation, m_connectionString, DbDescription, item, this, m_withAliasesDatasources));
                }
            }
        }

        /// <summary>
        /// Carries one column load request: a private copy of the column sources, so later changes
        /// to the field do not reach a queued task, and the database description.
        /// </summary>
        private class ColumnsLoadingParameter
        {
            internal ColumnsLoadingParameter(IEnumerable<IHint> datasources, DbDescription dbDescription)
            {
                // A null source list becomes an empty list, so the handler can enumerate it
                // without a null check.
                Datasources = datasources != null ? new List<IHint>(datasources) : new List<IHint>();
                DbDescription = dbDescription;
            }

            public List<IHint> Datasources
            {
                get;
            }

            public DbDescription DbDescription
            {
                get;
            }
        }
    }
}
