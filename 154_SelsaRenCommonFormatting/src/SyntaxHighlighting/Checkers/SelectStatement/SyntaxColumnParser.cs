/*
 * Walks a parsed T-SQL statement tree (query expressions, common table expressions, INSERT,
 * UPDATE, DELETE and MERGE) to find the data sources each query level exposes and to link every
 * referenced column to the data source it belongs to. Data sources sit in a stack of numbered
 * levels in m_collector, which grows with AddLevel as subqueries nest and shrinks with
 * RemoveLevel, kept in step with the m_selectLevel counter. Column resolution reads these levels
 * innermost first, and during FROM, JOIN and PIVOT parsing the m_minLevel stack narrows which
 * levels are visible. Results reach the caller through delegate hooks rather than return values:
 * resolved, unresolved and disallowed columns, found objects, level changes and clause checks.
 * ProcessColumns is the entry point; the Find* methods recurse through the tree, register data
 * sources first, then call ArrangeColumn or ArrangeColumns so each column is matched against
 * sources that are already known.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Settings;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
    /// <summary>
    /// An instance carries the state for parsing one statement tree: the level stack, the
    /// minimum-level stack, the select-level counter and the hooks. Fields marked s_ are static and
    /// are shared by every instance.
    /// </summary>
    internal class SyntaxColumnParser
    {
        #region Fields

        /// <summary>
        /// Name of the OUTPUT pseudo-column that FindDependencyInOutput skips, compared ordinal and
        /// case-insensitively, so it is never attached to a data source or returned as a column.
        /// </summary>
        private const string ACTION_COLUMN_NAME = "$ACTION";
        internal const SqlTypes COLUMN_PARENT_TYPE = SqlTypes.ObjectWithColumns;
        /// <summary>
        /// Prefix that FindDependencyInOutput maps to the statement's target table instead of
        /// resolving it as a normal data source.
        /// </summary>
        private const string DELETED_DATASOURCE = "DELETED";
        /// <summary>
        /// Like DELETED_DATASOURCE, an OUTPUT column qualified with this prefix is attached to the
        /// DML target, or dropped when no target is known.
        /// </summary>
        private const string INSERTED_DATASOURCE = "INSERTED";

        /// <summary>
        /// Invariant-culture, case-insensitive comparer used for the BinarySearch lookups;
        /// BinarySearch only gives correct answers when the searched list is sorted with this same
        /// comparer.
        /// </summary>
        private static readonly StringComparer s_caseInsensitiveComparer = StringComparer.Create(CultureInfo.InvariantCulture, true);
        /// <summary>
        /// Cache of metadata helpers keyed by database name, filled in FindDependencyInExpression
        /// the first time an expression names another database, so each database gets at most one
        /// helper for the whole process.
        /// </summary>
        private static readonly Dictionary<string, SelsaRen.Common.Formatting.Refactoring.Helpers.MetadataHelper> s_helpers;
        /// <summary>
        /// Searched by IsInternalVariable with BinarySearch, so any entries must be kept sorted by
        /// s_caseInsensitiveComparer.
        /// </summary>
        private static readonly List<string> s_internalVariable = new List<string>();
        /// <summary>
        /// Scripting object loaded for the most recently referenced other database; shared by all
        /// instances and rebuilt only when a different database name is met.
        /// </summary>
        private static SelsaRen.Common.Scripting.Scripting s_scripting;
        /// <summary>
        /// Searched by IsTableHint with BinarySearch under the same sorting rule as
        /// s_internalVariable.
        /// </summary>
        private static readonly List<string> s_tableHints = new List<string>();
        /// <summary>
        /// Snapshots of a level's data sources made before the right side of an APPLY is parsed,
        /// keyed by the select level at which they were taken; ApplyDataSources exposes them to
        /// column resolution.
        /// </summary>
        private readonly List<KeyValuePair<int, List<DataSource>>> m_applyDataSources = new List<KeyValuePair<int, List<DataSource>>>();
        /// <summary>
        /// The level stack: each entry's key is its 1-based level number and its value the data
        /// sources registered at that level; index i holds level i + 1.
        /// </summary>
        private readonly List<KeyValuePair<int, List<DataSource>>> m_collector = new List<KeyValuePair<int, List<DataSource>>>();
        /// <summary>
        /// Extra data sources supplied from outside the statement (through the constructor or
        /// AddColColPrefixDataSource); unqualified names in FROM are matched against them, and
        /// their presence switches InitializeDataSource to the checked initialisation.
        /// </summary>
        private readonly DataSourceArray m_columnsPrefixDataSources = new DataSourceArray();
        /// <summary>
        /// Schema name handed to RefactorHelper.InitializeObjectName when data sources are
        /// initialised.
        /// </summary>
        private readonly string m_defaultSchemaName;
        /// <summary>
        /// Functions whose first argument is skipped by FindDependencyInExprParameters, so that
        /// argument is not turned into a column.
        /// </summary>
        private readonly List<string> m_dateTimeFunciton = new List<string> { "DATEADD", "DATEDIFF", "DATENAME", "DATEPART" };
        /// <summary>
        /// Only peeked in FindDependencyInSelectItem while it holds entries.
        /// </summary>
        private readonly Stack<DataSource> m_internalDeps = new Stack<DataSource>();
        /// <summary>
        /// Stack of minimum visible levels pushed by SetMinUseLevel and popped by BreakMinUseLevel;
        /// the last entry limits which levels GetDataSourcesForArrangeColumn returns.
        /// </summary>
        private readonly List<int> m_minLevel = new List<int>();
        /// <summary>
        /// Metadata source used for name comparison (EqualsString), object initialisation and
        /// server-version checks throughout the parser.
        /// </summary>
        private readonly SelsaRen.Common.Formatting.Refactoring.Helpers.MetadataHelper m_source;
        /// <summary>
        /// Time and date function names; a disallowed column whose ParentColumn equals one of these
        /// (ordinal, ignoring case) is not reported, and a function with one of these names may
        /// yield a synthetic column.
        /// </summary>
        private readonly List<string> m_timeDate = new List<string> { "SYSDATETIME", "SYSDATETIMEOFFSET", "SYSUTCDATETIME", "CURRENT_TIMESTAMP", "GETDATE", "GETUTCDATE" };
        /// <summary>
        /// Data sources created for common table expressions; they take part in name matching for
        /// table sources, supply columns to column-less data sources and are filtered out before
        /// CheckDataSourcesEvent. Entries build up for the life of the parser.
        /// </summary>
        private readonly DataSourceArray m_withStatementDatasources = new DataSourceArray();
        /// <summary>
        /// The hooks from here down are assigned through the Set* methods or write-only properties;
        /// each raiser checks for null, so a hook left unset is simply skipped.
        /// </summary>
        private CheckOldJoinHandler checkOldJoinEvent;
        private FinishGroupByParsingHandler finishGroupByParsingEvent;
        private FinishJoinOnParsingHandler finishJoinOnParsingEvent;
        private FinishWhereParsingHandler finishWhereParsingEvent;
        /// <summary>
        /// Counter that makes each CHANGETABLE data source name distinct; post-incremented on every
        /// use.
        /// </summary>
        private int m_changeTableId;
        private OnAddDataSourceLevelHandler m_onAddDataSourceLevelEvent;
        private OnRemoveDataSourceHandler m_onRemoveDataSourceEvent;
        private OnRemoveDataSourceLevelHandler m_onRemoveDataSourceLevelEvent;
        /// <summary>
        /// Statement token passed to ProcessColumnEvent as the first argument; set by
        /// ProcessColumns before any walking starts.
        /// </summary>
        private NonterminalToken m_rootToken;
        /// <summary>
        /// Current query nesting depth; incremented on entry to each subquery or DML statement and
        /// decremented on exit, and copied into the Level of new data sources and the SelectLevel
        /// of new columns.
        /// </summary>
        private long m_selectLevel;
        /// <summary>
        /// True while no minimum level limits resolution; SetMinUseLevel clears it and
        /// BreakMinUseLevel sets it back once the m_minLevel stack is empty.
        /// </summary>
        private bool m_usedAllLevel = true;
        /// <summary>
        /// Source of ids for ValueColumn objects, read through ValueColumnId.
        /// </summary>
        private int m_valueColumnId;

        /// <summary>
        /// Target of the write-only ProcessNonAllowedColumnEvent property, raised through
        /// OnNonAllowedColumnProcess for columns that fail ValidAddColumn.
        /// </summary>
        private NonAllowedColumnHandler processNonAllowedColumnEvent;
        //  !- Processing of yet not processed ds, for example "UPDATE #tmp..." - !\\
        //  !- In this case "#tmp" is not processed ds, so we can process it in parser -!\\
        private ProcessTempDsHandler processTempDs;
        private StartGroupByParsingHandler startGroupByParsingEvent;
        private StartJoinOnParsingHandler startJoinOnParsingEvent;
        private StartWhereParsingHandler startWhereParsingEvent;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates the shared helper cache once per process, before the first instance exists.
        /// </summary>
        static SyntaxColumnParser()
        {
            // Keys use the default, case-sensitive string comparer, so database names that differ
            // only in case get separate cache entries.
            s_helpers = new Dictionary<string, SelsaRen.Common.Formatting.Refactoring.Helpers.MetadataHelper>();
        }
        /// <summary>
        /// The extra data sources are pushed onto m_columnsPrefixDataSources in enumeration order;
        /// additionalDs must not be null, since foreach over null throws.
        /// </summary>
        public SyntaxColumnParser(SelsaRen.Common.Formatting.Refactoring.Helpers.MetadataHelper source, IEnumerable<DataSource> additionalDs, string defaultSchemaName)
        {
            // Stored before AddColPrefixDataSource runs, though adding prefix sources does not
            // read it.
            m_source = source;
            m_defaultSchemaName = defaultSchemaName;
            foreach (var ds in additionalDs)
                AddColPrefixDataSource(ds);
        }
        #endregion Constructors

        #region Delegates

        /// <summary>
        /// Receives each ORDER BY expression token with the columns found in it; raised only when
        /// the ORDER BY belongs to a select list.
        /// </summary>
        internal delegate void AddOrderByExpressionHandler(NonterminalToken expression, List<ParsedColumn> expressionColumns);
        internal delegate void CheckAggregateOrSubqueryInGroupByHandler(DataSource ds, Token dsToken);
        internal delegate void CheckAliasNameHandler(Token nameToken);
        internal delegate void CheckComputedColumnsHandler(List<ParsedColumn> orderColumns, List<ParsedColumn> computedColumns);
        internal delegate void CheckDataSourcesHandler(DataSourceArray dataSources, Token querySpecification);
        internal delegate void CheckGroupByListLinksHandler(List<ParsedColumn> groupByColumns, Token groupToken);
        /// <summary>
        /// Raised for each side of a subquery comparison predicate with the columns found on that
        /// side.
        /// </summary>
        internal delegate void CheckOldJoinHandler(List<ParsedColumn> joinExpressionColumns, Token expressionToken);
        internal delegate void CheckOrderByColumnsForSelectDistinctHandler(List<ParsedColumn> selectColumns, List<ParsedColumn> orderColumns);
        internal delegate void CheckOrderByNumberColumnsHandler(List<ParsedColumn> selectColumns, List<ParsedColumn> orderByColumns);
        internal delegate void CheckOrderByUniqueColumnsHandler(List<ParsedColumn> selectColumns);
        internal delegate void CheckOrderUnionColumnsHandler();
        internal delegate void FinishGroupByParsingHandler();
        internal delegate void FinishJoinOnParsingHandler();
        /// <summary>
        /// Receives the select level whose WHERE clause has just been parsed, the same value
        /// earlier passed to StartWhereParsingHandler.
        /// </summary>
        internal delegate void FinishWhereParsingHandler(long level);
        /// <summary>
        /// Receives the select level plus one, which is the level that the union's branch queries
        /// will occupy.
        /// </summary>
        internal delegate void FoundUnionStatementHandler(long level);
        internal delegate void GetSelectColumnsHandler(Token selectStatement, List<ParsedColumn> selectColumns);
        internal delegate void NonAllowedColumnHandler(ParsedColumn column);
        internal delegate void NotArrangeColumnHandler(ParsedColumn column);
        internal delegate void NotArrangeStarColumnHandler(ParsedColumn column);
        /// <summary>
        /// Receives the new 1-based level count right after a level is pushed.
        /// </summary>
        internal delegate void OnAddDataSourceLevelHandler(int levelNumber);
        internal delegate void OnObjectFoundHandler(Token nameToken);
        internal delegate void OnRemoveDataSourceHandler(DataSource dep, int levelNumber);
        /// <summary>
        /// Receives the level number passed to RemoveLevel and the data sources of the level being
        /// taken off.
        /// </summary>
        internal delegate void OnRemoveDataSourceLevelHandler(int levelNumber, List<DataSource> dataSources);
        /// <summary>
        /// The only public hook type; receives the statement token stored in m_rootToken, the
        /// resolved column and the data source it was attached to.
        /// </summary>
        public delegate void ProcessColumnHandler(NonterminalToken statementToken, ParsedColumn column, DataSource ds);
        internal delegate void ProcessOrderByColumnsInUnionHandler(long level, List<ParsedColumn> selectColumns, List<KeyValuePair<Token, List<ParsedColumn>>> orderByColumns);
        internal delegate void ProcessTempDsHandler(DataSource source);
        internal delegate void StartGroupByParsingHandler();
        internal delegate void StartJoinOnParsingHandler();
        internal delegate void StartWhereParsingHandler(long level);

        internal AddOrderByExpressionHandler AddOrderByExpressionEvent { get; set; }
        /// <summary>
        /// Flattens the APPLY snapshots, newest first, into one list without repeats: a data source
        /// is skipped if an earlier kept one shares any alias with it, or if both have no aliases
        /// and compare Equal.
        /// </summary>
        private IEnumerable<DataSource> ApplyDataSources
        {
            get
            {
                // Copied before reversing so m_applyDataSources keeps its order for
                // RemoveApplyDataSources.
                List<KeyValuePair<int, List<DataSource>>> applies = new List<KeyValuePair<int, List<DataSource>>>(m_applyDataSources);
                applies.Reverse();
                List<DataSource> deps = new List<DataSource>();

                foreach (var pair in applies)
                {
                    foreach (var ds in pair.Value)
                    {
                        if (!deps.Exists(source => source.Aliases.Count <= 0 && ds.Aliases.Count <= 0 && source.Equals(ds) ||
                                                    source.Aliases.Any(ds.HasAlias)))
                        {
                            deps.Add(ds);
                        }
                    }
                }

                return deps;
            }
        }
        internal CheckAggregateOrSubqueryInGroupByHandler CheckAggregateOrSubqueryInGroupByEvent { get; set; }
        internal CheckAliasNameHandler CheckAliasNameEvent { get; set; }
        internal CheckComputedColumnsHandler CheckComputedColumnsEvent { get; set; }
        internal CheckDataSourcesHandler CheckDataSourcesEvent { get; set; }
        internal CheckGroupByListLinksHandler CheckGroupByListLinksEvent { get; set; }
        internal CheckOrderByColumnsForSelectDistinctHandler CheckOrderByColumnsForSelectDistinctEvent { get; set; }
        internal CheckOrderByNumberColumnsHandler CheckOrderByNumberColumnsEvent { get; set; }
        internal CheckOrderByUniqueColumnsHandler CheckOrderByUniqueColumnsEvent { get; set; }
        internal CheckOrderUnionColumnsHandler CheckOrderUnionColumnsEvent { get; set; }
        internal FoundUnionStatementHandler FoundUnionStatementEvent { get; set; }
        internal GetSelectColumnsHandler GetSelectColumns { get; set; }
        /// <summary>
        /// Number of levels in the stack, which is also the number of the innermost level.
        /// </summary>
        internal int MaxLevel
        {
            get
            {
                return m_collector.Count;
            }
        }
        /// <summary>
        /// Last pushed minimum level, or 0 when the stack is empty.
        /// </summary>
        private int MinUseLevel
        {
            get
            {
                if (m_minLevel.Count > 0)
                {
                    return m_minLevel[m_minLevel.Count - 1];
                }

                return 0;
            }
        }
        internal NotArrangeColumnHandler NotArrangeColumnEvent { get; set; }
        internal NotArrangeStarColumnHandler NotArrangeStarColumnEvent { get; set; }
        internal OnObjectFoundHandler OnObjectFoundEvent { get; set; }
        internal ProcessColumnHandler ProcessColumnEvent { get; set; }
        /// <summary>
        /// Write-only, so the hook can be set from outside but only this class can raise it.
        /// </summary>
        internal NonAllowedColumnHandler ProcessNonAllowedColumnEvent
        {
            set
            {
                processNonAllowedColumnEvent = value;
            }
        }
        internal ProcessOrderByColumnsInUnionHandler ProcessOrderByColumnsInUnionEvent { get; set; }
        internal ProcessTempDsHandler ProcessTempDs
        {
            set
            {
                processTempDs = value;
            }
        }
        /// <summary>
        /// Each read returns the current id and then advances it, so successive reads give 0, 1, 2
        /// and so on.
        /// </summary>
        private int ValueColumnId
        {
            get
            {
                return m_valueColumnId++;
            }
        }
        #endregion Delegates

        #region Methods

        //  !- Add DataSource to list of colPrefixDataSources -!\\
        internal void AddColPrefixDataSource(DataSource dep)
        {
            // Added at the end; RemoveColPrefixDataSource removes from the end, so callers must
            // pair the two like a push and a pop.
            m_columnsPrefixDataSources.Add(dep);
        }
        /// <summary>
        /// Registers a data source at the level stored in its own Level property. The first call on
        /// an empty stack pushes level 1 first; Level 3 maps to index 2, and Level 0 maps to -1,
        /// which PrivateAddDataSource ignores.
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
        /// Explicit 1-based level; 0 or a negative level is ignored.
        /// </summary>
        internal void AddDataSource(int level, DataSource dependency)
        {
            if (level > 0)
            {
                PrivateAddDataSource(level - 1, dependency);
            }
        }
        /// <summary>
        /// A null sequence is ignored; otherwise each item goes to the level held in its own Level
        /// property.
        /// </summary>
        internal void AddDataSources(IEnumerable<DataSource> dependencies)
        {
            if (dependencies != null)
            {
                foreach (DataSource dep in dependencies)
                {
                    AddDataSource(dep);
                }
            }
        }
        /// <summary>
        /// Puts every item at the same explicit level, ignoring the items' own Level values; a
        /// non-positive level or a null sequence does nothing.
        /// </summary>
        internal void AddDataSources(int level, IEnumerable<DataSource> dependencies)
        {
            if (level > 0 && dependencies != null)
            {
                foreach (DataSource dep in dependencies)
                {
                    PrivateAddDataSource(level - 1, dep);
                }
            }
        }
        /// <summary>
        /// The key is the new count, so level numbers run 1, 2, 3 in push order; the hook receives
        /// the same number.
        /// </summary>
        internal void AddLevel()
        {
            m_collector.Add(new KeyValuePair<int, List<DataSource>>(m_collector.Count + 1, new List<DataSource>()));
            OnAddDsLevel(m_collector.Count);
        }
        //  !- Determine column parent -!\\
        internal void ArrangeColumn(ParsedColumn column)
        {
            // Takes the visible data sources from GetDataSourcesForArrangeColumn, so the current
            // minimum-level limit and the APPLY snapshots apply.
            ArrangeColumn(column, GetDataSourcesForArrangeColumn(column));
        }
        /// <summary>
        /// Resolves the column's parent in order: already resolved, not a real column reference,
        /// undocumented system function, internal variable, star column, then alias match, then
        /// object-name match. Each unresolved outcome raises a hook rather than throwing.
        /// </summary>
        internal void ArrangeColumn(ParsedColumn column, DataSourceArray datasources)
        {
            //  !- Datasource is previously determined. -!\\
            //  !- We have full info for this column -!\\
            if (column.Parent != null)
            {
                return;
            }

            // A column with no ParentColumn is not a reference to resolve; if it is a select-list
            // source column its token is still handed to CheckAliasNameEvent.
            if (column.ParentColumn == null)
            {
                if (column.IsSourceColumn)
                {
                    ProcessCheckAlias(column.ColumnToken);
                }

                return;
            }
            //  !- Undocumented system functions are not checked -!\\
            if (IsUndocumentedFunction(column.ColumnName, m_source))
            {
                return;
            }

            // Must run before matching, because CTE data sources referenced by name may have no
            // columns yet, and AllowColumn checks would then reject every column.
            DetermineDatasources(datasources);

            //  !- Such as @@ID -!\\
            if (IsInternalVariable(column.ColumnName.ToUpper(CultureInfo.InvariantCulture)))
                return;

            //  !- Star column in TSql directive ' *'. Parser does not have info about star column. -!\\
            if (!ArrangeStarColumn(column, ref datasources))
            {
                // Splits the visible sources into those matching the column's prefix as an alias
                // and those matching it as an object name; an alias match takes precedence.
                DataSourceArray allowedDSByAlias, allowedDSByObject;
                CreateAllowedDataSources(column, datasources, out allowedDSByAlias,
                                 out allowedDSByObject);

                // One alias match attaches the column directly; several go through the narrowing
                // in ArrangeColumnToSomeDataSourceByAlias; none falls back to object-name
                // matching.
                switch (allowedDSByAlias.Count)
                {
                    case 0:
                        ArrangeColumnByObject(column, ref allowedDSByObject);
                        break;
                    case 1:
                        AddColumn(allowedDSByAlias[0], column);
                        break;
                    default:
                        ArrangeColumnToSomeDataSourceByAlias(column, ref allowedDSByAlias);
                        break;
                }   //  switch way to arrange column.
            }
        }
        /// <summary>
        /// Each column is resolved against the visible sources at the moment of the call, so
        /// columns must be arranged before the levels they refer to are removed.
        /// </summary>
        internal void ArrangeColumns(IEnumerable<ParsedColumn> columns)
        {
            foreach (ParsedColumn column in columns)
            {
                ArrangeColumn(column, GetDataSourcesForArrangeColumn(column));
            }
        }
        /// <summary>
        /// Pops the last minimum level. Once the stack is empty, every level becomes visible again;
        /// with entries left, m_usedAllLevel stays false.
        /// </summary>
        internal void BreakMinUseLevel()
        {
            //  !- Remove last added level -!\\
            if (m_minLevel.Count > 0)
            {
                m_minLevel.RemoveAt(m_minLevel.Count - 1);
            }

            //  !- Remove min level is there is no any reason for this -!\\
            if (m_minLevel.Count == 0)
            {
                m_usedAllLevel = true;
            }

        }
        /// <summary>
        /// All levels from 1 to MaxLevel, innermost first.
        /// </summary>
        internal DataSourceArray GetAllDataSources()
        {
            return GetDataSourcesInLevels(1, m_collector.Count);
        }
        /// <summary>
        /// Display name used to compare a found alias match with a DML target: the first alias,
        /// otherwise the name, otherwise the referenced object's name, otherwise null.
        /// </summary>
        internal static string GetDataSourceName(DataSource ds)
        {
            if (ds.Aliases.Count > 0)
                return ds.Aliases[0];

            if (!string.IsNullOrEmpty(ds.Name))
                return ds.Name;

            return ds.ObjRef?.Name;
        }
        /// <summary>
        /// Only the innermost level's data sources.
        /// </summary>
        internal DataSourceArray GetDataSources()
        {
            return GetDataSourcesInLevels(m_collector.Count, m_collector.Count);
        }
        /// <summary>
        /// Name lookup is case-insensitive and needs s_internalVariable sorted with the same
        /// comparer.
        /// </summary>
        internal static bool IsInternalVariable(string name)
        {
            return s_internalVariable.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }
        internal static bool IsTableHint(string name)
        {
            return s_tableHints.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }
        //  !- Checks if undocumented system function have been used -!\\
        internal static bool IsUndocumentedFunction(string name, SelsaRen.Common.Formatting.Refactoring.Helpers.MetadataHelper source)
        {
            // Recognises one name for Sql2000, two for Sql2005 and three for Sql2008, Sql2012 and
            // Sql2014, compared with invariant culture ignoring case; any other ServerVersion
            // value returns false.
            switch (source.ServerVersion)
            {
                case ServerVersion.Sql2000:
                    if (string.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase))
                        return true;

                    break;
                case ServerVersion.Sql2005:
                    if (string.Equals(name, "%%rowdump%%", StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase))
                        return true;

                    break;
                case ServerVersion.Sql2008:
                    if (string.Equals(name, "%%rowdump%%", StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(name, "%%physloc%%", StringComparison.InvariantCultureIgnoreCase))
                        return true;

                    break;
                case ServerVersion.Sql2012:
                    if (string.Equals(name, "%%rowdump%%", StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(name, "%%physloc%%", StringComparison.InvariantCultureIgnoreCase))
                        return true;

                    break;
                case ServerVersion.Sql2014:
                    if (string.Equals(name, "%%rowdump%%", StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(name, "%%lockres%%", StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(name, "%%physloc%%", StringComparison.InvariantCultureIgnoreCase))
                        return true;

                    break;
            }

            return false;
        }
        // Process all columns in query expression
        internal void ProcessColumns(NonterminalToken root)
        {
            // Stored first because ProcessColumnEvent passes it along for every column resolved
            // during this call; a nested call from ProcessDmlStatementWithOutput overwrites it.
            m_rootToken = root;
            DataSourceArray dss = new DataSourceArray();
            var columns = new List<ParsedColumn>();

            // Root symbols not listed here are ignored. The data sources gathered in dss stay
            // local; the caller sees the outcome through the hooks raised while walking.
            switch (root.Symbol.Index)
            {
                //  !- Select statement -!\\
                case (int)SqlSymbol.query_expression:                   //  <query_expression>
                    dss.AddRange(FindDependencyInQueryExpression(root, true, ref columns));
                    break;
                //  !- Query with with statement -!\\
                case (int)SqlSymbol.with_common_table_expression:
                    dss.AddRange(FindDataSourceInWithStatement(root, ref columns));
                    break;
                //  !- Delete statement -!\\
                case (int)SqlSymbol.delete_statement:                   //  <delete_statement>
                    dss.AddRange(FindDependencyInDelete(root));
                    break;
                //  !- Update statement -!\\
                case (int)SqlSymbol.update_statement:                   //  <update_statement>
                    dss.AddRange(FindDependencyInUpdate(root));
                    break;
                //  !- Merge statement -!\\
                case (int)SqlSymbol.merge_statement:
                    dss.AddRange(FindDependencyInMerge(root));
                    break;
                //  !- Insert statement -!\\
                case (int)SqlSymbol.insert_statement:                   //  <insert_statement>
                    dss.AddRange(FindDependencyInInsert(root));
                    break;
            }
        }
        //  !- Remove DataSource to list of colPrefixDataSources -!\\
        internal void RemoveColPrefixDataSource()
        {
            // Removing from an empty list is ignored, so an extra call does nothing.
            if (m_columnsPrefixDataSources.Count > 0)
            {
                m_columnsPrefixDataSources.RemoveAt(m_columnsPrefixDataSources.Count - 1);
            }
        }
        //  !- Remove dataSorce at the given level -!\\
        internal void RemoveDataSources(DataSourceArray dependencies)
        {
            // Removes each data source from the level in its Level property, then pops levels at
            // the top that became empty. minLevel starts at MaxLevel and maxLevel at 0 so the
            // first item sets both.
            int minLevel = MaxLevel, maxLevel = 0;
            foreach (DataSource ds in dependencies)
            {
                if (minLevel > ds.Level)
                {
                    minLevel = (int)ds.Level;
                }

                if (maxLevel < ds.Level)
                {
                    maxLevel = (int)ds.Level;
                }

                RemoveDataSource(ds, (int)ds.Level);
            }

            if (minLevel < 1)
            {
                minLevel = 1;
            }

            // Trimming only happens when the removed sources reached the current top level. The
            // loop runs once per level in the range, each time checking only the top level, so
            // e.g. removals on levels 2 and 3 of a three-level stack can pop at most two empty
            // levels from the top.
            if (maxLevel == MaxLevel)
            {
                for (int i = minLevel; i <= maxLevel; i++)
                {
                    if (m_collector[m_collector.Count - 1].Value.Count == 0)
                    {
                        RemoveLevel();
                    }
                }
            }
        }
        /// Remove last level from the datasources parsing
        internal void RemoveLevel()
        {
            // Pops only the innermost level.
            RemoveLevel(MaxLevel);
        }
        /// Remove level from the datasources parsing stack
        /// <param name="level"></param>
        internal void RemoveLevel(int level)
        {
            // Drops the given level and every level above it. With four levels, RemoveLevel(2)
            // removes levels 4, 3 and 2 and leaves level 1; a level of 0 or above the count does
            // nothing.
            if (level > 0 && level <= m_collector.Count)
            {
                for (int i = m_collector.Count; i >= level; i--)
                {
                    // The hook is raised for each level taken off, always with the requested level
                    // number and the data sources of the level being removed at that step.
                    OnRemoveDsLevel(level, m_collector[m_collector.Count - 1].Value);
                    m_collector.RemoveAt(m_collector.Count - 1);
                }
            }
        }
        //  !- Handler for parsing of old join in where clause -!\\
        internal void SetCheckOldJoinEvent(CheckOldJoinHandler value)
        {
            checkOldJoinEvent = value;
        }
        //  !- Handler for finish processing group by expression -!\\
        internal void SetFinishGroupByParsingEvent(FinishGroupByParsingHandler value)
        {
            finishGroupByParsingEvent = value;
        }
        //  !- Handler for finish processing join on expression -!\\
        internal void SetFinishJoinOnParsingEvent(FinishJoinOnParsingHandler value)
        {
            finishJoinOnParsingEvent = value;
        }
        //  !- Handler for finish processing where clause -!\\
        internal void SetFinishWhereParsingEvent(FinishWhereParsingHandler value)
        {
            finishWhereParsingEvent = value;
        }
        //  !- Indicates that all levels cannot be used -!\\
        //  !- If this method called, then we have limit for up level, using when parsing join -!\\
        internal void SetMinUseLevel(int level)
        {
            //  !- Select statement level cannot be 0 -!\\
            if (level > 0)
            {
                // Levels of 0 or below are ignored, which is how UpMinUseLevel's subtraction can
                // fall through without adding a limit.
                m_usedAllLevel = false;
                m_minLevel.Add(level);
            }
        }
        //  !- Raised when DataSource level (set of datasource defined for select statement) added -!\\
        internal void SetOnAddDataSourceLevelEvent(OnAddDataSourceLevelHandler value)
        {
            m_onAddDataSourceLevelEvent = value;
        }
        //  !- Raised when DataSource is removed -!\\
        internal void SetOnRemoveDataSourceEvent(OnRemoveDataSourceHandler value)
        {
            m_onRemoveDataSourceEvent = value;
        }
        //  !- Raised when DataSources level (set of datasource defined for select statement) removed -!\\
        internal void SetOnRemoveDataSourceLevelEvent(OnRemoveDataSourceLevelHandler value)
        {
            m_onRemoveDataSourceLevelEvent = value;
        }
        //  !- Handler for starting of processing group by expression -!\\
        internal void SetStartGroupByParsingEvent(StartGroupByParsingHandler value)
        {
            startGroupByParsingEvent = value;
        }
        //  !- Handler for starting of processing join on expression -!\\
        internal void SetStartJoinOnParsingEvent(StartJoinOnParsingHandler value)
        {
            startJoinOnParsingEvent = value;
        }
        //  !- Handler for starting of processing where clause -!\\
        internal void SetStartWhereParsingEvent(StartWhereParsingHandler value)
        {
            startWhereParsingEvent = value;
        }
        /// <summary>
        /// Widens the visible range by one step. With at least two entries it pushes the
        /// second-to-last entry again; otherwise it pushes the current minimum minus count. E.g.
        /// [2] with count 1 pushes 1; [1, 2] pushes 1; an empty stack computes -1, which
        /// SetMinUseLevel ignores.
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
        /// <summary>
        /// Copies the data sources of the level whose number equals m_selectLevel, keyed by that
        /// number, so the right side of an APPLY can see the left side's sources even under a
        /// minimum-level limit.
        /// </summary>
        private void AddApplyDataSources()
        {
            int selectLevel = (int)m_selectLevel - 1;

            // Skipped when the select level has no matching level in the stack, such as 0 before
            // any query has started.
            if (selectLevel >= 0 && selectLevel < m_collector.Count)
            {
                m_applyDataSources.Add(
                    new KeyValuePair<int, List<DataSource>>((int)m_selectLevel,
                                                            new List<DataSource>(m_collector[selectLevel].Value))
                    );
            }
        }
        //  !- Add column to datasource -!\\
        private void AddColumn(DataSource dependency, ParsedColumn column)
        {
            // A column whose ParentColumn is "*" is always accepted; otherwise the data source
            // decides through AllowColumn.
            if (ValidAddColumn(dependency, column))
            {
                // Parent is set before the hook fires so handlers see the resolved column; the
                // name is then recorded on the data source.
                column.Parent = dependency;
                OnColumnProcess(column, dependency);
                dependency.AddColumn(column.ColumnName);
            }
            else
            {
                //  !- TSQL grammar has lot of ambiguity with non-existing columns -!\\
                //  !- Because of that we are checking if function from grammar is time date function -!\\
                //  !- If it is then we are not calling non allowed event for it -!\\
                //  !- For example GETDATE() is recognized as a column ParentColumn -!\\
                if (!m_timeDate.Exists(new StringFinder(column.ParentColumn).Equal))
                {
                    // Reported only when the token is not one of the m_timeDate functions, and
                    // OnNonAllowedColumnProcess further requires the column to have a token.
                    OnNonAllowedColumnProcess(column);
                }
            }
        }
        private void AddOrderByExpression(NonterminalToken expression, List<ParsedColumn> expressionColumns)
        {
            if (AddOrderByExpressionEvent != null)
            {
                AddOrderByExpressionEvent(expression, expressionColumns);
            }
        }
        //  !- Allow column only if there is at least one alias for dependency, and not empty server database and schema name -!\\
        //  !- Only 1 alias cames from FROM clause otherwise we have parse error -!\\
        private static bool AllowColumnByAlias(DataSource dep, ParsedColumn column)
        {
            // Only a single-part prefix can be an alias: "t.Col" matches a source aliased t, while
            // "dbo.t.Col" or a column with no prefix never matches here.
            return dep.Aliases.Count > 0 &&
                   !string.IsNullOrEmpty(column.ColumnName) &&
                   column.ParentName != null && //- can be null in select *
                   string.IsNullOrEmpty(column.ParentName.ServerName) &&
                   string.IsNullOrEmpty(column.ParentName.DatabaseName) &&
                   string.IsNullOrEmpty(column.ParentName.SchemaName) &&
                   dep.HasAlias(column.ParentName.Name);
        }
        //  !- Check for column prefix of database, server, or schema-name (if parts exists) with datasource -!\\
        private bool AllowColumnByObject(DataSource dep, ParsedColumn column)
        {
            // A column with no prefix is allowed by every source; the later narrowing steps choose
            // among them.
            if (column.IsEmptyParentName) return true;
            // A source with an alias can only be reached through that alias, never through its
            // underlying object name.
            if (dep.Aliases.Count > 0) return false;

            // Each part of the prefix that is present must equal the matching part of the source,
            // compared through m_source; missing parts are not checked. E.g. "T.Col" matches dbo.T
            // and other.T, while "x.T.Col" only matches sources whose schema is x.
            if (string.IsNullOrEmpty(column.ParentName.Name) || m_source.EqualsString(dep.Name, column.ParentName.Name))
                if (string.IsNullOrEmpty(column.ParentName.SchemaName) || m_source.EqualsString(dep.SchemaName, column.ParentName.SchemaName))
                    if (string.IsNullOrEmpty(column.ParentName.DatabaseName) || m_source.EqualsString(dep.DatabaseName, column.ParentName.DatabaseName))
                        if (string.IsNullOrEmpty(column.ParentName.ServerName) || m_source.EqualsString(dep.ServerName, column.ParentName.ServerName))
                            return true;

            return false;
        }
        private void ArrangeColumnByObject(ParsedColumn column, ref DataSourceArray allowedDsByObject)
        {
            // No candidate reports the column as unresolved (with a separate hook for star
            // columns); one candidate takes it; several go through exact-name matching and then
            // the level-based choice, and failure of both reports the column as disallowed.
            switch (allowedDsByObject.Count)
            {
                case 0:
                    if (column.IsStar)
                        NotArrangeStarColumn(column);
                    else
                        NotArrangeColumn(column);
                    break;
                case 1:
                    AddColumn(allowedDsByObject[0], column);
                    break;
                default:
                    //- Only one DS have full object name
                    if (!ArrangeColumnPreciselyByObjectName(column, ref allowedDsByObject) &&
                        //- DS in the same scope are get precedence over outer
                        !ArrangeColumnToSomeDataSourceByObject(column, ref allowedDsByObject))
                        OnNonAllowedColumnProcess(column);
                    break;
            }
        }
        //  !- if we have server.db.schema.object as ds we want to found column that have server.db.schema.obejct at least in the same scope -!\\
        //  !- if it's the only one we pass it  -!\\
        private bool  ArrangeColumnPreciselyByObjectName(ParsedColumn column, ref DataSourceArray allowedDsByObject)
        {
            // A column with no prefix cannot match a full object name, so it goes straight to the
            // next step.
            if (column.ParentName == null)
                return false;

            DataSource allowedDataSource = null;
            // Looks for exactly one alias-less source whose full name equals the column's prefix;
            // a second match makes the result undecided and returns false without attaching
            // anything.
            foreach (DataSource ds in allowedDsByObject)
                if (column.ParentName.Equals(ds, m_source) && ds.Aliases.Count == 0)                   
                    if (allowedDataSource != null)
                        return false; // prevent false positives for example v1(a,b) as select 1 a from v2 as v1
                    else
                        allowedDataSource = ds;
            if (allowedDataSource != null)
                AddColumn(allowedDataSource, column);        

            return allowedDataSource != null;
        }

        //  !- Arranges columns that cannot be detrmined exactly by parsing with alias -!\\
        private void ArrangeColumnToSomeDataSourceByAlias(ParsedColumn column, ref DataSourceArray allowedDSByAlias)
        {
            //  !- If all allowed dependencies are equal we can decide the column parent -!\\
            if (EqualDependencies(allowedDSByAlias))
            {
                // Several candidates that all compare Equal are the same source reached by alias,
                // so the first one is used.
                AddColumn(allowedDSByAlias[0], column);
                return;
            }

            // Collects the candidates that accept the column by name.
            DataSourceArray columnDS = new DataSourceArray();

            //  !- if column is not in dependency columns list remove it from dependency allowed list -!\\
            for (int i = 0; i < allowedDSByAlias.Count;)
            {
                // Candidates whose AllowColumn rejects the column are removed from the caller's
                // array in place; the index only moves forward when nothing was removed.
                if (!allowedDSByAlias[i].AllowColumn(column))
                {
                    allowedDSByAlias.RemoveAt(i);
                    continue;
                }

                columnDS.Add(allowedDSByAlias[i]);
                i++;
            }

            // One candidate left takes the column; if none or several are left, the column is
            // reported as unresolved.
            if (allowedDSByAlias.Count == 1)
            {
                AddColumn(allowedDSByAlias[0], column);
                return;
            }

            if (allowedDSByAlias.Count > 1 && columnDS.Count == 1)
            {
                AddColumn(columnDS[0], column);
                return;
            }

            NotArrangeColumn(column);
        }
        //  !- Arranges columns that cannot be detrmined exactly by parsing with object name -!\\
        //  !- The same logic as in ArrangeColumnToSomeDataSourceByAlias -!\\
        private bool ArrangeColumnToSomeDataSourceByObject(ParsedColumn column, ref DataSourceArray allowedDsByObject)
        {
            // Same filtering as the alias case, in place on the caller's array; afterwards
            // columnDS holds the same candidates in the same order.
            DataSourceArray columnDS = new DataSourceArray();
            for (int i = 0; i < allowedDsByObject.Count;)
            {
                if (!allowedDsByObject[i].AllowColumn(column))
                {
                    allowedDsByObject.RemoveAt(i);
                    continue;
                }

                columnDS.Add(allowedDsByObject[i]);
                i++;
            }

            // A single surviving candidate takes the column.
            if (allowedDsByObject.Count == 1)
            {
                AddColumn(allowedDsByObject[0], column);
                return true;
            }

            if (allowedDsByObject.Count > 1)
            {
                if (columnDS.Count == 1)
                {
                    AddColumn(columnDS[0], column);
                    return true;
                }

                if (columnDS.Count > 1)
                {
                    // With several survivors the choice follows Level: walking the list, an equal
                    // level replaces the pick and resets the counter, and a higher level than the
                    // pick bumps the counter. For levels [3, 3, 1] the second level-3 source is
                    // picked with count 0 and wins; for [1, 2] the counter ends at 1 and nothing
                    // is chosen.
                    DataSource parsedDS = columnDS[0];
                    int count = 0;
                    for (int i = 0; i < columnDS.Count; i++)
                    {
                        DataSource ds = columnDS[i];
                        if (parsedDS.Level == ds.Level)
                        {
                            parsedDS = ds;
                            count = 0;
                        }
                        else if (parsedDS.Level < ds.Level)
                        {
                            //  If datasource have higher level than previously selected then increase counter
                            count++;
                        }
                    }
                    //  Count == 0 means that we have selected ds with highest level (the closest one)
                    if (count == 0)
                    {
                        AddColumn(parsedDS, column);
                        return true;
                    }
                }
            }

            // False lets ArrangeColumnByObject report the column as disallowed.
            return false;
        }

        // !- Column star have * in t-sql directive and have not parent and parent column -!\\
        private bool ArrangeStarColumn(ParsedColumn column, ref DataSourceArray dataSources)
        {
            // Only an unqualified "*" is handled here; "t.*" has a prefix and goes through normal
            // alias or object matching.
            if (column.ParentColumn.Equals("*") && column.IsEmptyParentName)
            {
                // The column fills its own parent from the visible sources, so it reaches
                // ProcessColumnEvent without the AllowColumn check.
                column.FillParentFromSources(dataSources);
                OnColumnProcess(column, column.Parent);
                return true;
            }
            return false;
        }
        //  !- Raise hook and event for the checking if subqueries or aggregate functions are in group by list -!\\
        private void CheckAggregateAndSubQuery(DataSource ds, Token dsToken)
        {
            if (CheckAggregateOrSubqueryInGroupByEvent != null)
                CheckAggregateOrSubqueryInGroupByEvent(ds, dsToken);
        }
        /// Check computed columns
        /// <param name="orderColumns"></param>
        /// <param name="computedColumns"></param>
        private void CheckComputedColumns(List<ParsedColumn> orderColumns, List<ParsedColumn> computedColumns)
        {
            if (CheckComputedColumnsEvent != null)
            {
                CheckComputedColumnsEvent(orderColumns, computedColumns);
            }
        }
        /// Raise hook and event for the checking table for 2 or more tables with columns having same name, but in different order
        /// <param name="dataSources"></param>
        /// <param name="querySpecification"></param>
        private void CheckDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            // Data sources that name a common table expression (equal to one, or using one of its
            // aliases as their name) are dropped before the hook sees the list, so CTE references
            // are not checked like real tables.
            if (CheckDataSourcesEvent != null)
            {
                //  Don't inform source parser about datasources that exist in beginning of TSQL batch
                DataSourceArray dss = dataSources;

                // When no CTE has been seen, the caller's array is passed as is rather than
                // copied.
                if (m_withStatementDatasources.Count > 0)
                {
                    dss = new DataSourceArray();
                    foreach (DataSource ds in dataSources)
                    {
                        bool add = true;
                        foreach (DataSource withDS in m_withStatementDatasources)
                        {
                            if (ds.Equals(withDS) || withDS.HasAlias(ds.Name))
                            {
                                add = false;
                                break;
                            }
                        }
                        if (add)
                        {
                            dss.Add(ds);
                        }
                    }
                }

                CheckDataSourcesEvent(dss, querySpecification);
            }
        }

        /// Check GROUP BY list links
        /// <param name="groupByColumns"></param>
        /// <param name="groupToken"></param>
        private void CheckGroupByListLinks(List<ParsedColumn> groupByColumns, Token groupToken)
        {
            if (CheckGroupByListLinksEvent != null)
            {
                CheckGroupByListLinksEvent(groupByColumns, groupToken);
            }
        }
        private void CheckOldJoin(List<ParsedColumn> joinExpressionColumns, Token expressionToken)
        {
            if (checkOldJoinEvent != null)
            {
                checkOldJoinEvent(joinExpressionColumns, expressionToken);
            }
        }
        /// Check columns in ORDER BY when SELECT DISTINCT is used
        /// <param name="selectColumns"></param>
        /// <param name="orderColumns"></param>
        private void CheckOrderByColumnsForSelectDistinct(List<ParsedColumn> selectColumns, List<ParsedColumn> orderColumns)
        {
            if (CheckOrderByColumnsForSelectDistinctEvent != null)
            {
                CheckOrderByColumnsForSelectDistinctEvent(selectColumns, orderColumns);
            }
        }
        /// Check columns in ORDER BY when NUMBER is used
        /// <param name="selectColumns"></param>
        /// <param name="orderByColumns"></param>
        private void CheckOrderByNumberColumns(List<ParsedColumn> selectColumns, List<ParsedColumn> orderByColumns)
        {
            if (CheckOrderByNumberColumnsEvent != null)
            {
                CheckOrderByNumberColumnsEvent(selectColumns, orderByColumns);
            }
        }
        /// Check unique columns of the select list for ORDER BY
        /// <param name="selectColumns"></param>
        private void CheckOrderByUniqueColumns(List<ParsedColumn> selectColumns)
        {
            if (CheckOrderByUniqueColumnsEvent != null)
            {
                CheckOrderByUniqueColumnsEvent(selectColumns);
            }
        }

        /// Check columns in ORDER BY when UNION is used
        private void CheckOrderUnionColumns()
        {
            if (CheckOrderUnionColumnsEvent != null)
            {
                CheckOrderUnionColumnsEvent();
            }
        }
        /// Copy all columns defined in the WITH statement to the alias datasource
        /// <param name="aliasDep"></param>
        /// <param name="tempColumns"></param>
        /// <param name="doDSColumn"></param>
        private static void CopyColumnsToAliasSource(DataSource aliasDep, IEnumerable<ParsedColumn> tempColumns, bool doDSColumn)
        {
            // With doDSColumn every column is first marked as a source column. Each source column
            // is attached to aliasDep: "*" copies all columns of its resolved parent, any other
            // name is added by name.
            foreach (ParsedColumn column in tempColumns)
            {
                if (doDSColumn)
                {
                    column.IsSourceColumn = true;
                }
                if (column.IsSourceColumn)
                {
                    // The first source column without a name ends the whole copy, so later columns
                    // in the list are not copied or reparented.
                    if (column.ColumnName == null)
                    {
                        return;
                    }
                    if (column.ColumnName.Equals("*"))
                    {
                        if (column.Parent != null)
                        {
                            aliasDep.Columns.AddRange(column.Parent.Columns.Data);
                        }
                    }
                    else
                    {
                        aliasDep.AddColumn(column.ColumnName);
                    }

                    // Reparenting to the alias source means later lookups see the column as
                    // belonging to the derived table or CTE, not to its inner source.
                    column.Parent = aliasDep;
                }
            }
        }

        private void CreateAllowedDataSources(ParsedColumn column, DataSourceArray dataSources,
                                              out DataSourceArray allowedDsByAlias,
                                              out DataSourceArray allowedDsByObject)
        {
            // Both arrays are always created, so callers can read Count without null checks.
            allowedDsByAlias = new DataSourceArray();
            allowedDsByObject = new DataSourceArray();

            //  !- Criterias: -!\\
            //  !- a) If datasourece have alias, and column have no prefix, then column is belong to this datasource -!\\
            //  !- For example "SELECT Col FROM Tbl Table". Col parent is Table. -!\\
            //  !- b) If datasource have no alies, then criteria contains check for prefix of database, server and schema -!\\
            //  !- For example "SELECT Col FROM Tbl. Col parent is Tbl. -!\\
            foreach (DataSource dep in dataSources)
            {

                // A source goes to at most one array; an alias match is tested first and wins.
                if (AllowColumnByAlias(dep, column))
                {
                    allowedDsByAlias.Add(dep);
                }
                else if (AllowColumnByObject(dep, column))
                {
                    allowedDsByObject.Add(dep);
                }
            }
        }
        /// Create non empty pased column from pased token
        /// <param name="objNameToken"></param>
        /// <returns></returns>
        private ParsedColumn CreatePasedColumnFromObjectToken(Token objNameToken)
        {
            // Tags the column with the current select level so later checks can tell which query
            // it came from.
            ParsedColumn column = new ParsedColumn(objNameToken, m_source);
            column.SelectLevel = m_selectLevel;
            return column;
        }
        //  !- Fill columns of datasources without columns from WITH statement datasources -!\\
        private void DetermineDatasources(DataSourceArray datasources)
        {
            // Only sources that have no columns yet are filled; every CTE matching by equality or
            // by alias contributes, so two matching CTEs would both add their columns.
            for (int i = 0; i < datasources.Count; i++)
            {
                DataSource ds = datasources[i];
                if (ds.Columns.Data.Count == 0)
                {
                    foreach (DataSource withDS in m_withStatementDatasources)
                    {
                        if (ds.Equals(withDS) || withDS.HasAlias(ds.Name))
                        {
                            ds.Columns.AddRange(withDS.Columns.Data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Compares every entry with the first; an empty array counts as all equal.
        /// </summary>
        private static bool EqualDependencies(DataSourceArray deps)
        {
            foreach (DataSource dep in deps)
            {
                if (!deps[0].Equals(dep))
                {
                    return false;
                }
            }

            return true;
        }
        //  !- Create Dependency array by name -!\\
        private DataSourceArray FindAllObjectName(NonterminalToken root)
        {
            // Every object_name under root becomes a data source; the same list is passed as both
            // the target symbols and the stop symbols, so nested names inside a found name are not
            // searched separately.
            var names = new List<int> { (int)SqlSymbol.object_name };
            DataSourceArray dependencies = new DataSourceArray();

            foreach (Token node in ParsedTreeHelper.FindTokens(root, names, null, names))
            {
                dependencies.Add(new DataSource(node, m_source));
            }

            return dependencies;
        }

        DataSource FindByAlias(IEnumerable<DataSource> dataSources, DataSource alias, long currLevel)
        {
            // Initialises the target first so its Equals comparison with the FROM sources uses
            // resolved names.
            InitializeDataSource(alias);

            // Only an unqualified target such as "t" may be matched through aliases; "dbo.t" must
            // match a source by equality.
            var  dataSourceAliasIsImplicit = string.IsNullOrEmpty(alias.SchemaName) && 
                                             string.IsNullOrEmpty(alias.DatabaseName) && 
                                             string.IsNullOrEmpty(alias.ServerName);

            foreach (DataSource dep in dataSources)
            {
                // An equal source is returned and its Level is moved to the current level,
                // changing the shared instance.
                if (dep.Equals(alias))
                {
                    dep.Level = currLevel;
                    return dep;
                }

                // An alias match only counts for sources at the current level, so "DELETE t FROM
                // dbo.T t" finds the source aliased t registered by this statement's FROM.
                if(dataSourceAliasIsImplicit &&
                   dep.Level == currLevel)
                    foreach (var dataSourceAka in dep.Aliases)
                        if (m_source.EqualsString(alias.Name, dataSourceAka))
                                return dep;
                
            }
            return null;
        }
        private void FindColumnsInExpression(NonterminalToken selectSource, List<ParsedColumn> tempColumns1)
        {
            // Adds one synthetic source column named "expression" that stands for the whole select
            // item, with the item's token attached as its expression.
            ParsedColumn col = new ParsedColumn(selectSource, m_source);
            col.IsSourceColumn = true;
            col.SetColumnExpression(selectSource);
            col.ColumnName = "expression";
            tempColumns1.Add(col);
        }
        private DataSourceArray FindDataSourceInChangeTableFunctions(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();
            // Each call makes a unique name: the first is CHANGETABLE_0, the next CHANGETABLE_1.
            DataSource dep = new DataSource(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "CHANGETABLE", m_changeTableId++), true, m_source);

            // Only the direct children of this token are inspected, in order, so a later DATABASE
            // token can reset the flag set by an earlier CCVERSION token.
            NonterminalToken table = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.table_name_32, false);
            bool isChangeVersion = false;
            DataSource primaryKeyDs = null;
            if (table != null)
            {
                for (int i = 0; i < table.Tokens.Length; i++)
                {
                    Token token = table.Tokens[i];
                    switch (token.Symbol.Index)
                    {
                        // The tracked table is initialised and checked on its own, with the
                        // enclosing query specification as the location for the check hook.
                        case (int)SqlSymbol.object_name:
                            primaryKeyDs = new DataSource(token, m_source);
                            DataSourceArray dss = new DataSourceArray { primaryKeyDs };

                            InitializeDataSources(dss);
                            CheckDataSources(dss, ParsedTreeHelper.FindParent((Token)root, (int)SqlSymbol.query_specification));
                            break;
                        case (int)SqlSymbol.CCVERSION:
                            isChangeVersion = true;
                            break;
                        case (int)SqlSymbol.DATABASE:
                            isChangeVersion = false;
                            break;
                        // Key column expressions are parsed without arranging; their columns go
                        // back to the caller through columns.
                        case (int)SqlSymbol.expression://  !- Key columns -!\\
                        case (int)SqlSymbol.comma_expression:            //  !- Key columns (CHANGES) -!\\
                            List<Token> keyTokens = token.AsNonterminal.FindTokens(new []{(int)SqlSymbol.expression}, new []{(int)SqlSymbol.comma_expression}, null);
                            foreach (Token key in keyTokens)
                            {
                                List<ParsedColumn> keyColumns = new List<ParsedColumn>();
                                FindDependencyInExpression(key.AsNonterminal, false, false, false, ref keyColumns, false, false);
                                columns.AddRange(keyColumns);
                            }
                            break;
                    }
                }
            }

            // The alias is what queries use to reach the synthetic source, since its generated
            // name is not written in the statement.
            NonterminalToken alias = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.table_alias, false);
            if (alias != null)
            {
                dep.AddAlias(GetAliasString(alias));
            }

            // The synthetic source is only returned when the tracked object resolves to a table;
            // otherwise the result is empty and the alias is discarded.
            if (primaryKeyDs != null &&
            primaryKeyDs.ObjRef != null &&
            primaryKeyDs.ObjRef.ObjectType == SqlTypes.Table)
            {
                // With the CCVERSION flag set five system columns are added; otherwise only two.
                if (isChangeVersion)
                {
                    dep.AddColumn("SYS_CHANGE_VERSION");
                    dep.AddColumn("SYS_CHANGE_CREATION_VERSION");
                    dep.AddColumn("SYS_CHANGE_OPERATION");
                    dep.AddColumn("SYS_CHANGE_COLUMNS");
                    dep.AddColumn("SYS_CHANGE_CONTEXT");
                }
                else
                {
                    dep.AddColumn("SYS_CHANGE_VERSION");
                    dep.AddColumn("SYS_CHANGE_CONTEXT");
                }

                // Primary key columns of the tracked table are added as well, so key references
                // through the alias resolve.
                dep.Columns.AddRange(GetPrimaryKeyColumns(primaryKeyDs.ObjRef));
                dataSources.Add(dep);
            }
            return dataSources;
        }
        //  !- Parse start level of with statement parsing -!\\
        private DataSourceArray FindDataSourceInWithStatement(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            // Processes every common table expression in order, registering each one before its
            // body is parsed, and then parses the statement that follows the WITH list at the same
            // level.
            DataSourceArray dataSources = new DataSourceArray();

            NonterminalToken with = ParsedTreeHelper.FindToken(root, (int)SqlSymbol.common_table_expression_list, false).AsNonterminal;
            List<int> withNames = new List<int>();
            // Raised with a null data source and the statement token, as
            // FindDependencyInQueryExpression does for each query.
            CheckAggregateAndSubQuery(null, root);
            // Opens the level for the whole WITH statement; callLevel keeps its number so the
            // closing RemoveLevel drops it and anything above.
            long callLevel = ++m_selectLevel;
            AddLevel();

            if (with != null)
            {
                withNames.Add((int)SqlSymbol.common_table_expression);
                // The same symbol list is used for targets and stops, so CTEs nested inside a
                // found CTE are not collected separately.
                foreach (NonterminalToken cte in ParsedTreeHelper.FindTokens(with, withNames, null, withNames))
                {
                    DataSource withDependency = ParseCommonTableExpression(cte);
                    // Registered before the CTE body is parsed so that a later CTE or the main
                    // statement can refer to it by name.
                    m_withStatementDatasources.Add(withDependency);

                    if (withDependency != null)
                    {
                        NonterminalToken query = (NonterminalToken)ParsedTreeHelper.FindToken(cte, (int)SqlSymbol.query_expression, false);

                        // query not must exist - WITH a AS (INSERT...)
                        if (query != null)
                        {
                            var tempColumns = new List<ParsedColumn>();
                            // Each CTE body gets its own level and select level, closed again
                            // right after parsing, so sources declared inside one CTE are not
                            // visible to the next.
                            AddLevel();
                            m_selectLevel++;
                            callLevel = m_selectLevel;

                            // The CTE's own data source is passed as currentDatasource, so
                            // select-list source columns of the body are added to it.
                            var withdataSources = FindDependencyInLeveledQueryExpression(query, true, ref tempColumns, callLevel, withDependency);
                            dataSources.AddRange(withdataSources);
                            // Restores the previous level and select level; callLevel returns to
                            // the WITH statement's level.
                            RemoveLevel();
                            callLevel = --m_selectLevel;

                            // A CTE that holds a "*" column receives every column of the data
                            // sources just found in this body. The check covers every registered
                            // CTE, not only the one being parsed.
                            for (var i = 0; i < m_withStatementDatasources.Count; i++ )
                            {
                                if (m_withStatementDatasources[i].Columns.Find("*") != null)
                                {
                                    for (var j = 0; j < withdataSources.Count; j++)
                                    {
                                        foreach (SourceColumn stuff in withdataSources[j].Columns.Data)
                                        {
                                            m_withStatementDatasources[i].AddColumn(stuff); 
                                        }
                                    }
                                }
                            }

                            //! If we cannot determine columns - copy all columns defined in query to withDependancy -!\\
                            if (withDependency.Columns.Count == 0)
                            {
                                // Column names are only copied from the select list when neither
                                // an explicit column list nor the body supplied any.
                                CopyColumnsToAliasSource(withDependency, tempColumns, false);
                            }
                        }
                    }
                }
            }

            // The statement after the WITH list is dispatched by its first non-comment token; a
            // type not listed here is ignored.
            NonterminalToken main = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.common_table_expression_statement, false);
            if (main != null)
            {
                Token s = main.FirstTokenNonComment;

                switch (s.Symbol.Index)
                {
                    case (int)SqlSymbol.query_expression:
                        dataSources.AddRange(FindDependencyInQueryExpression(s.AsNonterminal, true, ref columns));
                        break;
                    case (int)SqlSymbol.delete_statement:
                        dataSources.AddRange(FindDependencyInDelete(s.AsNonterminal));
                        break;
                    case (int)SqlSymbol.update_statement:
                        dataSources.AddRange(FindDependencyInUpdate(s.AsNonterminal));
                        break;
                    case (int)SqlSymbol.merge_statement:
                        dataSources.AddRange(FindDependencyInMerge(s.AsNonterminal));
                        break;
                    case (int)SqlSymbol.insert_statement:
                        dataSources.AddRange(FindDependencyInInsert(s.AsNonterminal));
                        break;
                }
            }

            // Undoes the increment made at the start, before the WITH statement's level is
            // dropped.
            m_selectLevel--;

            // callLevel holds the WITH statement's own level here, so the level and any left above
            // it are removed.
            RemoveLevel((int)callLevel);
            return dataSources;
        }

        /// Find columns in update_set_item rule
        /// <param name="updateSetItem"></param>
        /// <param name="mainDep"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private DataSourceArray FindDependecyInUpdateSetItem(NonterminalToken updateSetItem, DataSource mainDep, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            Token objectNameToken = null;
            // A SET target like "col = expr" becomes a column; when the first child is an
            // object_reference that does not start with a name, the name is searched anywhere in
            // the item.
            Token token = ParsedTreeHelper.GetFirstChildSkipComments(updateSetItem);

            if (token.Symbol.Index == (int)SqlSymbol.object_reference)
            {
                if (token.AsNonterminal.Tokens[0].Symbol.Index == (int)SqlSymbol.object_name)
                {
                    objectNameToken = token;
                }
                else
                {
                    objectNameToken = ParsedTreeHelper.FindToken(updateSetItem, (int)SqlSymbol.object_name, false);
                }
            }

            if (objectNameToken != null)
            {
                ParsedColumn parsedCol = new ParsedColumn(objectNameToken, m_source);

                // With a known target (MERGE) the column is attached to it right away; with a null
                // target (UPDATE) it is left for the caller's ArrangeColumns.
                if (mainDep != null)
                {
                    AddColumn(mainDep, parsedCol);
                    columns.Add(parsedCol);
                }
                else
                {
                    columns.Add(parsedCol);
                }
            }

            // Every expression in the item, including the right-hand side, is parsed for columns,
            // and the columns are appended to the caller's list.
            List<int> names = new List<int> { (int)SqlSymbol.expression };
            foreach (Token node in ParsedTreeHelper.FindTokens(updateSetItem, names, null, names))
            {
                if (node.Symbol.Index == (int)SqlSymbol.expression)
                {
                    var cols = new List<ParsedColumn>();
                    FindDependencyInExpression((NonterminalToken)node, true, false, false, ref cols, false, false);
                    columns.AddRange(cols);
                }
            }

            return dataSources;
        }
        /// <summary>
        /// Parse columns in UPDATE SET list
        /// </summary>
        /// <param name="updateSetList"></param>
        /// <param name="mainDep"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private DataSourceArray FindDependecyInUpdateSetList(NonterminalToken updateSetList, DataSource mainDep, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            List<int> names = new List<int> { (int)SqlSymbol.update_set_list };
            // Set items are collected through nested update_set_list nodes; the returned array is
            // always empty, results reach the caller only through columns.
            var tokens = ParsedTreeHelper.FindTokens(updateSetList, (int)SqlSymbol.update_set_item, names, null);
            foreach (Token node in tokens)
            {
                FindDependecyInUpdateSetItem((NonterminalToken)node, mainDep, ref columns);
            }

            return dataSources;
        }
        /// Parse CASE function
        /// <param name="root"></param>
        /// <returns></returns>
        private DataSourceArray FindDependencyInCaseFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {

            DataSourceArray dataSources = new DataSourceArray();
            // Walks through the CASE, WHEN and ELSE parts and handles both value expressions and
            // search conditions, so "CASE WHEN a > 1 THEN b END" yields columns a and b.
            var middle = new List<int> { (int)SqlSymbol.expression, (int)SqlSymbol.search_condition };
            var left = new List<int> { (int)SqlSymbol.case_expression, (int)SqlSymbol.simple_when_clause, (int)SqlSymbol.searched_when_clause, (int)SqlSymbol.else_clause };

            foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(root, middle, left, middle))
            {

                switch (((Token)item).Symbol.Index)
                {
                    case (int)SqlSymbol.expression:
                        var cols = new List<ParsedColumn>();
                        dataSources.AddRange(FindDependencyInExpression(item, true, false, false, ref cols, false, false));
                        columns.AddRange(cols);
                        break;
                    case (int)SqlSymbol.search_condition:
                        var column = new List<ParsedColumn>();
                        dataSources.AddRange(FindDependencyInSearchCondition(item, ref column));
                        columns.AddRange(column);
                        break;
                }
            }
            return dataSources;
        }
        /// Parse CAST function
        /// <param name="root"></param>
        /// <returns></returns>
        private DataSourceArray FindDependencyInCastFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();
            // Only the first expression under the CAST is parsed; the target type is not an
            // expression and gives no columns.
            NonterminalToken expr = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.expression, false);
            if (expr != null)
            {
                dataSources.AddRange(FindDependencyInExpression(expr, true, false, false, ref columns, false, false));
            }
            return dataSources;
        }
        /// Find dependecy in COMPUTE option of select statement
        /// <param name="computeOpt"></param>
        /// <param name="columns"></param>
        /// <param name="computedColumns"></param>
        private void FindDependencyInComputeOpt(NonterminalToken computeOpt, ref List<ParsedColumn> columns, ref List<ParsedColumn> computedColumns)
        {
            // Each compute subclause contributes function arguments to columns and its BY
            // expressions to computedColumns, which the caller checks against ORDER BY columns.
            foreach (NonterminalToken item in computeOpt.FindTokens(new[] { (int)SqlSymbol.compute_subclause }, new[] { (int)SqlSymbol.compute_function_list }, new int[] { }))
            {
                foreach (NonterminalToken func in item.FindTokens(new[] { (int)SqlSymbol.qualified_function }, new[] { (int)SqlSymbol.actual_function_call }, new int[] { }))
                {
                    FindDependencyInQualifiedFunction(func, ref columns);
                }
                foreach (NonterminalToken cols in item.FindTokens(new[] { (int)SqlSymbol.expression }, new[] { (int)SqlSymbol.comma_expression },
                                                                    new int[] { }))
                {
                    FindDependencyInExpression(cols, true, false, false, ref computedColumns, false, false);
                }
            }
        }
        /// Parse CONVERT function
        /// <param name="root"></param>
        /// <returns></returns>
        private DataSourceArray FindDependencyInConvertFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            // Every expression found under the CONVERT or NEXT VALUE FOR node is parsed, and
            // columns are appended to the caller's list.
            foreach (NonterminalToken node in ParsedTreeHelper.FindTokens(root, (int)SqlSymbol.expression, new List<int>(), null))
            {
                dataSources.AddRange(FindDependencyInExpression(node, true, false, false, ref columns, false, false));
            }

            return dataSources;
        }

        private DataSourceArray FindDependencyInDelete(NonterminalToken deleteStatement)
        {
            // Opens a level for the DELETE so its FROM sources, target and subqueries form one
            // scope; the matching close is at the end.
            long levelBeforeSubqueryParsing = ++m_selectLevel;
            AddLevel();

            List<ParsedColumn> columns;
            DataSourceArray dataSources = new DataSourceArray();

            // The target table and the optional FROM/WHERE part are looked up once and reused
            // below.
            NonterminalToken table = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, (int)SqlSymbol.table_variable, false);
            DataSource tableDataSrc = null;
            // With a FROM clause the target may be an alias of one of its sources, so the FROM
            // sources must be registered before the target is resolved.
            NonterminalToken from = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, (int)SqlSymbol.update_from_where_clause, false);

            if (from != null)
            {
                columns = new List<ParsedColumn>();
                dataSources.AddRange(FindDependencyInFrom(from));
                ArrangeColumns(columns);

                if (table != null)
                {
                    foreach (DataSource dep in FindDependencyInTableDestination(table))
                    {
                        // If the target names a FROM source (by equality or by alias at this
                        // level) that source stands for the target; only the first target token is
                        // considered.
                        tableDataSrc = FindByAlias(dataSources, dep, levelBeforeSubqueryParsing);
                        if (tableDataSrc != null)
                        {
                            break;
                        }
                        // Otherwise the target is registered at this level as a separate data
                        // source.
                        dep.Level = levelBeforeSubqueryParsing;
                        tableDataSrc = dep;
                        AddDataSource(dataSources.Add(dep));
                        break;
                    }
                }
                columns = new List<ParsedColumn>();
                // WHERE columns are arranged after the target is known, so they can resolve
                // against it.
                FindDependencyInWhere(from, ref columns);
                ArrangeColumns(columns);

                if (table != null)
                {
                    var name = table.FindToken(new[] { (int)SqlSymbol.object_name }, new[] { (int)SqlSymbol.object_reference }, new[] { (int)SqlSymbol.object_name });

                    // The object-found hook fires for the target's name unless it was the same
                    // token as the matched FROM source's name.
                    var tableAliasAlreadyParsed = tableDataSrc != null && name == tableDataSrc.NameToken;

                    if(name != null && !tableAliasAlreadyParsed)
                        ProcessObjectFound(name);
                }
            }
            else
            {
                //  if there is no from clause then delete item can be also synonim.
                if (table != null)
                {
                    // Without FROM only the first object name in the target is used; it is added
                    // without a level, and the hook reports its token.
                    foreach (DataSource dep in FindAllObjectName(table))
                    {
                        dataSources.Add(dep);
                        tableDataSrc = dep;
                        ProcessObjectFound(dep.NameToken);
                        break;
                    }
                }
            }

            // OUTPUT columns qualified with INSERTED or DELETED are attached to the target;
            // tableDataSrc may still be null here.
            NonterminalToken output = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, (int)SqlSymbol.update_table_output, false);
            if (output != null)
            {
                columns = new List<ParsedColumn>();
                FindDependencyInOutput(output, tableDataSrc, ref columns);
                ArrangeColumns(columns);
            }

            // TOP expression columns are gathered but not arranged.
            NonterminalToken top = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, (int)SqlSymbol.top_clause, false);
            if (top != null)
            {
                columns = new List<ParsedColumn>();
                ProcessTopClause(top, ref columns);
            }

            // Initialised only after every source has been gathered, then checked against the
            // DELETE statement token.
            InitializeDataSources(dataSources);
            CheckDataSources(dataSources, deleteStatement);

            // Closes what the start of the method opened: the select level is restored and the
            // level with this statement's number is removed with everything above it.
            m_selectLevel--;

            RemoveLevel((int)levelBeforeSubqueryParsing);
            return dataSources;
        }
        private DataSourceArray FindDependencyInExpression(NonterminalToken exprToken, bool arrangeColumnInSelect, bool isDatasource,
                                                           bool isSourceColumn, ref List<ParsedColumn> columns, bool addNumberValues, bool addVariables, bool addColumns=true)
        {
            DataSourceArray dataSources = new DataSourceArray();
            // Token kinds the expression walk stops at and handles; each is a stop as well as a
            // target, so tokens nested inside a match are left to the handler for that match.
            var names = new List<int>
                            {
                                (int)SqlSymbol.object_name,
                                (int)SqlSymbol.query_expression,
                                (int)SqlSymbol.qualified_function,
                                (int)SqlSymbol.CASE,
                                (int)SqlSymbol.rowset_function,
                                (int)SqlSymbol.cast_function,
                                (int)SqlSymbol.IDENTITY_VALUE,
                                (int)SqlSymbol.CONVERT,
                                (int)SqlSymbol.changetable_function,
                                (int)SqlSymbol.ROW_NUMBER,
                                (int)SqlSymbol.NTILE,
                                (int)SqlSymbol.RANK,
                                (int)SqlSymbol.LEFT,
                                (int)SqlSymbol.RIGHT,
                                (int)SqlSymbol.NEGATIVE,
                                (int)SqlSymbol.next_value_for_function,
                                (int)SqlSymbol.PERCENTILE_CONT,
                                (int)SqlSymbol.PERCENTILE_DISC,
                                (int)SqlSymbol.parse_function,
                                (int)SqlSymbol.iif_function
                            };

            // Number literals and minus signs are only collected when asked for, as in ORDER BY
            // and plain number select items.
            if (addNumberValues)
            {
                names.Add((int)SqlSymbol.real_number);
                names.Add((int)SqlSymbol.MINUS);
            }

            // Variables are turned into columns only when asked for.
            if (addVariables)
            {
                names.Add((int)SqlSymbol.Variable);
                // A NULL column is made only when the whole expression text is "null", compared
                // ignoring case in the current culture.
                if (string.Equals(exprToken.Text, "null", StringComparison.CurrentCultureIgnoreCase))
                {
                    names.Add((int)SqlSymbol.NULL);
                }

                var stringConstant = ParsedTreeHelper.FindToken(exprToken, (int)SqlSymbol.SCONSTANT);
                var parents = new List<int>{(int)SqlSymbol.constant, (int)SqlSymbol.unary_arithmetic_expression, (int)SqlSymbol.mult_expression, (int)SqlSymbol.add_expression, (int)SqlSymbol.expression, (int)SqlSymbol.all_distinct_expression};
                // A string constant becomes a column only when it sits under the listed chain of
                // single-value parents and its add_expression has no add operator, i.e. it is not
                // part of an addition or concatenation.
                if (stringConstant != null && ParsedTreeHelper.CheckParent(stringConstant, parents) && ParsedTreeHelper.FindParent(stringConstant, (int)SqlSymbol.add_expression).AsNonterminal.RuleText == "<add_expression> ::= <mult_expression>" )
                {
                    names.Add((int)SqlSymbol.SCONSTANT);
                }
            }

            // Matches come back as a flat list, so a minus sign precedes the number it applies to.
            List<Token> tokens = ParsedTreeHelper.FindTokens(exprToken, names, null, names);

            // Set by a MINUS token and cleared after the next number or by most other token kinds.
            bool numberNegative = false;
            foreach (Token token in tokens)
            {
                switch (token.Symbol.Index)
                {
                    //  !- Sign for number -\
                    case (int)SqlSymbol.MINUS:
                        // Stays set until the next number, which is then negated.
                        numberNegative = true;
                        break;
                    //  !- Number -\
                    case (int)SqlSymbol.real_number:
                        int val;
                        // Only integer text is kept: "-5" gives a ValueColumn with value -5, while
                        // "1.5" fails TryParse, gives nothing and still clears the sign.
                        if (!isDatasource && int.TryParse(token.Text, out val))
                        {
                            if (numberNegative)
                            {
                                val = -val;
                            }

                            var col = new ValueColumn(m_source, val, ValueColumnId, token);
                            if (addNumberValues)
                            {
                                // With number collection on, the value counts as a source column
                                // only if the literal sits under the listed chain of parents, i.e.
                                // it is the whole select or insert item.
                                col.IsSourceColumn = ParsedTreeHelper.CheckParent(token, new []{(int)SqlSymbol.INSERT_SET, (int)SqlSymbol.constant, (int)SqlSymbol.unary_arithmetic_expression, (int)SqlSymbol.mult_expression, (int)SqlSymbol.add_expression, (int)SqlSymbol.expression, (int)SqlSymbol.all_distinct_expression});
                            }
                            col.SelectLevel = m_selectLevel;
                            columns.Add(col);
                        }
                        numberNegative = false;
                        break;
                    //  !- Internal variable -!\\
                    case (int)SqlSymbol.Variable:
                        // Variables become VariableColumn entries unless the expression is being
                        // read as a data source.
                        numberNegative = false;
                        if (!isDatasource)
                        {
                            VariableColumn col = new VariableColumn(m_source, token.Text, token);

                            // Inside CONVERT, the variable is a source column only under the
                            // listed chain of parents.
                            if (((Token)token.AsTerminal).FindParent((int)SqlSymbol.CONVERT) != null)
                            {
                                col.IsSourceColumn =
                                ParsedTreeHelper.CheckParent(token, new []{(int)SqlSymbol.unary_arithmetic_expression, (int)SqlSymbol.mult_expression, (int)SqlSymbol.add_expression, (int)SqlSymbol.expression, (int)SqlSymbol.CONVERT});
                                
                                // This also changes the isSourceColumn parameter, which affects
                                // later object names in this expression and the final clearing
                                // loop.
                                isSourceColumn = col.IsSourceColumn;
                            }
                            else if (token.FindParent((int)SqlSymbol.ORDER_SET) != null)
                            {
                                // In an ORDER BY, the variable is a source column only when it is
                                // a direct function argument through the listed parents.
                                col.IsSourceColumn =
                                    ParsedTreeHelper.CheckParent(token, new []{(int)SqlSymbol.unary_arithmetic_expression, (int)SqlSymbol.mult_expression, (int)SqlSymbol.add_expression, (int)SqlSymbol.expression, (int)SqlSymbol.expression_list_item, (int)SqlSymbol.comma_expression_list, (int)SqlSymbol.actual_function_args});
                            }
                            else
                            {
                                // Elsewhere IsTopColumn alone decides.
                                col.IsSourceColumn = ParsedTreeHelper.IsTopColumn(token);
                            }

                            col.SelectLevel = m_selectLevel;
                            columns.Add(col);
                        }

                        break;
                    //  !- Column -!\\
                    //  !- Constant -!\\
                    //  !- Dataset accessing -!\\
                    case (int)SqlSymbol.object_name:                        //  name.column dataset columnm constant
                        numberNegative = false;
                        // Reading as a data source, an object name becomes a DataSource at the
                        // current select level rather than a column.
                        if (isDatasource)
                        {
                            // The first part of the name is taken as a candidate database name and
                            // compared with the current metadata source's database name.
                            SelsaRen.Common.Formatting.Refactoring.Types.ObjectItem item = new SelsaRen.Common.Formatting.Refactoring.Types.ObjectItem(new SelsaRen.Common.Formatting.Refactoring.Types.ObjectName(((Token)token.AsNonterminal.LeftmostTerminal).Text), SqlTypes.Database);
                            if (item != null && item.Name != m_source.Description.Name)
                            {
                                // A name that is a known database triggers loading that database's
                                // metadata so the object can be resolved; if m_source is not a
                                // CombinedMetadataHelper, no data source is added for this name.
                                if (m_source.ExistDatabase(item.Name))
                                {
                                    var comhelper = m_source as CombinedMetadataHelper;
                                    if (comhelper != null)
                                    {
                                        var mainhelper = comhelper.GetHelper(0);
                                        // The shared Scripting object is rebuilt only when none
                                        // exists yet or it was loaded for a different database.
                                        if ((s_scripting == null) || (s_scripting.Description.Name != item.Name))
                                        {
                                            s_scripting = new SelsaRen.Common.Scripting.Scripting();
                                            // Same connection settings as the current metadata
                                            // source, with the initial catalog switched to the
                                            // named database.
                                            var connection = new Microsoft.Data.SqlClient.SqlConnection(new Microsoft.Data.SqlClient.SqlConnectionStringBuilder(m_source.ConnectionString) { InitialCatalog = item.Name }.ConnectionString);
                                            s_scripting.FormatProvider.Options.LoadSystemObjects = true;
                                            try
                                            {
                                                connection.Open();
                                                s_scripting.Init(connection);
                                                s_scripting.Reload();
                                            }
                                            catch (Microsoft.Data.SqlClient.SqlException ex)
                                            {
                                                // A SqlException is logged and not rethrown, so
                                                // parsing goes on with whatever was loaded; other
                                                // exception types propagate. The connection is
                                                // closed in every case.
                                                FormattingLogger.Instance.Exception(ex);
                                            }
                                            finally
                                            {
                                                connection.Close();
                                            }
                                        }
                                        // A helper is added to the combined metadata only when the
                                        // main helper does not already list the database; it is
                                        // built once per database name and then taken from the
                                        // cache.
                                        if (!mainhelper.DatabaseNames.Contains(item.Name))
                                        {
                                            if (!s_helpers.ContainsKey(item.Name))
                                            {
                                                s_helpers.Add(item.Name, new SelsaRen.Common.Formatting.Refactoring.Helpers.MetadataHelper(s_scripting));
                                            }
                                            SelsaRen.Common.Formatting.Refactoring.Helpers.MetadataHelper helper;
                                            s_helpers.TryGetValue(item.Name, out helper);
                                            comhelper.AddMetadataHelper(helper);
                                        }

                                        // After the metadata is available, the object itself is
                                        // registered as a data source at the current level.
                                        dataSources.Add(new DataSource(token, m_source)
                                        {
                                            Level
                                                        =
                                                        m_selectLevel
                                        });
                                    }
                                }
                                else
                                {
                                    // A first part that is not a known database is treated as an
                                    // ordinary object name.
                                    dataSources.Add(new DataSource(token, m_source)
                                    {
                                        Level
                                                        =
                                                        m_selectLevel
                                    });
                                }
                            }
                            else
                            {
                                // A name whose first part is the current database also becomes a
                                // plain data source.
                                dataSources.Add(new DataSource(token, m_source)
                                {
                                    Level
                                            =
                                            m_selectLevel
                                });
                            }
                        }
                        else if (string.Equals(token.Text, "CURRENT_TIMESTAMP", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // CURRENT_TIMESTAMP can parse as an object name; here it becomes a
                            // data source and is reported as a found object instead of a column.
                            dataSources.Add(new DataSource(token, m_source) { Level = m_selectLevel });
                            ProcessObjectFound(token);
                        }
                        else if (addColumns)
                        {
                            // A column is only made when addColumns is true. It is a source column
                            // only when the caller asked for source columns and the token is a top
                            // column of the select item.
                            ParsedColumn col = new ParsedColumn(token, m_source)
                                                   {
                                                       SelectLevel = m_selectLevel,
                                                       IsSourceColumn = isSourceColumn && ParsedTreeHelper.IsTopColumn(token)
                                                           
                                                   };
                            columns.Add(col);
                        }
                        break;
                    //  !- SQL select -!\
                    case (int)SqlSymbol.query_expression:
                        numberNegative = false;
                        // A subquery is parsed at the next level; its columns are appended to the
                        // caller's list.
                        dataSources.AddRange(FindDependencyInQueryExpression(token.AsNonterminal, arrangeColumnInSelect, ref columns));
                        break;
                    //  !- Qualified function like a CONCAT or MAX -!\
                    case (int)SqlSymbol.qualified_function:
                        numberNegative = false;
                        dataSources.AddRange(FindDependencyInQualifiedFunction(token.AsNonterminal, ref columns));
                        break;
                    //  !- CASE function -!\
                    case (int)SqlSymbol.CASE:
                        numberNegative = false;
                        dataSources.AddRange(FindDependencyInCaseFunction(token.AsNonterminal, ref columns));
                        break;
                    //  !- Rowset function -!\
                    case (int)SqlSymbol.rowset_function:
                        // Rowset functions add their synthetic columns to the caller's list;
                        // nothing is added to dataSources.
                        ProcessRowsetFunctions(token.AsNonterminal, ref columns);
                        break;
                    //  !- CAST function -!\
                    case (int)SqlSymbol.cast_function:
                        numberNegative = false;
                        dataSources.AddRange(FindDependencyInCastFunction(token.AsNonterminal, ref columns));
                        break;
                    //  !- CONVERT and NEXT VALUE FOR function -!\
                    case (int)SqlSymbol.CONVERT:
                    case (int)SqlSymbol.next_value_for_function:
                        numberNegative = false;
                        dataSources.AddRange(FindDependencyInConvertFunction(token.AsNonterminal, ref columns));
                        break;
                    //  !- CHANGETABLE function -!\
                    case (int)SqlSymbol.changetable_function:
                        numberNegative = false;
                        dataSources.AddRange(FindDataSourceInChangeTableFunctions(token.AsNonterminal, ref columns));
                        break;
                    //  !- Functions with expression list arguments -!\\
                    case (int)SqlSymbol.RANK:
                    case (int)SqlSymbol.LEFT:
                    case (int)SqlSymbol.RIGHT:
                    case (int)SqlSymbol.ROW_NUMBER:
                    case (int)SqlSymbol.NTILE:
                    {
                        // These functions have plain argument lists; their columns are parsed into
                        // a separate list and appended, and no data sources are collected.
                        var exprTok = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbol.actual_function_args);
                        if (exprTok != null)
                        {
                            var cols = new List<ParsedColumn>();
                            FindDependencyInExprParameters((NonterminalToken)exprTok, false, ref cols, false);
                            columns.AddRange(cols);
                        }

                        break;
                    }
                    //  !- PERCENTILE_CONT / PERCENTILE_DISC -!\\
                    case (int)SqlSymbol.PERCENTILE_CONT:
                    case (int)SqlSymbol.PERCENTILE_DISC:
                        dataSources.AddRange(FindDependencyInPercentileFunctions(token.AsNonterminal, ref columns));
                        break;
                    //  !- PARSE(..)
                    case (int)SqlSymbol.parse_function:
                        dataSources.AddRange(FindDependencyInParseFunction(token.AsNonterminal, ref columns));
                        break;
                    //  !- IIF(<condition>, true value, false value)
                    case (int)SqlSymbol.iif_function:
                        dataSources.AddRange(FindDependencyInIifFunction(token.AsNonterminal, ref columns));
                        break;
                    //  !- NULL
                    case (int)SqlSymbol.NULL:
                    {
                        // NULL becomes a column whose parent name is "NULL", keeping the caller's
                        // source-column flag.
                        ParsedColumn col = new ParsedColumn(token, m_source) { SelectLevel = m_selectLevel, IsSourceColumn = isSourceColumn};
                        col.ParentName = new SelsaRen.Common.Formatting.Refactoring.Types.ObjectName("NULL");
                        columns.Add(col);
                        break;
                    }
                    //  !- String constant
                    case (int)SqlSymbol.SCONSTANT:
                    {
                        // A string constant becomes a column whose parent name is its own column
                        // name.
                        ParsedColumn col = new ParsedColumn(token, m_source) { SelectLevel = m_selectLevel, IsSourceColumn = isSourceColumn };
                        col.ParentName = new SelsaRen.Common.Formatting.Refactoring.Types.ObjectName(col.ColumnName);
                        columns.Add(col);
                        break;
                    }
                }
            }

            // When reading a data source and nothing was found, an expression made of exactly one
            // variable, ignoring comments, becomes a data source named by that variable. E.g. "@t"
            // gives data source @t, while "@a + 1" gives nothing.
            if (isDatasource && dataSources.Count == 0)
            {
                Token idToken = null;
                TerminalToken left = exprToken.LeftmostTerminal;
                TerminalToken right = exprToken.RightmostTerminal;
                // Scans the terminals from leftmost to rightmost, skipping comments.
                for (; left != null; left = left.NextTerminal)
                {
                    if (!(left is CommentToken))
                    {
                        if (left.Symbol.Index == (int)SqlSymbol.Variable)
                        {
                            // A second variable means the expression is not a single table
                            // variable.
                            if (idToken != null)
                            {
                                return dataSources;
                            }
                            idToken = left;
                        }
                        else
                        {
                            // Any non-comment, non-variable terminal stops the scan with no
                            // result.
                            return dataSources;
                        }
                    }
                    if (left == right)
                        break;
                }

                if (idToken != null)
                {
                    DataSource dataSource = new DataSource(idToken.Text, m_source);
                    dataSource.Level = m_selectLevel;
                    dataSources.Add(dataSource);
                }

            }

            // When neither a data source nor source columns were asked for, every column in the
            // list loses its source status, including columns the caller had put in the list
            // before this call.
            if (!isDatasource && !isSourceColumn)
            {
                foreach (ParsedColumn column in columns)
                {
                    column.IsSourceColumn = false;
                }
            }

            return dataSources;
        }
        private DataSourceArray FindDependencyInExprList(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            var names = new List<int> { (int)SqlSymbol.comma_expression };
            // Only expressions directly inside the comma list are parsed; nested expressions are
            // handled by the recursive walk.
            var exprs = ParsedTreeHelper.FindTokens(root, (int)SqlSymbol.expression, names, null);

            foreach (Token token in exprs)
            {
                dataSources.AddRange(FindDependencyInExpression((NonterminalToken)token, true, false, false, ref columns, false, false));
            }

            return dataSources;
        }
        private DataSourceArray FindDependencyInExprParameters(NonterminalToken root, bool arrangeColumnInSelect,
                                                               ref List<ParsedColumn> columns, bool isDateTimeFunction)
        {
            DataSourceArray dataSources = new DataSourceArray();

            List<int> propertiesName = new List<int>(new[] {(int) SqlSymbol.comma_expression_list});
            // Arguments are gathered through nested comma_expression_list nodes in order.
            List<Token> properties = ParsedTreeHelper.FindTokens(root, (int)SqlSymbol.expression_list_item, propertiesName, null);
            // For DATEADD, DATEDIFF, DATENAME and DATEPART the first argument is dropped, so in
            // DATEADD(day, 1, col) only 1 and col are parsed and "day" does not become a column.
            if (isDateTimeFunction)
            {
                if (properties.Count > 0)
                {
                    properties.RemoveAt(0);
                }
            }

            propertiesName.Clear();
            propertiesName.Add((int)SqlSymbol.expression_list_item);

            foreach (Token expr in properties)
            {
                // Each argument's expressions are parsed without reading them as data sources or
                // source columns.
                var exprTokens = ParsedTreeHelper.FindTokens(expr.AsNonterminal, (int)SqlSymbol.expression, propertiesName, null);

                foreach (Token exprToken in exprTokens)
                {
                    dataSources.AddRange(FindDependencyInExpression((NonterminalToken)exprToken, arrangeColumnInSelect,
                                                                     false, false, ref columns, false, false));
                }
            }

            return dataSources;
        }

        private DataSourceArray FindDependencyInFrom(NonterminalToken fromClause)
        {
            // The minimum level pushed next is one past the current select level, so while table
            // sources are parsed, columns only see deeper levels and APPLY snapshots. At select
            // level 1 with one level in the stack, GetDataSourcesAfterLevel(2) is empty until a
            // nested level exists.
            DataSourceArray dataSources = new DataSourceArray();  //   Datasourses set

            //  !- Select ds from alliases level -!\\
            SetMinUseLevel((int)m_selectLevel + 1);

            // Each table_source under table_sources is parsed in order, and its sources are
            // registered by FindDependencyInTableSource.
            NonterminalToken tableSources = (NonterminalToken)ParsedTreeHelper.FindToken(fromClause, (int)SqlSymbol.table_sources, false);
            var columns = new List<ParsedColumn>();
            if (tableSources != null)
            {
                var names = new List<int> { (int)SqlSymbol.table_sources };
                foreach (Token node in ParsedTreeHelper.FindTokens(tableSources, (int)SqlSymbol.table_source, names, null))
                {
                    dataSources.AddRange(FindDependencyInTableSource((NonterminalToken)node, ref columns));
                }
            }

            //  !- Link all columns to datasourses -!\\
            BreakMinUseLevel();
            // Columns gathered from the table sources are arranged after the limit is popped, so
            // they can see every level.
            ArrangeColumns(columns);

            return dataSources;
        }
        private DataSourceArray FindDependencyInGroupBy(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            // Each GROUP BY expression is parsed with number collection on, so a grouping item
            // like 1 becomes a ValueColumn.
            List<int> names = new List<int> { (int)SqlSymbol.expression };
            foreach (NonterminalToken node in ParsedTreeHelper.FindTokens(root, names, null, names))
            {
                var columns1 = new List<ParsedColumn>();
                dataSources.AddRange(FindDependencyInExpression(node, true, false, false, ref columns1, true, false,
                                                                true));
                // The link check runs per expression, with the GROUP BY token as the location.
                CheckGroupByListLinks(columns1, root);
                columns.AddRange(columns1);
            }

            return dataSources;
        }
        private IEnumerable<DataSource> FindDependencyInIifFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            // The condition and both result expressions of IIF are parsed; columns of all three go
            // to the caller's list.
            if (root.FindTokenNonRecursive((int)SqlSymbol.search_condition) is NonterminalToken searchCondition)
                dataSources.AddRange(FindDependencyInSearchCondition(searchCondition, ref columns));

            if (root.FindTokenNonRecursive((int)SqlSymbol.comma_expression_list) is NonterminalToken arguments)
                foreach (NonterminalToken expression in arguments.FindTokens(new[] { (int)SqlSymbol.expression }, null, new[] { (int)SqlSymbol.expression }))
                    dataSources.AddRange(FindDependencyInExpression(expression, true, false, false, ref columns, false, false, true));

            return dataSources;
        }
        private DataSourceArray FindDependencyInInsert(NonterminalToken insertStatement)
        {
            DataSourceArray dataSources = new DataSourceArray();

            NonterminalToken top;

            // The INSERT target; only the last data source found in it is kept as tableDataSrc. No
            // new level is opened for an INSERT.
            NonterminalToken table = (NonterminalToken)ParsedTreeHelper.FindToken(insertStatement, (int)SqlSymbol.table_variable, false);
            DataSource tableDataSrc = null;
            if (table != null)
            {
                foreach (DataSource dep in FindDependencyInTableDestination(table))
                {
                    dataSources.Add(dep);
                    tableDataSrc = dep;
                }
            }

            // Column names in the insert column list are attached to the target as they are found.
            List<int> names = new List<int> { (int)SqlSymbol.exec_or_values_clause, (int)SqlSymbol.insert_set_item };
            foreach (Token columnsList in ParsedTreeHelper.FindTokens(insertStatement, (int)SqlSymbol.insert_set_clause, names, null))
            {
                List<int> column = new List<int> { (int)SqlSymbol.object_name };
                foreach (Token token in ParsedTreeHelper.FindTokens(columnsList.AsNonterminal, column, null, column))
                {
                    AddColumn(tableDataSrc, new ParsedColumn(token, m_source));
                }
            }

            // The temp-source hook lets the caller handle a target such as a temporary table.
            ProcessTempDataSource(tableDataSrc);

            NonterminalToken values = (NonterminalToken)ParsedTreeHelper.FindToken(insertStatement, (int)SqlSymbol.exec_or_values_clause, false);
            if (values != null)
            {
                // VALUES, a derived query or an EXEC is handled by ProcessValues; each creates its
                // own scope where needed.
                ProcessValues(values);

                // An OUTPUT clause inside the values part is resolved against the INSERT target.
                top = (NonterminalToken)ParsedTreeHelper.FindToken(values, (int)SqlSymbol.update_table_output, false);
                if (top != null)
                {
                    var columns = new List<ParsedColumn>();
                    FindDependencyInOutput(top, tableDataSrc, ref columns);
                    ArrangeColumns(columns);
                }
            }

            // Initialised and checked after all parts have been parsed.
            InitializeDataSources(dataSources);
            CheckDataSources(dataSources, insertStatement);

            return dataSources;
        }
        private DataSourceArray FindDependencyInLeveledQueryExpression(NonterminalToken root, bool columnArrange,
                                                          ref List<ParsedColumn> columns, long currLevel)
        {
            // Used when no CTE data source should receive the select-list columns.
            return FindDependencyInLeveledQueryExpression(root, columnArrange, ref columns, currLevel, null);
        }
        private DataSourceArray FindDependencyInLeveledQueryExpression(NonterminalToken root, bool columnArrange,
                                                          ref List<ParsedColumn> columns, long currLevel, DataSource currentDatasource)
        {
            DataSourceArray dataSources = new DataSourceArray();
            NonterminalToken query;

            // root may be a query expression itself or a node that contains one.
            if (root.Symbol.Index == (int)SqlSymbol.query_expression)
            {
                query = root;
            }
            else
            {
                query = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.query_expression, true);
            }
            if (query != null)
            {
                // The branches of a UNION at this node are parsed first, each as its own subquery;
                // only this first one receives currentDatasource.
                NonterminalToken union = (NonterminalToken)ParsedTreeHelper.FindToken(query, (int)SqlSymbol.query_specification_union, false);
                if (union != null)
                {
                    dataSources.AddRange(FindDependencyInQueryExpressionUnion(union, ref columns, currentDatasource));
                }

                // Descends through nested query expressions, parsing the unions at each step; the
                // innermost query's specification is the one parsed below.
                while (true)
                {
                    NonterminalToken queryNext = (NonterminalToken)ParsedTreeHelper.FindToken(query, (int)SqlSymbol.query_expression, false);
                    if (queryNext == null)
                        break;

                    query = queryNext;
                    union = (NonterminalToken)ParsedTreeHelper.FindToken(query, (int)SqlSymbol.query_specification_union, false);
                    if (union != null)
                    {
                        dataSources.AddRange(FindDependencyInQueryExpressionUnion(union, ref columns));
                    }
                }

                // The query specification holds the FROM, select list, WHERE, GROUP BY, HAVING and
                // FOR parts.
                NonterminalToken querySpecification = (NonterminalToken)ParsedTreeHelper.FindToken(query, (int)SqlSymbol.query_specification, false);

                if (querySpecification != null)
                {
                    var tempColumns = new List<ParsedColumn>();

                    //  !- Parse from clause, add datasource and relative to them columns -!\\
                    NonterminalToken from = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SqlSymbol.from_clause, false);
                    // FROM is parsed first so that every other clause's columns can resolve
                    // against its sources.
                    if (from != null)
                    {
                        DataSourceArray fromDataSources = FindDependencyInFrom(from);
                        InitializeDataSources(fromDataSources);
                        CheckDataSources(fromDataSources, querySpecification);

                        // tempColumns is empty at this point; only the data sources are used.
                        if (columnArrange)
                        {
                            ArrangeColumns(tempColumns);
                            dataSources.AddRange(fromDataSources);
                        }
                        else
                        {
                            dataSources.AddRange(fromDataSources);
                        }
                    }

                    //  !- Select list -!\\
                    NonterminalToken selectedColumns = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SqlSymbol.select_list, false);
                    List<ParsedColumn> selectColumns = new List<ParsedColumn>();

                    if (selectedColumns != null)
                    {
                        // Select-list columns are collected before arranging so the CTE and
                        // derived-table steps below can see them.
                        FindDependencyInSelectList(selectedColumns, ref selectColumns);

                        // When parsing a CTE body, source columns of the select list are added to
                        // the CTE data source, unless the first table source's text equals the CTE
                        // name.
                        if (currentDatasource != null)
                        {
                            NonterminalToken from1 = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SqlSymbol.table_source, true);
                            if (from1 != null && !currentDatasource.Name.Equals(from1.Text))
                            {
                                foreach (ParsedColumn col in selectColumns)
                                {
                                    if (col.IsSourceColumn)
                                    {
                                        SourceColumnComparer cmp = new SourceColumnComparer(false, m_source);
                                        SourceColumn source = new SourceColumn(col.ColumnName, cmp);
                                        currentDatasource.AddColumn(source);
                                    }
                                }
                            }
                        }

                        // Only when root is itself a query expression: if any table source starts
                        // with a parenthesis (a derived table), an anonymous data source at the
                        // current level takes every select column.
                        if (root.Symbol.Index == (int)SqlSymbol.query_expression)
                        {
                            NonterminalToken fromClause = (NonterminalToken)ParsedTreeHelper.FindToken(from, (int)SqlSymbol.table_sources, false);
                            var names = new List<int> { (int)SqlSymbol.table_sources };

                            if (fromClause != null
                                && ParsedTreeHelper.FindTokens(fromClause, (int)SqlSymbol.table_source, names, null)
                                       .Select(token => ParsedTreeHelper.GetFirstChildSkipComments((NonterminalToken)token))
                                       .Any(firstToken => firstToken.Symbol.Index == (int)SqlSymbol.LPAREN))
                            {
                                DataSource outer = new DataSource(m_source) { Level = m_selectLevel };
                                foreach (ParsedColumn col in selectColumns)
                                {
                                    outer.AddColumn(col.ColumnName);
                                    AddColumn(outer, col);
                                }
                            }
                        }

                        // Select columns are arranged only when the caller asked for arranging.
                        if (columnArrange)
                        {
                            ArrangeColumns(selectColumns);
                        }

                        columns.AddRange(selectColumns);
                        // Hands the select-list columns to the GetSelectColumns hook along with
                        // root.
                        GetSelectStatementColumns(root, selectColumns);
                    }

                    //  !- parse WHERE statement -!\\
                    NonterminalToken where = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SqlSymbol.whereable_clause, false);
                    // WHERE parsing is wrapped in start and finish hooks carrying the current
                    // level.
                    if (where != null)
                    {
                        var tempCols = new List<ParsedColumn>();
                        StartWhereParsing(currLevel);
                        FindDependencyInWhere(where, ref tempCols);
                        FinishWhereParsing(currLevel);

                        if (columnArrange)
                        {
                            foreach (ParsedColumn column in tempCols)
                            {
                                // A column named "action" is skipped when arranging, compared
                                // ordinal and case-insensitively.
                                const string actionColumn = "action";
                                if (!actionColumn.Equals(column.ColumnName, StringComparison.OrdinalIgnoreCase))
                                {
                                    ArrangeColumn(column);
                                }
                            }

                        }

                        columns.AddRange(tempCols);
                    }

                    //  !- parse GROUP BY statement -!\\
                    NonterminalToken group = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SqlSymbol.group_by_clause, false);
                    // GROUP BY parsing is wrapped in its own start and finish hooks.
                    if (group != null)
                    {
                        List<ParsedColumn> tempCols = new List<ParsedColumn>();
                        StartGroupByParsing();
                        FindDependencyInGroupBy(group, ref tempCols);
                        FinishGroupByParsing();
                        if (columnArrange)
                        {
                            ArrangeColumns(tempCols);
                        }

                        columns.AddRange(tempCols);
                    }

                    // HAVING columns are always arranged, even when columnArrange is false.
                    NonterminalToken having = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SqlSymbol.HAVING, false);
                    if (having != null)
                    {
                        List<ParsedColumn> tempCols = new List<ParsedColumn>();
                        FindDependencyInWhere(having, ref tempCols);
                        // A HAVING clause is parsed like a WHERE clause but without the start and
                        // finish hooks.
                        ArrangeColumns(tempCols);

                        columns.AddRange(tempCols);
                    }

                    // ORDER BY and COMPUTE are looked up under root, not under the query
                    // specification.
                    NonterminalToken orderRoot = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.order_by_clause, false);
                    List<ParsedColumn> selectListColumns = new List<ParsedColumn>();
                    if (orderRoot != null)
                    {
                        List<KeyValuePair<Token, List<ParsedColumn>>> columnList = new List<KeyValuePair<Token, List<ParsedColumn>>>();
                        FindDependencyInOrderBy(orderRoot, ref columnList, selectColumns);
                        foreach (var colPair in columnList)
                        {
                            selectListColumns.AddRange(colPair.Value);
                        }

                        List<ParsedColumn> newSelectListColumns = new List<ParsedColumn>(selectListColumns);
                        // A copy is filtered so that ORDER BY names matching select-list names are
                        // not arranged; selectListColumns keeps every ORDER BY column for the
                        // DISTINCT and COMPUTE checks.
                        ProcessOrderColumns(newSelectListColumns, selectColumns);
                        if (columnArrange)
                        {
                            ArrangeColumns(newSelectListColumns);
                        }

                        // The union and uniqueness hooks run only when an ORDER BY exists.
                        ProcessOrderByUnionColumns(currLevel, selectColumns, columnList);
                        CheckOrderByUniqueColumns(selectColumns);

                        columns.AddRange(newSelectListColumns);
                    }

                    // COMPUTE arguments and BY columns are parsed into separate lists.
                    NonterminalToken computeRoot = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.compute_opt, false);

                    if (computeRoot != null)
                    {
                        List<ParsedColumn> computeCols = new List<ParsedColumn>();
                        List<ParsedColumn> computedCols = new List<ParsedColumn>();

                        FindDependencyInComputeOpt(computeRoot, ref computeCols, ref computedCols);
                        if (columnArrange)
                        {
                            ArrangeColumns(computeCols);
                            ArrangeColumns(computedCols);
                        }

                        // The BY columns are compared with every ORDER BY column, including ones
                        // filtered out above.
                        CheckComputedColumns(selectListColumns, computedCols);

                        columns.AddRange(computeCols);
                        columns.AddRange(computedCols);
                    }

                    // The FOR clause's expression is parsed like a TOP clause.
                    NonterminalToken forClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, (int)SqlSymbol.FOR, false);

                    if (forClause != null)
                    {
                        List<ParsedColumn> cols = new List<ParsedColumn>();
                        ProcessTopClause(forClause, ref cols);
                        if (columnArrange)
                        {
                            ArrangeColumns(cols);
                        }

                        columns.AddRange(cols);
                    }

                    //  !- If SELECT DISTINCT is used, raise event for the check of columns in ORDER BY clause -!\\
                    if (querySpecification.FindToken((int)SqlSymbol.DISTINCT) != null)
                    {
                        // With SELECT DISTINCT, the ORDER BY columns are checked against the
                        // select list; with no ORDER BY the list is empty.
                        CheckOrderByColumnsForSelectDistinct(selectColumns, selectListColumns);
                    }
                }
            }

            return dataSources;
        }
        private DataSourceArray FindDependencyInMerge(NonterminalToken root)
        {
            DataSourceArray dataSources = new DataSourceArray();
            // Opens a level for the MERGE; it is closed at the end by popping the top level.
            long levelBeforeSubqueryParsing = ++m_selectLevel;
            AddLevel();

            NonterminalToken target = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.merge_target, false);
            DataSource tableDataSrc = null;
            if (target != null)
            {
                // The target's object reference becomes the target data source at this level.
                Token tName = ParsedTreeHelper.FindToken(target, (int)SqlSymbol.object_reference, false);
                if (tName != null)
                {
                    tableDataSrc = new DataSource(tName, m_source);
                    tableDataSrc.Level = levelBeforeSubqueryParsing;
                }

                // A target given only by alias gets an internal alias data source; otherwise the
                // alias is added to the object's data source.
                NonterminalToken alias = (NonterminalToken)ParsedTreeHelper.FindToken(target, (int)SqlSymbol.table_alias, false);
                if (alias != null)
                {
                    string aliasName = GetAliasString(alias);
                    if (tableDataSrc == null)
                    {
                        tableDataSrc = GetInternalDependencyByAlias(alias);
                        tableDataSrc.Level = levelBeforeSubqueryParsing;
                    }

                    tableDataSrc.AddAlias(aliasName);
                }

                // The instance returned by Add is used from here on, and is registered at its
                // Level.
                tableDataSrc = dataSources.Add(tableDataSrc);
                AddDataSource(tableDataSrc);
            }

            List<ParsedColumn> columns = new List<ParsedColumn>();
            // The USING table source is parsed and its columns arranged before the ON condition.
            NonterminalToken using_ = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.table_source, false);
            FindDependencyInTableSource(using_, ref columns);
            ArrangeColumns(columns);

            // The first search condition found is taken as the ON condition.
            NonterminalToken on = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.search_condition, false);
            if (on != null)
            {
                columns = new List<ParsedColumn>();
                FindDependencyInSearchCondition(on, ref columns);
                ArrangeColumns(columns);
            }

            NonterminalToken whenList = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.merge_when_clause_list, false);

            if (whenList != null)
            {
                // Each WHEN clause is found through nested clause lists, and its children are
                // handled by kind.
                List<int> mergeWhenNames = new List<int> { (int)SqlSymbol.merge_when_clause };
                List<int> mergeWhenNods = new List<int> { (int)SqlSymbol.merge_when_clause_list };

                foreach (NonterminalToken when in ParsedTreeHelper.FindTokens(whenList, mergeWhenNames, mergeWhenNods, null))
                {
                    for (int i = 0; i < when.Tokens.Length; i++)
                    {
                        NonterminalToken whenNterminal = when.Tokens[i] as NonterminalToken;
                        switch (when.Tokens[i].Symbol.Index)
                        {
                            // A WHEN condition's columns are arranged against the target and the
                            // USING source.
                            case (int)SqlSymbol.search_condition:
                                columns = new List<ParsedColumn>();
                                FindDependencyInSearchCondition(whenNterminal, ref columns);
                                ArrangeColumns(columns);
                                break;
                            case (int)SqlSymbol.merge_when_clause_update:
                                NonterminalToken searchSetList = (NonterminalToken)ParsedTreeHelper.FindToken(whenNterminal, (int)SqlSymbol.update_set_list, false);
                                if (searchSetList != null)
                                {
                                    columns = new List<ParsedColumn>();
                                    // Columns in a WHEN MATCHED UPDATE SET list are attached
                                    // straight to the target.
                                    FindDependecyInUpdateSetList(searchSetList, tableDataSrc, ref columns);
                                    ArrangeColumns(columns);
                                }
                                break;
                            case (int)SqlSymbol.merge_when_clause_insert:
                                Token insertList = ParsedTreeHelper.FindToken(whenNterminal, (int)SqlSymbol.object_name_list, false);
                                // Names in the INSERT column list are attached to the target when
                                // one is known.
                                if (insertList != null && tableDataSrc != null)
                                {
                                    List<int> intoName = new List<int> { (int)SqlSymbol.object_name };
                                    foreach (Token node in ParsedTreeHelper.FindTokens(insertList.AsNonterminal, intoName, null, intoName))
                                    {
                                        AddColumn(tableDataSrc, new ParsedColumn(node, m_source));
                                    }
                                }
                                // Values of a WHEN NOT MATCHED INSERT are parsed for columns and
                                // found objects; those columns are not arranged.
                                NonterminalToken insertValuesObject = ParsedTreeHelper.FindToken(whenNterminal, (int)SqlSymbol.insert_set_item_list, false) as NonterminalToken;
                                if (insertValuesObject != null)
                                {
                                    columns = new List<ParsedColumn>();
                                    ProcessInsertValues(insertValuesObject, ref columns);
                                }
                                break;
                        }
                    }
                }
            }

            // OUTPUT columns qualified with INSERTED or DELETED resolve to the MERGE target.
            NonterminalToken output = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.update_table_output, false);
            if (output != null)
            {
                columns = new List<ParsedColumn>();
                FindDependencyInOutput(output, tableDataSrc, ref columns);
                ArrangeColumns(columns);
            }

            NonterminalToken top = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlSymbol.top_clause, false);
            if (top != null)
            {
                columns = new List<ParsedColumn>();
                ProcessTopClause(top, ref columns);
            }

            InitializeDataSources(dataSources);
            CheckDataSources(dataSources, root);

            // Restores the select level and removes the top level opened at the start.
            m_selectLevel--;
            RemoveLevel();
            return dataSources;
        }
        private DataSourceArray FindDependencyInOrderBy(NonterminalToken root,
                                                        ref List<KeyValuePair<Token, List<ParsedColumn>>> columns,
                                                        List<ParsedColumn> selectColumns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            var names = new List<int> {(int) SqlSymbol.order_by_expression};
            List<Token> tokens = ParsedTreeHelper.FindTokens(root, names, null, names);

            // A null select list means an OVER clause's ORDER BY: no number values and no hooks.
            bool havaSelectList = selectColumns != null;

            foreach (NonterminalToken token in tokens)
            {
                List<ParsedColumn> expressionColumns = new List<ParsedColumn>();

                // Variables are always collected; numbers only when there is a select list, so
                // ORDER BY 2 yields a ValueColumn with value 2.
                dataSources.AddRange(FindDependencyInExpression(token, true, false, false, ref expressionColumns,
                                                                havaSelectList, true));

                if (selectColumns != null)
                {
                    // The number check receives the select list and the columns of one ORDER BY
                    // expression.
                    CheckOrderByNumberColumns(selectColumns,
                                              expressionColumns);
                    AddOrderByExpression(token, expressionColumns);
                }

                // Each expression keeps its own column list, paired with its token, for the union
                // hook.
                columns.Add(new KeyValuePair<Token, List<ParsedColumn>>(token, expressionColumns));
            }
            return dataSources;
        }
        private DataSourceArray FindDependencyInOutput(NonterminalToken outputClause, DataSource mainDep, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            // Expressions are gathered through nested output lists.
            if (ParsedTreeHelper.FindToken(outputClause, (int)SqlSymbol.output_dml_function_list, false) is NonterminalToken outputColumnList)
            {
                var outColumnList = new List<int>();
                outColumnList.Add((int)SqlSymbol.output_dml_function_list);
                outColumnList.Add((int)SqlSymbol.output_dml_function);
                List<Token> exprTokens = ParsedTreeHelper.FindTokens(outputColumnList, (int)SqlSymbol.expression, outColumnList, null);

                foreach (NonterminalToken exprToken in exprTokens)
                {
                    var cols = new List<ParsedColumn>();
                    FindDependencyInExpression(exprToken, true, false, false, ref cols, false, false);
                    foreach (ParsedColumn col in cols)
                    {
                        // $ACTION is never returned or attached.
                        if (!string.Equals(col.ColumnName, ACTION_COLUMN_NAME, StringComparison.OrdinalIgnoreCase))
                        {
                            if (col.ParentName != null)
                            {
                                // Only the first name part is compared, ordinal and
                                // case-insensitive, so "inserted.Col" and "DELETED.Col" both
                                // match.
                                bool isInsertedOrDeleted = string.Equals(col.ParentName.Name, INSERTED_DATASOURCE, StringComparison.OrdinalIgnoreCase) ||
                                                           string.Equals(col.ParentName.Name, DELETED_DATASOURCE, StringComparison.OrdinalIgnoreCase);
                                if (isInsertedOrDeleted)
                                {
                                    // Such columns attach to the DML target when it is known and
                                    // are dropped otherwise; they are never returned for normal
                                    // resolution.
                                    if (mainDep != null)
                                    {
                                        AddColumn(mainDep, col);
                                    }
                                    continue;
                                }
                            }
                            // Every other column goes back to the caller for arranging.
                            columns.Add(col);
                        }
                    }
                }
            }

            DataSource outItem = null;
            // An OUTPUT INTO target becomes its own data source only when its reference starts
            // with a name.
            Token t = outputClause.FindTokenNonRecursive((int)SqlSymbol.object_reference);
            t = t?.AsNonterminal.FindTokenNonRecursive((int)SqlSymbol.object_name);
            if (t != null)
            {
                outItem = new DataSource(t, m_source);
            }

            if (outItem != null)
            {
                // Columns in the INTO column list are checked against the INTO target.
                Token olbName = outputClause.FindTokenNonRecursive((int)SqlSymbol.object_name_list);
                if (olbName != null)
                {
                    var names = new List<int>();
                    names.Add((int)SqlSymbol.object_name_list);
                    foreach (Token node in ParsedTreeHelper.FindTokens(olbName.AsNonterminal, (int)SqlSymbol.object_name, names, null))
                    {
                        AddColumn(outItem, new ParsedColumn(node, m_source));
                    }
                }

                // The INTO target, such as a temporary table, is passed to the temp-source hook.
                ProcessTempDataSource(outItem);
            }

            return dataSources;
        }
        private DataSourceArray FindDependencyInOver(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dataSources = new DataSourceArray();

            // The first comma expression under the OVER clause is parsed as a plain expression
            // list.
            Token expressionList = ParsedTreeHelper.FindToken(root, (int)SqlSymbol.comma_expression, false);
            if (expressionList != null)
            {
                dataSources.AddRange(FindDependencyInExprList((NonterminalToken)expressionList, ref columns));
            }

            expressionList = ParsedTreeHelper.FindToken(root, (int)SqlSymbol.order_by, false);
            if (expressionList != null)
            {
                List<KeyValuePair<Token, List<ParsedColumn>>> cols = new List<KeyValuePair<Token, List<ParsedColumn>>>();
                // The window ORDER BY is parsed without a select list, so numbers are not
                // collected and no ORDER BY hooks fire.
                dataSources.AddRange(FindDependencyInOrderBy((NonterminalToken)expressionList, ref cols, null));

                foreach (KeyValuePair<Token, List<ParsedColumn>> col in cols)
                {
                    columns.AddRange(col.Value);
                }
            }

            return dataSources;
        }
        private IEnumerable<DataSource> FindDependencyInParseFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dataSources = new DataSourceArray();

            // The parenthesised value of PARSE and any OVER clause are parsed; columns go to the
            // caller's list.
            if (root.FindTokenNonRecursive((int)SqlSymbol.expression_parenthesed) is NonterminalToken value)
                dataSources.AddRange(FindDependencyInExpression(value, true, false, false, ref columns, false, false, true));

            if (root.FindTokenNonRecursive((int)SqlSymbol.over_clause) is NonterminalToken over)
                dataSources.AddRange(FindDependencyInOver(over, ref columns));

            return dataSources;
        }

        /// Parse PERCENTILE_CONT / PERCENTILE_DISC function
        /// <param name="root"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private IEnumerable<DataSource> FindDependencyInPercentileFunctions(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dataSources = new DataSourceArray();
            // Parses the value, the WITHIN GROUP ordering and the OVER clause, each only when
            // present.
            if (root.FindTokenNonRecursive((int)SqlSymbol.expression_parenthesed) is NonterminalToken expr)
                dataSources.AddRange(FindDependencyInExpression(expr, true, false, false, ref columns, false, false, true));

            if (root.FindTokenNonRecursive((int)SqlSymbol.order_by_expression) is NonterminalToken order_by)
                foreach (NonterminalToken item in order_by.FindTokens(new[] { (int)SqlSymbol.expression }, null, new[] { (int)SqlSymbol.expression }))
                    dataSources.AddRange(FindDependencyInExpression(item, true, false, false, ref columns, false, false, true));

            if (root.FindTokenNonRecursive((int)SqlSymbol.over_clause) is NonterminalToken over)
                dataSources.AddRange(FindDependencyInOver(over, ref columns));

            return dataSources;
        }
        /// Parse PIVOT clause
        /// <param name="pivotClause"></param>
        /// <param name="supposedColumns"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private DataSourceArray FindDependencyInPivotClause(NonterminalToken pivotClause, out List<string> supposedColumns, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();
            // supposedColumns is always created, even when no header list is found.
            supposedColumns = new List<string>();

            //  !- Processing of pivot aggregate function -!\\
            NonterminalToken function = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, (int)SqlSymbol.qualified_function, false);
            // The aggregate's arguments become columns of the source being pivoted.
            if (function != null)
            {
                FindDependencyInQualifiedFunction(function, ref columns);
            }

            //  !- Processing of column name -!\\
            Token name1 = ParsedTreeHelper.FindToken(pivotClause, (int)SqlSymbol.object_name, false);
            // The first object name under the clause becomes a column as well.
            if (name1 != null)
            {
                columns.Add(new ParsedColumn(name1, m_source));
            }

            //  !- Add columns supposed from pivot header -!\\
            var nameList = ParsedTreeHelper.FindToken(pivotClause, (int)SqlSymbol.object_name_list, false);
            // Names in the IN list are the columns the pivot result will expose; they are returned
            // as text, not resolved.
            if (nameList != null)
            {
                var names1 = new List<int> { (int)SqlSymbol.object_name_list };
                foreach (Token node in ParsedTreeHelper.FindTokens(nameList.AsNonterminal, (int)SqlSymbol.object_name, names1, null))
                {
                    supposedColumns.Add(node.Text);
                }
            }

            return dataSources;
        }
        /// Parse qualified function
        /// <param name="token"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private DataSourceArray FindDependencyInQualifiedFunction(NonterminalToken token, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            //  First look for object name, because all qualified functions, except CAST, CONVERT, .. specific ones have object name.
            Token objectNodeName = ParsedTreeHelper.FindToken(token, (int)SqlSymbol.object_name, false);
            // A name followed by a table-hint list is not a call; see the else branch.
            if (IsFunction(token))
            {
                Boolean isDateTimeFunction = false;

                if (objectNodeName != null)
                {
                    DataSource dep = new DataSource(objectNodeName, m_source);
                    // A $PARTITION function is not registered as a data source but is still
                    // reported as an aggregate candidate and a found object.
                    if (!m_source.EqualsString(dep.SchemaName, "$PARTITION"))
                    {
                        dep.Level = m_selectLevel;
                        dataSources.Add(dep);
                    }

                    CheckAggregateAndSubQuery(dep, objectNodeName);

                    ProcessObjectFound(objectNodeName);

                    // Looked up again by the same search, to test against the date-time function
                    // names.
                    objectNodeName = ParsedTreeHelper.FindToken(token, (int)SqlSymbol.object_name, false);
                    if (objectNodeName != null)
                    {
                        // The name text with comments removed is compared ordinal and
                        // case-insensitively against DATEADD, DATEDIFF, DATENAME and DATEPART.
                        isDateTimeFunction = m_dateTimeFunciton.Exists(new StringFinder(objectNodeName.TextWithGarbageNonComment.Trim()).Equal);
                    }

                }
                //  Get function parameters and then get columns, or sub queries, or another function
                var paramToken = ParsedTreeHelper.FindToken(token, (int)SqlSymbol.actual_function_args, false);
                if (paramToken != null)
                {
                    // Arguments are parsed with the date-part argument skipped when needed.
                    FindDependencyInExprParameters((NonterminalToken)paramToken, true, ref columns, isDateTimeFunction);
                    // When the caller's list is still empty after the arguments and the function
                    // is one of m_timeDate, a synthetic source column "DateTimeFunction" stands
                    // for the call, already parented to a data source built from the name.
                    if (objectNodeName != null && columns.Count == 0)
                    {
                        if (m_timeDate.Exists(new StringFinder(objectNodeName.TextWithGarbageNonComment.Trim()).Equal))
                        {
                            ParsedColumn col = new ParsedColumn(objectNodeName, m_source) { ColumnName = "DateTimeFunction", IsSourceColumn = true, Parent = new DataSource(objectNodeName, m_source) };
                            columns.Add(col);
                        }
                    }
                }

                //  Get OVER statement
                var overToken = ParsedTreeHelper.FindToken(token, (int)SqlSymbol.over_clause, false);
                // Window specifications add their own columns.
                if (overToken != null)
                {
                    dataSources.AddRange(FindDependencyInOver((NonterminalToken)overToken, ref columns));
                }
            }
            else
            {
                //  If there is no function DS is object name
                DataSource dep = new DataSource(objectNodeName, m_source);
                // The name becomes a data source at the current level, as a table with hints
                // would.
                dep.Level = m_selectLevel;
                dataSources.Add(dep);
            }

            return dataSources;
        }
        private DataSourceArray FindDependencyInQueryExpression(NonterminalToken root, bool columnArrange, ref List<ParsedColumn> columns)
        {
            return FindDependencyInQueryExpression(root, columnArrange, ref columns, null);
        }

        private DataSourceArray FindDependencyInQueryExpression(NonterminalToken root, bool columnArrange, ref List<ParsedColumn> columns, DataSource currentDatasource)
        {
            // Every subquery raises the aggregate and subquery hook with a null data source before
            // its level opens.
            CheckAggregateAndSubQuery(null, root);
            long levelBeforeSubqueryParsing = ++m_selectLevel;
            AddLevel();

            // The new level number is passed as currLevel, so WHERE and ORDER BY hooks know which
            // query they belong to.
            DataSourceArray dataSources = FindDependencyInLeveledQueryExpression(root, columnArrange, ref columns, levelBeforeSubqueryParsing, currentDatasource);

            m_selectLevel--;

            // Removing by number also drops any levels left above by nested parsing.
            RemoveLevel((int)levelBeforeSubqueryParsing);
            return dataSources;
        }
        private DataSourceArray FindDependencyInQueryExpressionUnion(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            return FindDependencyInQueryExpressionUnion(root, ref columns, null);
        }
        private DataSourceArray FindDependencyInQueryExpressionUnion(NonterminalToken root, ref List<ParsedColumn> columns, DataSource currentDatasource)
        {
            DataSourceArray dataSources = new DataSourceArray();

            // The union hook receives the current select level plus one, which is the level each
            // branch will get.
            FoundUnionStatement(m_selectLevel);

            // Each branch is parsed as a separate subquery with its own level, and its columns are
            // appended.
            List<Token> query = ParsedTreeHelper.FindTokens(root, (int)SqlSymbol.query_expression, false);

            foreach (NonterminalToken node in query)
            {
                var cols = new List<ParsedColumn>();
                dataSources.AddRange(FindDependencyInQueryExpression(node, true, ref cols, currentDatasource));
                columns.AddRange(cols);
            }
            // Raised once after every branch has been parsed.
            CheckOrderUnionColumns();

            return dataSources;
        }
        private DataSourceArray FindDependencyInSearchCondition(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            List<int> binaryLogicFind = new List<int> { (int)SqlSymbol.search_condition_and };

            foreach (NonterminalToken we in ParsedTreeHelper.FindTokens(root, binaryLogicFind, null, binaryLogicFind))
            {
                // Each AND operand is handled on its own; an IN predicate or a USE PLAN predicate
                // has all object names turned into plain columns without further parsing.
                int predicateLeftSymbol = ParsedTreeHelper.GetFirstChildSkipComments(we).Symbol.Index;

                if (predicateLeftSymbol == (int)SqlSymbol.PreedicateIn || predicateLeftSymbol == (int)SqlSymbol.use_plan_predicate)
                {
                    foreach (Token node in ParsedTreeHelper.FindTokens(we, (int)SqlSymbol.object_name, null, null))
                    {
                        ParsedColumn parsedColumn = new ParsedColumn(node, m_source);
                        columns.Add(parsedColumn);
                    }

                    continue;
                }

                // Otherwise the operand's value expressions, subquery comparisons and subqueries
                // are parsed.
                var names = new List<int>
                {
                    (int) SqlSymbol.expression,
                    (int) SqlSymbol.query_expression,
                    (int) SqlSymbol.subquery_comparison_predicate
                };

                foreach (Token nextToken in ParsedTreeHelper.FindTokens(we, names, null, names))
                {
                    switch (nextToken.Symbol.Index)
                    {
                        case (int)SqlSymbol.expression:
                            var column = new List<ParsedColumn>();
                            dataSources.AddRange(FindDependencyInExpression((NonterminalToken)nextToken, true, false, false, ref column, false, false));
                            columns.AddRange(column);
                            break;
                        case (int)SqlSymbol.subquery_comparison_predicate:
                            {
                                // Each side of a subquery comparison is parsed separately, and its
                                // columns are passed to the old-style join check.
                                foreach (NonterminalToken item in ((NonterminalToken)nextToken).FindTokensNonRecursive((int)SqlSymbol.expression))
                                {
                                    column = new List<ParsedColumn>();
                                    dataSources.AddRange(FindDependencyInExpression(item, true, false, false, ref column, false, false));
                                    columns.AddRange(column);
                                    CheckOldJoin(column, item);
                                }
                                break;
                            }
                        case (int)SqlSymbol.query_expression:
                            column = new List<ParsedColumn>();
                            // A subquery here gets its own level; its columns are not returned to
                            // the caller.
                            dataSources.AddRange(FindDependencyInQueryExpression((NonterminalToken)nextToken, true, ref column));
                            break;
                    }
                }
            }
            return dataSources;
        }
        private void FindDependencyInSelectItem(NonterminalToken selectItem, ref List<ParsedColumn> columns)
        {
            // Columns of this item are collected here and appended to the caller's list only at
            // the end.
            List<ParsedColumn> tempColumns = new List<ParsedColumn>();
            NonterminalToken t1 = (NonterminalToken)ParsedTreeHelper.FindToken(selectItem, (int)SqlSymbol.all_distinct_expression, false);

            if (t1 != null)
            {
                // Usually one expression; two mean the item has a second part, as in the star and
                // alias forms handled below.
                List<Token> exprs = ParsedTreeHelper.FindTokens(t1, (int)SqlSymbol.expression);

                if (exprs.Count > 0)
                {   //  !- Find dependency in token -!\\
                    //  !- If TSQL directive consist of more than one columns, useless resolving columns, becauce alias is uknown, -!\\
                    //  !- and we do not know what column is talely added -!\\
                    string forAliasString;

                    for (int i = 0; i < exprs.Count; i++)
                    {
                        // With two expressions, object names in the first are not made into
                        // columns; the second, or a single one, is resolved normally.
                        bool resolveColumnInExpression = (i != 0) || exprs.Count == 1;
                        var innerColumns = new List<ParsedColumn>();

                        //  For number check if the function is a qualified function
                        var parents = new[] { 
                                                (int)SqlSymbol.INSERT_SET, 
                                                (int)SqlSymbol.constant, 
                                                (int)SqlSymbol.unary_arithmetic_expression, 
                                                (int)SqlSymbol.mult_expression, 
                                                (int)SqlSymbol.add_expression, 
                                                (int)SqlSymbol.expression, 
                                                (int)SqlSymbol.all_distinct_expression };

                        // Used to detect a select item that is a bare number.
                        var primaryTok = exprs[i].AsNonterminal.FindToken((int)SqlSymbol.real_number);

                        Token qualifiedFunctionToken = null;
                        if (primaryTok != null)
                        {
                            qualifiedFunctionToken = primaryTok.FindParent((int)SqlSymbol.qualified_function);
                        }
                        var multExpr = exprs[i].AsNonterminal.FindToken((int)SqlSymbol.mult_expression);

                        // A number literal outside any function, under the listed parent chain,
                        // and not in a multiplication is collected as a ValueColumn: "SELECT 1"
                        // captures value 1, while "SELECT ABS(1)" does not.
                        if (primaryTok != null && qualifiedFunctionToken == null &&
                            ParsedTreeHelper.CheckParent(primaryTok, parents) && multExpr.AsNonterminal.RuleText != "<mult_expression> ::= <expression> <mult_operator> <mult_expression>")
                        {
                            // Both calls ask for source columns and variables; they differ only in
                            // number collection.
                            FindDependencyInExpression(
                                exprs[i].AsNonterminal,
                                true,
                                false,
                                true,
                                ref innerColumns,
                                true,
                                true,
                                resolveColumnInExpression);
                        }
                        else
                        {
                            FindDependencyInExpression(
                                exprs[i].AsNonterminal,
                                true,
                                false,
                                true,
                                ref innerColumns,
                                false,
                                true,
                                resolveColumnInExpression);
                        }

                        // Leading parentheses are skipped, so for "((a + b))" the first token is
                        // "a".
                        TerminalToken firstToken = t1.LeftmostTerminalNonComment;
                        while (firstToken.Text == "(")
                        {
                            firstToken = firstToken.NextTerminalNonComment;
                        }
                        Token add_expression = exprs[i].AsNonterminal.FindToken((int)SqlSymbol.add_expression);
                        // A parenthesised addition is looked into, so "(a + b)" is handled like "a
                        // + b".
                        if (add_expression.Text.First() == '(')
                        {
                            add_expression = add_expression.AsNonterminal.FindToken((int)SqlSymbol.add_expression);
                        }

                        // Items starting with these names are left to the switch below instead of
                        // the addition or multiplication rules.
                        bool notSpecialFunction = firstToken.Text != "LEFT" &&
                                        firstToken.Text != "RIGHT" &&
                                        firstToken.Text != "RTRIM" &&
                                        firstToken.Text != "LTRIM" &&
                                        firstToken.Text != "CASE" &&
                                        firstToken.Text != "ISNULL";

                        // An addition makes the whole item one source column named "expression";
                        // the operands stay as plain columns. E.g. "a + b" gives a, b and a source
                        // column "expression".
                        if (add_expression != null &&
                            add_expression.AsNonterminal.RuleText == "<add_expression> ::= <mult_expression> <add_operator> <add_expression>" &&
                            notSpecialFunction)
                        {
                            ParsedColumn col = new ParsedColumn(t1, m_source);
                            col.IsSourceColumn = true;
                            col.SetColumnExpression(t1);
                            col.ColumnName = "expression";

                            foreach (ParsedColumn parsedCol in innerColumns)
                            {
                                parsedCol.IsSourceColumn = false;
                            }

                            innerColumns.Add(col);
                        }
                        // A parenthesised multiplication is looked into in the same way.
                        if (multExpr.Text.First() == '(')
                        {
                            multExpr = multExpr.AsNonterminal.FindToken((int)SqlSymbol.mult_expression);
                        }
                        // A multiplication is handled like the addition above and may add a second
                        // "expression" column for the same item.
                        if (multExpr != null && multExpr.AsNonterminal.RuleText == "<mult_expression> ::= <expression> <mult_operator> <mult_expression>" && notSpecialFunction)
                        {
                            ParsedColumn col = new ParsedColumn(t1, m_source);
                            col.IsSourceColumn = true;
                            col.SetColumnExpression(t1);
                            col.ColumnName = "expression";

                            foreach (ParsedColumn parsedCol in innerColumns)
                            {
                                parsedCol.IsSourceColumn = false;
                            }

                            innerColumns.Add(col);
                        }

                        // Items starting with a listed function name get an extra "expression"
                        // source column when the matching token exists under the item; the inner
                        // columns keep their source flag except for ISNULL.
                        switch (firstToken.Text.ToUpper())
                        {
                            case "CASE":
                                Token qualNode = t1.FindToken((int)SqlSymbol.CASE);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "RIGHT":
                                qualNode = t1.FindToken((int)SqlSymbol.RIGHT);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "LEFT":
                                qualNode = t1.FindToken((int)SqlSymbol.LEFT);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "ROUND":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "CONVERT":
                                qualNode = t1.FindToken((int)SqlSymbol.CONVERT);
                                // CONVERT only adds the column when the item is not also an
                                // addition.
                                if ((add_expression != null && qualNode != null) && add_expression.AsNonterminal.RuleText != "<add_expression> ::= <mult_expression> <add_operator> <add_expression>")
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "MONTH":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "YEAR":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "LTRIM":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "RTRIM":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "SUBSTRING":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "SUM":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "AVG":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "DATEPART":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "DATEADD":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "MAX":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "COUNT":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            // ISNULL first clears the source flag of the inner columns, so only
                            // the "expression" column stands for the item.
                            case "ISNULL":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    foreach (ParsedColumn col in innerColumns)
                                    {
                                        col.IsSourceColumn = false;
                                    }
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            case "REPLACE":
                                qualNode = t1.FindToken((int)SqlSymbol.qualified_function);
                                if (qualNode != null)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                            // Any other start adds the "expression" column only when nothing else
                            // was collected, e.g. a bare literal.
                            default:
                                if (innerColumns.Count == 0)
                                {
                                    FindColumnsInExpression(t1, innerColumns);
                                }
                                break;
                        }
                        tempColumns.AddRange(innerColumns);
                    }

                    // Empty means no alias; the string compared against string.Empty below.
                    forAliasString = string.Empty;

                    // An explicit alias names the output column of this item.
                    NonterminalToken alias = (NonterminalToken)ParsedTreeHelper.FindToken(selectItem, (int)SqlSymbol.optional_alias, false);
                    int sourceCols = 0;
                    foreach (ParsedColumn item in tempColumns)
                    {
                        if (item.IsSourceColumn)
                        {
                            sourceCols++;
                        }
                    }

                    //  !- Exists alias for select list item, and select list contains not column (i.ex COUNT(*) AS 'COUNTER') -!\\
                    Token wildCard = t1.FindTokenNonRecursive((int)SqlSymbol.ASTERISK, (int)SqlSymbol.column_wildcard);
                    // Only the presence of an alias decides whether its text is taken.
                    if (sourceCols != 1 || alias != null)
                    {
                        if (alias != null)
                        {
                            forAliasString = GetAliasString(alias);
                        }
                    }

                    // Two expressions with a wildcard and no alias: the first expression is taken
                    // as the alias, unless a column named like it is qualified by the single table
                    // alias of the enclosing table source.
                    if (forAliasString == string.Empty && exprs.Count == 2 && wildCard != null)
                    {
                        bool found = false;
                        // The enclosing table source, if any, gives the table aliases to compare
                        // with.
                        Token select = ((Token)selectItem).FindParent((int)SqlSymbol.table_source);
                        List<Token> cols = new List<Token>();
                        if (select != null)
                        {
                            cols = select.AsNonterminal.FindTokens(new[] { (int)SqlSymbol.table_alias }, new[] { (int)SqlSymbol.table_source }, null);
                        }

                        foreach (var column in tempColumns)
                        {
                            // Only columns named like the first expression, with a prefix, and
                            // only when exactly one table alias was found, are considered.
                            if (((column.ColumnName != exprs[0].AsNonterminal.Text) || column.ParentName == null) || (cols.Count != 1))
                            {
                                continue;
                            }
                            if (column.ParentName.Name == cols[0].Text)
                            {
                                found = true;
                            }	//   ! -> So the column is not alias
                        }
                        // Not a qualified column of that table, so the first expression is read as
                        // the alias.
                        if (!found)
                        {
                            forAliasString = GetAliasString(exprs[0].AsNonterminal);
                        }
                    }

                    // With an alias the item's own columns lose source status and one new source
                    // column carries the alias name, so outer queries see the alias rather than
                    // the inner names.
                    if (!string.IsNullOrEmpty(forAliasString))
                    {
                        foreach (ParsedColumn parsedCol in tempColumns)
                        {
                            parsedCol.IsSourceColumn = false;
                        }

                        ParsedColumn col = new ParsedColumn(m_source);
                        col.SelectLevel = m_selectLevel;
                        col.ColumnName = forAliasString;
                        col.IsSourceColumn = true;
                        // The expression is attached only when the item has a single expression.
                        if (exprs.Count == 1)
                        {
                            col.SetColumnExpression(exprs[0]);
                        }

                        tempColumns.Add(col);
                    }

                    // The top entry of m_internalDeps only receives a name while the alias text is
                    // empty.
                    if (m_internalDeps.Count > 0)
                    {
                        if (string.IsNullOrEmpty(forAliasString))
                        {
                            m_internalDeps.Peek().AddColumn(forAliasString);
                        }
                    }
                }

                // ROWGUIDCOL marks only the first collected column.
                if (ParsedTreeHelper.FindToken(t1, (int)SqlSymbol.ROWGUIDCOL, false) != null)
                {
                    if (tempColumns.Count > 0)
                    {
                        tempColumns[0].IsRowGuidCol = true;
                    }
                }
            }

            columns.AddRange(tempColumns);
        }
        private void FindDependencyInSelectList(NonterminalToken selectItems, ref List<ParsedColumn> columns)
        {
            // Items are found through nested select_list nodes in order.
            var names = new List<int> { (int)SqlSymbol.select_list };
            foreach (Token node in ParsedTreeHelper.FindTokens(selectItems, (int)SqlSymbol.select_item, names, null))
            {
                FindDependencyInSelectItem((NonterminalToken)node, ref columns);
            }
        }
        private DataSourceArray FindDependencyInTableDestination(NonterminalToken tableDestination)
        {
            // Variables and object names are both valid targets.
            var names = new List<int> { (int)SqlSymbol.object_name, (int)SqlSymbol.Variable };

            // Only the first match is used; a variable target gives a data source named by its
            // text.
            List<Token> tokens = ParsedTreeHelper.FindTokens(tableDestination, names, null, names);
            DataSourceArray dataSources = new DataSourceArray();
            if (tokens.Count > 0)
            {
                DataSource dep;
                switch (tokens[0].Symbol.Index)
                {
                    case (int)SqlSymbol.Variable:
                        dep = new DataSource(tokens[0].Text, m_source);
                        dataSources.Add(dep);
                        break;
                    case (int)SqlSymbol.object_name:
                        dep = new DataSource(tokens[0], m_source);
                        dataSources.Add(dep);
                        break;
                }
            }

            return dataSources;
        }
        /// <summary>
        /// Same as the single-argument overload, except an object name is flagged when its text
        /// equals an alias of one of the given FROM sources; the comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        private DataSourceArray FindDependencyInTableDestination(NonterminalToken tableDestination, DataSourceArray ds1)
        {
            var names = new List<int> { (int)SqlSymbol.object_name, (int)SqlSymbol.Variable };

            List<Token> tokens = ParsedTreeHelper.FindTokens(tableDestination, names, null, names);
            DataSourceArray dataSources = new DataSourceArray();
            if (tokens.Count > 0)
            {
                DataSource dep;
                switch (tokens[0].Symbol.Index)
                {
                    case (int)SqlSymbol.Variable:
                        dep = new DataSource(tokens[0].Text, m_source);
                        dataSources.Add(dep);
                        break;
                    case (int)SqlSymbol.object_name:
                        bool isSame = false;
                        for (int j = 0; j < ds1.Count; j++)
                        {
                            foreach (string alias in ds1[j].Aliases)
                            {
                                if (tokens[0].Text == alias)
                                {
                                    isSame = true;
                                }
                            }
                        }

                        // The flag is passed to the DataSource constructor as its second argument.
                        dep = new DataSource(tokens[0], isSame, m_source);
                        dataSources.Add(dep);
                        break;
                }
            }

            return dataSources;
        }
        //  !- Parse single table source syntax -!\\
        private DataSourceArray FindDependencyInTableSource(NonterminalToken tableSource, ref List<ParsedColumn> columns)
        {
            // Table sources belong to the current select level; the level is not raised here.
            long levelBeforeSubqueryParsing = m_selectLevel;
            DataSourceArray dataSources = new DataSourceArray();

            // The first non-comment child decides how the table source is read.
            Token partial = ParsedTreeHelper.GetFirstChildSkipComments(tableSource);
            // A source in parentheses is looked into for a DML table destination or an EXEC
            // clause.
            if (partial.Symbol.Index == (int)SqlSymbol.LPAREN)
            {
                partial = tableSource.FindTokenNonRecursive((int)SqlSymbol.table_destination, (int)SqlSymbol.exec_clause);
            }

            // Nothing recognisable inside the parentheses yields an empty result.
            if (partial == null)
            {
                return dataSources;
            }

            NonterminalToken partialSource = partial as NonterminalToken;
            bool isValues = false;

            string aliasString;
            NonterminalToken alias;
            bool subQuery;
            DataSourceArray newDependencies;
            List<ParsedColumn> sourceColumns;
            Token columnList, name5, aliasToken;
            List<int> paramNames;
            List<Token> inParams;

            // Each case registers its data sources itself; the returned array also carries them to
            // the caller.
            switch (partial.Symbol.Index)
            {
                // OPENXML itself is only reported as a found object; an alias gives an internal
                // alias data source at this level.
                case (int)SqlSymbol.OPENXML:
                    ProcessOpenXmlFunction(partialSource);
                    alias = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, (int)SqlSymbol.table_alias, false);
                    if (alias != null)
                    {
                        DataSource dep = GetInternalDependencyByAlias(alias);
                        dep.Level = levelBeforeSubqueryParsing;
                        dep = dataSources.Add(dep);
                        AddDataSource(dep);
                    }

                    break;
                case (int)SqlSymbol.expression:
                    // A PIVOT or UNPIVOT on this table source is handled separately.
                    if (tableSource.FindTokenNonRecursive((int)SqlSymbol.UNPIVOT, (int)SqlSymbol.PIVOT) != null)
                    {
                        ProcessPivotUnpivot(tableSource, partial, levelBeforeSubqueryParsing, dataSources);
                    }
                    else
                    {
                        alias = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, (int)SqlSymbol.table_alias, false);

                        aliasString = string.Empty;
                        if (alias != null)
                        {
                            aliasString = GetAliasString(alias);
                        }

                        DataSource aliasDep = null;
                        // Only a query wrapped in single-child expression nodes counts as a
                        // subquery.
                        subQuery = IsSubQuery(partialSource);
                        if (alias != null)
                        {
                            aliasDep = GetInternalDependencyByAlias(alias);
                            aliasDep.Level = levelBeforeSubqueryParsing;
                        }

                        sourceColumns = new List<ParsedColumn>();
                        // The expression is read as a data source, collecting table names,
                        // functions and subqueries.
                        newDependencies = FindDependencyInExpression(partialSource, true, true, false, ref sourceColumns, false, false);

                        // Three outcomes follow: no alias, an alias on a single plain table, or an
                        // alias on a subquery or several sources (a derived table).
                        if (aliasDep == null)
                        {
                            //  !- Alias does not exist for DataSource -!\\
                            DataSourceArray processedDataSources;
                            DataSourceArray notProcessedDataSources;
                            // Unqualified names are matched first against CTE data sources;
                            // matches are replaced by the CTE's data source.
                            ProcessAdditionalDataSources(newDependencies, m_withStatementDatasources, out processedDataSources, out notProcessedDataSources);
                            DataSourceArray processedByAdditionalDataSource = new DataSourceArray();
                            processedByAdditionalDataSource.AddRange(processedDataSources);
                            newDependencies = notProcessedDataSources;
                            // Names still unmatched are tried against the prefix data sources,
                            // with alias changing on, so an alias match yields a clone that
                            // carries only the name used here.
                            ProcessAdditionalDataSources(newDependencies, m_columnsPrefixDataSources, out processedDataSources, out notProcessedDataSources, true);
                            processedByAdditionalDataSource.AddRange(processedDataSources);
                            // Sources that matched neither list are kept as they are; all are
                            // registered at their levels.
                            processedByAdditionalDataSource.AddRange(notProcessedDataSources);
                            dataSources.AddRange(processedByAdditionalDataSource);
                            AddDataSources(processedByAdditionalDataSource);
                        }
                        else if (!subQuery && newDependencies.Count == 1)
                        {
                            // A single plain table is aliased directly: a matching prefix data
                            // source is used as a clone with its aliases cleared, otherwise the
                            // table's own data source.
                            DataSource trigger = ProcessAdditionalTriggerDataSources(newDependencies) ?? newDependencies[0];
                            trigger.AddAlias(aliasString);
                            // Cleared so the column list step below does not touch the aliased
                            // table.
                            aliasDep = null;
                            dataSources.Add(trigger);
                            AddDataSource(trigger);
                        }
                        else
                        {
                            //  !- Datasource in table source is certainly determined, because of single DataSource -!\\
                            CopyColumnsToAliasSource(aliasDep, sourceColumns, false);
                            //  !- Add alias dependency -!\\
                            AddDataSource(aliasDep);
                            // In the derived-table branch, the alias data source has taken the
                            // subquery's select columns and been registered before this line adds
                            // it to the result.
                            dataSources.Add(aliasDep);
                        }

                        // Columns gathered while reading the source are arranged after the source
                        // is registered.
                        ArrangeColumns(sourceColumns);

                        //  !- Check if there is alias column list in table source definition -!\\
                        columnList = ParsedTreeHelper.FindToken(tableSource, (int)SqlSymbol.identifier_list, false);
                        // A column list after the alias, as in "(...) AS d(a, b)", replaces the
                        // copied columns of the derived table's data source.
                        if (columnList != null && aliasDep != null)
                        {
                            aliasDep.Columns.Clear();
                            paramNames = new List<int> { (int)SqlSymbol.identifier_list };
                            foreach (NonterminalToken nameNode in ParsedTreeHelper.FindTokens((NonterminalToken)columnList, (int)SqlSymbol.identifier, paramNames, null))
                            {
                                aliasDep.AddColumn(((Token)nameNode).Text);
                            }
                        }
                    }
                    break;
                case (int)SqlSymbol.joined_table:
                    // Descends to the innermost joined_table, whose table sources and join
                    // condition are handled below.
                    name5 = partial;
                    aliasToken = name5;
                    while (name5 != null)
                    {
                        name5 = ParsedTreeHelper.FindToken((NonterminalToken)name5, (int)SqlSymbol.joined_table, false);
                        if (name5 != null)
                        {
                            aliasToken = name5;
                        }
                    }

                    paramNames = new List<int> { (int)SqlSymbol.table_or_query_name, (int)SqlSymbol.derived_table };
                    // The table sources on each side of the join, including those inside names and
                    // derived tables.
                    inParams = ParsedTreeHelper.FindTokens(aliasToken.AsNonterminal, (int)SqlSymbol.table_source, paramNames, null);

                    // APPLY is detected from the join type of the innermost join.
                    Token joinType = ParsedTreeHelper.FindToken(aliasToken.AsNonterminal, (int)SqlSymbol.join_type);

                    bool apply = false;
                    if (joinType != null)
                    {
                        apply = ParsedTreeHelper.FindToken(joinType.AsNonterminal, (int)SqlSymbol.apply, false) != null;
                    }

                    for (int i = 0; i < inParams.Count; i++)
                    {
                        // Only sources after the first are on the right side of an APPLY.
                        bool applyForCurrent = apply && i > 0;

                        // The current level's sources are made visible before the right side is
                        // parsed.
                        if (applyForCurrent)
                        {
                            AddApplyDataSources();
                        }

                        dataSources.AddRange(FindDependencyInTableSource((NonterminalToken)inParams[i], ref columns));

                        // The snapshot taken for this select level is removed again after each
                        // right-side source.
                        if (applyForCurrent)
                        {
                            RemoveApplyDataSources();
                        }
                    }

                    // The ON condition is looked for only within the innermost join node.
                    var expr = ParsedTreeHelper.FindTokens(partialSource, (int)SqlSymbol.search_condition, paramNames, null);
                    // Widens the visible range by one step so ON columns can see the join's own
                    // sources; e.g. with [2] on the stack at select level 1, level 1 becomes
                    // visible.
                    UpMinUseLevel(1);

                    // Only a single ON condition is parsed, between the join hooks.
                    if (expr.Count == 1)
                    {
                        List<ParsedColumn> joinList = new List<ParsedColumn>();
                        StartJoinOnParsing();
                        FindDependencyInSearchCondition((NonterminalToken)expr[0], ref joinList);
                        FinishJoinOnParsing();
                        ArrangeColumns(joinList);
                    }

                    // Pops the level pushed by UpMinUseLevel.
                    BreakMinUseLevel();
                    break;
                // A nested table source with PIVOT or UNPIVOT.
                case (int)SqlSymbol.table_source:
                    ProcessPivotUnpivot(tableSource, partial, levelBeforeSubqueryParsing, dataSources);
                    break;
                // A DML statement with OUTPUT used as a table source is processed as a separate
                // statement through ProcessColumns.
                case (int)SqlSymbol.table_destination:
                    ProcessDmlStatementWithOutput(partialSource);
                    break;
                // EXEC output gives no columns of its own; an alias creates an alias data source
                // below.
                case (int)SqlSymbol.exec_clause:
                    ProcessInsertValuesParameters(partialSource, ref columns);
                    isValues = true;
                    break;
                // Any other form, such as a values constructor, only gets an alias data source.
                default:
                    isValues = true;
                    break;
            }

            // An alias on these forms becomes an internal data source at this level.
            if (isValues)
            {
                NonterminalToken valuesAlias = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, (int)SqlSymbol.table_alias, false);
                if (valuesAlias != null)
                {
                    DataSource dep = GetInternalDependencyByAlias(valuesAlias);
                    dep.Level = levelBeforeSubqueryParsing;
                    AddDataSource(dep);
                    dataSources.Add(dep);
                }
            }
            return dataSources;
        }
        private DataSourceArray FindDependencyInUnpivotClause(NonterminalToken unpivotClause, out List<string> supposedColumns, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();
            supposedColumns = new List<string>();

            // Every object name under the clause becomes a supposed column of the unpivoted
            // result.
            List<Token> supposedColrefs = ParsedTreeHelper.FindTokens(unpivotClause, (int)SqlSymbol.object_name, new List<int> { }, null);
            foreach (Token column in supposedColrefs)
            {
                supposedColumns.Add(column.Text);
            }
            //  !- Column list -!\\
            NonterminalToken columnList = (NonterminalToken)ParsedTreeHelper.FindToken(unpivotClause, (int)SqlSymbol.object_name_list, false);
            // Names in the IN list are columns of the source being unpivoted.
            if (columnList != null)
            {
                List<int> nameList1 = new List<int>();
                nameList1.Add((int)SqlSymbol.object_name_list);
                List<Token> colrefs = ParsedTreeHelper.FindTokens(columnList, (int)SqlSymbol.object_name, nameList1, null);
                foreach (Token nameNode in colrefs)
                {
                    columns.Add(new ParsedColumn(nameNode, m_source));
                }
            }

            return dataSources;
        }
        private DataSourceArray FindDependencyInUpdate(NonterminalToken updateStatement)
        {
            // Opens a level for the UPDATE, closed at the end.
            long levelBeforeSubqueryParsing = ++m_selectLevel;
            AddLevel();
            List<ParsedColumn> columns;
            DataSourceArray dataSources = new DataSourceArray();

            NonterminalToken table = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SqlSymbol.table_variable, false);
            DataSource tableDataSrc = null;
            NonterminalToken from = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SqlSymbol.update_from_where_clause, false);

            if (from != null)
            {
                columns = new List<ParsedColumn>();
                dataSources.AddRange(FindDependencyInFrom(from));
                ArrangeColumns(columns);

                if (table != null)
                {
                    // The target may be an alias of a FROM source; object-name targets equal to
                    // such an alias are flagged.
                    foreach (DataSource dep in FindDependencyInTableDestination(table, dataSources))
                    {
                        tableDataSrc = FindByAlias(dataSources, dep, levelBeforeSubqueryParsing);
                        // The match only stands in for the target when its display name equals the
                        // target's name; otherwise the target is registered as well, while
                        // tableDataSrc keeps the match.
                        if (tableDataSrc != null && (m_source.EqualsString(GetDataSourceName(tableDataSrc), dep.Name)))
                        {
                            break;
                        }

                        // The target becomes a data source at this level.
                        dep.Level = levelBeforeSubqueryParsing;
                        AddDataSource(dataSources.Add(dep));
                        break;
                    }
                }

                // WHERE columns are arranged with the target and FROM sources in place.
                columns = new List<ParsedColumn>();
                FindDependencyInWhere(from, ref columns);
                ArrangeColumns(columns);

                if (table != null)
                {
                    // The found-object hook gets the matched source's name token, or else the
                    // target's own name.
                    Token name = tableDataSrc != null? tableDataSrc.NameToken : table.FindToken(new int[]{(int)SqlSymbol.object_name}, new int[]{(int)SqlSymbol.object_reference}, new int[]{ (int)SqlSymbol.object_name });
                    if (name != null)
                    {
                        ProcessObjectFound(name);
                    }
                }
            }
            else
            {
                // Without FROM the target is looked up in an empty list, so it is registered as a
                // data source at this level.
                if (table != null)
                {
                    foreach (DataSource dep in FindDependencyInTableDestination(table))
                    {
                        tableDataSrc = FindByAlias(dataSources, dep, levelBeforeSubqueryParsing);

                        if (tableDataSrc != null && (m_source.EqualsString(GetDataSourceName(tableDataSrc), dep.Name)))
                        {
                            break;
                        }

                        dep.Level = levelBeforeSubqueryParsing;

                        AddDataSource(dataSources.Add(dep));
                        break;
                    }
                }
            }

            NonterminalToken setList = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SqlSymbol.update_set_list, false);
            if (setList != null)
            {
                columns = new List<ParsedColumn>();
                // SET columns are not attached to the target directly; ArrangeColumns resolves
                // them against every source.
                FindDependecyInUpdateSetList(setList, null, ref columns);
                ArrangeColumns(columns);
            }

            NonterminalToken output = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SqlSymbol.update_table_output, false);
            if (output != null)
            {
                columns = new List<ParsedColumn>();
                FindDependencyInOutput(output, tableDataSrc, ref columns);
                ArrangeColumns(columns);
            }

            NonterminalToken top = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, (int)SqlSymbol.top_clause, false);
            if (top != null)
            {
                columns = new List<ParsedColumn>();
                ProcessTopClause(top, ref columns);
            }

            InitializeDataSources(dataSources);
            CheckDataSources(dataSources, updateStatement);
            // Restores the select level and removes the level opened at the start.
            m_selectLevel--;

            RemoveLevel((int)levelBeforeSubqueryParsing);
            return dataSources;
        }
        private DataSourceArray FindDependencyInWhere(NonterminalToken whereClause, ref List<ParsedColumn> columns)
        {
            DataSourceArray dataSources = new DataSourceArray();

            // Only the first search condition under the clause is parsed.
            Token searchCondition = ParsedTreeHelper.FindToken(whereClause, (int)SqlSymbol.search_condition, false);
            if (searchCondition != null)
            {
                dataSources.AddRange(FindDependencyInSearchCondition((NonterminalToken)searchCondition, ref columns));
            }

            return dataSources;
        }
        private void FinishGroupByParsing()
        {
            if (finishGroupByParsingEvent != null)
            {
                finishGroupByParsingEvent();
            }
        }
        private void FinishJoinOnParsing()
        {
            if (finishJoinOnParsingEvent != null)
            {
                finishJoinOnParsingEvent();
            }
        }
        private void FinishWhereParsing(long level)
        {
            if (finishWhereParsingEvent != null)
            {
                finishWhereParsingEvent(level);
            }
        }
        private void FoundUnionStatement(long unionLevel)
        {
            if (FoundUnionStatementEvent != null)
            {
                // The hook receives the level the union branches will occupy, one above the level
                // passed in.
                FoundUnionStatementEvent(unionLevel + 1);
            }
        }
        // try parse as`alias' or as 'alias'
        private static string GetAliasString(NonterminalToken root)
        {
            // Tries an alias in quotes (string constant) first, else an object name.
            List<int> names = new List<int> { (int)SqlSymbol.SCONSTANT, (int)SqlSymbol.object_name };
            List<int> nodNames = new List<int> { };
            List<Token> tokens = ParsedTreeHelper.FindTokens(root, names, nodNames, null);

            if (tokens.Count > 0)
            {
                Token t = tokens[0];
                // A string-constant alias is returned without its quotes.
                if (t.Symbol.Index == (int)SqlSymbol.SCONSTANT)
                {
                    return StringHelper.ExtractQuoteString(t.Text);
                }

                // An object-name alias is returned without brackets or quotes and without
                // comments.
                return StringHelper.UnquoteObjectName(ParsedTreeHelper.GetTextWithoutComment(t));
            }

            // Neither found: the raw token text is returned.
            return root.Text;
        }
        private DataSourceArray GetDataSourcesAfterLevel(int level)
        {
            // From the given level up to the innermost, innermost first.
            return GetDataSourcesInLevels(level, m_collector.Count);
        }
        private DataSourceArray GetDataSourcesForArrangeColumn(ParsedColumn column)
        {
            // A bare "*" only sees the innermost level; under a minimum-level limit only levels
            // from that limit up plus the APPLY snapshots; otherwise all levels.
            DataSourceArray allDeps;

            //  !- Star column should be resolved only once and first-most matching in scope data source use - otherwise known issues arise -!\\
            if (column.ColumnName == "*" && column.ParentName == null)
                allDeps = GetDataSourcesAfterLevel(MaxLevel);
            else if (!m_usedAllLevel && m_minLevel.Count > 0)
            {
                // The APPLY snapshots are appended after the level sources, so level sources come
                // first when candidates are compared.
                allDeps = GetDataSourcesAfterLevel(m_minLevel[m_minLevel.Count - 1]);
                allDeps.AddRange(ApplyDataSources);
            }
            else
                allDeps = GetAllDataSources();

            return allDeps;
        }
        private DataSourceArray GetDataSourcesInLevels(int start, int finish)
        {
            DataSourceArray dataSources = new DataSourceArray();

            // Levels are 1-based and inclusive; a start of 0, a start above finish, or a finish
            // above the stack gives an empty array.
            if (start > 0 && start <= finish && finish <= m_collector.Count)
            {
                // Walks from the innermost level outward: with three levels, start 2 and finish 3
                // give level 3's sources and then level 2's.
                for (int i = finish - 1; i >= start - 1; i--)
                {
                    dataSources.AddRange(m_collector[i].Value);
                }
            }

            return dataSources;
        }
        private DataSource GetInternalDependencyByAlias(NonterminalToken alias)
        {
            // The alias text names an internal data source that queries reach through the alias.
            Token node = ParsedTreeHelper.FindToken(alias, (int)SqlSymbol.object_name, false);

            string nodeText = node.Text;
            // The data source name is the alias text followed by its string hash code, so it does
            // not collide with a real object of the same name.
            DataSource dep = new DataSource(nodeText + nodeText.GetHashCode().ToString(), true, m_source);
            dep.AddAlias(node.Text);
            dep.Level = m_selectLevel;

            // A parenthesised list after the alias gives the column names, unless it is a table
            // hint list.
            NonterminalToken tableHints = (NonterminalToken)ParsedTreeHelper.FindToken(alias, (int)SqlSymbol.comma_expression_list);

            if (tableHints != null && !IsTableHintList(tableHints))
            {
                List<int> lstring = new List<int> { (int)SqlSymbol.comma_expression_list };
                foreach (NonterminalToken column in ParsedTreeHelper.FindTokens((NonterminalToken)tableHints, (int)SqlSymbol.expression_list_item, lstring, null))
                {
                    NonterminalToken exprToken = (NonterminalToken)ParsedTreeHelper.FindToken((NonterminalToken)column, (int)SqlSymbol.expression, false);

                    if (exprToken != null)
                    {
                        // An item with exactly one object name adds that name as a column; other
                        // items are skipped.
                        string column_name = GetObjectNameFromExpression(exprToken);
                        if (!string.IsNullOrEmpty(column_name))
                        {
                            dep.AddColumn(column_name);
                        }
                    }
                }
            }

            return dep;
        }
        /// Get name of the object form expression
        /// <param name="expression"></param>
        /// <returns></returns>
        private static string GetObjectNameFromExpression(NonterminalToken expression)
        {
            string columnName = string.Empty;
            List<int> names = new List<int> { (int)SqlSymbol.object_name };
            var objectNames = ParsedTreeHelper.FindTokens(expression, names, null, names);
            // Only an expression with exactly one object name gives a name; otherwise the result
            // is empty.
            if (objectNames.Count == 1)
            {
                columnName = objectNames[0].Text;
            }

            return columnName;
        }
        private IEnumerable<ParsedColumn> GetParsedColumnsFromObjectNameList(NonterminalToken listToken)
        {
            List<ParsedColumn> columns = new List<ParsedColumn>();
            //  !- Search for all object_name's -!\\
            List<int> names = new List<int> { (int)SqlSymbol.object_name };
            // Each object name becomes a column tagged with the current select level.
            foreach (Token node in ParsedTreeHelper.FindTokens(listToken, names, null, names))
            {
                columns.Add(CreatePasedColumnFromObjectToken(node));
            }

            return columns;
        }
        private List<SourceColumn> GetPrimaryKeyColumns(SelsaRen.Common.Formatting.Refactoring.Types.ObjectItem table)
        {
            List<SourceColumn> columns = new List<SourceColumn>();
            // Columns are compared with the table's case sensitivity; only primary key columns are
            // returned.
            SourceColumnComparer cmp = new SourceColumnComparer(table.IsCaseInsensitiveObject, m_source);
            foreach (SelsaRen.Common.Formatting.Refactoring.Types.ColumnItem column in table.Columns)
            {
                if (column.IsPrimaryKeyColumn)
                {
                    columns.Add(new SourceColumn(column, cmp));
                }
            }
            return columns;
        }
        private void GetSelectStatementColumns(Token root, List<ParsedColumn> selectColumns)
        {
            // Raised only when a handler is set.
            GetSelectColumns?.Invoke(root, selectColumns);
        }

        private void InitializeDataSource(DataSource dataSource)
        {
            // Alias data sources have no metadata object to look up.
            if (!dataSource.IsAliasSource)
            {
                // With prefix data sources present, initialisation goes through the checked
                // variant.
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
        private void InitializeDataSources(DataSourceArray dataSources)
        {
            foreach (DataSource dep in dataSources)
            {
                // Alias data sources are skipped; others are resolved as synonym-capable objects
                // with the default schema.
                if (!dep.IsAliasSource)
                {
                    RefactorHelper.InitializeObjectName(dep, m_source, SqlTypes.SynonymObjects, m_defaultSchemaName);
                }
            }
        }
        private static bool IsFunction(NonterminalToken qualifiedFunction)
        {
            // A call with no argument list is a function; with arguments, it is a function unless
            // the arguments form a table hint list.
            Token name = ParsedTreeHelper.FindToken(qualifiedFunction, (int)SqlSymbol.actual_function_args);
            return name == null || !IsTableHintList(name);
        }
        private static bool IsSubQuery(NonterminalToken allExpression)
        {
            // Unwraps single-child nodes in this exact order: expression, add_expression,
            // mult_expression, unary_arithmetic_expression.
            var symbols = new List<int> { (int)SqlSymbol.expression, (int)SqlSymbol.add_expression, (int)SqlSymbol.mult_expression, (int)SqlSymbol.unary_arithmetic_expression };
            foreach (int symbol in symbols)
            {
                // Any node with more than one child, or a symbol out of order, means not a
                // subquery.
                if (allExpression != null && ((Token)allExpression).Symbol.Index == symbol && allExpression.Tokens.Length == 1)
                {
                    allExpression = allExpression.Tokens[0] as NonterminalToken;
                    continue;
                }
                return false;
            }
            // After the four unwraps, only a query expression counts as a subquery.
            if (allExpression != null && ((Token)allExpression).Symbol.Index == (int)SqlSymbol.query_expression)
            {
                return true;
            }

            return false;
        }
        private static bool IsTableHintList(Token root)
        {
            var tableHint = new List<int> { (int)SqlSymbol.comma_expression_list };
            // Items are found through nested comma lists.
            List<Token> names = ParsedTreeHelper.FindTokens((NonterminalToken)root, (int)SqlSymbol.expression_list_item, tableHint, null);
            if (names.Count > 0)
            {
                foreach (NonterminalToken des in names)
                {
                    // One item starting with INDEX or named as a known table hint makes the whole
                    // list a table hint list.
                    if (des.Tokens[0].Symbol.Index == (int)SqlSymbol.INDEX || IsTableHint(((Token)des).Text))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        //  !- Raise hook event for the processing of non arrange column (column parent is not resolved) -!\\
        private void NotArrangeColumn(ParsedColumn column)
        {
            if (NotArrangeColumnEvent != null)
            {
                NotArrangeColumnEvent(column);
            }
        }
        private void NotArrangeStarColumn(ParsedColumn column)
        {
            if (NotArrangeStarColumnEvent != null)
                NotArrangeStarColumnEvent(column);
        }
        //  !- Raise hook event for the addition of datasource level -!\\
        private void OnAddDsLevel(int levelNumber)
        {
            if (m_onAddDataSourceLevelEvent != null)
            {
                m_onAddDataSourceLevelEvent(levelNumber);
            }
        }
        //  !- Raise hook event for the processing of column -!\\
        private void OnColumnProcess(ParsedColumn column, DataSource ds)
        {
            // Columns without a token are not reported.
            if (ProcessColumnEvent != null && column.ColumnToken != null)
            {
                ProcessColumnEvent(m_rootToken, column, ds);
            }
        }
        //  !- Raise hook event for the processing of non allowed column -!\\
        private void OnNonAllowedColumnProcess(ParsedColumn column)
        {
            // Only columns with a token are reported.
            if (processNonAllowedColumnEvent != null && column.ColumnToken != null)
            {
                processNonAllowedColumnEvent(column);
            }
        }
        //  !- Raise hook event for the removal of datasource -!\\
        private void OnRemoveDs(DataSource ds, int levelNumber)
        {
            if (m_onRemoveDataSourceEvent != null)
            {
                m_onRemoveDataSourceEvent(ds, levelNumber);
            }
        }
        //  !- Raise hook event for the removal of datasource level -!\\
        private void OnRemoveDsLevel(int levelNumber, List<DataSource> dataSources)
        {
            if (m_onRemoveDataSourceLevelEvent != null)
            {
                m_onRemoveDataSourceLevelEvent(levelNumber, dataSources);
            }
        }
        //  !- Common table expression -!\\
        private DataSource ParseCommonTableExpression(NonterminalToken expression)
        {
            DataSource dataSource = null;
            // Children are read in order, so the name must come before the column list for the
            // list to be used.
            for (int i = 0; i < expression.Tokens.Length; i++)
            {
                Token token = expression.Tokens[i];
                switch (token.Symbol.Index)
                {
                    case (int)SqlSymbol.identifier:
                        // The CTE data source carries its own name as an alias, so references by
                        // name match through alias checks.
                        dataSource = new DataSource(token, true, m_source);
                        dataSource.AddAlias(dataSource.Name);
                        break;
                    case (int)SqlSymbol.object_name_list:
                        if (dataSource != null)
                        {
                            IEnumerable<ParsedColumn> columns = GetParsedColumnsFromObjectNameList(token.AsNonterminal);
                            // Listed CTE columns are forced to source columns and attached to the
                            // CTE data source.
                            CopyColumnsToAliasSource(dataSource, columns, true);
                        }

                        break;
                }
            }

            return dataSource;
        }
        private void PrivateAddDataSource(int level, DataSource dependency)
        {
            // level is a 0-based index; null data sources and negative indexes are ignored.
            if (dependency != null && level >= 0)
            {
                if (level > m_collector.Count - 1)
                {
                    // Missing levels are pushed up to the needed index: with one level and index
                    // 2, two levels are added so the stack has three.
                    for (int i = level + 1 - m_collector.Count, j = 0; j < i; j++)
                    {
                        AddLevel();
                    }
                }

                m_collector[level].Value.Add(dependency);
            }
        }
        private bool ProcessAdditionalDataSource(out DataSource revertDataSources, DataSource processedDataSource, DataSourceArray additionalDataSources, bool changeAliases)
        {
            revertDataSources = null;

            // Only unqualified names are matched; "dbo.T" is left for metadata resolution.
            if (!String.IsNullOrEmpty(processedDataSource.SchemaName) ||
                !String.IsNullOrEmpty(processedDataSource.DatabaseName) ||
                !String.IsNullOrEmpty(processedDataSource.ServerName))
            {
                return false;
            }

            foreach (DataSource ds in additionalDataSources)
            {
                // A match is by name through m_source or by any alias of the additional data
                // source.
                if (m_source.EqualsString(processedDataSource.Name, ds.Name) || ds.HasAlias(processedDataSource.Name))
                {
                    // With alias changing on, an alias match returns a clone carrying only the
                    // name used here, keeping the shared original untouched.
                    if (changeAliases && ds.HasAlias(processedDataSource.Name))
                    {
                        revertDataSources = ds.Clone();
                        revertDataSources.Aliases.Clear();
                        revertDataSources.AddAlias(processedDataSource.Name);
                    }
                    else
                    {
                        // Otherwise the shared instance itself is returned.
                        revertDataSources = ds;
                    }

                    // The returned data source takes the level of the name it replaces; for the
                    // shared instance this overwrites its Level.
                    revertDataSources.Level = processedDataSource.Level;
                    return true;
                }
            }

            return false;
        }
        private void ProcessAdditionalDataSources(DataSourceArray dataSources, DataSourceArray additionalDataSources, out DataSourceArray processedDataSources, out DataSourceArray notProcessedDataSources, bool changeAliases = false)
        {
            processedDataSources = new DataSourceArray();
            notProcessedDataSources = new DataSourceArray();

            // Splits the given sources into replacements for matched ones and the unmatched
            // originals, keeping order in each.
            for (int i = 0; i < dataSources.Count; ++i)
            {
                DataSource processedDataSource;

                if (ProcessAdditionalDataSource(out processedDataSource, dataSources[i], additionalDataSources, changeAliases))
                    processedDataSources.Add(processedDataSource);
                else
                    notProcessedDataSources.Add(dataSources[i]);
            }
        }
        private DataSource ProcessAdditionalTriggerDataSources(DataSourceArray dataSources)
        {
            DataSourceArray processedDataSources;
            DataSourceArray notProcessedDataSources;
            // Matches only against the prefix data sources, without alias changing.
            ProcessAdditionalDataSources(
                dataSources,
                m_columnsPrefixDataSources,
                out processedDataSources,
                out notProcessedDataSources,
                false);

            if (processedDataSources.Count > 0)
            {
                // The first match is cloned and its aliases cleared so the caller can give it the
                // alias from the statement.
                DataSource datasource = processedDataSources[0].Clone();
                datasource.Aliases.Clear();

                return datasource;
            }

            return null;
        }
        //  !- Raise hook and event for the checking if special name was used -!\\
        private void ProcessCheckAlias(Token nameToken)
        {
            if (CheckAliasNameEvent != null)
                CheckAliasNameEvent(nameToken);
        }
        /// Process DML statement with OUTPUT clause
        /// <param name="dmlStatement"></param>
        private void ProcessDmlStatementWithOutput(NonterminalToken dmlStatement)
        {
            // Each DML statement under the table destination is processed through ProcessColumns,
            // which also replaces m_rootToken.
            int[] names = new int[]{(int)SqlSymbol.insert_statement,
                                    (int)SqlSymbol.update_statement,
                                    (int)SqlSymbol.delete_statement,
                                    (int)SqlSymbol.merge_statement };

            foreach (NonterminalToken outputNode in dmlStatement.FindTokens(names, new int[]{(int)SqlSymbol.table_destination}, null))
            {
                ProcessColumns(outputNode);
            }
        }
        /// Parse EXECUTE parameters
        /// <param name="parameter"></param>
        private void ProcessExecuteParameters(NonterminalToken parameter)
        {
            // Each argument expression is parsed only for data sources, each reported as a found
            // object.
            foreach (NonterminalToken exprToken in parameter.FindTokens(new[] { (int)SqlSymbol.execute_parameter_expression }, null, new[] { (int)SqlSymbol.execute_parameter_expression }))
            {
                List<ParsedColumn> cols = new List<ParsedColumn>();
                DataSourceArray dsarr = FindDependencyInExpression(exprToken, false, false, false, ref cols, false, false);
                foreach (DataSource ds in dsarr)
                {
                    ProcessObjectFound(ds.NameToken);
                }
            }
        }
        /// Parse EXECUTE statement
        /// <param name="execStatement"></param>
        private void ProcessExecuteStatement(NonterminalToken execStatement)
        {
            // The procedure name is reported as a found object.
            Token name = execStatement.FindToken(new[] { (int)SqlSymbol.object_name }, new[] { (int)SqlSymbol.execute_body }, null);

            if (name != null)
            {
                ProcessObjectFound(name);
            }

            // Arguments are found through nested lists and processed one list at a time.
            foreach (NonterminalToken exprToken in execStatement.FindTokens(new[] { (int)SqlSymbol.argument_list_exec }, new[] { (int)SqlSymbol.argument_list_exec, (int)SqlSymbol.execute_body, (int)SqlSymbol.exec_argument }, null))
            {
                ProcessExecuteParameters(exprToken);
            }
        }
        //  !- Processing of insert statement -!\\
        private void ProcessInsertValues(NonterminalToken insertValuesObject, ref List<ParsedColumn> columns)
        {
            // Value expressions are found through nested values lists; each found data source is
            // reported as a found object.
            var target = new List<int> { (int)SqlSymbol.exec_clause, (int)SqlSymbol.insert_set_item_list, (int)SqlSymbol.values_list_clause };
            List<Token> expressions = ParsedTreeHelper.FindTokens(insertValuesObject, (int)SqlSymbol.expression, target, null);

            foreach (Token exprToken in expressions)
            {
                foreach (DataSource ds in FindDependencyInExpression((NonterminalToken)exprToken, true, false, false, ref columns, false, false))
                {
                    ProcessObjectFound(ds.NameToken);
                }
            }

        }
        /// Processing of INSERT INTO statement syntax
        /// <param name="parametersList"></param>
        /// <param name="columns"></param>
        private void ProcessInsertValuesParameters(NonterminalToken parametersList, ref List<ParsedColumn> columns)
        {
            // Same as ProcessInsertValues, but columns are gathered without arranging subqueries.
            var target = new[] { (int)SqlSymbol.exec_clause, (int)SqlSymbol.insert_set_item_list, (int)SqlSymbol.values_list_clause };
            List<Token> expressions = parametersList.FindTokens(new int[] { (int)SqlSymbol.expression }, target, null);
            foreach (Token exprToken in expressions)
            {
                foreach (DataSource ds in FindDependencyInExpression(exprToken.AsNonterminal, false, false, false, ref columns, false, false))
                {
                    ProcessObjectFound(ds.NameToken);
                }
            }
        }
        private void ProcessObjectFound(Token nameToken)
        {
            if (OnObjectFoundEvent != null)
            {
                OnObjectFoundEvent(nameToken);
            }
        }
        private void ProcessOpenXmlFunction(NonterminalToken functionToken)
        {
            // Only a name directly under the function is reported.
            Token name = functionToken.FindTokenNonRecursive((int)SqlSymbol.object_name);

            if (name != null)
            {
                ProcessObjectFound(name);
            }
        }
        private void ProcessOrderByUnionColumns(long level, List<ParsedColumn> selectColumns, List<KeyValuePair<Token, List<ParsedColumn>>> orderByColumns)
        {
            if (ProcessOrderByColumnsInUnionEvent != null)
            {
                ProcessOrderByColumnsInUnionEvent(level, selectColumns, orderByColumns);
            }
        }
        //  !- Remove columns that are not available in ORDER BY list -!\\
        private void ProcessOrderColumns(List<ParsedColumn> orderColumns, List<ParsedColumn> selectColumns)
        {
            // Works in place: removal does not advance the index, so the next item is checked at
            // the same position.
            int i = 0;
            while (i < orderColumns.Count)
            {
                ParsedColumn orderColumn = orderColumns[i];

                // Only unqualified columns can refer to a select-list name.
                if (orderColumn.IsEmptyParentName)
                {
                    bool processed = false;

                    // Compared through m_source: "SELECT a AS x ... ORDER BY x" removes x from the
                    // list.
                    foreach (ParsedColumn selectColumn in selectColumns)
                    {
                        if (m_source.EqualsString(selectColumn.ColumnName, orderColumn.ColumnName))
                        {
                            processed = true;
                            break;
                        }
                    }

                    if (processed)
                    {
                        orderColumns.RemoveAt(i);
                        continue;
                    }
                }

                i++;
            }
        }
        /// Process PIVOT or UNPIVOT clause
        /// <param name="tableSource"></param>
        /// <param name="firstToken"></param>
        /// <param name="currLevel"></param>
        /// <param name="result"></param>
        private void ProcessPivotUnpivot(NonterminalToken tableSource, Token firstToken, long currLevel, DataSourceArray result)
        {
            // A terminal first token gives nothing to parse.
            NonterminalToken partialSource = firstToken as NonterminalToken;

            if (partialSource == null)
                return;

            NonterminalToken alias = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, (int)SqlSymbol.table_alias, false);
            NonterminalToken pivotClause = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, (int)SqlSymbol.pivot_clause, false);
            NonterminalToken unpivotClause = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, (int)SqlSymbol.unpivot_column_item_list, false);

            List<ParsedColumn> columns = new List<ParsedColumn>();
            DataSourceArray dataSources;

            // The source being pivoted is read as data sources and registered, or parsed as a
            // nested table source.
            if (partialSource.Symbol.Index == (int)SqlSymbol.expression)
            {
                dataSources = FindDependencyInExpression(partialSource, true, true, false, ref columns, false, false);
                AddDataSources(dataSources);
            }
            else
            {
                // FindDependencyInTableSource registers its sources itself.
                dataSources = FindDependencyInTableSource(partialSource, ref columns);
            }

            // Columns of the source are resolved before the pivot clause is parsed.
            ArrangeColumns(columns);

            columns = new List<ParsedColumn>();
            List<string> supposedColumns;

            // !- Parse PIVOT clause -!
            if (pivotClause != null)
            {
                // The clause's columns are resolved with the visible range widened by one step and
                // then narrowed again.
                UpMinUseLevel(1);
                FindDependencyInPivotClause(pivotClause, out supposedColumns, ref columns);
                ArrangeColumns(columns);
                BreakMinUseLevel();
            }

            // !- Parse UNPIVOT clause -!
            else
            {
                // Without PIVOT the clause is read as UNPIVOT.
                UpMinUseLevel(1);
                FindDependencyInUnpivotClause(unpivotClause, out supposedColumns, ref columns);
                ArrangeColumns(columns);
                BreakMinUseLevel();
            }

            // !- Add additional datasource for alias and suppossed columns -!
            DataSource aliasDataSource;
            // The alias gets an internal data source holding "*" plus the supposed columns, at the
            // given level.
            if (alias != null)
            {
                aliasDataSource = GetInternalDependencyByAlias(alias);
                aliasDataSource.Level = currLevel;
                aliasDataSource.AddColumn("*");
                AddDataSource(result.Add(aliasDataSource));
            }
            else
            {
                aliasDataSource = null;
            }

            // !- Add suppossed columns to aliasDataSource and remove them from other datasources -!
            if (aliasDataSource != null)
            {
                // Supposed column names are added unquoted.
                foreach (string column in supposedColumns)
                {
                    aliasDataSource.AddColumn(StringHelper.UnquoteObjectName(column));
                }

                int i = 0;
                DataSourceArray removedDS = new DataSourceArray();
                for (; i < dataSources.Count; i++)
                {
                    // Data sources of the pivoted source at the same level give their columns to
                    // the alias data source and are collected for removal.
                    if (dataSources[i].Level == currLevel)
                    {
                        aliasDataSource.Columns.AddRange(dataSources[i].Columns.Data);
                        removedDS.Add(dataSources[i]);
                    }
                }

                // Removing them means later columns resolve through the alias instead of the inner
                // source.
                RemoveDataSources(removedDS);
            }

            // The removed sources are still returned in the result.
            result.AddRange(dataSources);
        }
        /// Parse rowset function
        /// <param name="rowsetFunction"></param>
        /// <param name="columns"></param>
        private void ProcessRowsetFunctions(NonterminalToken rowsetFunction, ref List<ParsedColumn> columns)
        {
            // Only CHANGETABLE or OPENROWSET directly under the rowset function is handled.
            Token changeTableFunc = rowsetFunction.FindTokenNonRecursive((int)SqlSymbol.CHANGETABLE, (int)SqlSymbol.OPENROWSET);

            if (changeTableFunc == null)
            {
                return;
            }

            // The object inside the function is reported as a found object.
            Token name = changeTableFunc.AsNonterminal.FindTokenNonRecursive((int)SqlSymbol.object_name);
            if (name != null)
            {
                ProcessObjectFound(name);
            }

            List<ParsedColumn> orderCols = new List<ParsedColumn>();
            // Listed column names are checked against a data source built from the function's
            // object name.
            Token orderList = changeTableFunc.AsNonterminal.FindTokenNonRecursive((int)SqlSymbol.column_list);
            if (orderList != null)
            {
                List<int> expParams = new List<int>() { (int)SqlSymbol.object_name_list, (int)SqlSymbol.column_list };
                foreach (Token cname in ParsedTreeHelper.FindTokens(orderList.AsNonterminal, (int)SqlSymbol.object_name, expParams, null))
                {
                    ParsedColumn col = new ParsedColumn(cname, m_source);
                    orderCols.Add(col);
                }
            }

            // That data source is not registered at any level.
            DataSource changetableDS = new DataSource(name, m_source);
            foreach (ParsedColumn col in orderCols)
            {
                AddColumn(changetableDS, col);
            }
            // Two synthetic source columns, KEY and RANK, are always added to the caller's list at
            // the current select level.
            foreach (string colName in new string[] { "KEY", "RANK" })
            {
                ParsedColumn col = new ParsedColumn(m_source);
                col.SelectLevel = m_selectLevel;
                col.ColumnName = colName;
                col.IsSourceColumn = true;
                columns.Add(col);
            }
        }
        //  !- Call hook for temp ds -!\\
        private void ProcessTempDataSource(DataSource dataSource)
        {
            if (processTempDs != null)
            {
                processTempDs(dataSource);
            }
        }
        /// Parse TOP clause
        /// <param name="topClause"></param>
        /// <param name="columns"></param>
        private void ProcessTopClause(NonterminalToken topClause, ref List<ParsedColumn> columns)
        {
            // Only the first expression of the clause is parsed; variables are collected as
            // columns and data sources are reported as found objects.
            Token exprToken = topClause.FindTokenNonRecursive((int)SqlSymbol.expression);
            if (exprToken != null)
            {
                foreach (DataSource ds in FindDependencyInExpression(exprToken.AsNonterminal, false, false, false, ref columns, false, true))
                {
                    ProcessObjectFound(ds.NameToken);
                }
            }
        }
        /// Process VALUES rule choice. Can be derived table, table value constructor, or execute statement.
        /// <param name="values"></param>
        private void ProcessValues(NonterminalToken values)
        {
            // The values part of an INSERT is one of three forms, checked in order: derived query,
            // EXEC, or a values list.
            NonterminalToken insertValues = (NonterminalToken)ParsedTreeHelper.FindToken(values, (int)SqlSymbol.insert_values, false);
            if (insertValues != null)
            {
                // A derived query is parsed as a subquery with its own level.
                NonterminalToken derived = (NonterminalToken)ParsedTreeHelper.FindToken(insertValues, (int)SqlSymbol.query_expression, false);
                //  !- Derived table -!\\
                if (derived != null)
                {
                    List<ParsedColumn> columns = new List<ParsedColumn>();
                    FindDependencyInQueryExpression(derived, true, ref columns);
                }
                else
                {
                    // An EXEC reports its procedure and the objects in its arguments.
                    NonterminalToken execute = (NonterminalToken)ParsedTreeHelper.FindToken(insertValues, (int)SqlSymbol.execute_statement, false);
                    //  !- Statement exec statement_...() -!\\
                    if (execute != null)
                    {
                        ProcessExecuteStatement(execute);
                    }
                    else
                    {
                        //  !- Statement VALUES (...), (...), () -!\\
                        List<ParsedColumn> columns = new List<ParsedColumn>();
                        // A values list reports found objects; its columns are not arranged.
                        ProcessInsertValues(insertValues, ref columns);
                    }
                }
            }
        }
        private void RemoveApplyDataSources()
        {
            // Removes every snapshot taken at the current select level.
            m_applyDataSources.RemoveAll(pair => pair.Key == (int)m_selectLevel);
        }
        private void RemoveDataSource(DataSource dep, int level)
        {
            // Levels are 1-based; a level outside the stack is ignored and no hook is raised.
            if (level > 0 && level <= m_collector.Count)
            {
                m_collector[level - 1].Value.Remove(dep);
                OnRemoveDs(dep, level);
            }
        }
        //  !- Raise hook and event for the starting the parsing of group by aggregate funcion -!\\
        private void StartGroupByParsing()
        {
            if (startGroupByParsingEvent != null)
            {
                startGroupByParsingEvent();
            }
        }
        //  !- Raise hook and event for the starting the parsing of join on expression -!\\
        private void StartJoinOnParsing()
        {
            if (startJoinOnParsingEvent != null)
            {
                startJoinOnParsingEvent();
            }
        }
        //  !- Raise hook and event for the starting the parsing of where aggregate funcion -!\\
        private void StartWhereParsing(long level)
        {
            if (startWhereParsingEvent != null)
            {
                startWhereParsingEvent(level);
            }
        }
        private static bool ValidAddColumn(DataSource dependency, ParsedColumn column)
        {
            // A star column always passes; any other column passes only if the data source accepts
            // it.
            if (column.ParentColumn == ("*") || dependency.AllowColumn(column))    //  return column determinated
            {
                return true;
            }

            return false;
        }
        #endregion Methods

        #region StringFinder

        /// <summary>
        /// Wraps a string so List.Exists can test each element for equality with it.
        /// </summary>
        private class StringFinder
        {
            #region Fields

            private readonly string findedString;

            #endregion Fields

            #region Constructors

            internal StringFinder(string source)
            {
                findedString = source;
            }

            #endregion Constructors

            #region Methods

            internal bool Equal(string source)
            {
                // Ordinal comparison ignoring case; two null strings compare equal.
                return StringComparer.OrdinalIgnoreCase.Equals(findedString, source);
            }

            #endregion Methods
        }
        #endregion StringFinder
    }
}
