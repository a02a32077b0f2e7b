/*
 * Walks a parsed T-SQL statement tree (query expressions, WITH, DELETE, UPDATE, MERGE and INSERT),
 * collects the data sources each level declares and the columns each clause uses, and binds every
 * column to a source by alias or object name. Sources live in m_collector, a stack of 1-based
 * levels that rises and falls with m_selectLevel as nested queries are entered and left. A
 * separate stack, m_minLevel, sets the lowest level a column may resolve against. Results and rule
 * checks leave only through optional delegate callbacks, each called only when set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data.SqlClient;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
    /// <summary>
    /// Instance fields hold the level stack, the floor stack and the source lists for the walk in
    /// progress. The static fields s_scripting, s_helpers, s_tableHints and s_internalVariable are
    /// shared by every instance.
    /// </summary>
    internal class SyntaxColumnParser
    {
        #region Delegates

        /// <summary>
        /// Raised by OnColumnProcess with the root token of the current ProcessColumns call, the
        /// column and the source the column was bound to.
        /// </summary>
        public delegate void ProcessColumnHandler(NonterminalToken statementToken, ParsedColumn column, DataSource ds);

        /// <summary>
        /// Raised with a column that matched a source whose AllowColumn check failed, or that could
        /// not be split between several candidate sources.
        /// </summary>
        internal delegate void NonAllowedColumnHandler(ParsedColumn column);

        /// <summary>
        /// Receives m_selectLevel + 1 at the moment a UNION is found, which is the level the union
        /// branches are walked at.
        /// </summary>
        internal delegate void FoundUnionStatementHandler(long level);

        /// <summary>
        /// orderByColumns pairs each ORDER BY expression token with the columns found in that
        /// expression, in clause order.
        /// </summary>
        internal delegate void ProcessOrderByColumnsInUnionHandler(long level, List<ParsedColumn> selectColumns,
                                                                   List<KeyValuePair<Token, List<ParsedColumn>>> orderByColumns);

        internal delegate void CheckOrderUnionColumnsHandler();

        /// <summary>
        /// Called after COMPUTE is walked, with the full ORDER BY column list and the columns from
        /// the COMPUTE BY list.
        /// </summary>
        internal delegate void CheckComputedColumnsHandler(List<ParsedColumn> orderColumns, List<ParsedColumn> computedColumns);

        /// <summary>
        /// Called only for SELECT DISTINCT, with the select columns and every ORDER BY column,
        /// including those that name select aliases.
        /// </summary>
        internal delegate void CheckOrderByColumnsForSelectDistinctHandler(List<ParsedColumn> selectColumns, List<ParsedColumn> orderColumns);

        /// <summary>
        /// groupToken is the whole GROUP BY clause node, not the single expression the columns came
        /// from.
        /// </summary>
        internal delegate void CheckGroupByListLinksHandler(List<ParsedColumn> groupByColumns, Token groupToken);

        /// <summary>
        /// Raised for a star column that matched neither an alias nor an object name among the
        /// candidate sources.
        /// </summary>
        internal delegate void NotArrangeStarColumnHandler(ParsedColumn column);

        /// <summary>
        /// Raised for a non-star column that no candidate source accepts, or that is left ambiguous
        /// among aliased sources.
        /// </summary>
        internal delegate void NotArrangeColumnHandler(ParsedColumn column);

        /// <summary>
        /// Called for each ORDER BY expression when the select list is known, so that numeric
        /// positions can be checked against it.
        /// </summary>
        internal delegate void CheckOrderByNumberColumnsHandler(List<ParsedColumn> selectColumns, List<ParsedColumn> orderByColumns);

        internal delegate void AddOrderByExpressionHandler(NonterminalToken expression, List<ParsedColumn> expressionColumns);

        internal delegate void CheckOrderByUniqueColumnsHandler(List<ParsedColumn> selectColumns);

        internal delegate void StartGroupByParsingHandler();

        internal delegate void FinishGroupByParsingHandler();

        /// <summary>
        /// Called with a null source and the statement root when a query expression or WITH
        /// statement is entered, and with the function source and its name token for each function
        /// call.
        /// </summary>
        internal delegate void CheckAggregateOrSubqueryInGroupByHandler(DataSource ds, Token dsToken);

        /// <summary>
        /// level is the nesting level of the query whose WHERE clause is being walked; the finish
        /// call gets the same value.
        /// </summary>
        internal delegate void StartWhereParsingHandler(long level);

        internal delegate void FinishWhereParsingHandler(long level);

        internal delegate void StartJoinOnParsingHandler();

        internal delegate void FinishJoinOnParsingHandler();

        /// <summary>
        /// Raised for each expression inside an asterisk node of a search condition, after its
        /// columns are collected.
        /// </summary>
        internal delegate void CheckOldJoinHandler(List<ParsedColumn> joinExpressionColumns, Token expressionToken);

        /// <summary>
        /// Called with the sources of a FROM clause or a DML statement after they are resolved
        /// against metadata; sources that are CTE references are removed first.
        /// </summary>
        internal delegate void CheckDataSourcesHandler(DataSourceArray dataSources, Token querySpecification);

        /// <summary>
        /// Called with the name token of a referenced object such as a function, procedure,
        /// provider or DML target.
        /// </summary>
        internal delegate void OnObjectFoundHandler(Token nameToken);

        internal delegate void CheckAliasNameHandler(Token nameToken);

        /// <summary>
        /// Raised once for each level popped from m_collector, with the list of sources that level
        /// held.
        /// </summary>
        internal delegate void OnRemoveDataSourceLevelHandler(int levelNumber, List<DataSource> dataSources);

        /// <summary>
        /// Receives the new level count right after a level is pushed.
        /// </summary>
        internal delegate void OnAddDataSourceLevelHandler(int levelNumber);

        internal delegate void OnRemoveDataSourceHandler(DataSource dep, int levelNumber);

        /// <summary>
        /// Receives the query root and its arranged select columns once the select list is
        /// processed.
        /// </summary>
        internal delegate void GetSelectColumnsHandler(Token selectStatement, List<ParsedColumn> selectColumns);

        /// <summary>
        /// Receives the target of an INSERT and of an OUTPUT ... INTO clause after its column list
        /// has been bound.
        /// </summary>
        internal delegate void ProcessTempDsHandler(DataSource source);

        #endregion

        /// <summary>
        /// Read by OnColumnProcess; a null value turns off column reporting.
        /// </summary>
        internal SyntaxColumnParser.ProcessColumnHandler ProcessColumnEvent
        {
            get { return this.processColumnEvent; }
            set { this.processColumnEvent = value; }
        }

        /// <summary>
        /// Write-only; OnNonAllowedColumnProcess reads the backing field directly.
        /// </summary>
        internal SyntaxColumnParser.NonAllowedColumnHandler ProcessNonAllowedColumnEvent
        {
            set { this.processNonAllowedColumnEvent = value; }
        }

        internal SyntaxColumnParser.FoundUnionStatementHandler FoundUnionStatementEvent
        {
            get { return this.foundUnionStatementEvent; }
            set { this.foundUnionStatementEvent = value; }
        }

        internal SyntaxColumnParser.ProcessOrderByColumnsInUnionHandler ProcessOrderByColumnsInUnionEvent
        {
            get { return this.processOrderByColumnsInUnionEvent; }
            set { this.processOrderByColumnsInUnionEvent = value; }
        }

        internal SyntaxColumnParser.CheckOrderUnionColumnsHandler CheckOrderUnionColumnsEvent
        {
            get { return this.checkOrderUnionColumnsEvent; }
            set { this.checkOrderUnionColumnsEvent = value; }
        }

        internal SyntaxColumnParser.CheckComputedColumnsHandler CheckComputedColumnsEvent
        {
            get { return this.checkComputedColumnsEvent; }
            set { this.checkComputedColumnsEvent = value; }
        }

        internal SyntaxColumnParser.CheckOrderByColumnsForSelectDistinctHandler CheckOrderByColumnsForSelectDistinctEvent
        {
            get { return this.checkOrderByColumnsForSelectDistinctEvent; }
            set { this.checkOrderByColumnsForSelectDistinctEvent = value; }
        }

        internal SyntaxColumnParser.CheckGroupByListLinksHandler CheckGroupByListLinksEvent
        {
            get { return this.checkGroupByListLinksEvent; }
            set { this.checkGroupByListLinksEvent = value; }
        }

        internal SyntaxColumnParser.NotArrangeStarColumnHandler NotArrangeStarColumnEvent
        {
            get { return this.notArrangeStarColumnEvent; }
            set { this.notArrangeStarColumnEvent = value; }
        }

        internal SyntaxColumnParser.NotArrangeColumnHandler NotArrangeColumnEvent
        {
            get { return this.notArrangeColumnEvent; }
            set { this.notArrangeColumnEvent = value; }
        }

        internal SyntaxColumnParser.CheckOrderByNumberColumnsHandler CheckOrderByNumberColumnsEvent
        {
            get { return this.checkOrderByNumberColumnsEvent; }
            set { this.checkOrderByNumberColumnsEvent = value; }
        }

        internal SyntaxColumnParser.AddOrderByExpressionHandler AddOrderByExpressionEvent
        {
            get { return this.addOrderByExpressionEvent; }
            set { this.addOrderByExpressionEvent = value; }
        }

        internal SyntaxColumnParser.CheckOrderByUniqueColumnsHandler CheckOrderByUniqueColumnsEvent
        {
            get { return this.checkOrderByUniqueColumnsEvent; }
            set { this.checkOrderByUniqueColumnsEvent = value; }
        }

        internal SyntaxColumnParser.CheckAggregateOrSubqueryInGroupByHandler CheckAggregateOrSubqueryInGroupByEvent
        {
            get { return this.checkAggregateOrSubqueryInGroupByEvent; }
            set { this.checkAggregateOrSubqueryInGroupByEvent = value; }
        }

        /// <summary>
        /// Write-only; ProcessTempDataSource calls the backing field when it is set.
        /// </summary>
        internal SyntaxColumnParser.ProcessTempDsHandler ProcessTempDs
        {
            set { processTempDs = value; }
        }

        /// <summary>
        /// Top of the floor stack, or 0 when no floor is set; UpMinUseLevel uses it to derive a
        /// lower floor.
        /// </summary>
        private int MinUseLevel
        {
            get { return (m_minLevel.Count > 0) ? m_minLevel[m_minLevel.Count - 1] : 0; }
        }

        /// <summary>
        /// Levels are numbered from 1, so the count is also the number of the innermost level.
        /// </summary>
        internal int MaxLevel
        {
            get { return m_collector.Count; }
        }

        internal const SqlTypes COLUMN_PARENT_TYPE = SqlTypes.ObjectWithColumns;

        /// <summary>
        /// These two prefixes, compared case-insensitively, send OUTPUT columns to the statement's
        /// main target instead of the general column list.
        /// </summary>
        private const string INSERTED_DATASOURCE = "INSERTED";
        private const string DELETED_DATASOURCE = "DELETED";
        /// <summary>
        /// OUTPUT columns with this name are dropped and never arranged.
        /// </summary>
        private const string ACTION_COLUMN_NAME = "$ACTION";

        private ProcessColumnHandler processColumnEvent;
        private NonAllowedColumnHandler processNonAllowedColumnEvent;
        private FoundUnionStatementHandler foundUnionStatementEvent;
        private ProcessOrderByColumnsInUnionHandler processOrderByColumnsInUnionEvent;
        private CheckOrderUnionColumnsHandler checkOrderUnionColumnsEvent;
        private CheckComputedColumnsHandler checkComputedColumnsEvent;
        private CheckOrderByColumnsForSelectDistinctHandler checkOrderByColumnsForSelectDistinctEvent;
        private CheckGroupByListLinksHandler checkGroupByListLinksEvent;

        private NotArrangeStarColumnHandler notArrangeStarColumnEvent;
        private NotArrangeColumnHandler notArrangeColumnEvent;
        private CheckOrderByNumberColumnsHandler checkOrderByNumberColumnsEvent;
        private AddOrderByExpressionHandler addOrderByExpressionEvent;
        private CheckOrderByUniqueColumnsHandler checkOrderByUniqueColumnsEvent;
        private GetSelectColumnsHandler m_getSelectColumnsHandler;

        private StartGroupByParsingHandler startGroupByParsingEvent;
        private FinishGroupByParsingHandler finishGroupByParsingEvent;
        private CheckAggregateOrSubqueryInGroupByHandler checkAggregateOrSubqueryInGroupByEvent;

        private StartWhereParsingHandler startWhereParsingEvent;
        private FinishWhereParsingHandler finishWhereParsingEvent;

        private StartJoinOnParsingHandler startJoinOnParsingEvent;
        private FinishJoinOnParsingHandler finishJoinOnParsingEvent;
        private CheckOldJoinHandler checkOldJoinEvent;

        private CheckDataSourcesHandler checkDataSourcesEvent;
        private OnObjectFoundHandler onObjectFoundEvent;

        private CheckAliasNameHandler checkAliasNameEvent;

        private OnRemoveDataSourceLevelHandler m_onRemoveDataSourceLevelEvent;

        private OnAddDataSourceLevelHandler m_onAddDataSourceLevelEvent;

        private OnRemoveDataSourceHandler m_onRemoveDataSourceEvent;

        private ProcessTempDsHandler processTempDs;

        /// <summary>
        /// Key is the 1-based level number given when the level was pushed; Value holds the sources
        /// declared at that level. Level n is stored at index n - 1, and the list only grows or
        /// shrinks at its end.
        /// </summary>
        private readonly List<KeyValuePair<int, List<DataSource>>> m_collector =
            new List<KeyValuePair<int, List<DataSource>>>();

        /// <summary>
        /// Copies of the current level's sources taken just before the right-hand side of an APPLY
        /// is walked, keyed by the m_selectLevel at that time. They let columns on the right side
        /// resolve against the left side while a floor is active.
        /// </summary>
        private readonly List<KeyValuePair<int, List<DataSource>>> m_applyDataSources =
            new List<KeyValuePair<int, List<DataSource>>>();

        /// <summary>
        /// Sources given to the constructor plus those pushed through AddColColPrefixDataSource,
        /// used as a stack. Derived-table and trigger name lookups match against them, and while
        /// the list has entries InitializeDataSource uses InitObjectNameWithCheck.
        /// </summary>
        private readonly DataSourceArray m_columnsPrefixDataSources = new DataSourceArray();

        /// <summary>
        /// CTE sources registered by FindDataSourceInWithStatement. They fill empty candidate
        /// sources in DetermineDatasources, replace matching names in FROM, and are kept out of
        /// CheckDataSources.
        /// </summary>
        private readonly DataSourceArray m_withStatementDatasources = new DataSourceArray();

        /// <summary>
        /// True while no floor is in force; GetDataSourcesForArrangeColumn then searches every
        /// level.
        /// </summary>
        private bool m_usedAllLevel = true;

        /// <summary>
        /// Stack of floors. The top entry is the lowest level a column may be resolved against;
        /// pushes and pops must pair so outer scopes get their floor back.
        /// </summary>
        private readonly List<int> m_minLevel = new List<int>();

        private readonly MetadataHelper m_source;

        /// <summary>
        /// Nesting depth of the statement being walked. It is raised on entering each query
        /// expression, WITH, DELETE, UPDATE or MERGE and lowered on leaving, and it is stamped onto
        /// new sources and columns as Level and SelectLevel.
        /// </summary>
        private long m_selectLevel;

        private readonly Stack<DataSource> m_internalDeps = new Stack<DataSource>();

        /// <summary>
        /// Functions whose first argument is a date part keyword; FindDependencyInExprParameters
        /// drops that first argument so it is not read as a column.
        /// </summary>
        private readonly List<string> m_dateTimeFunciton = new List<string>(new string[]
                                                                                {
                                                                                    "DATEADD",
                                                                                    "DATEDIFF",
                                                                                    "DATENAME",
                                                                                    "DATEPART"
                                                                                });

        /// <summary>
        /// Argument-less date/time functions. AddColumn never reports them as non-allowed columns,
        /// and a call to one with no columns gets a synthetic DateTimeFunction column.
        /// </summary>
        private readonly List<string> m_timeDate = new List<string>(new string[]
                                                                         {
                                                                             "SYSDATETIME",
                                                                             "SYSDATETIMEOFFSET",
                                                                             "SYSUTCDATETIME",
                                                                             "CURRENT_TIMESTAMP",
                                                                             "GETDATE",
                                                                             "GETUTCDATE"
                                                                         });

        /// <summary>
        /// Searched with BinarySearch, so the entries must stay sorted under
        /// s_caseInsensitiveComparer or lookups can miss names that are present.
        /// </summary>
        private static readonly List<string> s_tableHints = new List<string>();
        private static readonly List<string> s_internalVariable = new List<string>();

        private static readonly StringComparer s_caseInsensitiveComparer =
            StringComparer.Create(CultureInfo.InvariantCulture, true);

        /// <summary>
        /// Set by ProcessColumns and passed to every ProcessColumnEvent. A nested ProcessColumns
        /// call for a DML statement inside FROM replaces it for the rest of the walk.
        /// </summary>
        private NonterminalToken m_rootToken;

        private int m_valueColumnId;
        /// <summary>
        /// Gives each CHANGETABLE source a distinct name: the first is CHANGETABLE_0, the next
        /// CHANGETABLE_1.
        /// </summary>
        private int m_changeTableId;

        /// <summary>
        /// Passed to RefactorHelper.InitializeObjectName so unqualified names resolve under this
        /// schema.
        /// </summary>
        private readonly string m_defaultSchemaName;

        /// <summary>
        /// Scripting session for a database other than the connected one. It is shared across
        /// instances and rebuilt only when a different database name is requested.
        /// </summary>
        private static SelsaRen.Common.Scripting.Scripting s_scripting;

        /// <summary>
        /// One MetadataHelper per foreign database name, created on first use and reused by every
        /// instance.
        /// </summary>
        private static readonly Dictionary<string, MetadataHelper> s_helpers =
            new Dictionary<string, MetadataHelper>();

        /// <summary>
        /// Wraps a string so that its Equal method can be passed as a Predicate&lt;string&gt; to
        /// List.Exists; the comparison is ordinal and ignores case.
        /// </summary>
        private class StringFinder
        {
            private readonly string findedString;

            internal StringFinder(string source)
            {
                findedString = source;
            }

            internal bool Equal(string source)
            {
                return StringComparer.OrdinalIgnoreCase.Equals(findedString, source);
            }
        }

        /// <summary>
        /// Each read returns the current value and then increments it, so successive ValueColumns
        /// get ids 0, 1, 2 and so on.
        /// </summary>
        private int ValueColumnId
        {
            get { return m_valueColumnId++; }
        }

        internal SyntaxColumnParser.GetSelectColumnsHandler GetSelectColumns
        {
            get { return m_getSelectColumnsHandler; }
            set { m_getSelectColumnsHandler = value; }
        }

        /// <summary>
        /// Merges the APPLY snapshots, newest first. A source is skipped when one already kept
        /// matches it, so the innermost APPLY wins.
        /// </summary>
        private IEnumerable<DataSource> ApplyDataSources
        {
            get
            {
                var reversed = new List<KeyValuePair<int, List<DataSource>>>(m_applyDataSources);
                reversed.Reverse();
                var sources = new List<DataSource>();
                foreach (var dss in reversed)
                {
                    foreach (var ds in dss.Value)
                    {
                        // && binds tighter than ||, so a source counts as a duplicate when both it
                        // and a kept source have no aliases and are Equal, or when any alias of a
                        // kept source is also one of its aliases. Example: a kept source aliased
                        // "a" hides a later source that also has alias "a".
                        if (!sources.Exists(source =>
                            source.Aliases.Count <= 0 &&
                            ds.Aliases.Count <= 0 &&
                            source.Equals(ds)
                            || source.Aliases.Any(ds.HasAlias)))
                        {
                            sources.Add(ds);
                        }
                    }
                }
                return sources;
            }
        }

        internal void SetStartGroupByParsingEvent(StartGroupByParsingHandler value)
        {
            this.startGroupByParsingEvent = value;
        }

        internal void SetFinishGroupByParsingEvent(FinishGroupByParsingHandler value)
        {
            this.finishGroupByParsingEvent = value;
        }

        internal void SetStartWhereParsingEvent(StartWhereParsingHandler value)
        {
            this.startWhereParsingEvent = value;
        }

        internal void SetFinishWhereParsingEvent(FinishWhereParsingHandler value)
        {
            this.finishWhereParsingEvent = value;
        }

        internal void SetFinishJoinOnParsingEvent(FinishJoinOnParsingHandler value)
        {
            this.finishJoinOnParsingEvent = value;
        }

        internal void SetStartJoinOnParsingEvent(StartJoinOnParsingHandler value)
        {
            this.startJoinOnParsingEvent = value;
        }

        internal void SetCheckOldJoinEvent(CheckOldJoinHandler value)
        {
            this.checkOldJoinEvent = value;
        }

        internal CheckDataSourcesHandler CheckDataSourcesEvent
        {
            get { return checkDataSourcesEvent; }
            set { checkDataSourcesEvent = value; }
        }

        internal OnObjectFoundHandler OnObjectFoundEvent
        {
            get { return this.onObjectFoundEvent; }
            set { this.onObjectFoundEvent = value; }
        }

        internal CheckAliasNameHandler CheckAliasNameEvent
        {
            get { return checkAliasNameEvent; }
            set { checkAliasNameEvent = value; }
        }

        internal void SetOnRemoveDataSourceLevelEvent(OnRemoveDataSourceLevelHandler value)
        {
            m_onRemoveDataSourceLevelEvent = value;
        }

        internal void SetOnAddDataSourceLevelEvent(OnAddDataSourceLevelHandler value)
        {
            m_onAddDataSourceLevelEvent = value;
        }

        internal void SetOnRemoveDataSourceEvent(OnRemoveDataSourceHandler value)
        {
            m_onRemoveDataSourceEvent = value;
        }

        /// <summary>
        /// Every additional source goes onto the prefix list in the given order, so the last one is
        /// the first removed by RemoveColPrefixDataSource.
        /// </summary>
        public SyntaxColumnParser(MetadataHelper source, IEnumerable<DataSource> additionalDs, string defaultSchemaName)
        {
            m_source = source;
            m_defaultSchemaName = defaultSchemaName;
            foreach (var ds in additionalDs)
            {
                AddColPrefixDataSource(ds);
            }
        }

        /// <summary>
        /// Columns without a token, such as synthetic KEY/RANK or alias columns, are never
        /// reported.
        /// </summary>
        private void OnColumnProcess(ParsedColumn column, DataSource ds)
        {
            if (ProcessColumnEvent != null && column.ColumnToken != null)
            {
                ProcessColumnEvent(m_rootToken, column, ds);
            }
        }

        private void OnNonAllowedColumnProcess(ParsedColumn column)
        {
            if (processNonAllowedColumnEvent != null && column.ColumnToken != null)
            {
                processNonAllowedColumnEvent(column);
            }
        }

        /// <summary>
        /// Entry point for one statement. It selects the walker by the root symbol and ignores any
        /// other symbol. Everything the walk finds reaches the caller only through the callbacks,
        /// not through the local arrays.
        /// </summary>
        internal void ProcessColumns(NonterminalToken root)
        {
            m_rootToken = root;
            var tempDependency = new DataSourceArray();
            var tempColumns = new List<ParsedColumn>();
            switch (root.Symbol.Index)
            {
                case (int)SyntaxToken.queryExpression:
                    tempDependency.AddRange(FindDependencyInQueryExpression(root, true, ref tempColumns));
                    return;

                case (int)SyntaxToken.with_Statement:
                    tempDependency.AddRange(FindDataSourceInWithStatement(root, ref tempColumns));
                    return;

                case (int)SyntaxToken.delete_Statement:
                    tempDependency.AddRange(FindDependencyInDelete(root));
                    return;

                case (int)SyntaxToken.update_Statement:
                    tempDependency.AddRange(FindDependencyInUpdate(root));
                    return;

                case (int)SyntaxToken.merge_Statement:
                    tempDependency.AddRange(FindDependencyInMerge(root));
                    return;

                case (int)SyntaxToken.insert_Statement:
                    tempDependency.AddRange(FindDependencyInInsert(root));
                    return;
            }
        }

        /// <summary>
        /// Stamps the column with the current m_selectLevel so later checks know which query it
        /// belongs to.
        /// </summary>
        private ParsedColumn CreatePasedColumnFromObjectToken(Token objNameToken)
        {
            return new ParsedColumn(objNameToken, m_source) { SelectLevel = m_selectLevel };
        }

        /// <summary>
        /// Turns each objectName under a column name list into a ParsedColumn at the current select
        /// level, in tree order.
        /// </summary>
        private IEnumerable<ParsedColumn> GetParsedColumnsFromObjectNameList(NonterminalToken listToken)
        {
            var result = new List<ParsedColumn>();

            var arrayOfSymbols = new List<int> {(int) SyntaxToken.objectName};

            foreach (var objNameToken in ParsedTreeHelper.FindTokens(listToken, arrayOfSymbols, null, arrayOfSymbols))
            {
                result.Add(CreatePasedColumnFromObjectToken(objNameToken));
            }

            return result;
        }

        /// <summary>
        /// The new level's key is the count before the push plus one, which equals the count after
        /// the push; the add event receives that number.
        /// </summary>
        internal void AddLevel()
        {
            m_collector.Add(new KeyValuePair<int, List<DataSource>>(m_collector.Count + 1, new List<DataSource>()));
            OnAddDsLevel(m_collector.Count);
        }

        /// <summary>
        /// Pops only the innermost level.
        /// </summary>
        internal void RemoveLevel()
        {
            RemoveLevel(MaxLevel);
        }

        /// <summary>
        /// Pops every level from the innermost down to and including level. Example: with 4 levels,
        /// RemoveLevel(2) pops levels 4, 3 and 2, raising the remove event three times. An
        /// out-of-range level pops nothing.
        /// </summary>
        internal void RemoveLevel(int level)
        {
            if (level > 0 && level <= m_collector.Count)
            {
                for (var i = m_collector.Count; i >= level; i--)
                {
                    OnRemoveDsLevel(level, m_collector[m_collector.Count - 1].Value);
                    m_collector.RemoveAt(m_collector.Count - 1);
                }
            }
        }

        /// <summary>
        /// Puts the source at the level in its own Level property (1-based). The first level is
        /// created on demand; a Level of 0 maps to index -1, which PrivateAddDataSource ignores.
        /// </summary>
        internal void AddDataSource(DataSource dependency)
        {
            if (m_collector.Count == 0)
            {
                AddLevel();
            }
            PrivateAddDataSource((int)dependency.Level - 1, dependency);
        }

        /// <summary>
        /// An explicit level that is zero or negative is ignored.
        /// </summary>
        internal void AddDataSource(int level, DataSource dependency)
        {
            if (level > 0)
            {
                PrivateAddDataSource(level - 1, dependency);
            }
        }

        /// <summary>
        /// A null sequence is accepted and adds nothing.
        /// </summary>
        internal void AddDataSources(IEnumerable<DataSource> dependencies)
        {
            if (dependencies != null)
            {
                foreach (var dependency in dependencies)
                {
                    AddDataSource(dependency);
                }
            }
        }

        /// <summary>
        /// Adds every source at the given level, ignoring each source's own Level property.
        /// </summary>
        internal void AddDataSources(int level, IEnumerable<DataSource> dependencies)
        {
            if (level > 0 && dependencies != null)
            {
                foreach (var dependency in dependencies)
                {
                    PrivateAddDataSource(level - 1, dependency);
                }
            }
        }

        /// <summary>
        /// Only the innermost level's sources.
        /// </summary>
        internal DataSourceArray GetDataSources()
        {
            return GetDataSourcesInLevels(m_collector.Count, m_collector.Count);
        }

        /// <summary>
        /// Sources of every level, innermost level first.
        /// </summary>
        internal DataSourceArray GetAllDataSources()
        {
            return GetDataSourcesInLevels(1, m_collector.Count);
        }

        /// <summary>
        /// Removes each source from the level in its Level property, while tracking the lowest and
        /// highest levels touched. If the highest one is the innermost level, up to maxLevel -
        /// minLevel + 1 innermost levels are popped, each only if it is empty at the time it is
        /// checked. Example: sources at levels 2 and 3 with 3 levels present allow up to two pops.
        /// With no sources, minLevel starts at MaxLevel and maxLevel at 0, so levels are popped
        /// only when none exist.
        /// </summary>
        internal void RemoveDataSources(DataSourceArray dependencies)
        {
            var minLevel = MaxLevel;
            var maxLevel = 0;
            foreach (var d in dependencies)
            {
                if (minLevel > d.Level)
                {
                    minLevel = (int)d.Level;
                }
                if (maxLevel < d.Level)
                {
                    maxLevel = (int)d.Level;
                }
                RemoveDataSource(d, (int)d.Level);
            }

            // A source with Level 0 would drive minLevel below 1; clamping keeps the pop count
            // bounded by real level numbers.
            if (minLevel < 1)
            {
                minLevel = 1;
            }

            if (maxLevel == MaxLevel)
            {
                for (var i = minLevel; i <= maxLevel; i++)
                {
                    if (m_collector[m_collector.Count - 1].Value.Count == 0)
                    {
                        RemoveLevel();
                    }
                }
            }
        }

        /// <summary>
        /// Pushes a floor; a non-positive level pushes nothing and leaves m_usedAllLevel unchanged.
        /// </summary>
        internal void SetMinUseLevel(int level)
        {
            if (level > 0)
            {
                m_usedAllLevel = false;
                m_minLevel.Add(level);
            }
        }

        /// <summary>
        /// Pops the top floor and, once the stack is empty, returns to searching all levels.
        /// </summary>
        internal void BreakMinUseLevel()
        {
            if (m_minLevel.Count > 0)
            {
                m_minLevel.RemoveAt(m_minLevel.Count - 1);
            }
            if (m_minLevel.Count == 0)
            {
                m_usedAllLevel = true;
            }
        }

        /// <summary>
        /// Pushes a floor below the current one, for clauses such as JOIN ON and PIVOT that must
        /// see the enclosing query's sources. With two or more floors it reuses the floor beneath
        /// the top one. Otherwise it pushes the top floor minus count: a floor of 3 with count 1
        /// pushes 2. An empty stack gives -count, which SetMinUseLevel ignores.
        /// </summary>
        internal void UpMinUseLevel(int count)
        {
            if (m_minLevel.Count >= 2)
            {
                SetMinUseLevel(m_minLevel[m_minLevel.Count - 2]);
            }
            else
            {
                SetMinUseLevel(MinUseLevel - count);
            }
        }

        internal void AddColPrefixDataSource(DataSource dep)
        {
            m_columnsPrefixDataSources.Add(dep);
        }

        internal void RemoveColPrefixDataSource()
        {
            if (m_columnsPrefixDataSources.Count > 0)
            {
                m_columnsPrefixDataSources.RemoveAt(m_columnsPrefixDataSources.Count - 1);
            }
        }

        /// <summary>
        /// True when any tableHint under the list starts with the WITH terminal or has text that is
        /// a known table hint name. Callers use it to tell a table-hint list from a function
        /// argument list.
        /// </summary>
        private static bool IsTableHintList(Token root)
        {
            var arrayOfSymbols = new List<int> { (int)SyntaxToken.tableHintList };

            var foundedTokens = ParsedTreeHelper.FindTokens((NonterminalToken)root, (int)SyntaxToken.tableHint,
                                                            arrayOfSymbols, null);
            if (foundedTokens.Count > 0)
            {
                foreach (NonterminalToken token in foundedTokens)
                {
                    if (token.Tokens[0].Symbol.Index == (int)OptionTerminalSymbolIndex.WITH
                        || IsTableHint(token.Text))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Matches the name case-insensitively against a set that depends on the server version:
        /// one name for Sql2000, two for Sql2005, three for Sql2008 through Sql2014. Any other
        /// version returns false.
        /// </summary>
        internal static bool IsUndocumentedFunction(string name, MetadataHelper source)
        {
            switch (source.ServerVersion)
            {
                case ServerVersion.Sql2000:
                    if (String.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    break;
                case ServerVersion.Sql2005:
                    if (String.Equals(name, "%%rowdump%%", StringComparison.InvariantCultureIgnoreCase)
                        || String.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    break;
                case ServerVersion.Sql2008:
                    if (String.Equals(name, "%%rowdump%%", StringComparison.InvariantCultureIgnoreCase)
                        || String.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase)
                        || String.Equals(name, "%%physloc%%", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    break;
                case ServerVersion.Sql2012:
                    if (String.Equals(name, "%%rowdump%%", StringComparison.InvariantCultureIgnoreCase)
                        || String.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase)
                        || String.Equals(name, "%%physloc%%", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    break;
                case ServerVersion.Sql2014:
                    if (String.Equals(name, "%%rowdump%%", StringComparison.InvariantCultureIgnoreCase)
                        || String.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase)
                        || String.Equals(name, "%%physloc%%", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// BinarySearch returns a non-negative index only on an exact match under the
        /// case-insensitive comparer.
        /// </summary>
        internal static bool IsTableHint(string name)
        {
            return s_tableHints.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }

        /// <summary>
        /// Callers upper-case the name first, though the comparer already ignores case.
        /// </summary>
        internal static bool IsInternalVariable(string name)
        {
            return s_internalVariable.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }

        /// <summary>
        /// level is a 0-based index. Missing levels are pushed first, so a source can be placed
        /// deeper than any existing level. Example: with 1 level, index 2 pushes 2 + 1 - 1 = 2
        /// levels before adding. A null source or a negative index does nothing.
        /// </summary>
        private void PrivateAddDataSource(int level, DataSource dependency)
        {
            if (dependency != null
                && level >= 0)
            {
                if (level > m_collector.Count - 1)
                {
                    var count = level + 1 - m_collector.Count;
                    for (var i = 0; i < count; i++)
                    {
                        AddLevel();
                    }
                }
                m_collector[level].Value.Add(dependency);
            }
        }

        /// <summary>
        /// Sources of the given 1-based level and every deeper level, innermost first.
        /// </summary>
        private DataSourceArray GetDataSourcesAfterLevel(int level)
        {
            return GetDataSourcesInLevels(level, m_collector.Count);
        }

        /// <summary>
        /// Inclusive range of 1-based levels, collected from finish down to start so the innermost
        /// sources come first. Example: start 2 and finish 3 read index 2, then index 1. A range
        /// that is empty, starts below 1 or ends past the level count returns an empty array.
        /// </summary>
        private DataSourceArray GetDataSourcesInLevels(int start, int finish)
        {
            var ds = new DataSourceArray();
            if (start > 0 && start <= finish && finish <= m_collector.Count)
            {
                for (var i = finish - 1; i >= start - 1; i--)
                {
                    ds.AddRange(m_collector[i].Value);
                }
            }
            return ds;
        }

        /// <summary>
        /// The removal event fires only when the level is in range, whether or not the source was
        /// found in that level.
        /// </summary>
        private void RemoveDataSource(DataSource dep, int level)
        {
            if (level > 0 && level <= m_collector.Count)
            {
                m_collector[level - 1].Value.Remove(dep);
                OnRemoveDs(dep, level);
            }
        }

        /// <summary>
        /// True when every element is Equal to the first; an empty array returns true without
        /// reading index 0, because the loop body never runs.
        /// </summary>
        private static bool EqualDependencies(DataSourceArray deps)
        {
            foreach (var dep in deps)
            {
                if (!deps[0].Equals(dep))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Parent is set before the event is raised, so the handler sees the binding, and the name
        /// is then recorded on the source. A rejected column is reported unless its ParentColumn is
        /// one of the argument-less date/time functions.
        /// </summary>
        private void AddColumn(DataSource dependency, ParsedColumn column)
        {
            if (ValidAddColumn(dependency, column))
            {
                column.Parent = dependency;
                OnColumnProcess(column, dependency);
                dependency.AddColumn(column.ColumnName);
            }
            else if (!m_timeDate.Exists(new StringFinder(column.ParentColumn).Equal))
            {
                OnNonAllowedColumnProcess(column);
            }
        }

        /// <summary>
        /// A star column is always accepted; any other column depends on the source's AllowColumn.
        /// </summary>
        private static bool ValidAddColumn(DataSource dependency, ParsedColumn column)
        {
            if (column.ParentColumn == "*"
                || dependency.AllowColumn(column))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves every non-alias source against metadata as a possible synonym, using the
        /// default schema for unqualified names; alias-only sources have no object to resolve.
        /// </summary>
        private void InitializeDataSources(DataSourceArray dataSources)
        {
            foreach (DataSource ds in dataSources)
            {
                if (!ds.IsAliasSource)
                {
                    RefactorHelper.InitializeObjectName(
                        ds, m_source, SqlTypes.SynonymObjects, m_defaultSchemaName);
                }
            }
        }

        /// <summary>
        /// Returns a name only when exactly one objectName is found; anything else gives an empty
        /// string, which callers skip.
        /// </summary>
        private static string GetObjectNameFromExpression(NonterminalToken expression)
        {
            var objectName = string.Empty;
            var arrayOfSymbols = new List<int> { (int)SyntaxToken.objectName };
            var foundedObjectNameTokens = ParsedTreeHelper.FindTokens(
                expression, arrayOfSymbols, null, arrayOfSymbols);
            if (foundedObjectNameTokens.Count == 1)
            {
                objectName = foundedObjectNameTokens[0].Text;
            }
            return objectName;
        }

        /// <summary>
        /// Uses the first AS or objectName found. An AS token's text is run through
        /// ExtractQuoteString, and an objectName is unquoted with its comments removed. With
        /// neither, the whole text of the root is returned.
        /// </summary>
        private static string GetAliasString(NonterminalToken root)
        {
            var arrayOfSymbols = new List<int>
                                     {
                                         (int) OptionTerminalSymbolIndex.AS,
                                         (int) SyntaxToken.objectName
                                     };
            var foundedTokens = ParsedTreeHelper.FindTokens(root, arrayOfSymbols,
                                                            new List<int>(), null);
            if (foundedTokens.Count > 0)
            {
                Token token = foundedTokens[0];
                if (token.Symbol.Index == (int)OptionTerminalSymbolIndex.AS)
                {
                    return StringHelper.ExtractQuoteString(token.Text);
                }
                return StringHelper.UnquoteObjectName(ParsedTreeHelper.GetTextWithoutComment(token));
            }
            return root.Text;
        }

        /// <summary>
        /// Steps down a fixed chain (expression, bracketExpression, parenthesized expression,
        /// primaryExpression), requiring each node to have exactly one child, and is true only if a
        /// queryExpression is reached. Any other node, or a node with several children, such as
        /// "(SELECT ...) + 1", gives false.
        /// </summary>
        private static bool IsSubQuery(NonterminalToken allExpression)
        {
            //"For Example" is "((SELECT BusinessEntityID From HumanResources.EmployeeDepartmentHistory Where EndDate IS NULL)".
            var arraySymbols = new List<int>();
            arraySymbols.Add((int)SyntaxToken.expression);
            arraySymbols.Add((int)SyntaxToken.bracketExpression);
            arraySymbols.Add((int)SyntaxToken.leftParen_OrSquareBracket_expression);
            arraySymbols.Add((int)SyntaxToken.primaryExpression);

            foreach (int token in arraySymbols)
            {
                if (allExpression != null
                    && allExpression.Symbol.Index == token
                    && allExpression.Tokens.Length == 1)
                {
                    allExpression = allExpression.Tokens[0] as NonterminalToken;
                }
                else
                {
                    return false;
                }
            }
            if (allExpression != null
                && allExpression.Symbol.Index == (int)SyntaxToken.queryExpression)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the candidate sources from the current floor, then binds.
        /// </summary>
        internal void ArrangeColumn(ParsedColumn column)
        {
            var dataSources = GetDataSourcesForArrangeColumn(column);
            ArrangeColumn(column, dataSources);
        }

        /// <summary>
        /// Candidates are computed for each column separately, because a star column uses a
        /// different level range than the others.
        /// </summary>
        internal void ArrangeColumns(IEnumerable<ParsedColumn> columns)
        {
            foreach (var column in columns)
            {
                var dataSources = GetDataSourcesForArrangeColumn(column);
                ArrangeColumn(column, dataSources);
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and each early return leaves the column unbound. A column
        /// that already has a parent is skipped, so code that binds first, such as the
        /// derived-table step in FindDependencyInLeveledQueryExpression, wins. Alias matches are
        /// tried before object-name matches.
        /// </summary>
        internal void ArrangeColumn(ParsedColumn column, DataSourceArray datasources)
        {
            if (column.Parent != null)
            {
                return;
            }
            // A column with no ParentColumn is not matched against any source; for output columns
            // only its alias name is checked.
            if (column.ParentColumn == null)
            {
                if (column.IsSourceColumn)
                {
                    ProcessCheckAlias(column.ColumnToken);
                }
                return;
            }
            if (IsUndocumentedFunction(column.ColumnName, m_source))
            {
                return;
            }
            // CTE columns must be copied into empty candidate sources before the AllowColumn
            // checks below, or CTE references would accept nothing.
            DetermineDatasources(datasources);
            if (IsInternalVariable(column.ColumnName.ToUpper(CultureInfo.InvariantCulture)))
            {
                return;
            }
            if (ArrangeStarColumn(column, ref datasources))
            {
                return;
            }
            DataSourceArray allowedDSByAlias;
            DataSourceArray allowedDsByObject;
            CreateAllowedDataSources(column, datasources, out allowedDSByAlias, out allowedDsByObject);
            // Exactly one alias match is taken as-is. With no alias match the column falls back to
            // object-name matching, and with several matches it goes to disambiguation.
            switch (allowedDSByAlias.Count)
            {
                case 0:
                    ArrangeColumnByObject(column, ref allowedDsByObject);
                    break;

                case 1:
                    AddColumn(allowedDSByAlias[0], column);
                    break;

                default:
                    ArrangeColumnToSomeDataSourceByAlias(column, ref allowedDSByAlias);
                    break;
            }
        }

        /// <summary>
        /// Only sources with no columns are filled, from every CTE that is Equal to the source or
        /// has the source's name as an alias. Sources that already have columns are left untouched.
        /// </summary>
        private void DetermineDatasources(DataSourceArray datasources)
        {
            for (int index1 = 0; index1 < datasources.Count; index1++)
            {
                DataSource ds = datasources[index1];
                if (ds.Columns.Data.Count == 0)
                {
                    foreach (DataSource withDs in m_withStatementDatasources)
                    {
                        if (ds.Equals(withDs) || withDs.HasAlias(ds.Name))
                        {
                            ds.Columns.AddRange(withDs.Columns.Data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits dataSources into those replaced by a matching additional source and those left
        /// alone, keeping the input order within each output.
        /// </summary>
        private void ProcessAdditionalDataSources(
            DataSourceArray dataSources, DataSourceArray additionalDataSources, out DataSourceArray processedDataSources, out DataSourceArray notProcessedDataSources, bool changeAliases = false)
        {
            processedDataSources = new DataSourceArray();
            notProcessedDataSources = new DataSourceArray();
            for (int index = 0; index < dataSources.Count; index++)
            {
                DataSource revertDataSources;
                if (ProcessAdditionalDataSource(out revertDataSources,
                                                dataSources[index], additionalDataSources, changeAliases))
                {
                    processedDataSources.Add(revertDataSources);
                }
                else
                {
                    notProcessedDataSources.Add(dataSources[index]);
                }
            }
        }

        /// <summary>
        /// Only fully unqualified names are replaced; any schema, database or server part keeps the
        /// original. The first additional source whose name or alias matches wins. When
        /// changeAliases is set and the match was by alias, a clone carrying only that alias is
        /// returned. Otherwise the shared instance itself is returned, and its Level is overwritten
        /// in place.
        /// </summary>
        private bool ProcessAdditionalDataSource(out DataSource revertDataSources,
                                                 DataSource processedDataSource,
                                                 DataSourceArray additionalDataSources,
                                                 bool changeAliases)
        {
            revertDataSources = null;
            if (!string.IsNullOrEmpty(processedDataSource.SchemaName)
                || !string.IsNullOrEmpty(processedDataSource.DatabaseName)
                || !string.IsNullOrEmpty(processedDataSource.ServerName))
            {
                return false;
            }
            foreach (var alias in additionalDataSources)
            {
                if (m_source.EqualsString(processedDataSource.Name, alias.Name)
                    || alias.HasAlias(processedDataSource.Name))
                {
                    if (changeAliases && alias.HasAlias(processedDataSource.Name))
                    {
                        revertDataSources = alias.Clone();
                        revertDataSources.Aliases.Clear();
                        revertDataSources.AddAlias(processedDataSource.Name);
                    }
                    else
                    {
                        revertDataSources = alias;
                    }
                    revertDataSources.Level = processedDataSource.Level;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// No object match reports the column as not arranged (star or plain); one match binds it.
        /// Several matches try an exact unaliased name first, then the AllowColumn and level rules,
        /// and finally report a non-allowed column.
        /// </summary>
        private void ArrangeColumnByObject(ParsedColumn column, ref DataSourceArray allowedDsByObject)
        {
            switch (allowedDsByObject.Count)
            {
                case 0:
                    if (column.IsStar)
                    {
                        NotArrangeStarColumn(column);
                    }
                    else
                    {
                        NotArrangeColumn(column);
                    }
                    break;

                case 1:
                    AddColumn(allowedDsByObject[0], column);
                    break;

                default:
                    if (!ArrangeColumnPreciselyByObjectName(column, ref allowedDsByObject)
                         && !ArrangeColumnToSomeDataSourceByObject(column, ref allowedDsByObject))
                    {
                        OnNonAllowedColumnProcess(column);
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles only an unqualified "*"; FillParentFromSources chooses the parent from the
        /// candidates, and the event is raised with that parent even though AddColumn is not
        /// called.
        /// </summary>
        private bool ArrangeStarColumn(ParsedColumn column, ref DataSourceArray dataSources)
        {
            if (column.ParentColumn.Equals("*") && column.IsEmptyParentName)
            {
                column.FillParentFromSources(dataSources);
                OnColumnProcess(column, column.Parent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Filters the caller's array in place (it is passed by ref) to the sources whose
        /// AllowColumn accepts the column; ds collects the same survivors. One survivor is bound
        /// directly.
        /// </summary>
        private bool ArrangeColumnToSomeDataSourceByObject(ParsedColumn column, ref DataSourceArray allowedDsByObject)
        {
            var ds = new DataSourceArray();
            for (int i = 0; i < allowedDsByObject.Count; )
            {
                if (!allowedDsByObject[i].AllowColumn(column))
                {
                    allowedDsByObject.RemoveAt(i);
                }
                else
                {
                    ds.Add(allowedDsByObject[i]);
                    i++;
                }
            }
            if (allowedDsByObject.Count == 1)
            {
                AddColumn(allowedDsByObject[0], column);
                return true;
            }
            if (allowedDsByObject.Count > 1)
            {
                if (ds.Count == 1)
                {
                    AddColumn(ds[0], column);
                    return true;
                }
                if (ds.Count > 1)
                {
                    // With several survivors the loop compares Levels against a running pick. An
                    // equal Level moves the pick to the later source and clears the counter. A
                    // higher Level increments the counter, and a lower one changes nothing.
                    // Example: Levels [2, 1] bind ds[0]; [2, 2] bind ds[1]; [1, 2] leave the
                    // counter at 1 and bind nothing.
                    DataSource maxLevelDs = ds[0];

                    uint dsWithMaxLevelCount = 0;
                    for (int i = 0; i < ds.Count; i++)
                    {
                        DataSource current = ds[i];
                        if (maxLevelDs.Level == current.Level)
                        {
                            maxLevelDs = current;
                            dsWithMaxLevelCount = 0;
                        }
                        else if (maxLevelDs.Level < current.Level)
                        {
                            dsWithMaxLevelCount++;
                        }
                    }

                    if (dsWithMaxLevelCount == 0)
                    {
                        AddColumn(maxLevelDs, column);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Binds only when exactly one unaliased candidate matches the column's parent name. A
        /// second match returns false at once, and a null parent name returns false.
        /// </summary>
        private bool ArrangeColumnPreciselyByObjectName(ParsedColumn column, ref DataSourceArray allowedDsByObject)
        {
            if (column.ParentName == null)
            {
                return false;
            }
            DataSource dep = null;
            foreach (DataSource current in allowedDsByObject)
            {
                if (column.ParentName.Equals(current, m_source)
                    && current.Aliases.Count == 0)
                {
                    if (dep != null)
                    {
                        return false;
                    }
                    dep = current;
                }
            }
            if (dep != null)
            {
                AddColumn(dep, column);
            }
            return dep != null;
        }

        /// <summary>
        /// When every candidate is the same source the column binds to it. Otherwise the caller's
        /// array is filtered in place by AllowColumn, and anything other than a single survivor is
        /// reported as not arranged.
        /// </summary>
        private void ArrangeColumnToSomeDataSourceByAlias(ParsedColumn column, ref DataSourceArray allowedDSByAlias)
        {
            if (EqualDependencies(allowedDSByAlias))
            {
                AddColumn(allowedDSByAlias[0], column);
            }
            else
            {
                DataSourceArray ds = new DataSourceArray();
                for (int i = 0; i < allowedDSByAlias.Count; )
                {
                    if (!allowedDSByAlias[i].AllowColumn(column))
                    {
                        allowedDSByAlias.RemoveAt(i);
                    }
                    else
                    {
                        ds.Add(allowedDSByAlias[i]);
                        i++;
                    }
                }
                if (allowedDSByAlias.Count == 1)
                {
                    AddColumn(allowedDSByAlias[0], column);
                    return;
                }
                if (allowedDSByAlias.Count > 1
                    && ds.Count == 1)
                {
                    AddColumn(ds[0], column);
                    return;
                }
                NotArrangeColumn(column);
            }
        }

        /// <summary>
        /// An unqualified star looks only at the innermost level. While a floor is set, the search
        /// covers the floor through the innermost level plus the APPLY snapshots. Otherwise it
        /// covers every level. Example: levels 1 to 3 with floor 2 give levels 3 and 2 plus the
        /// APPLY sources.
        /// </summary>
        private DataSourceArray GetDataSourcesForArrangeColumn(ParsedColumn column)
        {
            DataSourceArray dataSources;

            if (column.ColumnName == "*" && column.ParentName == null)
            {
                dataSources = GetDataSourcesAfterLevel(MaxLevel);
            }
            else if (!m_usedAllLevel && m_minLevel.Count > 0)
            {
                dataSources = GetDataSourcesAfterLevel(m_minLevel[m_minLevel.Count - 1]);
                dataSources.AddRange(ApplyDataSources);
            }
            else
            {
                dataSources = GetAllDataSources();
            }
            return dataSources;
        }

        /// <summary>
        /// Each source lands in at most one list, and alias matching takes precedence over object
        /// matching.
        /// </summary>
        private void CreateAllowedDataSources(
            ParsedColumn column,
            DataSourceArray dataSources,
            out DataSourceArray allowedDsByAlias,
            out DataSourceArray allowedDsByObject)
        {
            allowedDsByAlias = new DataSourceArray();
            allowedDsByObject = new DataSourceArray();

            foreach (DataSource dependency in dataSources)
            {
                if (AllowColumnByAlias(dependency, column))
                {
                    allowedDsByAlias.Add(dependency);
                }
                else if (AllowColumnByObject(dependency, column))
                {
                    allowedDsByObject.Add(dependency);
                }
            }
        }

        /// <summary>
        /// Requires an aliased source, a non-empty column name, and a parent name with no server,
        /// database or schema part whose name is one of the source's aliases. For example "e.Name"
        /// matches a source aliased e, but "dbo.e.Name" does not.
        /// </summary>
        private static bool AllowColumnByAlias(DataSource dep, ParsedColumn column)
        {
            return dep.Aliases.Count > 0
                   && !string.IsNullOrEmpty(column.ColumnName)
                   && column.ParentName != null
                   && string.IsNullOrEmpty(column.ParentName.ServerName)
                   && string.IsNullOrEmpty(column.ParentName.DatabaseName)
                   && string.IsNullOrEmpty(column.ParentName.SchemaName)
                   && dep.HasAlias(column.ParentName.Name);
        }

        /// <summary>
        /// An unqualified column is accepted by every source, aliased or not. For a qualified
        /// column, aliased sources are rejected here. Each part the column spells out must equal
        /// the source's part under m_source.EqualsString, and missing parts match anything: "T.c"
        /// matches source dbo.T, while "x.T.c" needs schema x.
        /// </summary>
        private bool AllowColumnByObject(DataSource dep, ParsedColumn column)
        {
            if (column.IsEmptyParentName)
            {
                return true;
            }
            if (dep.Aliases.Count > 0)
            {
                return false;
            }
            if ((string.IsNullOrEmpty(column.ParentName.Name)
                 || m_source.EqualsString(dep.Name, column.ParentName.Name)))
            {
                if (string.IsNullOrEmpty(column.ParentName.SchemaName)
                    || m_source.EqualsString(dep.SchemaName, column.ParentName.SchemaName))
                {
                    if (string.IsNullOrEmpty(column.ParentName.DatabaseName)
                        || m_source.EqualsString(dep.DatabaseName, column.ParentName.DatabaseName))
                    {
                        if (string.IsNullOrEmpty(column.ParentName.ServerName)
                            || m_source.EqualsString(dep.ServerName, column.ParentName.ServerName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private DataSourceArray FindDependencyInQueryExpression(
            NonterminalToken root, bool columnArrange, ref List<ParsedColumn> columns)
        {
            return FindDependencyInQueryExpression(root, columnArrange, ref columns, null);
        }

        /// <summary>
        /// Raises the aggregate check with no source, raises m_selectLevel and pushes a level
        /// before the walk. Afterwards it lowers m_selectLevel and pops the level numbered
        /// currentLevel together with any deeper ones, so sources declared inside the query vanish
        /// once it is done.
        /// </summary>
        private DataSourceArray FindDependencyInQueryExpression(NonterminalToken root,
                                                                bool columnArrange, ref List<ParsedColumn> columns,
                                                                DataSource currentDatasource)
        {
            CheckAggregateAndSubQuery(null, root);

            long currentLevel = ++m_selectLevel;
            AddLevel();
            DataSourceArray result = FindDependencyInLeveledQueryExpression(root,
                                                                            columnArrange, ref columns, currentLevel,
                                                                            currentDatasource);

            m_selectLevel--;
            RemoveLevel((int)currentLevel);

            return result;
        }

        private DataSourceArray FindDependencyInLeveledQueryExpression(NonterminalToken root,
                                                                       bool columnArrange, ref List<ParsedColumn> columns,
                                                                       long currLevel)
        {
            return FindDependencyInLeveledQueryExpression(root, columnArrange, ref columns, currLevel, null);
        }

        /// <summary>
        /// Walks one query expression at the level already set up by the caller. The order matters:
        /// unions first, then FROM, the select list, WHERE, GROUP BY, HAVING, ORDER BY, COMPUTE,
        /// TOP and DISTINCT. FROM sources must be registered before any column in the later clauses
        /// is arranged. currentDatasource is the CTE being defined, or null.
        /// </summary>
        private DataSourceArray FindDependencyInLeveledQueryExpression(NonterminalToken root,
                                                                       bool columnArrange, ref List<ParsedColumn> columns,
                                                                       long currLevel,
                                                                       DataSource currentDatasource)
        {
            var result = new DataSourceArray();
            NonterminalToken queryExpression;
            // The root is either the query expression itself or a statement that contains one.
            if (root.Symbol.Index == (int)SyntaxToken.queryExpression)
            {
                queryExpression = root;
            }
            else
            {
                // Select fro left recursion
                queryExpression = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SyntaxToken.queryExpression, true);
            }
            if (queryExpression != null)
            {
                NonterminalToken queryUnionExpression = (NonterminalToken)ParsedTreeHelper.FindToken(queryExpression, (int)SyntaxToken.queryUnionExpression, false);
                // A union at the top receives the CTE source so that columns from its branches can
                // be copied into the CTE.
                if (queryUnionExpression != null)
                {
                    // "SELECT 1 UnionColumn "
                    result.AddRange(FindDependencyInQueryExpressionUnion(queryUnionExpression, ref columns, currentDatasource));
                }

                NonterminalToken subQueryExpression;
                // Descends through directly nested query expressions to the innermost one, which
                // holds the querySpecification. It handles any union met on the way, but those
                // inner unions are walked without the CTE source.
                while ((subQueryExpression = (NonterminalToken)ParsedTreeHelper.FindToken(queryExpression, (int)SyntaxToken.queryExpression, false)) != null)
                {
                    queryExpression = subQueryExpression;
                    queryUnionExpression = (NonterminalToken)ParsedTreeHelper.FindToken(
                        queryExpression, (int) SyntaxToken.queryUnionExpression, false);
                    if (queryUnionExpression != null)
                    {
                        //"SELECT 1 UnionColumn "
                        result.AddRange(FindDependencyInQueryExpressionUnion(queryUnionExpression, ref columns));
                    }
                }

                NonterminalToken querySpecification = (NonterminalToken)ParsedTreeHelper.FindToken(
                    queryExpression, (int) SyntaxToken.querySpecification, false);
                if (querySpecification != null)
                {
                    NonterminalToken fromClause = (NonterminalToken) ParsedTreeHelper.FindToken(
                                                          querySpecification, (int) SyntaxToken.fromClause, false);
                    // FROM is walked first and its sources are resolved and checked, so the column
                    // lookups in the clauses below can find them.
                    if (fromClause != null)
                    {
                        var tempColumns1 = new List<ParsedColumn>();
                        DataSourceArray tempDependencies1 = FindDependencyInFrom(fromClause);
                        InitializeDataSources(tempDependencies1);
                        CheckDataSources(tempDependencies1, querySpecification);
                        if (columnArrange)
                        {
                            ArrangeColumns(tempColumns1);
                            result.AddRange(tempDependencies1);
                        }
                        else
                        {
                            result.AddRange(tempDependencies1);
                        }
                    }

                    var selectList = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SyntaxToken.selectList, false);
                    var selectColumns = new List<ParsedColumn>();
                    if (selectList != null)
                    {
                        FindDependencyInSelectList(selectList, ref selectColumns);
                        // Inside a CTE body, each output column of the select list is added as a
                        // column of the CTE source. This is skipped when the text of the first
                        // tableSource equals the CTE's name.
                        if (currentDatasource != null)
                        {
                            var withExpression = (NonterminalToken)ParsedTreeHelper.FindToken(
                                querySpecification, (int) SyntaxToken.tableSource, true);
                            if (withExpression != null && !currentDatasource.Name.Equals(withExpression.Text))
                            {
                                foreach (var col in selectColumns)
                                {
                                    if (col.IsSourceColumn)
                                    {
                                        var comparer = new SourceColumnComparer(false, m_source);
                                        var sourceColumn = new SourceColumn(col.ColumnName, comparer);
                                        currentDatasource.AddColumn(sourceColumn);
                                    }
                                }
                            }
                        }

                        // When the root is the query expression itself and a FROM table source
                        // starts with "(", the select columns are bound to a fresh anonymous
                        // source at the current level. Because AddColumn sets their Parent, the
                        // ArrangeColumns call below leaves them alone.
                        if (root.Symbol.Index == (int)SyntaxToken.queryExpression)
                        {
                            var topPercentClause =
                                (NonterminalToken)ParsedTreeHelper.FindToken(fromClause,
                                                                             (int) SyntaxToken.tableReferences, false);
                            var tokensToSearch = new List<int> { (int)SyntaxToken.tableReferences };
                            if (topPercentClause != null
                                && ParsedTreeHelper.FindTokens(topPercentClause,
                                                               (int) SyntaxToken.tableSource, tokensToSearch, null)
                                    .Select(token => ParsedTreeHelper.GetFirstChildSkipComments((NonterminalToken) token))
                                    .Any(firstToken => firstToken.Symbol.Index == (int) OptionTerminalSymbolIndex.LPAREN))
                            {
                                var ds = new DataSource(m_source)
                                             {
                                                 Level = m_selectLevel
                                             };
                                foreach (var column in selectColumns)
                                {
                                    ds.AddColumn(column.ColumnName);
                                    AddColumn(ds, column);
                                }
                            }
                        }

                        // The select columns are arranged before the callback, so the handler sees
                        // their bindings.
                        if (columnArrange)
                        {
                            ArrangeColumns(selectColumns);
                        }
                        columns.AddRange(selectColumns);

                        GetSelectStatementColumns(root, selectColumns);
                    }

                    var whereClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SyntaxToken.whereClause, false);
                    if (whereClause != null)
                    {
                        var tempWhererColumns = new List<ParsedColumn>();
                        StartWhereParsing(currLevel);
                        FindDependencyInWhere(whereClause, ref tempWhererColumns);
                        FinishWhereParsing(currLevel);
                        if (columnArrange)
                        {
                            // Columns named "action", compared case-insensitively, are not
                            // arranged but are still passed on to the caller.
                            foreach (var col in tempWhererColumns)
                            {
                                // Columns named "action" are not arranged.
                                if (!String.Equals(col.ColumnName, "action", StringComparison.OrdinalIgnoreCase))
                                {
                                    ArrangeColumn(col);
                                }
                            }
                        }
                        columns.AddRange(tempWhererColumns);
                    }

                    var groupByClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SyntaxToken.groupByClause, false);
                    if (groupByClause != null)
                    {
                        var tempGroupColumns = new List<ParsedColumn>();
                        StartGroupByParsing();
                        FindDependencyInGroupBy(groupByClause, ref tempGroupColumns);
                        FinishGroupByParsing();
                        if (columnArrange)
                        {
                            ArrangeColumns(tempGroupColumns);
                        }
                        columns.AddRange(tempGroupColumns);
                    }
                    // HAVING is read as a search condition and is always arranged, even when
                    // columnArrange is false.
                    var havingClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SyntaxToken.havingClause, false);
                    if (havingClause != null)
                    {
                        var tempHavingColumns = new List<ParsedColumn>();
                        FindDependencyInWhere(havingClause, ref tempHavingColumns);
                        ArrangeColumns(tempHavingColumns);
                        columns.AddRange(tempHavingColumns);
                    }

                    // ORDER BY is looked up under root rather than under the querySpecification.
                    var orderByClause = (NonterminalToken)ParsedTreeHelper.FindToken(
                        root, (int)SyntaxToken.orderByClause, false);
                    var tempOrderColumns = new List<ParsedColumn>();
                    if (orderByClause != null)
                    {
                        var orderByExpressions =
                            new List<KeyValuePair<Token, List<ParsedColumn>>>();
                        FindDependencyInOrderBy(orderByClause, ref orderByExpressions, selectColumns);
                        foreach (var pair in orderByExpressions)
                        {
                            tempOrderColumns.AddRange(pair.Value);
                        }
                        // ProcessOrderColumns drops names that refer to select-list aliases from
                        // the copy that gets arranged, while tempOrderColumns keeps the full list
                        // for the COMPUTE and DISTINCT checks.
                        var columnsToArrange = new List<ParsedColumn>(tempOrderColumns);
                        ProcessOrderColumns(columnsToArrange, selectColumns);
                        if (columnArrange)
                        {
                            ArrangeColumns(columnsToArrange);
                        }
                        // The union ORDER BY event receives every expression together with its
                        // columns, including names that matched select aliases.
                        ProcessOrderByUnionColumns(currLevel, selectColumns, orderByExpressions);
                        CheckOrderByUniqueColumns(selectColumns);

                        columns.AddRange(columnsToArrange);
                    }

                    var computeOpt = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SyntaxToken.computeOpt, false);
                    if (computeOpt != null)
                    {
                        var tempComputeColumns = new List<ParsedColumn>();
                        var tempComputedColumns = new List<ParsedColumn>();
                        FindDependencyInComputeOpt(computeOpt, ref tempComputeColumns, ref tempComputedColumns);
                        if (columnArrange)
                        {
                            ArrangeColumns(tempComputeColumns);
                            ArrangeColumns(tempComputedColumns);
                        }
                        // This check receives the full ORDER BY list, not the filtered copy.
                        CheckComputedColumns(tempOrderColumns, tempComputedColumns);
                        columns.AddRange(tempComputeColumns);
                        columns.AddRange(tempComputedColumns);
                    }

                    var topClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SyntaxToken.topClause, false);
                    if (topClause != null)
                    {
                        var tempTopColumns = new List<ParsedColumn>();
                        ProcessTopClause(topClause, ref tempTopColumns);
                        if (columnArrange)
                        {
                            ArrangeColumns(tempTopColumns);
                        }

                        columns.AddRange(tempTopColumns);
                    }

                    // The DISTINCT keyword is searched anywhere under the querySpecification, and
                    // the check gets the unfiltered ORDER BY columns.
                    if (querySpecification.FindToken((int)OptionTerminalSymbolIndex.DISTINCT) != null)
                    {
                        CheckOrderByColumnsForSelectDistinct(selectColumns, tempOrderColumns);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Removes, in place, unqualified ORDER BY columns whose name equals some select column's
        /// name under m_source.EqualsString. In "SELECT 1 c1 ORDER BY c1", c1 is removed, while
        /// "ORDER BY t.c1" keeps its column. The index advances only when nothing is removed.
        /// </summary>
        private void ProcessOrderColumns(List<ParsedColumn> orderColumns, List<ParsedColumn> selectColumns)
        {
            for (int i = 0; i < orderColumns.Count; )
            {
                var orderColumn = orderColumns[i];
                if (orderColumn.IsEmptyParentName)
                {
                    //"SELECT 1 c1 ORDER BY c1"
                    bool exists = false;
                    foreach (var selectColumn in selectColumns)
                    {
                        if (m_source.EqualsString(selectColumn.ColumnName, orderColumn.ColumnName))
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (exists)
                    {
                        orderColumns.RemoveAt(i);
                        continue;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Only the first expression child of TOP is walked, with variables collected and numbers
        /// not. Each data source it yields, such as a function, is reported as a found object; the
        /// columns go to the caller.
        /// </summary>
        private void ProcessTopClause(NonterminalToken topClause, ref List<ParsedColumn> columns)
        {
            Token numeric = topClause.FindTokenNonRecursive((int) SyntaxToken.expression);
            if (numeric != null)
            {
                var dependencies = FindDependencyInExpression(numeric.AsNonterminal, false, false, false, ref columns,
                                                              false, true);
                foreach (var dependency in dependencies)
                {
                    ProcessObjectFound(dependency.NameToken);
                }
            }
        }

        private void GetSelectStatementColumns(Token root, List<ParsedColumn> selectColumns)
        {
            if (GetSelectColumns != null)
            {
                GetSelectColumns(root, selectColumns);
            }
        }

        /// <summary>
        /// Aggregate function calls in COMPUTE add their argument columns to columns, and the BY
        /// expression list adds its columns to computedColumns, which is compared with ORDER BY
        /// later.
        /// </summary>
        private void FindDependencyInComputeOpt(NonterminalToken computeOpt, ref List<ParsedColumn> columns,
                                                ref List<ParsedColumn> computedColumns)
        {
            var computeColumns = computeOpt.FindTokens(new[] {(int) SyntaxToken.computeBy},
                                                       new[] {(int) SyntaxToken.computeByColumns},
                                                       new int[] {});
            foreach (NonterminalToken functionToken in computeColumns)
            {
                // Iterate functions
                foreach (NonterminalToken token in functionToken.FindTokens(
                    new[] {(int) SyntaxToken.qualifiedFunction}, new[] {(int) SyntaxToken.qualifiedFunctionName}, new int[] {}))
                {
                    FindDependencyInQualifiedFunction(token, ref columns);
                }
                // Comput by columns
                foreach (NonterminalToken token in functionToken.FindTokens(
                    new[] {(int) SyntaxToken.expression}, new[] {(int) SyntaxToken.exprList}, new int[] {}))
                {
                    FindDependencyInExpression(token, true, false, false, ref computedColumns, false,
                                                false);
                }
            }
        }

        private DataSourceArray FindDependencyInQueryExpressionUnion(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            return FindDependencyInQueryExpressionUnion(root, ref columns, null);
        }

        /// <summary>
        /// Reports the union at level m_selectLevel + 1, then walks each branch as its own nested
        /// query with arranging on, appending branch columns in branch order. The union-order check
        /// runs once, after all branches.
        /// </summary>
        private DataSourceArray FindDependencyInQueryExpressionUnion(NonterminalToken root, ref List<ParsedColumn> columns,
                                                                     DataSource currentDatasource)
        {
            var result = new DataSourceArray();
            FoundUnionStatement(m_selectLevel);
            //"SELECT 1 UnionColumn UNION ALL SELECT 2".
            var queryExpressions = ParsedTreeHelper.FindTokens(
                root, (int) SyntaxToken.queryExpression, false);

            foreach (var queryExpression in queryExpressions)
            {
                var queryColumns = new List<ParsedColumn>();
                result.AddRange(FindDependencyInQueryExpression((NonterminalToken)queryExpression, true, ref queryColumns, currentDatasource));

                columns.AddRange(queryColumns);
            }
            CheckOrderUnionColumns();

            return result;
        }

        /// <summary>
        /// While table sources are walked, the floor is set one level above m_selectLevel, so a
        /// column in a derived table or join cannot bind to sources outside it. After the floor is
        /// popped, the columns collected by table sources are arranged under the enclosing floor.
        /// </summary>
        private DataSourceArray FindDependencyInFrom(NonterminalToken fromClause)
        {
            var result = new DataSourceArray();
            SetMinUseLevel((int)m_selectLevel + 1);
            var tableReferences = (NonterminalToken)ParsedTreeHelper.FindToken(fromClause, (int)SyntaxToken.tableReferences, false);
            var columns = new List<ParsedColumn>();
            if (tableReferences != null)
            {
                var arrayOfSymbols = new List<int>();
                arrayOfSymbols.Add((int) SyntaxToken.tableReferences);
                foreach (
                    var tableSource in
                        ParsedTreeHelper.FindTokens(
                            tableReferences, (int) SyntaxToken.tableSource, arrayOfSymbols, null))
                {
                    result.AddRange(FindDependencyInTableSource((NonterminalToken)tableSource, ref columns));
                }
            }
            BreakMinUseLevel();
            ArrangeColumns(columns);
            return result;
        }

        /// <summary>
        /// Registers the sources one FROM item declares, at the current level, and returns them.
        /// Derived tables, joins, APPLY, PIVOT/UNPIVOT, VALUES, OPENXML and DML with OUTPUT each
        /// take a separate branch. Columns the item needs resolved later are added to columns.
        /// </summary>
        private DataSourceArray FindDependencyInTableSource(
            NonterminalToken tableSource, ref List<ParsedColumn> columns)
        {
            var currentLevel = m_selectLevel;
            var result = new DataSourceArray();
            NonterminalToken internalAlias;

            //"FROM [Table] || [View] || (subquery) [Alias] || [DerivedTable] || 
            //[UserDefinedFunction] || [InnerJoin] || [OuterJoin]".
            Token first = ParsedTreeHelper.GetFirstChildSkipComments(tableSource);
            // For a source wrapped in parentheses, the meaningful child is the DML or VALUES node;
            // if neither is present, nothing is registered.
            if (first.Symbol.Index == (int)OptionTerminalSymbolIndex.LPAREN)
            {
                first = tableSource.FindTokenNonRecursive((int)SyntaxToken.modificationTableName, (int)SyntaxToken.values);
            }

            if (first == null)
            {
                return result;
            }

            var firstNonterminal = first as NonterminalToken;
            bool globalDs = false;
            switch (first.Symbol.Index)
            {
                // OPENXML reports its object name, and the alias, if present, becomes an
                // alias-only source at the current level.
                case (int)SyntaxToken.openXml_FuncInvoc:
                    ProcessOpenXmlFunction(firstNonterminal);
                    internalAlias = (NonterminalToken)ParsedTreeHelper.FindToken(
                        tableSource, (int)SyntaxToken.tableAlias, false);
                    if (internalAlias != null)
                    {
                        DataSource internalDS = GetInternalDependencyByAlias(internalAlias);
                        internalDS.Level = currentLevel;
                        internalDS = result.Add(internalDS);
                        AddDataSource(internalDS);
                    }
                    break;

                case (int)SyntaxToken.expression:
                    //SELECT tbl.* FROM (SELECT 1 col1) tbl/*internal alias*/
                    if (tableSource.FindTokenNonRecursive((int)SyntaxToken.tvP_RowsTableExpr,
                                                          (int)SyntaxToken.tvP_ColsTableExpr) != null)
                    {
                        ProcessPivotUnpivot(tableSource, first, currentLevel, result);
                    }
                    else
                    {
                        internalAlias =
                        (NonterminalToken) ParsedTreeHelper.FindToken(tableSource, (int) SyntaxToken.tableAlias, false);
                        string alias = string.Empty;
                        if (internalAlias != null)
                        {
                            alias = GetAliasString(internalAlias);
                        }
                        DataSource dependency = null;
                        bool subQuery = IsSubQuery(firstNonterminal);
                        if (internalAlias != null)
                        {
                            dependency = GetInternalDependencyByAlias(internalAlias);
                            dependency.Level = currentLevel;
                        }
                        var subColumns = new List<ParsedColumn>();
                        // The expression is walked in data-source mode, so object names become
                        // sources rather than columns; subquery columns go to subColumns.
                        var dependencies = FindDependencyInExpression(firstNonterminal, true, true, false, ref subColumns, false, false);
                        // Alias select columns:
                        // 1. From (columnNameList {nullable} AS alias
                        // 2. From (SELECT 1 alias) innerAlias <-- columns from select
                        // 3. From (SELECT 2 alias) AS alias WITH innerAleas <-- columns alias(alias)
                        if (dependency == null)
                        {
                            DataSourceArray processedDataSources, notProcessedDataSources;
                            ProcessAdditionalDataSources(dependencies,
                                m_withStatementDatasources,
                                out processedDataSources, out notProcessedDataSources, false);
                            var newDataSources = new DataSourceArray();
                            newDataSources.AddRange(processedDataSources);
                            dependencies = notProcessedDataSources;
                            ProcessAdditionalDataSources(dependencies,
                                                         m_columnsPrefixDataSources,
                                                         out processedDataSources, out notProcessedDataSources, true);
                            newDataSources.AddRange(processedDataSources);
                            newDataSources.AddRange(notProcessedDataSources);
                            result.AddRange(newDataSources);
                            AddDataSources(newDataSources);
                        }
                        else if (!subQuery && dependencies.Count == 1)
                        {
                            DataSource processed = ProcessAdditionalTriggerDataSources(dependencies) ?? dependencies[0];
                            processed.AddAlias(alias);
                            dependency = null;
                            result.Add(processed);
                            AddDataSource(processed);
                        }
                        else // SELECT 1 Internal alias { from anything && FROM (SELECT.. alias && FROM (SELECT)) }
                        {
                            CopyColumnsToAliasSource(dependency, subColumns, false);
                            AddDataSource(dependency);
                            result.Add(dependency);
                        }
                        // Subquery columns are arranged only after the sources above are
                        // registered.
                        ArrangeColumns(subColumns);

                        Token tokenFields = ParsedTreeHelper.FindToken(tableSource, (int) SyntaxToken.expressionNameList,
                                                                       false);
                        // A column list after the alias, as in "(...) AS x (a, b)", replaces the
                        // columns copied from the subquery with the listed names.
                        if (tokenFields != null
                            && dependency != null)
                        {
                            // Clear created by columns, will be create from columnNameList
                            dependency.Columns.Clear();
                            foreach (NonterminalToken columnNameToken in
                                ParsedTreeHelper.FindTokens((NonterminalToken)tokenFields, (int)SyntaxToken.expressionName,
                                                            new List<int> { ((int) SyntaxToken.expressionNameList) }, null))
                            {
                                dependency.AddColumn(columnNameToken.Text);
                            }
                        }
                    }
                    break;

                case (int)SyntaxToken.joinedTable:
                    {
                        // Nested joins form a left-deep chain. The loop keeps the deepest
                        // joinedTable node, whose table sources are then walked one after another,
                        // recursively.
                        Token innerllestJoin = first;
                        Token temp = innerllestJoin;
                        // While mess, many join in tree, need have reference to last
                        while (innerllestJoin != null)
                        {
                            innerllestJoin = ParsedTreeHelper.FindToken(innerllestJoin.AsNonterminal, (int) SyntaxToken.joinedTable, false);
                            if (innerllestJoin != null)
                            {
                                temp = innerllestJoin;
                            }
                        }
                        var joinSymbols = new List<int> {(int) SyntaxToken.joinSource, (int) SyntaxToken.joinSourceList};
                        var tableSources =
                            ParsedTreeHelper.FindTokens(temp.AsNonterminal, (int) SyntaxToken.tableSource,
                                                        joinSymbols, null);
                        var joinTypeToken = ParsedTreeHelper.FindToken(temp.AsNonterminal, (int) SyntaxToken.joinType);
                        bool isJoinApply = joinTypeToken != null
                                           &&
                                           ParsedTreeHelper.FindToken(joinTypeToken.AsNonterminal,
                                                                      (int) OptionTerminalSymbolIndex.APPLY,
                                                                      false) != null;
                        for (int i = 0; i < tableSources.Count; i++)
                        {
                            // For APPLY, each source after the first is walked while a copy of the
                            // current level's sources is available to the floor-limited lookup, so
                            // the right side can reference the left side.
                            bool processApplyDataSources = isJoinApply
                                                           && i > 0;
                            if (processApplyDataSources)
                            {
                                AddApplyDataSources();
                            }
                            result.AddRange(FindDependencyInTableSource((NonterminalToken)tableSources[i], ref columns));
                            if (processApplyDataSources)
                            {
                                RemoveApplyDataSources();
                            }
                        }
                        //Join on parsing
                        var tableSearches = ParsedTreeHelper.FindTokens(
                            firstNonterminal, (int) SyntaxToken.searchCondition,
                            joinSymbols, null);

                        // The ON condition must see sources of the current query, so the floor is
                        // lowered first: under the FROM floor L + 1 with count 1 it becomes L. The
                        // ON condition is walked only when exactly one search condition is found
                        // at this join, and its columns are arranged before the floor is restored.
                        UpMinUseLevel(1);
                        if (tableSearches.Count == 1)
                        {
                            StartJoinOnParsing();
                            var temporaryColumns = new List<ParsedColumn>();

                            FindDependencyInSearchCondition((NonterminalToken)tableSearches[0], ref temporaryColumns);

                            FinishJoinOnParsing();
                            ArrangeColumns(temporaryColumns);
                        }

                        BreakMinUseLevel();
                    }
                    break;

                case (int) SyntaxToken.tableSource:
                    ProcessPivotUnpivot(tableSource, first, currentLevel, result);
                    break;

                // DML with OUTPUT used as a source is processed as a full statement through
                // ProcessColumns, which also replaces m_rootToken.
                case (int) SyntaxToken.modificationTableName:
                    // Example: SELECT * FROM (delete...) AS x (col1, col2)
                    ProcessDmlStatementWithOutput(firstNonterminal);
                    break;

                case (int) SyntaxToken.values:
                    //(VALUES ('a'), ('b')) AS x (col1)
                    ProcessInsertValuesParameters(firstNonterminal, ref columns);
                    
                    // VALUES rows register no source of their own; only the alias below does.
                    globalDs = true;
                    break;

                default:
                    globalDs = true;
                    break;
            }

            // For VALUES and for any other first child, only the alias becomes a source, as an
            // alias-only source at the current level.
            if (globalDs)
            {
                internalAlias = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, (int)SyntaxToken.tableAlias, false);
                if (internalAlias != null)
                {
                    DataSource internalDS = GetInternalDependencyByAlias(internalAlias);
                    internalDS.Level = currentLevel;
                    AddDataSource(internalDS);
                    result.Add(internalDS);
                }
            }
            return result;
        }

        private void RemoveApplyDataSources()
        {
            // Drops every snapshot taken at the current m_selectLevel.
            m_applyDataSources.RemoveAll(pair => pair.Key == (int)m_selectLevel);
        }

        private void AddApplyDataSources()
        {
            // Snapshots the sources registered so far at the level with number m_selectLevel, that
            // is the left side of the APPLY, and does nothing when that level does not exist.
            var index = (int)m_selectLevel - 1;
            if (index >= 0 && index < m_collector.Count)
            {
                m_applyDataSources.Add(new KeyValuePair<int, List<DataSource>>(
                    (int)m_selectLevel,
                    new List<DataSource>(m_collector[index].Value)));
            }
        }

        /// <summary>
        /// Looks the sources up among the prefix sources without renaming aliases. It returns a
        /// clone of the first match with its aliases cleared, so the caller can attach the FROM
        /// alias, or null when nothing matches.
        /// </summary>
        private DataSource ProcessAdditionalTriggerDataSources(DataSourceArray dataSources)
        {
            DataSourceArray processedDataSources, notProcessedDataSources;
            ProcessAdditionalDataSources(dataSources, m_columnsPrefixDataSources, out processedDataSources, out notProcessedDataSources);
            if (processedDataSources.Count <= 0)
            {
                return null;
            }
            var processed = processedDataSources[0].Clone();
            processed.Aliases.Clear();
            return processed;
        }

        private void ProcessOpenXmlFunction(NonterminalToken functionToken)
        {
            Token dataSource = functionToken.FindTokenNonRecursive((int) SyntaxToken.objectName);
            if (dataSource != null)
            {
                ProcessObjectFound(dataSource);
            }
        }

        /// <summary>
        /// Walks every expression in the VALUES rows and reports each data source it yields, such
        /// as a function, as a found object; the columns go to the caller.
        /// </summary>
        private void ProcessInsertValuesParameters(NonterminalToken parametersList, ref List<ParsedColumn> columns)
        {
            foreach (var expression in parametersList.FindTokens(
                new[] {(int) SyntaxToken.expression},
                new[] {(int) SyntaxToken.values, (int) SyntaxToken.valueParams, (int) SyntaxToken.valuesParams},
                (int[]) null))
            {
                foreach (var dataSource in FindDependencyInExpression(expression.AsNonterminal, false, false, false,
                                                                      ref columns))
                {
                    ProcessObjectFound(dataSource.NameToken);
                }
            }
        }

        private void ProcessDmlStatementWithOutput(NonterminalToken dmlStatement)
        {
            // Each DML statement under the modification node is processed as a separate statement.
            foreach (NonterminalToken dmlSubStatement in
                dmlStatement.FindTokens(
                    new[]
                        {
                            (int) SyntaxToken.insert_Statement, (int) SyntaxToken.update_Statement,
                            (int) SyntaxToken.delete_Statement, (int) SyntaxToken.merge_Statement
                        },
                    new[] {(int) SyntaxToken.modificationTableName},
                    (int []) null))
            {
                ProcessColumns(dmlSubStatement);
            }
        }

        /// <summary>
        /// The base of the pivot is walked first and its columns are arranged, then the PIVOT or
        /// UNPIVOT clause is walked with the floor lowered by one. With an alias, the alias source
        /// takes "*", the new column names, and the columns of base sources declared at this level.
        /// Those base sources are then removed from the level, so only the alias remains visible.
        /// </summary>
        private void ProcessPivotUnpivot(NonterminalToken tableSource, Token firstToken, long currLevel,
                                         DataSourceArray result)
        {
            var expression = firstToken as NonterminalToken;
            if (expression == null)
            {
                return;
            }
            var internalAlias =
                (NonterminalToken)
                ParsedTreeHelper.FindToken(tableSource, (int) SyntaxToken.tableAlias, false);
            var pivotClause =
                (NonterminalToken)
                ParsedTreeHelper.FindToken(tableSource, (int) SyntaxToken.pivotClause, false);
            var unpivotClause =
                (NonterminalToken)
                ParsedTreeHelper.FindToken(tableSource, (int) SyntaxToken.unpivotClause, false);
            var columns = new List<ParsedColumn>();
            DataSourceArray dependencies;
            // An expression base registers its sources here; a nested table source registers its
            // own.
            if (expression.Symbol.Index == (int) SyntaxToken.expression)
            {
                dependencies = FindDependencyInExpression(expression, true, true, false, ref columns);
                AddDataSources(dependencies);
            }
            else
            {
                dependencies = FindDependencyInTableSource(expression, ref columns);
            }
            ArrangeColumns(columns);
            columns = new List<ParsedColumn>();
            List<string> supposedColumns;
            if (pivotClause != null)
            {
                UpMinUseLevel(1);
                FindDependencyInPivotClause(pivotClause, out supposedColumns, ref columns);
                ArrangeColumns(columns);
                BreakMinUseLevel();
            }
            else
            {
                UpMinUseLevel(1);
                FindDependencyInUnpivotClause(unpivotClause, out supposedColumns, ref columns);
                ArrangeColumns(columns);
                BreakMinUseLevel();
            }
            DataSource internalDS;
            if (internalAlias != null)
            {
                internalDS = GetInternalDependencyByAlias(internalAlias);
                internalDS.Level = currLevel;
                internalDS.AddColumn("*");
                AddDataSource(result.Add(internalDS));
            }
            else
            {
                internalDS = null;
            }
            if (internalDS != null)
            {
                foreach (var supposedColumn in
                    supposedColumns)
                {
                    internalDS.AddColumn(StringHelper.UnquoteObjectName(supposedColumn));
                }
                var levelDependencies = new DataSourceArray();
                for (int i = 0; i < dependencies.Count; i++)
                {
                    if (dependencies[i].Level == currLevel)
                    {
                        internalDS.Columns.AddRange(dependencies[i].Columns.Data);
                        levelDependencies.Add(dependencies[i]);
                    }
                }
                RemoveDataSources(levelDependencies);
            }

            result.AddRange(dependencies);
        }

        /// <summary>
        /// Collects the aggregate's argument columns and the pivoted column to be arranged, plus
        /// the names in the IN list as the new columns of the result. It returns an empty array in
        /// every case.
        /// </summary>
        private DataSourceArray FindDependencyInPivotClause(NonterminalToken pivotClause,
                                                            out List<string> supposedColumns,
                                                            ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            supposedColumns = new List<string>();
            NonterminalToken token = (NonterminalToken)ParsedTreeHelper.FindToken(
                pivotClause, (int)SyntaxToken.qualifiedFunction, false);
            if (token != null)
            {
                FindDependencyInQualifiedFunction(token, ref columns);
            }
            token = (NonterminalToken)ParsedTreeHelper.FindToken(
                pivotClause, (int) SyntaxToken.objectName, false);
            if (token != null)
            {
                columns.Add(new ParsedColumn(token, m_source));
            }
            token = (NonterminalToken)ParsedTreeHelper.FindToken(
                pivotClause, (int) SyntaxToken.columnNameList, false);
            if (token != null)
            {
                // Problem with left recursion
                List<int> list = new List<int> {(int) SyntaxToken.columnNameList};
                var tokens = ParsedTreeHelper.FindTokens(token, (int) SyntaxToken.objectName, list, null);
                foreach (var columnToken in tokens)
                {
                    supposedColumns.Add(columnToken.Text);
                }
            }
            return result;
        }

        /// <summary>
        /// Every object name in the clause becomes a new column of the result, including the value
        /// and pivot column names; names in the IN list are also returned as columns to arrange. It
        /// returns an empty array in every case.
        /// </summary>
        private DataSourceArray FindDependencyInUnpivotClause(NonterminalToken unpivotClause,
                                                              out List<string> supposedColumns,
                                                              ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            supposedColumns = new List<string>();
            foreach (var columnToken in
                ParsedTreeHelper.FindTokens(
                    unpivotClause, (int) SyntaxToken.objectName, new List<int>(), null))
            {
                supposedColumns.Add(columnToken.Text);
            }
            NonterminalToken token = (NonterminalToken)ParsedTreeHelper.FindToken(
                unpivotClause, (int) SyntaxToken.columnNameList, false);
            if (token != null)
            {
                // Problem with left recursion
                var list = new List<int> {(int) SyntaxToken.columnNameList};
                var tokens = ParsedTreeHelper.FindTokens(token, (int) SyntaxToken.objectName, list, null);
                foreach (var columnToken in tokens)
                {
                    columns.Add(new ParsedColumn(columnToken, m_source));
                }
            }
            return result;
        }

        /// <summary>
        /// Builds an alias-only source named by the alias text with its hash code appended, so two
        /// aliases with the same text get the same name. The visible alias is set separately. When
        /// a hint list follows the alias and is not a real table-hint list, each hint expression
        /// that holds exactly one object name adds that name as a column.
        /// </summary>
        private DataSource GetInternalDependencyByAlias(NonterminalToken alias)
        {
            Token token = ParsedTreeHelper.FindToken(alias, (int) SyntaxToken.objectName, false);
            string aliasString = token.Text;
            var dependency = new DataSource(aliasString + aliasString.GetHashCode(), true, m_source);
            dependency.AddAlias(token.Text);
            dependency.Level = m_selectLevel;
            var hintList = (NonterminalToken)ParsedTreeHelper.FindToken(alias, (int)SyntaxToken.tableHintList);
            if (hintList != null
                && !IsTableHintList(hintList))
            {
                List<int> listEx = new List<int> { (int)SyntaxToken.tableHintList };
                foreach (
                    var hint in
                        ParsedTreeHelper.FindTokens(
                            hintList,
                            (int) SyntaxToken.tableHint,
                            listEx, null))
                {
                    var expression = (NonterminalToken)ParsedTreeHelper.FindToken(
                        (NonterminalToken)hint, (int) SyntaxToken.expression, false);
                    if (expression != null)
                    {
                        string columnName = GetObjectNameFromExpression(expression);
                        if (!string.IsNullOrEmpty(columnName))
                        {
                            dependency.AddColumn(columnName);
                        }
                    }
                }
            }

            return dependency;
        }

        /// <summary>
        /// Collects the sources and columns of one expression. isDatasource turns object names into
        /// sources and skips numbers and variables. isSourceColumn marks columns as output columns.
        /// addNumberValues collects integer literals, addVariables collects variables, NULL and
        /// some AS tokens, and addColumns=false drops plain column names. arrangeColumnInSelect is
        /// only handed on to nested queries.
        /// </summary>
        private DataSourceArray FindDependencyInExpression(
            NonterminalToken exprToken,
            bool arrangeColumnInSelect,
            bool isDatasource,
            bool isSourceColumn,
            ref List<ParsedColumn> columns,
            bool addNumberValues = false,
            bool addVariables = false,
            bool addColumns = true)
        {
            var result = new DataSourceArray();
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.objectName);
            arrayOfSymboles.Add((int)SyntaxToken.queryExpression);
            arrayOfSymboles.Add((int)SyntaxToken.qualifiedFunction);
            arrayOfSymboles.Add((int)SyntaxToken.caseFunction);
            arrayOfSymboles.Add((int)SyntaxToken.rowsetFunction);
            arrayOfSymboles.Add((int)SyntaxToken.castFunction);
            arrayOfSymboles.Add((int)SyntaxToken.getutcdate_Function);
            arrayOfSymboles.Add((int)SyntaxToken.convertFunction);
            arrayOfSymboles.Add((int)SyntaxToken.changetableFunction);
            arrayOfSymboles.Add((int)SyntaxToken.json_Function);
            arrayOfSymboles.Add((int)SyntaxToken.presentFunction);
            arrayOfSymboles.Add((int)SyntaxToken.replace_Function);
            arrayOfSymboles.Add((int)SyntaxToken.leftFunction);
            arrayOfSymboles.Add((int)SyntaxToken.rightFunction);
            arrayOfSymboles.Add((int)SyntaxToken.collateClause);
            arrayOfSymboles.Add((int)SyntaxToken.date_Function);
            arrayOfSymboles.Add((int)SyntaxToken.percentileCont_Function);
            arrayOfSymboles.Add((int)SyntaxToken.percentileDisc_Function);
            arrayOfSymboles.Add((int)SyntaxToken.parse_Function);
            arrayOfSymboles.Add((int)SyntaxToken.iif_Function);
            if (addNumberValues)
            {
                arrayOfSymboles.Add((int)SyntaxToken.numerical_literal);
                arrayOfSymboles.Add((int)OptionTerminalSymbolIndex.MINUS);
            }

            if (addVariables)
            {
                arrayOfSymboles.Add((int)SyntaxToken.SuiteRef);
                // A NULL literal is collected only when the whole expression text is "null".
                if (string.Equals(exprToken.Text, "null", StringComparison.CurrentCultureIgnoreCase))
                {
                    arrayOfSymboles.Add((int)SyntaxToken.absolutE_catalog_partition_name);
                }

                var expressionOpt = ParsedTreeHelper.FindToken(exprToken, (int)OptionTerminalSymbolIndex.AS);

                var parentSymbols = new List<int>
                                        {
                                            (int)SyntaxToken.unaryExpression,
                                            (int)SyntaxToken.primaryExpression,
                                            (int)SyntaxToken.leftParen_OrSquareBracket_expression,
                                            (int)SyntaxToken.bracketExpression,
                                            (int)SyntaxToken.expression,
                                            (int)SyntaxToken.columnSource
                                        };

                // AS tokens are collected only when the AS sits under the listed chain of parent
                // nodes and its enclosing bracketExpression has exactly the rule "<add_expression>
                // ::= <mult_expression>".
                if (expressionOpt != null
                    && ParsedTreeHelper.CheckParent(expressionOpt, parentSymbols))
                {
                    var temp = ParsedTreeHelper.FindParent(expressionOpt, (int)SyntaxToken.bracketExpression);
                    var expressionParent =
                        temp.AsNonterminal;
                    if (expressionParent.RuleText == "<add_expression> ::= <mult_expression>")
                    {
                        arrayOfSymboles.Add((int)OptionTerminalSymbolIndex.AS);
                    }
                }
            }

            // The symbol list is also the stop list, so matched nodes are not searched further;
            // their contents are handled by the dedicated walkers called below.
            var subTokens = ParsedTreeHelper.FindTokens(exprToken, arrayOfSymboles, null, arrayOfSymboles);
            // Set by a MINUS terminal and used by the next numeric literal; every other matched
            // token clears it.
            var minusFound = false;
            foreach (var token in subTokens)
            {
                switch (token.Symbol.Index)
                {
                    case (int)OptionTerminalSymbolIndex.MINUS:
                        minusFound = true;
                        break;

                    case (int)SyntaxToken.numerical_literal:
                        int value;
                        // Only literals that parse as int become ValueColumns, so "1.5" or a
                        // number beyond int range is skipped. Example: "-5" gives MINUS and then
                        // 5, yielding the value -5.
                        if (!isDatasource && int.TryParse(token.Text, out value))
                        {
                            if (minusFound)
                            {
                                value = -value;
                            }
                            var valueColumn = new ValueColumn(m_source, value, ValueColumnId, token);
                            // When numbers are collected, a literal counts as an output column
                            // only if its ancestors follow the listed chain.
                            if (addNumberValues)
                            {
                                var expressionParentSymbols = new List<int>
                                                                  {
                                                                      (int)SyntaxToken.comparisonOperator,
                                                                      (int)SyntaxToken.unaryExpression,
                                                                      (int)SyntaxToken.primaryExpression,
                                                                      (int)SyntaxToken.leftParen_OrSquareBracket_expression,
                                                                      (int)SyntaxToken.bracketExpression,
                                                                      (int)SyntaxToken.expression,
                                                                      (int)SyntaxToken.columnSource
                                                                  };
                                valueColumn.IsSourceColumn = ParsedTreeHelper.CheckParent(token,
                                                                                          expressionParentSymbols);
                            }
                            valueColumn.SelectLevel = m_selectLevel;
                            columns.Add(valueColumn);
                        }
                        minusFound = false;
                        break;

                    case (int)SyntaxToken.SuiteRef:
                        minusFound = false;
                        if (!isDatasource)
                        {
                            var variableColumn = new VariableColumn(m_source, token.Text, token);
                            // Inside CONVERT, the variable's output flag depends on its parent
                            // chain, and the flag used for later columns in this call is switched
                            // to match it.
                            if (token.AsTerminal.FindParent((int)SyntaxToken.convertFunction
                                 ) != null)
                            {
                                var expressionParentSymbols = new List<int>
                                                                  {
                                                                       (int)SyntaxToken.primaryExpression,
                                                                       (int)SyntaxToken.leftParen_OrSquareBracket_expression,
                                                                       (int)SyntaxToken.bracketExpression,
                                                                       (int)SyntaxToken.expression,
                                                                       (int)SyntaxToken.convertFunction
                                                                  };
                                variableColumn.IsSourceColumn = ParsedTreeHelper.CheckParent(token,
                                                                                             expressionParentSymbols);
                                isSourceColumn = variableColumn.IsSourceColumn;
                            }
                            else if (
                                token.FindParent((int)SyntaxToken.identifierList) != null)
                            {
                                var expressionParentSymbols = new List<int>
                                                                  {
                                                                      (int)SyntaxToken.primaryExpression,
                                                                      (int)SyntaxToken.leftParen_OrSquareBracket_expression,
                                                                      (int)SyntaxToken.bracketExpression,
                                                                      (int)SyntaxToken.expression,
                                                                      (int)SyntaxToken.tableHint,
                                                                      (int)SyntaxToken.tableHintList,
                                                                      (int)SyntaxToken.expressionParams
                                                                  };
                                variableColumn.IsSourceColumn = ParsedTreeHelper.CheckParent(token,
                                                                                             expressionParentSymbols);
                            }
                            else
                            {
                                variableColumn.IsSourceColumn = ParsedTreeHelper.IsTopColumn(token);
                            }

                            variableColumn.SelectLevel = m_selectLevel;
                            columns.Add(variableColumn);
                        }
                        break;

                    case (int)SyntaxToken.objectName:
                        minusFound = false;
                        if (isDatasource)
                        {
                            // In data-source mode, the leftmost part of the name is read as a
                            // database name, for three-part names such as db.schema.table.
                            var diffServerName = new ObjectItem(new ObjectName(token.AsNonterminal.LeftmostTerminal.Text), SqlTypes.Database);
                            //SELECT * FROM [AdventureWorks2012].[Person].[Person]
                            if (diffServerName != null && diffServerName.Name != m_source.Description.Name)
                            {
                                // A database that exists on the server but is not the connected
                                // one is loaded through a separate scripting session and metadata
                                // helper. The data source is added only when m_source is a
                                // CombinedMetadataHelper.
                                if (m_source.ExistDatabase(diffServerName.Name))
                                {
                                    var combinedSource = m_source as CombinedMetadataHelper;
                                    if (combinedSource != null)
                                    {
                                        var helper = combinedSource.GetHelper(0);

                                        if (s_scripting == null
                                            || s_scripting.Description.Name != diffServerName.Name)
                                        {
                                            s_scripting = new SelsaRen.Common.Scripting.Scripting();

                                            var connection =
                                                new SqlConnection(
                                                    new SqlConnectionStringBuilder(m_source.ConnectionString)
                                                    {
                                                        InitialCatalog = diffServerName.Name
                                                    }.ConnectionString);
                                            s_scripting.FormatProvider.Options.LoadSystemObjects = true;
                                            // A failed connection or load is logged and the walk
                                            // continues; the connection is closed in every case.
                                            try
                                            {
                                                connection.Open();
                                                s_scripting.Init(connection);
                                                s_scripting.Reload();
                                            }
                                            catch (SqlException ex)
                                            {
                                                FormattingLogger.Instance.Exception(ex);
                                            }
                                            finally
                                            {
                                                connection.Close();
                                            }
                                        }
                                        // The helper for the foreign database is created once per
                                        // name and attached to the combined helper only if its
                                        // first helper does not already list that database.
                                        if (!helper.DatabaseNames.Contains(diffServerName.Name))
                                        {
                                            if (!s_helpers.ContainsKey(diffServerName.Name))
                                            {
                                                s_helpers.Add(diffServerName.Name,
                                                              new MetadataHelper(s_scripting));
                                            }
                                            MetadataHelper metaHelper;
                                            s_helpers.TryGetValue(diffServerName.Name, out metaHelper);
                                            combinedSource.AddMetadataHelper(metaHelper);
                                        }
                                        result.Add(new DataSource(token, m_source) { Level = m_selectLevel });
                                    }
                                }
                                else
                                {
                                    result.Add(new DataSource(token, m_source) { Level = m_selectLevel });
                                }
                            }
                            else
                            {
                                result.Add(new DataSource(token, m_source) { Level = m_selectLevel });
                            }
                        }
                        // Date time function without round brackets require
                        else if (String.Equals(token.Text, "CURRENT_TIMESTAMP",
                                               StringComparison.InvariantCultureIgnoreCase))
                        {
                            result.Add(new DataSource(token, m_source) { Level = m_selectLevel });
                            ProcessObjectFound(token);
                        }
                        else if (addColumns)
                        {
                            var parsedColumn = new ParsedColumn(token, m_source)
                                                    {
                                                        SelectLevel = m_selectLevel,
                                                        IsSourceColumn = isSourceColumn && ParsedTreeHelper.IsTopColumn(token)
                                                    };
                            columns.Add(parsedColumn);
                        }
                        break;

                    case (int)SyntaxToken.queryExpression:
                        {
                            minusFound = false;
                            result.AddRange(FindDependencyInQueryExpression(
                                token.AsNonterminal, arrangeColumnInSelect, ref columns));
                            break;
                        }
                    case (int)SyntaxToken.qualifiedFunction:
                        minusFound = false;
                        result.AddRange(FindDependencyInQualifiedFunction(token.AsNonterminal, ref columns));
                        break;

                    case (int)SyntaxToken.caseFunction:
                        minusFound = false;
                        result.AddRange(FindDependencyInCaseFunction(token.AsNonterminal, ref columns));
                        break;

                    case (int)SyntaxToken.rowsetFunction:
                        ProcessRowsetFunctions(token.AsNonterminal, ref columns);
                        break;

                    case (int)SyntaxToken.castFunction:
                        minusFound = false;
                        result.AddRange(FindDependencyInCastFunction(token.AsNonterminal, ref columns));
                        break;

                    case (int)SyntaxToken.convertFunction:
                    case (int)SyntaxToken.date_Function:
                        minusFound = false;
                        result.AddRange(FindDependencyInConvertFunction(token.AsNonterminal, ref columns));
                        break;

                    case (int)SyntaxToken.changetableFunction:
                        minusFound = false;
                        result.AddRange(FindDataSourceInChangeTableFunctions(token.AsNonterminal, ref columns));
                        break;

                    // The parameters of these functions are walked without arranging and without
                    // dropping the date-part argument; only their columns are kept.
                    case (int)SyntaxToken.replace_Function:
                    case (int)SyntaxToken.leftFunction:
                    case (int)SyntaxToken.rightFunction:
                    case (int)SyntaxToken.json_Function:
                    case (int)SyntaxToken.presentFunction:
                        var tempParsedItem = token.AsNonterminal.FindTokenNonRecursive((int)SyntaxToken.expressionParams);
                        if (tempParsedItem != null)
                        {
                            var tempColumns = new List<ParsedColumn>();
                            FindDependencyInExprParameters(
                                (NonterminalToken)tempParsedItem, false, ref tempColumns, false);
                            columns.AddRange(tempColumns);
                        }
                        break;

                    case (int)SyntaxToken.percentileCont_Function:
                    case (int)SyntaxToken.percentileDisc_Function:
                        result.AddRange(FindDependencyInPercentileFunctions(token.AsNonterminal, ref columns));
                        break;

                    case (int)SyntaxToken.parse_Function:
                        result.AddRange(FindDependencyInParseFunction(token.AsNonterminal, ref columns));
                        break;

                    case (int)SyntaxToken.iif_Function:
                        result.AddRange(FindDependencyInIifFunction(token.AsNonterminal, ref columns));
                        break;

                    case (int)SyntaxToken.absolutE_catalog_partition_name:
                        ParsedColumn nullColumn = new ParsedColumn(token, m_source) { SelectLevel = m_selectLevel, IsSourceColumn = isSourceColumn };
                        // NULL becomes a column whose parent name is "NULL".
                        nullColumn.ParentName = new ObjectName("NULL");
                        columns.Add(nullColumn);
                        break;

                    case (int)OptionTerminalSymbolIndex.AS:
                        var column = new ParsedColumn(token, m_source) { SelectLevel = m_selectLevel, IsSourceColumn = isSourceColumn };
                        // The AS token becomes a column whose parent name is its own column name.
                        column.ParentName = new ObjectName(column.ColumnName);
                        columns.Add(column);
                        break;
                }
            }

            if (isDatasource)
            {
                // When data-source mode found nothing, the expression counts as a table variable
                // only if its sole non-comment terminal is a single variable. A second variable or
                // any other terminal returns the empty result.
                if (result.Count == 0)
                {
                    Token territory = null;
                    var firstTerminal = exprToken.LeftmostTerminal;
                    var lastTerminal = exprToken.RightmostTerminal;
                    while (firstTerminal != null)
                    {
                        if (!(firstTerminal is CommentToken))
                        {
                            if (firstTerminal.Symbol.Index == (int)SyntaxToken.SuiteRef)
                            {
                                if (territory != null)
                                {
                                    return result;
                                }
                                territory = firstTerminal;
                            }
                            else
                            {
                                return result;
                            }
                        }
                        if (firstTerminal == lastTerminal)
                        {
                            break;
                        }
                        firstTerminal = firstTerminal.NextTerminal;
                    }
                    if (territory != null)
                    {
                        var ds = new DataSource(territory.Text, m_source);
                        ds.Level = m_selectLevel;
                        result.Add(ds);
                    }
                }
            }
            // Outside data-source mode without output columns, every column in the caller's list
            // is cleared of the output flag, including columns added before this call.
            if (!isDatasource
                && !isSourceColumn)
            {
                foreach (var column in columns)
                {
                    column.IsSourceColumn = false;
                }
            }

            return result;
        }

        private void ProcessRowsetFunctions(NonterminalToken rowsetFunction, ref List<ParsedColumn> columns)
        {
            // Handles only the bulk and OPENROWSET forms; any other rowset function is ignored.
            var functionArgs = rowsetFunction.FindTokenNonRecursive((int)SyntaxToken.bulkOpenFunction, (int)SyntaxToken.openRowSetFunction);
            if (functionArgs == null)
            {
                return;
            }
            var providerInfo = functionArgs.AsNonterminal.FindTokenNonRecursive((int)SyntaxToken.objectName);
            if (providerInfo != null)
            {
                ProcessObjectFound(providerInfo);
            }

            var tempColumns = new List<ParsedColumn>();

            var formatToken =
                functionArgs.AsNonterminal.FindTokenNonRecursive((int)SyntaxToken.connStr);
            if (formatToken != null)
            {
                var list = new List<int>
                               {
                                   (int) SyntaxToken.columnNameList,
                                   (int) SyntaxToken.connStr
                               };
                var columnTokens = ParsedTreeHelper.FindTokens(formatToken.AsNonterminal, (int)SyntaxToken.objectName, list, null);
                foreach (var columnToken in columnTokens)
                {
                    tempColumns.Add(new ParsedColumn(columnToken, m_source));
                }
            }

            // The named columns in the format section are bound to a source built from the
            // provider token.
            var format = new DataSource(providerInfo, m_source);
            foreach (var col in tempColumns)
            {
                AddColumn(format, col);
            }

            // Two synthetic output columns, KEY and RANK, are always added; they have no token, so
            // no column event is raised for them.
            foreach (var fixCol in new[] { "KEY", "RANK" })
            {
                columns.Add(new ParsedColumn(m_source)
                                {
                                    SelectLevel = m_selectLevel,
                                    ColumnName = fixCol,
                                    IsSourceColumn = true
                                });
            }
        }

        /// <summary>
        /// Walks each select item in list order and appends its columns to columns.
        /// </summary>
        private void FindDependencyInSelectList(NonterminalToken selectItems, ref List<ParsedColumn> columns)
        {
            var arrayOfSymboles = new List<int> { (int)SyntaxToken.selectList };

            foreach (var group_item in ParsedTreeHelper.FindTokens(
                selectItems, (int) SyntaxToken.selectListItem, arrayOfSymboles, null))
            {
                //SELECT 1 col1, 2 col2 FROM Table"
                FindDependencyInSelectItem((NonterminalToken)group_item, ref columns);
            }
        }

        /// <summary>
        /// Decides which columns one select item yields and which of them are output columns. Plain
        /// parts of an expression are kept but lose the output flag when the item is an arithmetic
        /// expression, a listed function call or an aliased expression. In those cases a synthetic
        /// output column named "expression" or named by the alias stands for the item.
        /// </summary>
        private void FindDependencyInSelectItem(NonterminalToken selectItem, ref List<ParsedColumn> columns)
        {
            var tempColumns1 = new List<ParsedColumn>();
            var columnSource =
                (NonterminalToken)ParsedTreeHelper.FindToken(selectItem, (int)SyntaxToken.columnSource, false);
            if (columnSource != null)
            {
                var expressions = ParsedTreeHelper.FindTokens(
                    columnSource, (int) SyntaxToken.expression);

                if (expressions.Count > 0)
                {
                    bool firstColumnIsRound;

                    for (int i = 0; i < expressions.Count; i++)
                    {
                        var tempColumnsByExpr = new List<ParsedColumn>();
                        // When the item has several expressions, plain column names in the first
                        // one are not collected; with a single expression they are.
                        var allowColumnsInExpression = i != 0 || expressions.Count == 1;
                        var expressionSymbols = new List<int>
                                                    {
                                                        (int) SyntaxToken.comparisonOperator,
                                                        (int) SyntaxToken.unaryExpression,
                                                        (int) SyntaxToken.primaryExpression,
                                                        (int) SyntaxToken.leftParen_OrSquareBracket_expression,
                                                        (int) SyntaxToken.bracketExpression,
                                                        (int) SyntaxToken.expression,
                                                        (int) SyntaxToken.columnSource
                                                    };

                        var numericalToken = expressions[i].AsNonterminal.FindToken(
                            (int) SyntaxToken.numerical_literal);
                        Token qualifiedFunction = null;
                        if (numericalToken != null)
                        {
                            qualifiedFunction = numericalToken.FindParent((int) SyntaxToken.qualifiedFunction);
                        }
                        var queryExpressionToken = expressions[i].AsNonterminal.FindToken(
                                                        (int) SyntaxToken.leftParen_OrSquareBracket_expression);
                        // Numbers are collected only for a literal that is not inside a function
                        // call, lies on the listed parent chain, and is not part of a
                        // multiplication.
                        if (numericalToken != null
                            && qualifiedFunction == null
                            && ParsedTreeHelper.CheckParent(numericalToken, expressionSymbols)
                            && queryExpressionToken.AsNonterminal.RuleText != 
                                "<mult_expression> ::= <expression> <mult_operator> <mult_expression>")
                        {
                            // + scalar subquery {such as ("SELECT 1 + binary_checksum(*) FROM"}
                            FindDependencyInExpression(expressions[i].AsNonterminal, true, false, true,
                                                                       ref tempColumnsByExpr, true, true, allowColumnsInExpression);
                        }
                        else
                        {
                            FindDependencyInExpression(expressions[i].AsNonterminal, true, false, true,
                                                                       ref tempColumnsByExpr, false, true, allowColumnsInExpression);
                        }
                        // The first real word of the item, after any leading "(", chooses the
                        // branch in the switch below.
                        var firstColumnSymbol = columnSource.LeftmostTerminalNonComment;

                        while (firstColumnSymbol.Text == "(")
                        {
                            firstColumnSymbol = firstColumnSymbol.NextTerminalNonComment;
                        }
                        var expressionItem = expressions[i].AsNonterminal.FindToken((int)SyntaxToken.bracketExpression);
                        // check ArithmeticOperators {"SELECT 1 Col" ;"SELECT 1 +2" ;"SELECT 1 - Col"}
                        firstColumnIsRound = expressionItem.Text.First() == '(';
                        if (firstColumnIsRound)
                        {
                            expressionItem = expressionItem.AsNonterminal.FindToken((int) SyntaxToken.bracketExpression);
                        }
                        // From here on, the flag is true unless the item starts with LEFT, RIGHT,
                        // RTRIM, LTRIM, CASE or ISNULL.
                        firstColumnIsRound = firstColumnSymbol.Text != "LEFT"
                                                     && firstColumnSymbol.Text != "RIGHT"
                                                     && firstColumnSymbol.Text != "RTRIM"
                                                     && firstColumnSymbol.Text != "LTRIM"
                                                     && firstColumnSymbol.Text != "CASE"
                                                     && firstColumnSymbol.Text != "ISNULL";
                        // An addition at the top, as in "SELECT a + b", turns a and b into
                        // non-output columns and adds one output column named "expression" that
                        // holds the whole item.
                        if (expressionItem != null
                            && expressionItem.AsNonterminal.RuleText ==
                                "<add_expression> ::= <mult_expression> <add_operator> <add_expression>" && firstColumnIsRound)
                        {
                            var addColumn = new ParsedColumn((Token)columnSource, m_source)
                                                {
                                                    IsSourceColumn = true
                                                };
                            addColumn.SetColumnExpression(columnSource);
                            // With Plus column like expression and have left recursion
                            addColumn.ColumnName = "expression";
                            foreach (var parsedColumn in tempColumnsByExpr)
                            {
                                parsedColumn.IsSourceColumn = false;
                            }
                            tempColumnsByExpr.Add(addColumn);
                        }
                        // "DATEADD(DAY, 1, '2012-07-29T00:00:00') + '1' FROM".
                        if (queryExpressionToken.Text.First() == '(')
                        {
                            queryExpressionToken = queryExpressionToken.AsNonterminal.FindToken((int)SyntaxToken.leftParen_OrSquareBracket_expression);
                        }
                        // A multiplication at the top is handled the same way as an addition.
                        if (queryExpressionToken != null
                            && queryExpressionToken.AsNonterminal.RuleText ==
                                "<mult_expression> ::= <expression> <mult_operator> <mult_expression>" && firstColumnIsRound)
                        {
                            var addColumn = new ParsedColumn((Token)columnSource, m_source)
                                                {
                                                    IsSourceColumn = true
                                                };
                            addColumn.SetColumnExpression(columnSource);
                            // With Plus column like expression and have left recursion
                            addColumn.ColumnName = "expression";
                            foreach (var parsedColumn in tempColumnsByExpr)
                            {
                                parsedColumn.IsSourceColumn = false;
                            }
                            tempColumnsByExpr.Add(addColumn);
                        }

                        // For the listed functions, an output "expression" column is added when
                        // the matching function node exists, and the argument columns keep their
                        // flags. ISNULL clears those flags first.
                        switch (firstColumnSymbol.Text.ToUpper())
                        {
                        case "CASE":
                            {
                                var caseToken = ((Token)columnSource).AsNonterminal.FindToken(
                                    (int)SyntaxToken.caseFunction);
                                if (caseToken != null)
                                {
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "RIGHT":
                            {
                                var rightToken = ((Token)columnSource).AsNonterminal.FindToken((int)SyntaxToken.rightFunction);
                                if (rightToken != null)
                                {
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "LEFT":
                            {
                                var leftToken = ((Token)columnSource).AsNonterminal.FindToken((int)SyntaxToken.leftFunction);
                                if (leftToken != null)
                                {
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "ROUND":
                            {
                                var roundToken = ((Token)columnSource).AsNonterminal.FindToken((int)SyntaxToken.qualifiedFunction);
                                if (roundToken != null)
                                {
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "CONVERT":
                            {
                                var convertToken = ((Token)columnSource).AsNonterminal.FindToken((int)SyntaxToken.convertFunction);
                                // CONVERT adds the column only when the item is not an addition,
                                // because the addition case above has already added one.
                                if (expressionItem != null
                                    && convertToken != null
                                    && expressionItem.AsNonterminal.RuleText !=
                                        "<add_expression> ::= <mult_expression> <add_operator> <add_expression>")
                                {
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "MONTH":
                        {
                            var monthToken = ((Token) columnSource).AsNonterminal.FindToken((int) SyntaxToken.qualifiedFunction);
                            if (monthToken != null)
                            {
                                FindColumnsInExpression(columnSource, tempColumnsByExpr);
                            }
                        }
                            break;

                        case "YEAR":
                        {
                            var yearToken = ((Token) columnSource).AsNonterminal.FindToken((int) SyntaxToken.qualifiedFunction);
                            if (yearToken != null)
                            {
                                FindColumnsInExpression(columnSource, tempColumnsByExpr);
                            }
                        }
                            break;

                        case "LTRIM":
                            {
                                var yearToken = ((Token)columnSource).AsNonterminal.FindToken((int)SyntaxToken.qualifiedFunction);
                                if (yearToken != null)
                                {
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "RTRIM":
                            {
                                var yearToken = ((Token)columnSource).AsNonterminal.FindToken((int)SyntaxToken.qualifiedFunction);
                                if (yearToken != null)
                                {
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "SUBSTRING":
                        {
                            var substringToken = ((Token) columnSource).AsNonterminal.FindToken((int) SyntaxToken.qualifiedFunction);
                            if (substringToken != null)
                            {
                                FindColumnsInExpression(columnSource, tempColumnsByExpr);
                            }
                        }
                            break;

                        case "SUM":
                        {
                            var sum = ((Token) columnSource).AsNonterminal.FindToken((int) SyntaxToken.qualifiedFunction);
                            if (sum != null)
                            {
                                FindColumnsInExpression(columnSource, tempColumnsByExpr);
                            }
                        }
                            break;

                        case "AVG":
                            {
                                var avg = ((Token)columnSource).AsNonterminal.FindToken((int)SyntaxToken.qualifiedFunction);
                                if (avg != null)
                                {
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "DATEPART":
                        {
                            var datePart = ((Token) columnSource).AsNonterminal.FindToken((int) SyntaxToken.qualifiedFunction);
                            if (datePart != null)
                            {
                                FindColumnsInExpression(columnSource, tempColumnsByExpr);
                            }
                        }
                            break;

                        case "DATEADD":
                        {
                            var datePart = ((Token) columnSource).AsNonterminal.FindToken((int) SyntaxToken.qualifiedFunction);
                            if (datePart != null)
                            {
                                FindColumnsInExpression(columnSource, tempColumnsByExpr);
                            }
                        }
                            break;

                        case "MAX":
                            {
                                var max = ((Token)columnSource).AsNonterminal.FindToken((int)SyntaxToken.qualifiedFunction);
                                if (max != null)
                                {
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "COUNT":
                        {
                            var count = ((Token) columnSource).AsNonterminal.FindToken((int) SyntaxToken.qualifiedFunction);
                            if (count != null)
                            {
                                FindColumnsInExpression(columnSource, tempColumnsByExpr);
                            }
                        }
                            break;

                        case "ISNULL":
                            {
                                var isnull = ((Token)columnSource).AsNonterminal.FindToken((int)SyntaxToken.qualifiedFunction);
                                if (isnull != null)
                                {
                                    foreach (var selectColumn in tempColumnsByExpr)
                                    {
                                        selectColumn.IsSourceColumn = false;
                                    }
                                    FindColumnsInExpression(columnSource, tempColumnsByExpr);
                                }
                            }
                            break;

                        case "REPLACE":
                        {
                            var replace = ((Token) columnSource).AsNonterminal.FindToken((int) SyntaxToken.qualifiedFunction);
                            if (replace != null)
                            {
                                FindColumnsInExpression(columnSource, tempColumnsByExpr);
                            }
                        }
                            break;

                        default:
                            // Any other item gets an "expression" column only when nothing else
                            // was collected for it.
                            if (tempColumnsByExpr.Count == 0)
                            {
                                FindColumnsInExpression(columnSource, tempColumnsByExpr);
                            }
                            break;
                        }

                        tempColumns1.AddRange(tempColumnsByExpr);
                    }

                    var tempColumnAlias = string.Empty;
                    var selectItemAliasParent = (NonterminalToken) ParsedTreeHelper.FindToken(selectItem,
                                                                                   (int) SyntaxToken.selectItemAlias, false);
                    // The number of output columns found so far. With exactly one and no explicit
                    // alias, that column itself is the output and no alias name is set.
                    var sourceCount = 0;
                    foreach (var tempColumn in tempColumns1)
                    {
                        if (tempColumn.IsSourceColumn)
                        {
                            ++sourceCount;
                        }
                    }

                    var departOperator = columnSource.FindTokenNonRecursive((int) SyntaxToken.comma,
                                                                            (int) SyntaxToken.assignmentOperator);
                    //SELECT 1 col1 if have a temporary columns and name;
                    //else SELECT 1 DataSetName.ColumnName.
                    if (sourceCount != 1 || selectItemAliasParent != null)
                    {
                        if (selectItemAliasParent != null)
                        {
                            tempColumnAlias = GetAliasString(selectItemAliasParent);
                        }
                    }

                    // Two expressions joined by a comma or an assignment operator, with no
                    // explicit alias, take the first expression's text as the alias. This does not
                    // happen when a collected column has that text as its name and its parent name
                    // equals the single alias of the enclosing table source.
                    if (tempColumnAlias == string.Empty
                         && expressions.Count == 2
                        && departOperator != null) // SELECT tbl.col col1 || SELECT col1 col1 IT LIKE DataSerName.ColumnName
                    {
                        bool columnFound = false;
                        var parent = ((Token) selectItem).FindParent((int) SyntaxToken.tableSource);
                        var tokens = new List<Token>();

                        if (parent != null)
                        {
                            tokens = parent.AsNonterminal.FindTokens(new[] {(int) SyntaxToken.tableAlias},
                                                                     new[] {(int) SyntaxToken.tableSource},
                                                                     (int[]) null);
                        }
                        foreach (var tempColumn in tempColumns1)
                        {
                            if (tempColumn.ColumnName == expressions[0].AsNonterminal.Text
                                && tempColumn.ParentName != null
                                && tokens.Count == 1 && tempColumn.ParentName.Name == tokens[0].Text)
                            {
                                columnFound = true;
                            }
                        }
                        if (!columnFound)
                        {
                            tempColumnAlias = GetAliasString(expressions[0].AsNonterminal);
                        }
                    }

                    // A named item outputs only the alias: every part loses its output flag, and a
                    // new output column with the alias name is appended. With a single expression,
                    // that column also keeps the expression.
                    if (!string.IsNullOrEmpty(tempColumnAlias))
                    {
                        foreach (var column in tempColumns1)
                        {
                            column.IsSourceColumn = false;
                        }
                        var addColumn = new ParsedColumn(m_source)
                                            {
                                                SelectLevel = m_selectLevel,
                                                ColumnName = tempColumnAlias,
                                                IsSourceColumn = true
                                            };
                        if (expressions.Count == 1)
                        {
                            // Example "SELECT LEN(Name + Column1)" Need have a column for propety.
                            addColumn.SetColumnExpression(expressions[0]);
                        }
                        tempColumns1.Add(addColumn);
                    }

                    if (m_internalDeps.Count > 0 && string.IsNullOrEmpty(tempColumnAlias))
                    {
                        m_internalDeps.Peek().AddColumn(tempColumnAlias);
                    }
                }

                // A grave accent in the item marks the first collected column as a row GUID
                // column.
                if (ParsedTreeHelper.FindToken(columnSource, (int)SyntaxToken.graveAccent, false) != null
                    && tempColumns1.Count > 0)
                {
                    tempColumns1[0].IsRowGuidCol = true;
                }
            }

            columns.AddRange(tempColumns1);
        }

        /// <summary>
        /// Appends one output column named "expression" that stands for the whole select item and
        /// keeps its expression tree.
        /// </summary>
        private void FindColumnsInExpression(NonterminalToken selectSource, List<ParsedColumn> tempColumns1)
        {
            var column = new ParsedColumn((Token)selectSource, m_source)
            {
                IsSourceColumn = true
            };
            column.SetColumnExpression(selectSource);
            column.ColumnName = "expression";

            tempColumns1.Add(column);
        }

        /// <summary>
        /// A real call registers its name as a source unless the schema part is $PARTITION, raises
        /// the aggregate check and reports the name. Its arguments are then walked, skipping the
        /// first argument of date-part functions, and the OVER clause follows. When the argument
        /// list is a table-hint list, the node is treated as a table with hints and its name
        /// becomes a source.
        /// </summary>
        private DataSourceArray FindDependencyInQualifiedFunction(NonterminalToken token, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            Token name = ParsedTreeHelper.FindToken(token, (int) SyntaxToken.objectName, false);

            if (IsFunction(token))
            {
                bool isDateTimeFunction = false;
                if (name != null)
                {
                    var ds = new DataSource(name, m_source);
                    if (!m_source.EqualsString(ds.SchemaName, "$PARTITION"))
                    {
                        ds.Level = m_selectLevel;
                        result.Add(ds);
                    }

                    CheckAggregateAndSubQuery(ds, name);

                    ProcessObjectFound(name);
                    name = ParsedTreeHelper.FindToken(token, (int) SyntaxToken.objectName, false);

                    if (name != null)
                    {
                        isDateTimeFunction = m_dateTimeFunciton.Exists(
                            new StringFinder(name.TextWithGarbageNonComment.Trim()).Equal);
                    }
                }

                Token exprParams = ParsedTreeHelper.FindToken(token, (int) SyntaxToken.expressionParams, false);
                if (exprParams != null)
                {
                    FindDependencyInExprParameters(
                        (NonterminalToken)exprParams, true, ref columns, isDateTimeFunction);
                    // The synthetic DateTimeFunction column is added only when the whole columns
                    // list is still empty after the arguments, for an argument-less date/time
                    // function; it is bound to a source built from the function name.
                    if (name != null
                        && columns.Count == 0
                        && m_timeDate.Exists(new StringFinder(name.TextWithGarbageNonComment.Trim()).Equal))
                    {
                        var column = new ParsedColumn(name, m_source)
                        {
                            ColumnName = "DateTimeFunction",
                            IsSourceColumn = true,
                            Parent = new DataSource(name, m_source)
                        };
                        columns.Add(column);
                    }
                }

                Token over = ParsedTreeHelper.FindToken(token, (int)SyntaxToken.overClause, false);
                if (over != null)
                {
                    result.AddRange(FindDependencyInOver((NonterminalToken)over, ref columns));
                }
            }
            else
            {
                var ds = new DataSource(name, m_source) { Level = m_selectLevel };
                result.Add(ds);
            }
            return result;
        }

        /// <summary>
        /// Walks the operand, each expression in WITHIN GROUP (ORDER BY ...), and the OVER clause,
        /// appending everything to the same column list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInPercentileFunctions(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            //(OperandExpression)
            NonterminalToken expressionToken = root.FindTokenNonRecursive((int)SyntaxToken.operandExpression) as NonterminalToken;
            if (expressionToken != null)
            {
                result.AddRange(FindDependencyInExpression(expressionToken, true, false, false, ref columns));
            }

            NonterminalToken withinGroupClause = root.FindTokenNonRecursive((int)SyntaxToken.orderByExpression) as NonterminalToken;
            if (withinGroupClause != null)
            {
                var expressions =
                    withinGroupClause.FindTokens(
                        new[] {(int) SyntaxToken.expression}, (int[]) null, new[] {(int) SyntaxToken.expression});
                //Left recursion bag.
                //(WITHIN GROUP (ORDER BY OperandExpression)
                foreach (NonterminalToken expressionInOrderBy in expressions)
                {
                    result.AddRange(FindDependencyInExpression(
                        expressionInOrderBy,
                        true,
                        false,
                        false,
                        ref columns));
                }
            }

            NonterminalToken overClause = root.FindTokenNonRecursive((int)SyntaxToken.overClause) as NonterminalToken;
            if (overClause != null)
            {
                result.AddRange(FindDependencyInOver(overClause, ref columns));
            }
            return result;
        }

        private IEnumerable<DataSource> FindDependencyInParseFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            //(StringValue)
            NonterminalToken expressionToken = root.FindTokenNonRecursive((int)SyntaxToken.operandExpression) as NonterminalToken;
            if (expressionToken != null)
            {
                result.AddRange(FindDependencyInExpression(expressionToken, true, false, false, ref columns));
            }

            NonterminalToken overClause = root.FindTokenNonRecursive((int)SyntaxToken.overClause) as NonterminalToken;
            if (overClause != null)
            {
                result.AddRange(FindDependencyInOver(overClause, ref columns));
            }
            return result;
        }

        /// <summary>
        /// The IIF condition is walked as a search condition, and the two result expressions are
        /// found under the argument node.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInIifFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray result = new DataSourceArray();
            NonterminalToken whereClause = root.FindTokenNonRecursive((int)SyntaxToken.searchCondition) as NonterminalToken;
            if (whereClause != null)
            {
                result.AddRange(FindDependencyInSearchCondition(whereClause, ref columns));
            }

            NonterminalToken expressionParams = root.FindTokenNonRecursive((int)SyntaxToken.tableHintList) as NonterminalToken;
            if (expressionParams != null)
            {
                var expressions = expressionParams.FindTokens(
                    new[] {(int) SyntaxToken.expression}, (int[]) null, new[] {(int) SyntaxToken.expression});
                foreach (NonterminalToken expr in expressions)
                {
                    result.AddRange(FindDependencyInExpression(
                        expr,
                        true,
                        false,
                        false,
                        ref columns));
                }
            }
            return result;
        }

        /// <summary>
        /// A call whose argument node is a table-hint list is not a function; a call without
        /// arguments is.
        /// </summary>
        private static bool IsFunction(NonterminalToken qualifiedFunction)
        {
            Token checkSum = ParsedTreeHelper.FindToken(qualifiedFunction, (int) SyntaxToken.expressionParams);
            return (checkSum == null
                    || !IsTableHintList(checkSum));
        }

        /// <summary>
        /// Each argument is a tableHint node under a tableHintList. For date-part functions the
        /// first one is dropped: in DATEADD(DAY, 1, d), DAY is not read as a column.
        /// </summary>
        private DataSourceArray FindDependencyInExprParameters(
            NonterminalToken root, bool arrangeColumnInSelect, ref List<ParsedColumn> columns, bool isDateTimeFunction)
        {
            var result = new DataSourceArray();
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.tableHintList);
            var expressions =
                ParsedTreeHelper.FindTokens(
                    root, (int) SyntaxToken.tableHint, arrayOfSymboles, null);
            if (isDateTimeFunction && expressions.Count > 0)
            {
                //Removed datetimepart
                expressions.RemoveAt(0);
            }
            arrayOfSymboles.Clear();
            arrayOfSymboles.Add((int)SyntaxToken.tableHint);
            foreach (var expressionExt in expressions)
            {
                foreach (var expression in ParsedTreeHelper.FindTokens(
                    expressionExt.AsNonterminal, (int) SyntaxToken.expression, arrayOfSymboles, null))
                {
                    result.AddRange(FindDependencyInExpression(
                        (NonterminalToken) expression,
                        arrangeColumnInSelect,
                        false,
                        false,
                        ref columns));
                }
            }
            return result;
        }

        /// <summary>
        /// PARTITION BY expressions and ORDER BY expressions are walked; the ORDER BY part is
        /// called without select columns, so no number or ORDER BY events fire.
        /// </summary>
        private DataSourceArray FindDependencyInOver(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            var partitionby = ParsedTreeHelper.FindToken(root, (int) SyntaxToken.exprList, false);
            if (partitionby != null)
            {
                result.AddRange(FindDependencyInExprList(
                    (NonterminalToken) partitionby, ref columns));
            }

            var order = ParsedTreeHelper.FindToken(root, (int) SyntaxToken.orderByExpressionList, false);
            if (order != null)
            {
                var orderByColumns = new List<KeyValuePair<Token, List<ParsedColumn>>>();
                result.AddRange(FindDependencyInOrderBy(order.AsNonterminal, ref orderByColumns));
                foreach (var pair in orderByColumns)
                {
                    columns.AddRange(pair.Value);
                }
            }
            return result;
        }

        private DataSourceArray FindDependencyInExprList(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int) SyntaxToken.exprList);
            foreach (
                var expression in
                    ParsedTreeHelper.FindTokens(
                        root, (int) SyntaxToken.expression, arrayOfSymboles, null))
            {
                result.AddRange(FindDependencyInExpression(
                    (NonterminalToken) expression, true, false, false, ref columns));
            }
            return result;
        }

        /// <summary>
        /// Walks each WHEN, THEN and ELSE part as an expression or a search condition; nested CASE
        /// expressions are reached through the expression walker.
        /// </summary>
        private DataSourceArray FindDependencyInCaseFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray result = new DataSourceArray();
            var arrayOfSymboles = new List<int>
                                      {
                                          (int) SyntaxToken.expression, (int) SyntaxToken.searchCondition
                                      };

            var secondArray = new List<int>
                                  {
                                      (int) SyntaxToken.simpleWhenClause,
                                      (int) SyntaxToken.searchedWhenClause,
                                      (int) SyntaxToken.elseClause,
                                      (int) SyntaxToken.caseWhenClause
                                  };
            foreach (Token case_clause in ParsedTreeHelper.FindTokens(
                root, arrayOfSymboles, secondArray, arrayOfSymboles))
            {
                switch (case_clause.Symbol.Index)
                {
                    case (int)SyntaxToken.expression:
                        {
                            var tempColumns1 = new List<ParsedColumn>();
                            result.AddRange(FindDependencyInExpression(
                                case_clause.AsNonterminal, true, false, false,
                                ref tempColumns1));
                            columns.AddRange(tempColumns1);
                            break;
                        }
                    case (int)SyntaxToken.searchCondition:
                        {
                            var tempColumns1 = new List<ParsedColumn>();
                            result.AddRange(
                                FindDependencyInSearchCondition(case_clause.AsNonterminal, ref tempColumns1));
                            columns.AddRange(tempColumns1);
                            break;
                        }
                }
            }
            return result;
        }

        /// <summary>
        /// Only the first expression, the value being cast, is walked.
        /// </summary>
        private DataSourceArray FindDependencyInCastFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            NonterminalToken expression = (NonterminalToken)ParsedTreeHelper.FindToken(
                                                                root, (int) SyntaxToken.expression, false);
            if (expression != null)
            {
                result.AddRange(FindDependencyInExpression(expression, true, false, false, ref columns));
            }
            return result;
        }

        /// <summary>
        /// Every expression argument is walked, including the style argument.
        /// </summary>
        private DataSourceArray FindDependencyInConvertFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            var expressions =
                ParsedTreeHelper.FindTokens(root, (int) SyntaxToken.expression, new List<int>(), null);

            foreach (var expression in expressions)
            {
                result.AddRange(FindDependencyInExpression(
                                    expression.AsNonterminal,
                                    true,
                                    false,
                                    false,
                                    ref columns));
            }
            return result;
        }

        /// <summary>
        /// Query like 'SELECT * FROM CHANGETABLE(CHANGES [ db.][ dbo.] tab, 0) AS CT'
        /// </summary>
        /// <returns>Create DataSource by tab name or alias</returns>
        private DataSourceArray FindDataSourceInChangeTableFunctions(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            var changedTableDS = new DataSource(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "CHANGETABLE", m_changeTableId++), true, m_source);

            NonterminalToken changes = (NonterminalToken)ParsedTreeHelper.FindToken(
                                                  root, (int) SyntaxToken.forCHANGESOrversion, false);
            bool sysCreateVersion = false;
            DataSource referencedTableDS = null;
            if (changes != null)
            {
                // The children are read in order: the table name is resolved and checked right
                // away, CHANGES or VERSION sets the mode, and the remaining expressions have their
                // columns collected.
                for (int index = 0; index < changes.Tokens.Length; index++)
                {
                    Token token = changes.Tokens[index];
                    switch (token.Symbol.Index)
                    {
                        case (int)SyntaxToken.objectName:
                            referencedTableDS = new DataSource(token, m_source);
                            var dataSources = new DataSourceArray {referencedTableDS};
                            InitializeDataSources(dataSources);
                            CheckDataSources(dataSources,
                                             ParsedTreeHelper.FindParent(root, (int) SyntaxToken.querySpecification));
                            break;

                        case (int)OptionTerminalSymbolIndex.CHANGES:
                            sysCreateVersion = true;
                            break;

                        case (int)OptionTerminalSymbolIndex.VERSION:
                            sysCreateVersion = false;
                            break;

                        case (int)SyntaxToken.expression:
                        case (int)SyntaxToken.exprList:
                            var subtokens =
                                token.AsNonterminal.FindTokens(
                                    new[] {(int) SyntaxToken.expression},
                                    new[] {(int) SyntaxToken.exprList},
                                    (int[]) null);
                            foreach (Token subtoken in subtokens)
                            {
                                var tempColumns1 = new List<ParsedColumn>();
                                FindDependencyInExpression(subtoken.AsNonterminal, false, false, false,
                                                            ref tempColumns1);
                                columns.AddRange(tempColumns1);
                            }
                            break;
                    }
                }
            }
            NonterminalToken internalAlias = (NonterminalToken)ParsedTreeHelper.FindToken(
                                                  root, (int) SyntaxToken.tableAlias, false);
            if (internalAlias != null)
            {
                changedTableDS.AddAlias(GetAliasString(internalAlias));
            }
            if (referencedTableDS != null
                && referencedTableDS.ObjRef != null
                && referencedTableDS.ObjRef.ObjectType == SqlTypes.Table)
            {
                if (sysCreateVersion)
                {
                    changedTableDS.AddColumn("SYS_CHANGE_VERSION");
                    // Example SELECT CTid["*"] FROM CHANGETABLE(CHANGES Person.Person, 0) CTid
                    changedTableDS.AddColumn("SYS_CHANGE_CREATION_VERSION");
                    changedTableDS.AddColumn("SYS_CHANGE_OPERATION");
                    changedTableDS.AddColumn("SYS_CHANGE_COLUMNS");
                    changedTableDS.AddColumn("SYS_CHANGE_CONTEXT");
                }
                else
                {
                    // Example SELECT CTid["*"] FROM CHANGETABLE(VERSION Person.Person, 0) CTid
                    changedTableDS.AddColumn("SYS_CHANGE_VERSION");
                    changedTableDS.AddColumn("SYS_CHANGE_CONTEXT");
                }
                changedTableDS.Columns.AddRange(GetPrimaryKeyColumns(referencedTableDS.ObjRef));
                result.Add(changedTableDS);
            }
            return result;
        }

        /// <summary>
        /// The comparer follows the table's case sensitivity, so key column names later match as
        /// the table's own names do.
        /// </summary>
        private List<SourceColumn> GetPrimaryKeyColumns(ObjectItem table)
        {
            var result = new List<SourceColumn>();
            var comparer = new SourceColumnComparer(table.IsCaseInsensitiveObject, m_source);

            foreach (ColumnItem column in table.Columns)
            {
                if (column.IsPrimaryKeyColumn)
                {
                    result.Add(new SourceColumn(column, comparer));
                }
            }
            return result;
        }

        /// <summary>
        /// Numbers are collected here so that positional or constant GROUP BY items are visible;
        /// each expression's columns are checked before being appended.
        /// </summary>
        private DataSourceArray FindDependencyInGroupBy(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.expression);

            foreach (
                NonterminalToken group_by_item in
                    ParsedTreeHelper.FindTokens(
                        root, arrayOfSymboles,
                        null, arrayOfSymboles))
            {
                var tempColumns1 = new List<ParsedColumn>();
                result.AddRange(FindDependencyInExpression(group_by_item,
                                                            true, false, false, ref tempColumns1, true));

                //SELECT * FROM Person.Person GROUP BY cast(FirstName as nvarchar(1))", _B and _E not create Column links.
                CheckGroupByListLinks(tempColumns1, root);
                columns.AddRange(tempColumns1);
            }
            return result;
        }

        /// <summary>
        /// Each ORDER BY expression keeps its own column list. Numbers are collected only when the
        /// select list is given, so that "ORDER BY 1" can be checked against it, and the number and
        /// expression events fire only then.
        /// </summary>
        private DataSourceArray FindDependencyInOrderBy(NonterminalToken root, 
            ref List<KeyValuePair<Token, List<ParsedColumn>>> columns, List<ParsedColumn> selectColumns = null)
        {
            var result = new DataSourceArray();
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.orderByExpression);

            var orderExpressions = ParsedTreeHelper.FindTokens(
                                            root, arrayOfSymboles,
                                            null, arrayOfSymboles);
            bool selectListNotNull = selectColumns != null;
            foreach (var orderExpression in orderExpressions)
            {
                // SELECT 1 c1 FROM Table ORDER BY c2
                var tempColumns1 = new List<ParsedColumn>();
                result.AddRange(FindDependencyInExpression(
                    (NonterminalToken)orderExpression,
                    true,
                    false,
                    false,
                    ref tempColumns1,
                    selectListNotNull,
                    true));

                if (selectColumns != null)
                {
                    CheckOrderByNumberColumns(selectColumns, tempColumns1);
                    AddOrderByExpression((NonterminalToken) orderExpression, tempColumns1);
                }

                columns.Add(
                    new KeyValuePair<Token, List<ParsedColumn>>(
                        orderExpression as Token,
                        tempColumns1));
            }

            return result;
        }

        private DataSourceArray FindDependencyInWhere(
            NonterminalToken whereClause, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            var searchCondition = ParsedTreeHelper.FindToken(
                whereClause, (int) SyntaxToken.searchCondition, false);
            if (searchCondition != null)
            {
                result.AddRange(FindDependencyInSearchCondition(
                    (NonterminalToken)searchCondition, ref columns));
            }
            return result;
        }

        /// <summary>
        /// Full-text predicates turn every object name into a column, without a select level. Other
        /// predicates walk their expressions. Expressions under an asterisk node also raise the
        /// old-join check. Subqueries are walked as nested queries, and their columns are not added
        /// to the caller's list.
        /// </summary>
        private DataSourceArray FindDependencyInSearchCondition(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.searchConditionList);
            foreach (
                NonterminalToken relationalExpression in
                    ParsedTreeHelper.FindTokens(
                        root, arrayOfSymboles, null, arrayOfSymboles))
            {
                switch (ParsedTreeHelper.GetFirstChildSkipComments(relationalExpression).Symbol.Index)
                {
                    case (int)SyntaxToken.ctl_ctc_Expr:
                    case (int)SyntaxToken.freetextPredicate:
                        foreach (var column in
                            ParsedTreeHelper.FindTokens(
                                                relationalExpression, (int) SyntaxToken.objectName, null, null))
                        {
                            ParsedColumn parsedColumn = new ParsedColumn(column, m_source);
                            columns.Add(parsedColumn);
                        }
                        break;
                    default:
                        arrayOfSymboles.Clear();
                        arrayOfSymboles.Add((int)SyntaxToken.expression);
                        arrayOfSymboles.Add((int)SyntaxToken.queryExpression);
                        arrayOfSymboles.Add((int)SyntaxToken.asterisk);
                        foreach (
                            var expression in
                                ParsedTreeHelper.FindTokens(
                                    relationalExpression, arrayOfSymboles, null, arrayOfSymboles))
                        {
                            switch (expression.Symbol.Index)
                            {
                                case (int)SyntaxToken.expression:
                                    {
                                        var tempColumns1 = new List<ParsedColumn>();
                                        result.AddRange(
                                            FindDependencyInExpression(
                                                                (NonterminalToken)expression,
                                                                true, false, false, ref tempColumns1));

                                        columns.AddRange(tempColumns1);
                                        break;
                                    }
                                case(int)SyntaxToken.asterisk:
                                    foreach (NonterminalToken joinExpression in
                                        expression.AsNonterminal.FindTokensNonRecursive(new[] {(int) SyntaxToken.expression}))
                                    {
                                        var tempColumns2 = new List<ParsedColumn>();
                                        result.AddRange(
                                            FindDependencyInExpression(
                                                                joinExpression,
                                                                true, false, false, ref tempColumns2));

                                        columns.AddRange(tempColumns2);
                                        CheckOldJoin(tempColumns2, joinExpression);
                                    }
                                    break;

                                case (int)SyntaxToken.queryExpression:
                                    {
                                        var tempColumns1 = new List<ParsedColumn>();
                                        result.AddRange(
                                            FindDependencyInQueryExpression(
                                                (NonterminalToken)expression,
                                                true, ref tempColumns1));
                                        break;
                                    }
                            }
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Opens a level for the whole statement. Each CTE is registered, and its body is walked
        /// one level deeper with the CTE as the target for copied columns. The main statement is
        /// walked after the loop, and the level is closed at the end.
        /// </summary>
        private DataSourceArray FindDataSourceInWithStatement(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            NonterminalToken commonTableExpression =
                ParsedTreeHelper.FindToken(
                    root, (int) SyntaxToken.commonTableExpression, false).AsNonterminal;
            var arrayOfSymboles = new List<int>();
            CheckAggregateAndSubQuery(null, root);

            long currentLevel = ++m_selectLevel;
            AddLevel();
            if (commonTableExpression != null)
            {
                arrayOfSymboles.Add((int)SyntaxToken.cteDefinition);
                foreach (
                    NonterminalToken cte in
                        ParsedTreeHelper.FindTokens(
                            commonTableExpression, arrayOfSymboles, null, arrayOfSymboles))
                {
                    var aliasDs = ParseCommonTableExpression(cte);

                    m_withStatementDatasources.Add(aliasDs);
                    if (aliasDs != null)
                    {
                        var expression =
                            (NonterminalToken)ParsedTreeHelper.FindToken(
                                cte, (int) SyntaxToken.queryExpression, false);
                        if (expression != null)
                        {
                            var tempColumns1 = new List<ParsedColumn>();
                            AddLevel();
                            currentLevel = ++m_selectLevel;
                            DataSourceArray queryExpressions = FindDependencyInLeveledQueryExpression(
                                    expression, true, ref tempColumns1, currentLevel, aliasDs);
                            result.AddRange(queryExpressions);
                            RemoveLevel();
                            currentLevel = --m_selectLevel;

                            // Every registered CTE that has a "*" column receives all columns of
                            // the sources found in this body.
                            for (int i = 0; i < m_withStatementDatasources.Count; i++)
                            {
                                if (m_withStatementDatasources[i].Columns.Find("*") != null)
                                {
                                    for (int j = 0; j < queryExpressions.Count; j++)
                                    {
                                        foreach (var column in queryExpressions[j].Columns.Data)
                                        {
                                            m_withStatementDatasources[i].AddColumn(column);
                                        }
                                    }
                                }
                            }

                            // A CTE without a column list takes its columns from the output
                            // columns of its body.
                            if (aliasDs.Columns.Count == 0)
                            {
                                CopyColumnsToAliasSource(aliasDs, tempColumns1, false);
                            }
                        }
                    }
                }
            }
            commonTableExpression =
                ParsedTreeHelper.FindToken(root, (int) SyntaxToken.staticStatement, false) as NonterminalToken;

            if (commonTableExpression != null)
            {
                var token = commonTableExpression.FirstTokenNonComment;
                switch (token.Symbol.Index)
                {
                    case (int)SyntaxToken.queryExpression:
                        result.AddRange(FindDependencyInQueryExpression(
                                            (NonterminalToken)token, true, ref columns));
                        break;

                    case (int)SyntaxToken.delete_Statement:
                        result.AddRange(FindDependencyInDelete((NonterminalToken)token));
                        break;

                    case (int)SyntaxToken.update_Statement:
                        result.AddRange(FindDependencyInUpdate((NonterminalToken)token));
                        break;

                    case (int)SyntaxToken.merge_Statement:
                        result.AddRange(FindDependencyInMerge((NonterminalToken)token));
                        break;

                    case (int)SyntaxToken.insert_Statement:
                        result.AddRange(FindDependencyInInsert((NonterminalToken)token));
                        break;
                }
            }
            --m_selectLevel;
            RemoveLevel((int)currentLevel);
            return result;
        }

        /// <summary>
        /// The name becomes an alias-only source whose alias is its own name, and a column list
        /// becomes its columns. Without a name node, null is returned.
        /// </summary>
        private DataSource ParseCommonTableExpression(NonterminalToken expression)
        {
            DataSource aliasDs = null;
            for (int i = 0; i < expression.Tokens.Length; i++)
            {
                var token = expression.Tokens[i];
                switch (token.Symbol.Index)
                {
                    case (int)SyntaxToken.expressionName:
                        aliasDs = new DataSource(token, true, m_source);
                        aliasDs.AddAlias(aliasDs.Name);
                        break;

                    case (int)SyntaxToken.columnNameList:
                        if (aliasDs != null)
                        {
                            var objects = GetParsedColumnsFromObjectNameList(token.AsNonterminal);
                            CopyColumnsToAliasSource(aliasDs, objects, true);
                        }
                        break;
                }
            }
            return aliasDs;
        }

        /// <summary>
        /// Copies only output columns, or all columns when doDSColumn marks them as output first. A
        /// star copies the columns of its parent source, and any other column adds its name. Each
        /// copied column is re-parented to the alias source. Copying stops at the first output
        /// column with a null name.
        /// </summary>
        private static void CopyColumnsToAliasSource(DataSource aliasDep,
                                                     IEnumerable<ParsedColumn> tempColumns, bool doDSColumn)
        {
            foreach (var column in tempColumns)
            {
                if (doDSColumn)
                {
                    column.IsSourceColumn = true;
                }
                // Jump exprssions {"SELECT 1 expr1, 2 expr2;"}
                // Copy columns with current DS link {"SELECT *", "SELECT tbl.*", "SELECT column"}
                if (column.IsSourceColumn)
                {
                    if (column.ColumnName == null)
                    {
                        return;
                    }
                    if (column.ColumnName.Equals("*"))
                    {
                        // Example "SELECT * FROM Person" || CREATE VIEW [V] AS SELECT * FROM [Person]"
                        if (column.Parent != null)
                        {
                            aliasDep.Columns.AddRange(column.Parent.Columns.Data);
                        }
                    }
                    else
                    {
                        // SELECT* 
                        //FROM(
                        //SELECT 1 Id, 'Name' Name, 2 Value
                        //) X(cCol1, cCol2).
                        aliasDep.AddColumn(column.ColumnName);
                    }
                    column.Parent = aliasDep;
                }
            }
        }

        /// <summary>
        /// Opens a level and walks FROM. Only the first target is matched to a FROM source by name
        /// or alias; if none matches, it is added as a new source. The WHERE condition is then
        /// walked, and the target is reported unless its token is the name token of the chosen
        /// source. Without FROM, the first object name is the target and is reported.
        /// </summary>
        private DataSourceArray FindDependencyInDelete(NonterminalToken deleteStatement)
        {
            long currentLevel = ++m_selectLevel;
            AddLevel();

            var result = new DataSourceArray();
            var destinationTable = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement,
                                                                                (int) SyntaxToken.deleteSpecification,
                                                                                false);
            DataSource deletedDependency = null;

            var fromClause = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, (int)SyntaxToken.dmlFromClause, false);

            if (fromClause != null)
            {
                var tempColumns1 = new List<ParsedColumn>();
                result.AddRange(FindDependencyInFrom(fromClause));
                ArrangeColumns(tempColumns1);
                if (destinationTable != null)
                {
                    foreach (var tableDep in FindDependencyInTableDestination(destinationTable))
                    {
                        deletedDependency = FindByAlias(result, tableDep, currentLevel);
                        if (deletedDependency != null)
                        {
                            break;
                        }
                        tableDep.Level = currentLevel;
                        deletedDependency = tableDep;
                        AddDataSource(result.Add(tableDep));
                        break;
                    }
                }

                tempColumns1 = new List<ParsedColumn>();
                // The search condition is looked up under the DML FROM node.
                FindDependencyInWhere(fromClause, ref tempColumns1);
                ArrangeColumns(tempColumns1);
                if (destinationTable != null)
                {
                    var tableObject =
                        destinationTable.FindToken(
                            new[] {(int) SyntaxToken.objectName}, new[] {(int) SyntaxToken.qualifiedObjectName},
                            new[] {(int) SyntaxToken.objectName});

                    bool externalTable = deletedDependency != null && tableObject == deletedDependency.NameToken;

                    if (tableObject != null && !externalTable)
                    {
                        ProcessObjectFound(tableObject);
                    }
                }
            }
            else if (destinationTable != null)
            {
                foreach (var tableDep in FindAllObjectName(destinationTable))
                {
                    result.Add(tableDep);
                    deletedDependency = tableDep;
                    ProcessObjectFound(tableDep.NameToken);
                    break;
                }
            }

            var outputClause =
                (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, (int) SyntaxToken.outputClause, false);
            if (outputClause != null)
            {
                var tempColumns1 = new List<ParsedColumn>();
                FindDependencyInOutput(outputClause, deletedDependency, ref tempColumns1);
                ArrangeColumns(tempColumns1);
            }
            var topClausePrefix = (NonterminalToken)ParsedTreeHelper.FindToken(
                deleteStatement, (int) SyntaxToken.topClausePrefix, false);
            if (topClausePrefix != null)
            {
                var tempColumns1 = new List<ParsedColumn>();
                ProcessTopClause(topClausePrefix, ref tempColumns1);
            }
            InitializeDataSources(result);
            CheckDataSources(result, deleteStatement);
            m_selectLevel--;
            RemoveLevel((int)currentLevel);

            return result;
        }

        /// <summary>
        /// With prefix sources present the checked initializer is used; alias-only sources are
        /// never initialized.
        /// </summary>
        private void InitializeDataSource(DataSource dataSource)
        {
            if (!dataSource.IsAliasSource)
            {
                if (m_columnsPrefixDataSources.Count > 0)
                {
                    m_source.InitObjectNameWithCheck(dataSource);
                }
                else
                {
                    m_source.InitObjectName(dataSource);
                }
            }
        }

        /// <summary>
        /// Resolves the alias candidate first. An Equal source is returned and moved to currLevel.
        /// For a fully unqualified name, a source at currLevel with a matching alias is returned as
        /// it is.
        /// </summary>
        private DataSource FindByAlias(IEnumerable<DataSource> dataSources, DataSource alias, long currLevel)
        {
            InitializeDataSource(alias);

            bool noName = string.IsNullOrEmpty(alias.SchemaName)
                          && string.IsNullOrEmpty(alias.DatabaseName)
                          && string.IsNullOrEmpty(alias.ServerName);

            foreach (var ds in dataSources)
            {
                if (ds.Equals(alias))
                {
                    ds.Level = currLevel;
                    return ds;
                }
                if (noName
                    && ds.Level == currLevel)
                {
                    foreach (var dsAlias in ds.Aliases)
                    {
                        if (m_source.EqualsString(alias.Name, dsAlias))
                        {
                            return ds;
                        }
                    }
                }
            }
            return null;
        }

        private DataSourceArray FindAllObjectName(NonterminalToken root)
        {
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.objectName);
            var result = new DataSourceArray();
            foreach (var objectName in
                ParsedTreeHelper.FindTokens(root, arrayOfSymboles, null, arrayOfSymboles))
            {
                result.Add(new DataSource(objectName, m_source));
            }
            return result;
        }

        /// <summary>
        /// $ACTION columns are dropped. Columns prefixed INSERTED or DELETED are bound to the main
        /// target, or dropped when there is none, and the rest are returned for arranging. An INTO
        /// target gets its listed columns bound and is passed to the temp-source event. The
        /// returned array is always empty.
        /// </summary>
        private DataSourceArray FindDependencyInOutput(
            NonterminalToken outputClause, DataSource mainDep, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            var outputDmlList = ParsedTreeHelper.FindToken(outputClause, (int) SyntaxToken.outputDmlList, false) as NonterminalToken;
            if (outputDmlList != null)
            {
                var arrayOfSymboles = new List<int>();
                arrayOfSymboles.Add((int) SyntaxToken.outputDmlList);
                arrayOfSymboles.Add((int) SyntaxToken.outputDmlListElem);
                var expressions = ParsedTreeHelper.FindTokens(
                    outputDmlList, (int) SyntaxToken.expression, arrayOfSymboles, null);

                foreach (NonterminalToken expression in expressions)
                {
                    var tempColumns2 = new List<ParsedColumn>();
                    FindDependencyInExpression(expression, true, false, false, ref tempColumns2);
                    foreach (var column in tempColumns2)
                    {
                        if (!String.Equals(column.ColumnName, ACTION_COLUMN_NAME, StringComparison.OrdinalIgnoreCase))
                        {
                            if (column.ParentName != null)
                            {
                                if (String.Equals(column.ParentName.Name, INSERTED_DATASOURCE,
                                                  StringComparison.OrdinalIgnoreCase)
                                    || String.Equals(column.ParentName.Name, DELETED_DATASOURCE,
                                                     StringComparison.OrdinalIgnoreCase))
                                {
                                    if (mainDep != null)
                                    {
                                        AddColumn(mainDep, column);
                                    }
                                    continue;
                                }
                            }
                            columns.Add(column);
                        }
                    }
                }
            }

            DataSource intoDs = null;
            var whereToken = outputClause.FindTokenNonRecursive((int) SyntaxToken.qualifiedObjectName);
            if (whereToken != null)
            {
                whereToken = whereToken.AsNonterminal.FindTokenNonRecursive((int) SyntaxToken.objectName);
                if (whereToken != null)
                {
                    intoDs = new DataSource(whereToken, m_source);
                }
            }

            if (intoDs != null)
            {
                var columnNameList = outputClause.FindTokenNonRecursive((int)SyntaxToken.columnNameList);
                if (columnNameList != null)
                {
                    var enterSymbols = new List<int> { (int)SyntaxToken.columnNameList };
                    var columnTokens = ParsedTreeHelper.FindTokens(columnNameList.AsNonterminal, (int)SyntaxToken.objectName, enterSymbols, null);
                    foreach (var columnToken in columnTokens)
                    {
                        AddColumn(intoDs, new ParsedColumn(columnToken, m_source));
                    }
                }
                ProcessTempDataSource(intoDs);
            }

            return result;
        }

        /// <summary>
        /// Works like DELETE. When FROM is present, a target whose text equals an alias of a FROM
        /// source is built as an alias source. It is reused when FindByAlias finds a source whose
        /// display name matches. The SET list is arranged with no main target.
        /// </summary>
        private DataSourceArray FindDependencyInUpdate(NonterminalToken updateStatement)
        {
            long currentLevel = ++m_selectLevel;
            AddLevel();
            var ds = new DataSourceArray();
            var destinationTable = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SyntaxToken.deleteSpecification, false);
            DataSource deletedDependency = null;

            var fromClause = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SyntaxToken.dmlFromClause, false);
            if (fromClause != null)
            {
                var columns = new List<ParsedColumn>();
                ds.AddRange(FindDependencyInFrom(fromClause));
                ArrangeColumns(columns);
                if (destinationTable != null)
                {
                    foreach (var tableDS in FindDependencyInTableDestination(destinationTable, ds))
                    {
                        deletedDependency = FindByAlias(ds, tableDS, currentLevel);
                        if (deletedDependency != null && m_source.EqualsString(GetDataSourceName(deletedDependency), tableDS.Name))
                        {
                            break;
                        }
                        tableDS.Level = currentLevel;
                        AddDataSource(ds.Add(tableDS));
                        break;
                    }
                }

                columns = new List<ParsedColumn>();
                FindDependencyInWhere(fromClause, ref columns);
                ArrangeColumns(columns);
                if (destinationTable != null)
                {
                    Token token;
                    // The reported token is the matched source's name token when one was found,
                    // otherwise the target's own object name.
                    if (deletedDependency != null)
                    {
                        token = deletedDependency.NameToken;
                    }
                    else
                    {
                        token = destinationTable.FindToken(new[] { (int)SyntaxToken.objectName }, new[] { (int)SyntaxToken.qualifiedObjectName }, new[] { (int)SyntaxToken.objectName });
                    }
                    if (token != null)
                    {
                        ProcessObjectFound(token);
                    }
                }
            }
            else if (destinationTable != null)
            {
                // Without FROM, ds is still empty, so FindByAlias finds nothing and the target is
                // always added.
                foreach (var tableDS in FindDependencyInTableDestination(destinationTable))
                {
                    deletedDependency = FindByAlias(ds, tableDS, currentLevel);
                    if (deletedDependency != null && m_source.EqualsString(GetDataSourceName(deletedDependency), tableDS.Name))
                    {
                        break;
                    }
                    tableDS.Level = currentLevel;
                    AddDataSource(ds.Add(tableDS));
                    break;
                }
            }

            var updateSetList = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SyntaxToken.updateSetList, false);
            if (updateSetList != null)
            {
                var columns = new List<ParsedColumn>();
                FindDependecyInUpdateSetList(updateSetList, null, ref columns);
                ArrangeColumns(columns);
            }

            var outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SyntaxToken.outputClause, false);
            if (outputClause != null)
            {
                var columns = new List<ParsedColumn>();
                FindDependencyInOutput(outputClause, deletedDependency, ref columns);
                ArrangeColumns(columns);
            }
            var topClausePrefix = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SyntaxToken.topClausePrefix, false);
            if (topClausePrefix != null)
            {
                var columns = new List<ParsedColumn>();
                ProcessTopClause(topClausePrefix, ref columns);
            }

            InitializeDataSources(ds);
            CheckDataSources(ds, updateStatement);
            m_selectLevel--;
            RemoveLevel((int)currentLevel);

            return ds;
        }

        /// <summary>
        /// The first name decides: a variable becomes a source named by its text, and an object
        /// name becomes a source built from the token.
        /// </summary>
        private DataSourceArray FindDependencyInTableDestination(NonterminalToken tableDestination)
        {
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.objectName);
            arrayOfSymboles.Add((int)SyntaxToken.SuiteRef);

            var names = ParsedTreeHelper.FindTokens(tableDestination, arrayOfSymboles, null, arrayOfSymboles);
            DataSourceArray result = new DataSourceArray();
            if (names.Count > 0)
            {
                switch (names[0].Symbol.Index)
                {
                    case (int)SyntaxToken.SuiteRef:
                        {
                            var destination = new DataSource(names[0].Text, m_source);
                            result.Add(destination);
                            break;
                        }
                    case (int)SyntaxToken.objectName:
                        var tableDestination_is_View = new DataSource(names[0], m_source);
                        result.Add(tableDestination_is_View);
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the overload above, except that an object name equal to an alias of one of the
        /// given sources is created as an alias source.
        /// </summary>
        private DataSourceArray FindDependencyInTableDestination(NonterminalToken tableDestination, DataSourceArray ds1)
        {
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.objectName);
            arrayOfSymboles.Add((int)SyntaxToken.SuiteRef);

            var names = ParsedTreeHelper.FindTokens(tableDestination, arrayOfSymboles, null, arrayOfSymboles);
            DataSourceArray result = new DataSourceArray();
            if (names.Count > 0)
            {
                switch (names[0].Symbol.Index)
                {
                    case (int)SyntaxToken.SuiteRef:
                        {
                            var destination = new DataSource(names[0].Text, m_source);
                            result.Add(destination);
                            break;
                        }
                    case (int)SyntaxToken.objectName:
                        var tableDestination_is_View = false;
                        for (int i = 0; i < ds1.Count; i++)
                        {
                            foreach (var name in ds1[i].Aliases)
                            {
                                if (names[0].Text == name)
                                    tableDestination_is_View = true;
                            }
                        }
                        var _tableDestination_is_View = new DataSource(names[0], tableDestination_is_View, m_source);
                        result.Add(_tableDestination_is_View);
                        break;
                }
            }
            return result;
        }

        private DataSourceArray FindDependecyInUpdateSetList(
            NonterminalToken updateSetList, DataSource mainDep, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.updateSetList);

            foreach (
                var updateSetItem in
                    ParsedTreeHelper.FindTokens(
                        updateSetList, (int) SyntaxToken.updateSetItem, arrayOfSymboles, null))
            {
                FindDependecyInUpdateSetItem((NonterminalToken)updateSetItem, mainDep, ref columns);
            }

            return result;
        }

        /// <summary>
        /// A leading qualified name is the assigned column: it is taken whole when its first child
        /// is an object name, otherwise the first object name is used. With a main target the
        /// column is bound to it right away. Each right-hand expression adds its columns.
        /// </summary>
        private DataSourceArray FindDependecyInUpdateSetItem(
            NonterminalToken updateSetItem, DataSource mainDep, ref List<ParsedColumn> columns)
        {
            var result = new DataSourceArray();
            Token tempColumn = null;
            Token column = ParsedTreeHelper.GetFirstChildSkipComments(updateSetItem);

            switch (column.Symbol.Index)
            {
                case (int)SyntaxToken.qualifiedObjectName:
                    if (column.AsNonterminal.Tokens[0].Symbol.Index == (int)SyntaxToken.objectName)
                    {
                        tempColumn = column;
                    }
                    else
                    {
                        tempColumn = ParsedTreeHelper.FindToken(updateSetItem, (int)SyntaxToken.objectName, false);
                    }
                    break;
            }

            if (tempColumn != null)
            {
                var parsedColumn = new ParsedColumn(tempColumn, m_source);
                if (mainDep != null)
                {
                    AddColumn(mainDep, parsedColumn);
                    columns.Add(parsedColumn);
                }
                else
                {
                    columns.Add(parsedColumn);
                }
            }

            var arrayOfSymboles = new List<int>();
            arrayOfSymboles.Add((int)SyntaxToken.expression);

            var expressions = ParsedTreeHelper.FindTokens(
                    updateSetItem, arrayOfSymboles, null, arrayOfSymboles);
            foreach (var expression in expressions)
            {
                if (expression.Symbol.Index == (int)SyntaxToken.expression)
                {
                    var tempColumns1 = new List<ParsedColumn>();
                    FindDependencyInExpression(
                        (NonterminalToken)expression, true, false, false, ref tempColumns1);
                    columns.AddRange(tempColumns1);
                }
            }
            return result;
        }

        /// <summary>
        /// Opens a level and registers the target. A name with an alias takes the alias, and an
        /// alias alone becomes an alias-only source. Then the USING source, the ON condition, each
        /// WHEN clause, OUTPUT and TOP are walked in that order. INSERT column lists are bound to
        /// the target. Only the innermost level is popped at the end.
        /// </summary>
        private DataSourceArray FindDependencyInMerge(NonterminalToken root)
        {
            var result = new DataSourceArray();
            long currentLevel = ++m_selectLevel;
            AddLevel();
            var mergeInto =
                (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SyntaxToken.mergeInto, false);

            DataSource destination = null;
            if (mergeInto != null)
            {
                Token nameToken = ParsedTreeHelper.FindToken(mergeInto, (int)SyntaxToken.qualifiedObjectName, false);
                if (nameToken != null)
                {
                    destination = new DataSource(nameToken, m_source);
                    destination.Level = currentLevel;
                }
                var tableAlias = (NonterminalToken)ParsedTreeHelper.FindToken(mergeInto, (int)SyntaxToken.tableAlias, false);
                if (tableAlias != null)
                {
                    var alias = GetAliasString(tableAlias);
                    if (destination == null)
                    {
                        destination = GetInternalDependencyByAlias(tableAlias);
                        destination.Level = currentLevel;
                    }
                    destination.AddAlias(alias);
                }
                destination = result.Add(destination);
                AddDataSource(destination);
            }
            var tempColumns1 = new List<ParsedColumn>();
            var usingToken = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SyntaxToken.tableSource, false);

            FindDependencyInTableSource(usingToken, ref tempColumns1);
            ArrangeColumns(tempColumns1);

            var searchConditionToken = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SyntaxToken.searchCondition, false);
            if (searchConditionToken != null)
            {
                tempColumns1 = new List<ParsedColumn>();
                FindDependencyInSearchCondition(searchConditionToken, ref tempColumns1);
                ArrangeColumns(tempColumns1);
            }

            NonterminalToken whenClauseList = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SyntaxToken.whenClauseList, false);
            if (whenClauseList != null)
            {
                var arrayOfSymboles = new List<int>();
                arrayOfSymboles.Add((int)SyntaxToken.whenClause);
                var arrayOfSymboles2 = new List<int>();
                arrayOfSymboles2.Add((int)SyntaxToken.whenClauseList);

                foreach (
                    NonterminalToken whenClause in
                        ParsedTreeHelper.FindTokens(
                            whenClauseList, arrayOfSymboles, arrayOfSymboles2, null))
                {
                    for (int index = 0; index < whenClause.Tokens.Length; index++)
                    {
                        var token = whenClause.Tokens[index] as NonterminalToken;
                        switch (whenClause.Tokens[index].Symbol.Index)
                        {
                            case (int)SyntaxToken.searchCondition:
                                {
                                    tempColumns1 = new List<ParsedColumn>();
                                    FindDependencyInSearchCondition(token, ref tempColumns1);
                                    ArrangeColumns(tempColumns1);
                                    break;
                                }
                            case (int)SyntaxToken.updateClause:
                                {
                                    NonterminalToken updateColumns =
                                        (NonterminalToken)ParsedTreeHelper.FindToken(token, (int)SyntaxToken.updateSetList, false);
                                    if (updateColumns != null)
                                    {
                                        tempColumns1 = new List<ParsedColumn>();
                                        FindDependecyInUpdateSetList(updateColumns, destination, ref tempColumns1);
                                        ArrangeColumns(tempColumns1);
                                    }
                                    break;
                                }
                            case (int)SyntaxToken.insertClause:
                                {
                                    var name = ParsedTreeHelper.FindToken(token, (int)SyntaxToken.columnNameList, false);
                                    if (name != null
                                      && destination != null)
                                    {
                                        var columnsOfObjectNames = new List<int>();
                                        columnsOfObjectNames.Add((int)SyntaxToken.objectName);

                                        var columnNames = ParsedTreeHelper.FindTokens(
                                                name.AsNonterminal,
                                                columnsOfObjectNames,
                                                null, columnsOfObjectNames);
                                        foreach (var columnName in columnNames)
                                        {
                                            AddColumn(destination, new ParsedColumn(columnName, m_source));
                                        }
                                    }

                                    NonterminalToken valuesToken =
                                        ParsedTreeHelper.FindToken(token, (int)SyntaxToken.valueParams, false) as NonterminalToken;
                                    if (valuesToken != null)
                                    {
                                        tempColumns1 = new List<ParsedColumn>();
                                        ProcessInsertValues(valuesToken, ref tempColumns1);
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            var outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SyntaxToken.outputClause, false);
            if (outputClause != null)
            {
                tempColumns1 = new List<ParsedColumn>();
                FindDependencyInOutput(outputClause, destination, ref tempColumns1);
                ArrangeColumns(tempColumns1);
            }
            var topClausePrefix = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SyntaxToken.topClausePrefix, false);
            if (topClausePrefix != null)
            {
                tempColumns1 = new List<ParsedColumn>();
                ProcessTopClause(topClausePrefix, ref tempColumns1);
            }
            InitializeDataSources(result);
            CheckDataSources(result, root);
            m_selectLevel--;
            RemoveLevel();
            return result;
        }

        /// <summary>
        /// Opens no level. The last target found is bound to the listed columns and passed to the
        /// temp-source event. VALUES, a subquery or EXEC is then walked, along with any OUTPUT
        /// inside the values node.
        /// </summary>
        private DataSourceArray FindDependencyInInsert(NonterminalToken insertStatement)
        {
            var result = new DataSourceArray();
            var insertDestination =
                (NonterminalToken)ParsedTreeHelper.FindToken(insertStatement,
                                                             (int) SyntaxToken.deleteSpecification, false);
            DataSource destinationTable = null;
            if (insertDestination != null)
            {
                foreach (var tableDependency in FindDependencyInTableDestination(insertDestination))
                {
                    result.Add(tableDependency);
                    destinationTable = tableDependency;
                }
            }

            var enterSymbols = new List<int>();
            enterSymbols.Add((int)SyntaxToken.insertValues);
            enterSymbols.Add((int)SyntaxToken.insert_withDefault);
            var columnsAndSources = ParsedTreeHelper.FindTokens(insertStatement, (int)SyntaxToken.insertColumnsAndSource, enterSymbols, null);
            foreach (var columnsAndSource in columnsAndSources)
            {
                var nameSymbols = new List<int> { (int)SyntaxToken.objectName };
                var columnTokens = ParsedTreeHelper.FindTokens(columnsAndSource.AsNonterminal, nameSymbols, null, nameSymbols);
                foreach (var columnToken in columnTokens)
                {
                    AddColumn(destinationTable, new ParsedColumn(columnToken, m_source));
                }
            }
            ProcessTempDataSource(destinationTable);

            var insertValues = (NonterminalToken)ParsedTreeHelper.FindToken(insertStatement, (int)SyntaxToken.insertValues, false);
            if (insertValues != null)
            {
                ProcessValues(insertValues);
                var outputClause =
                    (NonterminalToken)ParsedTreeHelper.FindToken(insertValues, (int)SyntaxToken.outputClause, false);

                if (outputClause != null)
                {
                    var columns = new List<ParsedColumn>();
                    FindDependencyInOutput(outputClause, destinationTable, ref columns);
                    ArrangeColumns(columns);
                }
            }

            InitializeDataSources(result);
            CheckDataSources(result, insertStatement);
            return result;
        }

        /// <summary>
        /// Only one form is handled: a subquery first, else an EXEC statement, else plain value
        /// rows.
        /// </summary>
        private void ProcessValues(NonterminalToken values)
        {
            var rowValues = (NonterminalToken)ParsedTreeHelper.FindToken(
                                                  values, (int) SyntaxToken.rowValues, false);
            if (rowValues != null)
            {
                NonterminalToken queryExpression = (NonterminalToken)ParsedTreeHelper.FindToken(rowValues, (int)SyntaxToken.queryExpression, false);
                if (queryExpression != null)
                {
                    var columns = new List<ParsedColumn>();
                    FindDependencyInQueryExpression(queryExpression,
                                                                 true, ref columns);
                    return;
                }
                NonterminalToken execStatement = (NonterminalToken)ParsedTreeHelper.FindToken(rowValues, (int)SyntaxToken.exec_Statement, false);
                if (execStatement != null)
                {
                    ProcessExecuteStatement(execStatement);
                    return;
                }
                var columns1 = new List<ParsedColumn>();
                ProcessInsertValues(rowValues, ref columns1);
            }
        }

        /// <summary>
        /// The procedure name is reported, and each parameter's expressions are walked for sources
        /// to report.
        /// </summary>
        private void ProcessExecuteStatement(NonterminalToken execStatement)
        {
            var ruleName = execStatement.FindToken(
                            new[] {(int) SyntaxToken.objectName}, new[] {(int) SyntaxToken.execStatement}, (int[]) null);
            if (ruleName != null)
            {
                ProcessObjectFound(ruleName);
            }

            var parameters = execStatement.FindTokens(
                                              new[] {(int) SyntaxToken.execParameters},
                                              new[]
                                                  {
                                                      (int) SyntaxToken.execParameters, (int) SyntaxToken.execStatement, (int) SyntaxToken.execOpt
                                                  },
                                              (int[]) null);
            foreach (NonterminalToken parameter in parameters)
            {
                ProcessExecuteParameters(parameter);
            }
        }

        private void ProcessExecuteParameters(NonterminalToken parameter)
        {
            foreach (NonterminalToken expression in parameter.FindTokens(
                new[] {(int) SyntaxToken.execVar}, (int[]) null, new[] {(int) SyntaxToken.execVar}))
            {
                var tempColumns = new List<ParsedColumn>();
                foreach (var dataSource in FindDependencyInExpression(
                    expression, false, false, false, ref tempColumns))
                {
                    ProcessObjectFound(dataSource.NameToken);
                }
            }
        }

        private void ProcessInsertValues(NonterminalToken insertValuesObject, ref List<ParsedColumn> columns)
        {
            var symbols = new List<int>();
            symbols.Add((int)SyntaxToken.values);
            symbols.Add((int)SyntaxToken.valueParams);
            symbols.Add((int)SyntaxToken.valuesParams);

            foreach (
                var expression in
                    ParsedTreeHelper.FindTokens(
                        insertValuesObject, (int) SyntaxToken.expression, symbols, null))
            {
                foreach (var dataSource in FindDependencyInExpression(
                    (NonterminalToken)expression, true, false, false,
                    ref columns))
                {
                    ProcessObjectFound(dataSource.NameToken);
                }
            }
        }

        /// <summary>
        /// The display name is the first alias, then the source's own name, then the resolved
        /// object's name, otherwise null.
        /// </summary>
        internal static string GetDataSourceName(DataSource ds)
        {
            if (ds.Aliases.Count > 0)
            {
                return ds.Aliases[0];
            }
            if (!string.IsNullOrEmpty(ds.Name))
            {
                return ds.Name;
            }
            if (ds.ObjRef != null)
            {
                return ds.ObjRef.Name;
            }
            return null;
        }

        private void FoundUnionStatement(long unionLevel)
        {
            if (FoundUnionStatementEvent != null)
            {
                FoundUnionStatementEvent(unionLevel + 1);
            }
        }

        private void ProcessOrderByUnionColumns(long level, List<ParsedColumn> selectColumns, List<KeyValuePair<Token, List<ParsedColumn>>> orderByColumns)
        {
            if (ProcessOrderByColumnsInUnionEvent != null)
            {
                ProcessOrderByColumnsInUnionEvent(level, selectColumns, orderByColumns);
            }
        }

        private void CheckOrderUnionColumns()
        {
            if (CheckOrderUnionColumnsEvent != null)
            {
                CheckOrderUnionColumnsEvent();
            }
        }

        private void CheckComputedColumns(List<ParsedColumn> orderColumns, List<ParsedColumn> computedColumns)
        {
            if (CheckComputedColumnsEvent != null)
            {
                CheckComputedColumnsEvent(orderColumns, computedColumns);
            }
        }

        private void CheckOrderByColumnsForSelectDistinct(List<ParsedColumn> selectColumns,
                                                          List<ParsedColumn> orderColumns)
        {
            if (CheckOrderByColumnsForSelectDistinctEvent != null)
            {
                CheckOrderByColumnsForSelectDistinctEvent(selectColumns, orderColumns);
            }
        }

        private void CheckGroupByListLinks(List<ParsedColumn> groupByColumns, Token groupToken)
        {
            if (CheckGroupByListLinksEvent != null)
            {
                CheckGroupByListLinksEvent(groupByColumns, groupToken);
            }
        }

        private void NotArrangeStarColumn(ParsedColumn column)
        {
            if (NotArrangeStarColumnEvent != null)
            {
                NotArrangeStarColumnEvent(column);
            }
        }

        private void NotArrangeColumn(ParsedColumn column)
        {
            if (NotArrangeColumnEvent != null)
            {
                NotArrangeColumnEvent(column);
            }
        }

        private void CheckOrderByNumberColumns(List<ParsedColumn> selectColumns, List<ParsedColumn> orderByColumns)
        {
            if (CheckOrderByNumberColumnsEvent != null)
            {
                CheckOrderByNumberColumnsEvent(selectColumns, orderByColumns);
            }
        }

        private void AddOrderByExpression(NonterminalToken expression, List<ParsedColumn> expressionColumns)
        {
            if (AddOrderByExpressionEvent != null)
            {
                AddOrderByExpressionEvent(expression, expressionColumns);
            }
        }

        private void CheckOrderByUniqueColumns(List<ParsedColumn> selectColumns)
        {
            if (CheckOrderByUniqueColumnsEvent != null)
            {
                CheckOrderByUniqueColumnsEvent(selectColumns);
            }
        }

        private void StartGroupByParsing()
        {
            if (startGroupByParsingEvent != null)
            {
                startGroupByParsingEvent();
            }
        }

        private void FinishGroupByParsing()
        {
            if (finishGroupByParsingEvent != null)
            {
                finishGroupByParsingEvent();
            }
        }

        private void CheckAggregateAndSubQuery(DataSource ds, Token dsToken)
        {
            if (CheckAggregateOrSubqueryInGroupByEvent != null)
            {
                CheckAggregateOrSubqueryInGroupByEvent(ds, dsToken);
            }
        }

        private void StartWhereParsing(long level)
        {
            if (startWhereParsingEvent != null)
            {
                startWhereParsingEvent(level);
            }
        }

        private void FinishWhereParsing(long level)
        {
            if (finishWhereParsingEvent != null)
            {
                finishWhereParsingEvent(level);
            }
        }

        private void StartJoinOnParsing()
        {
            if (startJoinOnParsingEvent != null)
            {
                startJoinOnParsingEvent();
            }
        }

        private void FinishJoinOnParsing()
        {
            if (finishJoinOnParsingEvent != null)
            {
                finishJoinOnParsingEvent();
            }
        }

        private void CheckOldJoin(List<ParsedColumn> joinExpressionColumns, Token expressionToken)
        {
            if (checkOldJoinEvent != null)
            {
                checkOldJoinEvent(joinExpressionColumns, expressionToken);
            }
        }

        /// <summary>
        /// CTE references, meaning Equal sources or names that are a CTE's alias, are removed
        /// before the sources are checked. The original array is passed on when no CTEs are
        /// registered.
        /// </summary>
        private void CheckDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            if (checkDataSourcesEvent != null)
            {
                var dsToCheck = dataSources;
                if (m_withStatementDatasources.Count > 0)
                {
                    dsToCheck = new DataSourceArray();
                    foreach (DataSource dependency in dataSources)
                    {
                        var addDs = true;
                        foreach (DataSource withDs in m_withStatementDatasources)
                        {
                            if (dependency.Equals(withDs)
                                || withDs.HasAlias(dependency.Name))
                            {
                                addDs = false;
                                break;
                            }
                        }
                        if (addDs)
                        {
                            dsToCheck.Add(dependency);
                        }
                    }
                }
                checkDataSourcesEvent(dsToCheck, querySpecification);
            }
        }

        private void ProcessObjectFound(Token nameToken)
        {
            if (onObjectFoundEvent != null)
            {
                onObjectFoundEvent(nameToken);
            }
        }

        private void ProcessCheckAlias(Token nameToken)
        {
            if (checkAliasNameEvent != null)
            {
                checkAliasNameEvent(nameToken);
            }
        }

        private void OnRemoveDsLevel(int levelNumber, List<DataSource> dataSources)
        {
            if (m_onRemoveDataSourceLevelEvent != null)
            {
                m_onRemoveDataSourceLevelEvent(levelNumber, dataSources);
            }
        }

        private void OnAddDsLevel(int levelNumber)
        {
            if (m_onAddDataSourceLevelEvent != null)
            {
                m_onAddDataSourceLevelEvent(levelNumber);
            }
        }

        private void OnRemoveDs(DataSource ds, int levelNumber)
        {
            if (m_onRemoveDataSourceEvent != null)
            {
                m_onRemoveDataSourceEvent(ds, levelNumber);
            }
        }

        private void ProcessTempDataSource(DataSource dataSource)
        {
            if (processTempDs != null)
            {
                processTempDs(dataSource);
            }
        }
    }
}
