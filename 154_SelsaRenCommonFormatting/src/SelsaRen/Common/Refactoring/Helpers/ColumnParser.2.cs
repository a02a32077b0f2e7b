/*
 * Works out which table, view, alias or derived source each column reference in a parsed SQL
 * statement belongs to, and reports every column it places through ProcessColumnEvent.
 * ProcessColumns picks a walker by the root symbol: a query, a WITH statement, DELETE, UPDATE,
 * MERGE or INSERT. The walkers recurse through clauses with the FindDependencyIn* methods, turning
 * object names into DataSource entries and column references into ParsedColumn lists. Sources are
 * stored by nesting depth in m_collector, and each walker must pair its level push with a pop.
 * Columns are then matched by TryArrangeColumn against the levels allowed by the m_minLevel floor
 * stack. CTE sources and INSERTED/DELETED prefix sources supply columns to sources that have none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Formatting.Abstract;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.CS.NonPublic.Interfaces;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using NonterminalToken = SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;

namespace SelsaRen.Common.Refactoring.Helpers
{
    /// <summary>
    /// Nothing is reset at the start of ProcessColumns, so CTE sources, prefix sources and any
    /// levels left open stay in place if one instance handles several statements.
    /// </summary>
    internal class ColumnParser
    {
        /// <summary>
        /// Object type passed to RefactorHelper whenever InitializeDataSource resolves the name of
        /// a non-alias data source against metadata.
        /// </summary>
        internal const SqlTypes COLUMN_PARENT_TYPE = SqlTypes.SynonymObjects;

        /// <summary>
        /// The INSERTED and DELETED names are compared ordinally and ignoring case, and only when
        /// the reference has no schema, database or server part.
        /// </summary>
        private const string INSERTED_DATASOURCE = "INSERTED";
        private const string DELETED_DATASOURCE = "DELETED";
        /// <summary>
        /// Columns with this name in an OUTPUT list are skipped by FindDependencyInOutput instead
        /// of being placed on any source.
        /// </summary>
        private const string ACTION_COLUMN_NAME = "$ACTION";

        #region Fields

        /// <summary>
        /// One entry per open nesting level. The key is the 1-based level number, which equals the
        /// entry's index plus one because AddLevel always appends Count+1. A source of Level n is
        /// stored at index n-1.
        /// </summary>
        private readonly List<KeyValuePair<int, List<DataSource>>> m_collector = new List<KeyValuePair<int, List<DataSource>>>();
        /// <summary>
        /// Used as a stack: the last entry is what unqualified INSERTED/DELETED resolve to. While
        /// it has any entry, InitializeDataSource uses the checked name initialization.
        /// </summary>
        private readonly List<DataSource> m_colPrefixDataSources = new List<DataSource>();
        /// <summary>
        /// CTE sources filled by FindDataSourceInWithStatement. DetermineDataSources and
        /// ProcessWithDataSource look sources up here by equality or alias to borrow columns or to
        /// swap in the CTE source.
        /// </summary>
        private readonly DataSourceArray m_withStatementDataSources = new DataSourceArray();
        private readonly string m_defaultSchemaName;
        /// <summary>
        /// When it has an entry, FindDependencyInSelectItem records each select-item alias name as
        /// a column on the top entry.
        /// </summary>
        private readonly Stack<DataSource> m_internalDependencies = new Stack<DataSource>();
        /// <summary>
        /// Metadata access used to build sources and columns, look up functions and compare names
        /// with EqualsString.
        /// </summary>
        private readonly MetadataHelper m_source;
        /// <summary>
        /// Stack of level floors. Its top entry is the lowest level whose sources a column may bind
        /// to. SetMinUseLevel pushes an entry and BreakMinUseLevel pops one, so each push needs a
        /// matching pop.
        /// </summary>
        private readonly List<int> m_minLevel = new List<int>();
        /// <summary>
        /// True while no floor is pushed. It makes GetDataSourcesForArrangeColumn search every
        /// level instead of starting at the floor.
        /// </summary>
        private bool m_useAllLevel = true;
        /// <summary>
        /// Current nesting depth. Query and DML walkers increment it on entry and decrement it on
        /// exit, and new sources and columns take it as their Level or SelectLevel.
        /// </summary>
        private long m_selectLevel;
        /// <summary>
        /// Set by ProcessColumns and passed as the statement token on every ProcessColumnEvent
        /// call.
        /// </summary>
        private NonterminalToken m_rootToken;
        /// <summary>
        /// Callback for each placed column. It stays unset unless the caller assigns it, and
        /// OnColumnProcess does nothing while it is null.
        /// </summary>
        private ProcessColumnDelegate m_processColumnEvent;
        /// <summary>
        /// When true, AddColumn still sets the parent and raises the event for a column its source
        /// rejects, but it does not record the column name on the source.
        /// </summary>
        private bool m_processNotAllowedColumns;
        /// <summary>
        /// When true, a qualified function call whose name does not resolve to a function may be
        /// treated as a column reference (see IsColumnMethod).
        /// </summary>
        private bool m_renameProcessing;

        /// <summary>
        /// Searched with BinarySearch, which gives correct answers only if the list is sorted under
        /// s_caseInsensitiveComparer.
        /// </summary>
        private static readonly List<string> s_tableHints = new List<string>();
        private static readonly List<string> s_internalVariable = new List<string>();
        /// <summary>
        /// Invariant-culture comparer that ignores case. It is used for both BinarySearch lookups,
        /// so the static lists must be ordered by the same comparer.
        /// </summary>
        private static readonly StringComparer s_caseInsensitiveComparer = StringComparer.Create(CultureInfo.InvariantCulture, true);

        #endregion

        /// <summary>
        /// Arguments are the statement root, the column's token, its column text, its qualifying
        /// name and the source it was placed on.
        /// </summary>
        public delegate void ProcessColumnDelegate(NonterminalToken statementToken, Token columnToken, string columnName, ObjectName parentName, DataSource ds);

        /// <summary>
        /// Each additional source is pushed onto the prefix stack in the order given. The last one
        /// enumerated becomes the source that INSERTED and DELETED resolve to.
        /// </summary>
        public ColumnParser(MetadataHelper source, IEnumerable<DataSource> additionalDataSources, string defaultSchemaName)
        {
            m_source = source;
            m_defaultSchemaName = defaultSchemaName;

            // Pushing here also makes every later non-alias source go through the checked name
            // initialization, as long as at least one source was supplied.
            foreach (DataSource dataSource in additionalDataSources)
                AddColPrefixDataSource(dataSource);
        }

        public ProcessColumnDelegate ProcessColumnEvent
        {
            get { return m_processColumnEvent; }
            set { m_processColumnEvent = value; }
        }

        public bool ProcessNotAllowedColumns
        {
            set { m_processNotAllowedColumns = value; }
        }

        /// <summary>
        /// Returns the top floor, or 0 when the stack is empty. UpMinUseLevel subtracts from this
        /// value when fewer than two floors exist.
        /// </summary>
        private int MinUseLevel
        {
            get
            {
                if (m_minLevel.Count > 0)
                    return m_minLevel[m_minLevel.Count - 1];
                return 0;
            }
        }

        /// <summary>
        /// Equal to the highest open level number, because keys run from 1 to Count with no gaps.
        /// </summary>
        internal int MaxLevel
        {
            get { return m_collector.Count; }
        }

        internal bool RenameProcessing
        {
            get { return m_renameProcessing; }
            set { m_renameProcessing = value; }
        }

        /// <summary>
        /// Raises the event only when a handler is set and the column has a token.
        /// </summary>
        private void OnColumnProcess(ParsedColumn column, DataSource ds)
        {
            // The event receives the column's text and qualifier, not the ParsedColumn object
            // itself.
            if (ProcessColumnEvent != null && column.ColumnToken != null)
                ProcessColumnEvent(m_rootToken, column.ColumnToken, column.ParentColumn, column.ParentName, ds);
        }

        /// <summary>
        /// Results surface through ProcessColumnEvent callbacks and through the column names
        /// recorded on DataSource objects. A root whose symbol matches no case does nothing beyond
        /// storing m_rootToken.
        /// </summary>
        internal void ProcessColumns(NonterminalToken root)
        {
            m_rootToken = root;

            var dataSources = new DataSourceArray();

            List<ParsedColumn> parsedColumns = new List<ParsedColumn>();

            // Only the six statement kinds below are handled; any other root symbol falls through.
            switch (root.Symbol.Index)
            {
                case SqlParser.Symbols.QueryExpression:
                    // A bare query is walked with column arranging enabled, so its columns are
                    // matched as each clause is read.
                    dataSources.AddRange(FindDependencyInQueryExpression(root, true, ref parsedColumns));
                    break;

                case SqlParser.Symbols.WithStatement:
                    dataSources.AddRange(FindDataSourceInWithStatement(root, ref parsedColumns));
                    break;

                case SqlParser.Symbols.DeleteStatement:
                    dataSources.AddRange(FindDependencyInDelete(root));
                    break;

                case SqlParser.Symbols.UpdateStatement:
                    dataSources.AddRange(FindDependencyInUpdate(root));
                    break;

                case SqlParser.Symbols.MergeStatement:
                    dataSources.AddRange(FindDependencyInMerge(root));
                    break;

                case SqlParser.Symbols.InsertStatement:
                    dataSources.AddRange(FindDependencyInInsert(root));
                    break;
            }
        }

        /// <summary>
        /// Stamps the current nesting depth on the new column so it records the level at which it
        /// was found.
        /// </summary>
        private ParsedColumn CreateParsedColumnFromObjectToken(Token objNameToken)
        {
            var parsedColumn = new ParsedColumn(objNameToken, m_source)
                {
                    SelectLevel = m_selectLevel
                };

            return parsedColumn;
        }

        /// <summary>
        /// Builds one column per ObjectName token that the helper returns under the list, in the
        /// returned order, each stamped with the current select level.
        /// </summary>
        private IEnumerable<ParsedColumn> GetParsedColumnsFromObjectNameList(NonterminalToken listToken)
        {
            List<ParsedColumn> parsedColumns = new List<ParsedColumn>();

            List<int> expectedSymbols = new List<int>();
            expectedSymbols.Add(SqlParser.Symbols.ObjectName);

            // ObjectName is passed as both the wanted symbol and the final argument, the same
            // pattern the other ObjectName collectors in this class use.
            var objNameTokens = ParsedTreeHelper.FindTokens(
                listToken, 
                expectedSymbols,
                null,
                expectedSymbols);

            foreach (var objNameToken in objNameTokens)
                parsedColumns.Add(CreateParsedColumnFromObjectToken(objNameToken));

            return parsedColumns;
        }

        /// <summary>
        /// Opens a new innermost level. On an empty collector the first key is 1, and the next call
        /// adds key 2.
        /// </summary>
        internal void AddLevel()
        {
            // Because the key is Count+1, keys always match position plus one, which AddDataSource
            // and GetDataSourcesInLevels depend on.
            m_collector.Add(new KeyValuePair<int, List<DataSource>>(m_collector.Count + 1, new List<DataSource>()));
        }

        internal void RemoveLevel()
        {
            RemoveLevel(MaxLevel);
        }

        /// <summary>
        /// Removes the given level and every deeper one, always popping from the end. Example: with
        /// 4 levels and level 2, i runs 4, 3, 2, so three entries go and only level 1 remains. A
        /// level of 0 or above Count leaves the collector unchanged.
        /// </summary>
        internal void RemoveLevel(int level)
        {
            if (level > 0 && level <= m_collector.Count)
            {
                // The loop variable only counts iterations. Each pass drops the current last
                // entry, which keeps keys dense.
                for (int i = m_collector.Count; i >= level; i--)
                {
                    m_collector.RemoveAt(m_collector.Count - 1);
                }
            }
        }

        /// <summary>
        /// Opens level 1 if nothing is open, then stores the source at index Level-1.
        /// PrivateAddDataSource opens more levels if Level is deeper than Count. A Level of 0 gives
        /// index -1, and that source is silently dropped.
        /// </summary>
        internal void AddDataSource(DataSource dependency)
        {
            if (m_collector.Count == 0)
                AddLevel();
            PrivateAddDataSource((int)dependency.Level - 1, dependency);
        }

        /// <summary>
        /// A null sequence is ignored. Each item goes through AddDataSource, so each is placed at
        /// its own Level.
        /// </summary>
        internal void AddDataSources(IEnumerable<DataSource> dependencies)
        {
            if (dependencies != null)
            {
                foreach (DataSource dependency in dependencies)
                {
                    AddDataSource(dependency);
                }
            }
        }

        /// <summary>
        /// Only the sources of the innermost open level.
        /// </summary>
        internal DataSourceArray GetDataSources()
        {
            return GetDataSourcesInLevels(m_collector.Count, m_collector.Count);
        }

        /// <summary>
        /// Sources of every open level, deepest level first.
        /// </summary>
        internal DataSourceArray GetAllDataSources()
        {
            return GetDataSourcesInLevels(1, m_collector.Count);
        }

        /// <summary>
        /// Removes each source from the level named by its own Level and tracks the lowest and
        /// highest levels touched. Empty levels are then trimmed only when the highest one touched
        /// is the current top. Example: with levels 1..3 and sources removed from levels 2 and 3,
        /// leaving both empty, min=2 and max=3, and two passes pop level 3 and then level 2.
        /// </summary>
        internal void RemoveDataSources(DataSourceArray dependencies)
        {
            int min = MaxLevel;
            int max = 0;

            foreach (DataSource dependency in dependencies)
            {
                if (min > dependency.Level)
                    min = (int)dependency.Level;
                if (max < dependency.Level)
                    max = (int)dependency.Level;

                RemoveDataSource(dependency, (int)dependency.Level);
            }
            // A source with Level 0 or below is clamped to 1 so the trimming loop never starts
            // below the first level.
            if (min < 1)
                min = 1;
            // Each pass pops the top level only if it is empty. A non-empty top stops further
            // trimming because later passes see the same top. The pass count, max-min+1, never
            // exceeds MaxLevel, so the index stays valid.
            if (max == MaxLevel)
            {
                for (int level = min; level <= max; level++)
                {
                    if (m_collector[m_collector.Count - 1].Value.Count == 0)
                        RemoveLevel();
                }
            }
        }

        /// <summary>
        /// Pushes a floor and switches off all-level searching. A level of 0 or less is ignored and
        /// leaves the stack and the flag unchanged.
        /// </summary>
        internal void SetMinUseLevel(int level)
        {
            if (level > 0)
            {
                m_useAllLevel = false;
                m_minLevel.Add(level);
            }
        }

        /// <summary>
        /// Pops one floor if any exists. Once the stack is empty, column lookups search every level
        /// again.
        /// </summary>
        internal void BreakMinUseLevel()
        {
            if (m_minLevel.Count > 0)
                m_minLevel.RemoveAt(m_minLevel.Count - 1);
            if (m_minLevel.Count == 0)
                m_useAllLevel = true;
        }

        /// <summary>
        /// Lowers the floor for a nested scope such as a join ON condition. With two or more floors
        /// it pushes a copy of the second from the top, the enclosing scope's floor. Otherwise it
        /// pushes MinUseLevel minus count. Example: stack [3] pushes 2, stack [2,4] pushes 2, and
        /// an empty stack gives -1, which SetMinUseLevel ignores.
        /// </summary>
        internal void UpMinUseLevel(int count)
        {
            if (m_minLevel.Count >= 2)
                SetMinUseLevel(m_minLevel[m_minLevel.Count - 2]);
            else
                SetMinUseLevel(MinUseLevel - count);
        }

        /// <summary>
        /// Pushes a source that later unqualified INSERTED/DELETED references resolve to.
        /// </summary>
        internal void AddColPrefixDataSource(DataSource dependency)
        {
            m_colPrefixDataSources.Add(dependency);
        }

        /// <summary>
        /// Pops the most recent prefix source. Calling it on an empty stack does nothing.
        /// </summary>
        internal void RemoveColPrefixDataSource()
        {
            if (m_colPrefixDataSources.Count > 0)
            {
                m_colPrefixDataSources.RemoveAt(m_colPrefixDataSources.Count - 1);
            }
        }

        /// <summary>
        /// Returns true if any ExpressionItem in the list starts with the INDEX keyword or has text
        /// that is a known table hint. Callers use it to tell a hint list from a column alias list
        /// or function arguments.
        /// </summary>
        private static bool IsTableHintList(Token root)
        {
            List<int> tableHint = new List<int> { SqlParser.Symbols.ExpressionItemList };
            var tableHints = ParsedTreeHelper.FindTokens((NonterminalToken)root, SqlParser.Symbols.ExpressionItem, tableHint);

            if (tableHints.Count > 0)
            {
                foreach (NonterminalToken hint in tableHints)
                {
                    // One matching item is enough. Other items in the same list are not checked.
                    if (hint.Tokens[0].Symbol.Index == SqlParser.Symbols.INDEX || IsTableHint(hint.Text))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// BinarySearch returns a non-negative index when the name is found and a negative
        /// complement otherwise, so a result above -1 means found.
        /// </summary>
        internal static bool IsTableHint(string name)
        {
            // Case is ignored through the shared comparer, so callers need not normalize the name.
            return s_tableHints.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }

        /// <summary>
        /// Same lookup as IsTableHint, run against the internal variable list.
        /// </summary>
        internal static bool IsInternalVariable(string name)
        {
            return s_internalVariable.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }

        #region Private members

        /// <summary>
        /// Stores a source at a zero-based level index and opens any missing levels first. Example:
        /// index 2 with one open level adds two levels, making Count 3. A null source or a negative
        /// index is ignored. Duplicates are not checked, so the same source can appear twice at one
        /// level.
        /// </summary>
        private void PrivateAddDataSource(int level, DataSource dependency)
        {
            if (dependency != null && level >= 0)
            {
                // Loops until the index exists, so the level count can grow by more than one in a
                // single call.
                while (level > m_collector.Count - 1)
                {
                    AddLevel();
                }
                // The name is initialized before the source is stored, so later Equals comparisons
                // work on the resolved name.
                InitializeDataSource(dependency);
                m_collector[level].Value.Add(dependency);
            }
        }

        /// <summary>
        /// Alias sources are left as they are. Other sources have their names resolved with the
        /// column-parent type and the default schema, using the checked variant while any prefix
        /// source is registered.
        /// </summary>
        private void InitializeDataSource(DataSource dataSource)
        {
            if (!dataSource.IsAliasSource)
            {
                if (m_colPrefixDataSources.Count > 0)
                    RefactorHelper.InitializeObjectNameWithCheck(dataSource, m_source, COLUMN_PARENT_TYPE, m_defaultSchemaName);
                else
                    RefactorHelper.InitializeObjectName(dataSource, m_source, COLUMN_PARENT_TYPE, m_defaultSchemaName);
            }
        }
        
        private DataSourceArray GetDataSourcesAfterLevel(int level)
        {
            return GetDataSourcesInLevels(level, m_collector.Count);
        }

        /// <summary>
        /// Returns the sources of levels start through finish, walking from finish down to start so
        /// deeper levels come first. Example: start=2 and finish=3 read indices 2 then 1. An
        /// invalid range (start below 1, start above finish, or finish above Count) gives an empty
        /// array.
        /// </summary>
        private DataSourceArray GetDataSourcesInLevels(int start, int finish)
        {
            DataSourceArray dataSources = new DataSourceArray();
            if (start > 0 && start <= finish && finish <= m_collector.Count)
            {
                // Walking downward puts inner-scope sources ahead of outer ones. This is the order
                // the arrange methods see candidates in.
                for (int j = finish - 1; j >= start - 1; j--)
                {
                    dataSources.AddRange(m_collector[j].Value);
                }
            }
            return dataSources;
        }

        /// <summary>
        /// Removes the first entry that Equals the source at that level. An out-of-range level does
        /// nothing.
        /// </summary>
        private void RemoveDataSource(DataSource source, int level)
        {
            if (level > 0 && level <= m_collector.Count)
            {
                m_collector[level - 1].Value.Remove(source);
            }
        }

        /// <summary>
        /// True when every entry Equals the first. An empty array never enters the loop, never
        /// indexes [0], and returns true.
        /// </summary>
        private static bool EqualDependencies(DataSourceArray dependencies)
        {
            foreach (DataSource dependency in dependencies)
            {
                if (dependencies[0].Equals(dependency) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Places a column on a source. If the source allows the column, the parent is set, the
        /// event is raised and the column name is recorded on the source. Otherwise, when
        /// ProcessNotAllowedColumns is set, the parent is set and the event raised without
        /// recording. In any other case it returns false and leaves the column without a parent.
        /// </summary>
        private bool AddColumn(DataSource dependency, ParsedColumn column)
        {
            if (ValidAddColumn(dependency, column))
            {
                // The parent is set before the event fires, and TryArrangeColumn later treats any
                // column with a parent as already placed.
                column.Parent = dependency;
                OnColumnProcess(column, dependency);
                dependency.AddColumn(column.ColumnName);
                return true;
            }
            else if (m_processNotAllowedColumns)
            {
                // The name is not added here, so a rejected column never becomes part of the
                // source's column set.
                column.Parent = dependency;
                OnColumnProcess(column, dependency);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The most recently pushed prefix source, or null when none is registered.
        /// </summary>
        private DataSource GetLastColPrefixDataSource()
        {
            if (m_colPrefixDataSources.Count > 0)
                return m_colPrefixDataSources[m_colPrefixDataSources.Count - 1];
            return null;
        }

        /// <summary>
        /// True for INSERTED or DELETED in any letter case.
        /// </summary>
        private static bool IsPrefixColumn(string tableName)
        {
            if (String.Equals(tableName, DELETED_DATASOURCE, StringComparison.OrdinalIgnoreCase) ||
                String.Equals(tableName, INSERTED_DATASOURCE, StringComparison.OrdinalIgnoreCase))
                return true;
            return false;
        }

        /// <summary>
        /// A "*" column is accepted by any source. Other columns depend on the source's own
        /// AllowColumn check.
        /// </summary>
        private static bool ValidAddColumn(DataSource dependency, ParsedColumn column)
        {
            if (column.ParentColumn == "*" || dependency.AllowColumn(column))
                return true;
            return false;
        }

        /// <summary>
        /// Returns the text of the ObjectName only when exactly one is found. An expression such as
        /// a + b yields two names and returns an empty string, so the caller adds no column for it.
        /// </summary>
        private static string GetObjectNameFromExpression(NonterminalToken expression)
        {
            string result = String.Empty;            

            List<int> nodeTypeObjName = new List<int>();
            nodeTypeObjName.Add(SqlParser.Symbols.ObjectName);

            var objNames = ParsedTreeHelper.FindTokens(expression, nodeTypeObjName, null, nodeTypeObjName);
            // Zero or several names leave the result empty, which is the signal the caller tests
            // for.
            if (objNames.Count == 1)
                result = objNames[0].Text;

            return result;
        }

        /// <summary>
        /// Picks the first Quoted_constant or ObjectName under the alias node. A quoted constant
        /// has its quotes extracted. An object name has comments removed and is then unquoted. If
        /// neither is found, the alias node's raw text is returned unchanged.
        /// </summary>
        private static string GetAliasString(NonterminalToken root)
        {
            List<int> typeNames = new List<int> { SqlParser.Symbols.Quoted_constant, SqlParser.Symbols.ObjectName, };
            List<Token> names = ParsedTreeHelper.FindTokens(root, typeNames, new List<int>(), null);
            if (names.Count > 0)
            {
                Token name = names[0];
                // A quoted-constant alias such as 'x' is handled apart from identifiers because
                // its quoting rules differ.
                if (name.Symbol.Index == SqlParser.Symbols.Quoted_constant)
                {
                    return StringHelper.ExtractQuoteString(name.Text);
                }
                else
                {
                    return StringHelper.UnquoteObjectName(ParsedTreeHelper.GetTextWithoutComment(name));
                }
            }
            else
            {
                // Raw text may still carry quotes or comments, since no helper processes it.
                return root.Text;
            }
        }

        /// <summary>
        /// True only when the node is a single-child chain PrimaryExpression, ValueExpression,
        /// PrimaryExpressionDot, SimpleExpression ending at a QueryExpression. An expression such
        /// as (SELECT ...) + 1 branches somewhere along the chain and returns false.
        /// </summary>
        private static bool IsSubQuery(NonterminalToken allExpression)
        {
            List<int> nodeType = new List<int>();
            nodeType.Add(SqlParser.Symbols.PrimaryExpression);
            nodeType.Add(SqlParser.Symbols.ValueExpression);
            nodeType.Add(SqlParser.Symbols.PrimaryExpressionDot);
            nodeType.Add(SqlParser.Symbols.SimpleExpression);

            // The symbols must appear in exactly this order. Any mismatch, null or extra child
            // ends the check with false.
            foreach (int symbolType in nodeType)
            {
                if (allExpression != null && allExpression.Symbol.Index == symbolType && allExpression.Tokens.Length == 1)
                    allExpression = allExpression.Tokens[0] as NonterminalToken;
                else
                    return false;
            }

            // After the four steps the remaining node must itself be the query.
            if (allExpression != null && allExpression.Symbol.Index == SqlParser.Symbols.QueryExpression)
                return true;

            return false;
        }

        /// <summary>
        /// Each column gets its own candidate sources, computed from the levels and floors in force
        /// at that moment. Calling this before or after a level is pushed or popped changes the
        /// outcome.
        /// </summary>
        internal void ArrangeColumns(IEnumerable<ParsedColumn> columns)
        {
            foreach (var column in columns)
                ArrangeColumn(column, GetDataSourcesForArrangeColumn(column));
        }

        /// <summary>
        /// The result of the attempt is discarded. An unplaced column is simply left without a
        /// parent.
        /// </summary>
        internal void ArrangeColumn(ParsedColumn column, DataSourceArray dataSources)
        {
            TryArrangeColumn(column, dataSources, false);
        }

        /// <summary>
        /// Tries to give a column a parent source. With onlyCheck it predicts the result without
        /// calling AddColumn or raising the event. Even so, DetermineDataSources and
        /// CreateAllowedDataSources still run and may fill empty sources' columns or replace array
        /// entries. The steps run in a fixed order: prefix references, then "*", then alias
        /// matches, then object matches.
        /// </summary>
        private bool TryArrangeColumn(ParsedColumn column, DataSourceArray datasources, bool onlyCheck)
        {
            if (column.Parent != null) // if have parent don't arrange it 
                return true;
            if (column.ParentColumn == null) // if parent column is null can't arrange it
                return false;

            // Runs before any matching so that sources with no columns (CTE references,
            // INSERTED/DELETED) borrow columns, and AllowColumn can accept them.
            DetermineDataSources(datasources);

            // Internal variables are never placed on a source. The name is upper-cased, although
            // the comparer already ignores case.
            if (IsInternalVariable(column.ColumnName.ToUpper(CultureInfo.InvariantCulture)))
                return false;

            // INSERTED./DELETED. references are settled here so they are never matched against a
            // source that happens to carry those names.
            if (ArrangeColumnByPrefix(column, onlyCheck)) //if column is inserted or deleted
                return true;

            // In check-only mode a "*" cannot be tested, because expanding it needs side effects.
            if (onlyCheck && column.ParentColumn.Equals("*"))
                return false;

            // Only an unqualified "*" is expanded here. A qualified t.* falls through to alias and
            // object matching.
            if (!onlyCheck && ArrangeStarColumn(column, ref datasources)) // if column is * expend it to adequate dependencies
                return true;

            DataSourceArray dataSourcesByAlias;
            DataSourceArray dataSourcesByObject;

            // Each candidate lands in at most one bucket. It goes to the alias bucket if the
            // column's unqualified prefix names one of its aliases, and otherwise to the object
            // bucket if the name parts agree.
            CreateAllowedDataSources(column, datasources, out dataSourcesByAlias, out dataSourcesByObject);

            // With no alias match the object matches decide. A single alias match wins outright.
            // Several alias matches need the tie-break in ArrangeColumnToSomeDataSourceByAlias.
            switch (dataSourcesByAlias.Count)
            {
                case 0:
                    return ArrangeColumnByObject(column, dataSourcesByObject, onlyCheck);
                case 1:
                    if (onlyCheck)
                        return ValidAddColumn(dataSourcesByAlias[0], column);
                    return AddColumn(dataSourcesByAlias[0], column); // if column is belonged to an alias dependency
                default:
                    return ArrangeColumnToSomeDataSourceByAlias(column, ref dataSourcesByAlias, onlyCheck);
            }
        }

        /// <summary>
        /// Fills in columns for candidate sources that have none yet. The CTE list is consulted
        /// first, then the prefix list, and only while the source is still empty. Every matching
        /// entry contributes, so two matching CTEs add both column sets.
        /// </summary>
        private void DetermineDataSources(DataSourceArray dataSources)
        {
            //use case => with t (c1,c2) as (SELECT * FROM t1) select * from t
            //in this point dataSources contain with t and select without columns
            //we add columns with t

            for (int i = 0; i < dataSources.Count; i++)
            {

                // The array entry itself is modified, and the same DataSource object may also sit
                // in m_collector, so the filled columns persist there.
                DataSource dataSource = dataSources[i];

                // A source whose columns are already known is never extended from the CTE list.
                if (dataSource.Columns.Data.Count == 0)
                {
                    foreach (DataSource refDataSource in m_withStatementDataSources)
                    {
                        if (dataSource.Equals(refDataSource) || refDataSource.HasAlias(dataSource.Name))
                            dataSource.Columns.AddRange(refDataSource.Columns.Data);
                    }
                }

                // manually added inserted and deleted with MinUseLevel.
                // this datasource not exist until trigger on_update caused
                if (dataSource.Columns.Data.Count == 0)
                {
                    // Checked only if the CTE lookup left the source empty, so a CTE match takes
                    // priority over a prefix match.
                    foreach (DataSource refDataSource in m_colPrefixDataSources)
                    {
                        if (dataSource.Equals(refDataSource) || refDataSource.HasAlias(dataSource.Name))
                            dataSource.Columns.AddRange(refDataSource.Columns.Data);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every source that refers to a CTE by name or alias with the CTE's own
        /// DataSource. Replacements are appended at the end, so [a, cte1, b] becomes [a, b, cte1].
        /// </summary>
        private void ProcessWithDataSources(DataSourceArray dataSources)
        {
            List<DataSource> result = new List<DataSource>();

            for (int i = 0; i < dataSources.Count; i++)
            {
                DataSource revertDs;

                // When a replacement is found, the original is removed and the index steps back by
                // one so the element shifted into this slot is not skipped.
                if (ProcessWithDataSource(out revertDs, dataSources[i]))
                {
                    dataSources.RemoveAt(i);
                    result.Add(revertDs);

                    i--;
                }
            }

            // Added after the scan so the appended CTE sources are not themselves checked again.
            dataSources.AddRange(result);
        }

        /// <summary>
        /// Finds the CTE that an unqualified source name refers to. It returns false for any
        /// schema-, database- or server-qualified name, because those cannot name a CTE.
        /// </summary>
        private bool ProcessWithDataSource(out DataSource revertDs, DataSource ds)
        {
            revertDs = null;

            // A qualified name such as dbo.t always points to a real object, so the CTE list is
            // not searched.
            if (!string.IsNullOrEmpty(ds.SchemaName)
                || !string.IsNullOrEmpty(ds.DatabaseName)
                || !string.IsNullOrEmpty(ds.ServerName))
            {
                return false;
            }

            foreach (DataSource refDataSource in m_withStatementDataSources)
            {
                if (m_source.EqualsString(ds.Name, refDataSource.Name) || refDataSource.HasAlias(ds.Name))
                {
                    revertDs = refDataSource;
                    // The shared CTE object takes the referencing source's Level, so it moves to
                    // whichever level referred to it most recently.
                    revertDs.Level = ds.Level;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks a source among object-matched candidates. No candidate returns false. One
        /// candidate is used directly. With several, an exact parent-name match is tried first, and
        /// only if that fails does filtering by allowed column and highest level decide.
        /// </summary>
        private bool ArrangeColumnByObject(ParsedColumn column, DataSourceArray allowedDataSourceByObject, bool onlyCheck)
        {
            int count = allowedDataSourceByObject.Count;
            if (count == 0)
            {
                return false;
            }
            if (count == 1)
            {
                if (onlyCheck)
                    return ValidAddColumn(allowedDataSourceByObject[0], column);
                return AddColumn(allowedDataSourceByObject[0], column);
            }
            // The tie-break is reached only when no candidate, or more than one, matches the
            // column's parent name exactly.
            if (!ArrangeColumnPreciselyByObjectName(column, allowedDataSourceByObject, onlyCheck))
                return ArrangeColumnToSomeDataSourceByObject(column, allowedDataSourceByObject, onlyCheck);
            return false;
        }

        /// <summary>
        /// An unqualified "*" is tied to every supplied source through FillParentFromSources, and
        /// the event is raised with the parent that call sets. The array is passed by ref but not
        /// reassigned here.
        /// </summary>
        private bool ArrangeStarColumn(ParsedColumn column, ref DataSourceArray dataSources)
        {
            if (column.ParentColumn.Equals("*") && column.IsEmptyParentName)
            {
                // The column's parent is chosen from the whole candidate set rather than by the
                // alias or object rules.
                column.FillParentFromSources(dataSources);
                OnColumnProcess(column, column.Parent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes candidates that reject the column, working in place on the caller's array. If
        /// one is left, it wins. If several are left, the candidate with the single highest Level
        /// wins. Ties at the top level return false, leaving the column unplaced.
        /// </summary>
        private bool ArrangeColumnToSomeDataSourceByObject(ParsedColumn column, DataSourceArray allowedDataSourceByObject, bool onlyCheck)
        {
            DataSourceArray dataSourcesByAlias = new DataSourceArray();

            int i = 0;
            // The index advances only when an entry is kept, because RemoveAt shifts the next
            // entry into the current slot.
            while (i < allowedDataSourceByObject.Count)
            {
                DataSource dependency = allowedDataSourceByObject[i];
                if (dependency.AllowColumn(column) == false)
                    allowedDataSourceByObject.RemoveAt(i);
                else
                {
                    dataSourcesByAlias.Add(dependency);
                    i++;
                }
            }

            // One surviving source means the column can belong nowhere else.
            if (allowedDataSourceByObject.Count == 1)
            {
                if (onlyCheck)
                    return ValidAddColumn(allowedDataSourceByObject[0], column);

                return AddColumn(allowedDataSourceByObject[0], column);
            }
            else if (allowedDataSourceByObject.Count > 1) // if column is not belonged to any dependency
            {

                if (dataSourcesByAlias.Count == 1)
                {
                    if (onlyCheck)
                        return ValidAddColumn(dataSourcesByAlias[0], column);

                    return AddColumn(dataSourcesByAlias[0], column);
                }
                else if (dataSourcesByAlias.Count > 1)
                {
                    // Scans for the highest Level and counts later candidates that equal it. A
                    // higher level resets the count. Example: levels [1,1,2] raise the count at
                    // the second 1, reset it at 2, and pick the level-2 source. Levels [1,2,2] end
                    // with a count of 1, and nothing is picked.
                    DataSource maxDs = dataSourcesByAlias[0];
                    int maxDsLevelCount = 0;
                    for (i = 1; i < dataSourcesByAlias.Count; i++)
                    {

                        DataSource currentSource = dataSourcesByAlias[i];

                        if (maxDs.Level < currentSource.Level)
                        {
                            maxDs = currentSource;
                            maxDsLevelCount = 0;
                        }
                        else if (maxDs.Level == currentSource.Level)
                        {
                            maxDsLevelCount++;
                        }
                    }
                    // Only a unique deepest source is chosen. Two candidates at the same innermost
                    // level are ambiguous.
                    if (maxDsLevelCount == 0)
                    {
                        if (onlyCheck)
                            return ValidAddColumn(maxDs, column);

                        return AddColumn(maxDs, column);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks for exactly one candidate equal to the column's parent name. A second equal
        /// candidate returns false, and a missing parent name returns false at once. In check-only
        /// mode a unique match returns true without placing the column.
        /// </summary>
        private bool ArrangeColumnPreciselyByObjectName(ParsedColumn column, DataSourceArray allowedDataSourceByObject, bool onlyCheck)
        {
            if (column.ParentName == null)
            {
                return false;
            }

            DataSource precDs = null;

            foreach (DataSource dependency in allowedDataSourceByObject)
            {
                // The parent name is compared with the candidate through ObjectName equality, not
                // through EqualsString on separate parts.
                if (column.ParentName.Equals(dependency))
                {
                    if (precDs == null)
                        precDs = dependency;
                    else return false;
                }
            }

            if (precDs != null)
            {
                // The check-only exit comes before AddColumn so that no event fires during a
                // trial.
                if (onlyCheck)
                    return true;
                AddColumn(precDs, column);
            }

            return precDs != null;
        }

        /// <summary>
        /// Handles several alias matches. If they are all the same source, the first is used.
        /// Otherwise candidates that reject the column are dropped in place, and a single survivor
        /// is used. Any other outcome returns false.
        /// </summary>
        private bool ArrangeColumnToSomeDataSourceByAlias(ParsedColumn column, ref DataSourceArray allowedDataSourceByAlias, bool onlyCheck)
        {
            // The same DataSource can appear more than once when it was added at several levels or
            // via several paths, and that is not ambiguity.
            if (EqualDependencies(allowedDataSourceByAlias))
            {
                if (onlyCheck)
                    return ValidAddColumn(allowedDataSourceByAlias[0], column);
                return AddColumn(allowedDataSourceByAlias[0], column); // if column is belonged to an alias dependency
            }
            else
            {
                DataSourceArray dataSourcesByObject = new DataSourceArray();

                int i = 0;
                // The index advances only when an entry is kept, because RemoveAt shifts the next
                // entry into the current slot.
                while (i < allowedDataSourceByAlias.Count)
                {
                    DataSource dependency = allowedDataSourceByAlias[i];
                    if (dependency.AllowColumn(column) == false)
                        allowedDataSourceByAlias.RemoveAt(i);
                    else
                    {
                        dataSourcesByObject.Add(dependency);
                        i++;
                    }
                }

                if (allowedDataSourceByAlias.Count == 1)
                {
                    if (onlyCheck)
                        return ValidAddColumn(allowedDataSourceByAlias[0], column);

                    return AddColumn(allowedDataSourceByAlias[0], column);
                }
                else if (allowedDataSourceByAlias.Count > 1 && dataSourcesByObject.Count == 1)
                {
                    if (onlyCheck)
                        return ValidAddColumn(dataSourcesByObject[0], column);
                    return AddColumn(dataSourcesByObject[0], column);
                }
            }

            return false;
        }

        /// <summary>
        /// Chooses which levels a column may bind to. An unqualified "*" sees only the innermost
        /// level. When a floor is set, the column sees the floor level and everything deeper.
        /// Otherwise it sees every level. Example: with levels 1..3 and a floor of 2, the
        /// candidates are level 3 and then level 2.
        /// </summary>
        private DataSourceArray GetDataSourcesForArrangeColumn(ParsedColumn column)
        {
            DataSourceArray dataSources;
            // Restricting "*" to the top level keeps SELECT * from expanding to sources of
            // enclosing queries.
            if (column.ColumnName == "*" && column.ParentName == null)
            {
                dataSources = GetDataSourcesAfterLevel(MaxLevel);
            }
            else if (!m_useAllLevel && m_minLevel.Count > 0)
            {
                // Outer levels below the floor are hidden, for example the query whose FROM clause
                // is currently being read.
                dataSources = GetDataSourcesAfterLevel(m_minLevel[m_minLevel.Count - 1]);
            }
            else
            {
                dataSources = GetAllDataSources();
            }
            return dataSources;
        }

        /// <summary>
        /// Splits the candidates into alias matches and object matches. For any column other than
        /// "*", each unqualified INSERTED/DELETED candidate is first replaced in the caller's array
        /// by a clone of the latest prefix source, and the clone keeps the original aliases.
        /// </summary>
        private void CreateAllowedDataSources(ParsedColumn column, DataSourceArray dataSources, out DataSourceArray allowedDataSourcesByAlias, out DataSourceArray allowedDataSourcesByObject)
        {
            allowedDataSourcesByAlias = new DataSourceArray();
            allowedDataSourcesByObject = new DataSourceArray();

            // A "*" is not placed on the prefix source here, so the INSERTED/DELETED entries stay
            // as they are for star columns.
            if (column.ColumnName.Equals("*") == false)
            {
                for (int i = 0; i < dataSources.Count; i++)
                {
                    DataSource dependency = dataSources[i];
                    if (EqualsBySingleName(dependency, DELETED_DATASOURCE) ||
                        EqualsBySingleName(dependency, INSERTED_DATASOURCE))
                    {

                        DataSource refDataSource = GetLastColPrefixDataSource();
                        if (refDataSource != null)
                        {
                            // Cloning keeps the shared prefix source unchanged while the clone
                            // takes the aliases written in this statement.
                            dataSources[i] = refDataSource.Clone();
                            dataSources[i].Aliases.AddRange(dependency.Aliases);
                        }
                    }
                }
            }

            // The else branch keeps a source that matched by alias out of the object bucket as
            // well.
            foreach (DataSource dependency in dataSources)
            {
                if (AllowColumnByAlias(dependency, column))
                    allowedDataSourcesByAlias.Add(dependency);
                else if (AllowColumnByObject(dependency, column))
                    allowedDataSourcesByObject.Add(dependency);
            }
        }

        /// <summary>
        /// True when the name equals the given text ignoring case and every qualifier is empty, so
        /// dbo.INSERTED does not count.
        /// </summary>
        private static bool EqualsBySingleName(ObjectName obj, string name)
        {
            return String.Equals(obj.Name, name, StringComparison.OrdinalIgnoreCase)
                   && String.IsNullOrEmpty(obj.SchemaName)
                   && String.IsNullOrEmpty(obj.DatabaseName)
                   && String.IsNullOrEmpty(obj.ServerName);
        }

        /// <summary>
        /// Requires a non-empty column name and a parent with no server, database or schema part
        /// whose name is one of the source's aliases. A source without aliases, or a column without
        /// a parent, never matches.
        /// </summary>
        private static bool AllowColumnByAlias(DataSource dependency, ParsedColumn column)
        {
            return dependency.Aliases.Count > 0 &&
                !string.IsNullOrEmpty(column.ColumnName) &&
                    column.ParentName != null &&
                    string.IsNullOrEmpty(column.ParentName.ServerName) &&
                        string.IsNullOrEmpty(column.ParentName.DatabaseName) &&
                            string.IsNullOrEmpty(column.ParentName.SchemaName) &&
                        dependency.HasAlias(column.ParentName.Name);
        }

        /// <summary>
        /// An unqualified column matches every source. For a qualified one, each part the column
        /// gives (name, schema, database, server) must equal the source's part through
        /// EqualsString, and empty parts act as wildcards. Example: dbo.t.c matches
        /// server1.db.dbo.t but not dbo.u.
        /// </summary>
        private bool AllowColumnByObject(ObjectName dependency, ParsedColumn column)
        {
            if (column.ParentName == null)
            {
                return true;
            }

            // The parts are checked from name outward. A mismatch at any level falls through to
            // false.
            if (string.IsNullOrEmpty(column.ParentName.Name) || m_source.EqualsString(dependency.Name, column.ParentName.Name))
            {
                if (string.IsNullOrEmpty(column.ParentName.SchemaName) || m_source.EqualsString(dependency.SchemaName, column.ParentName.SchemaName))
                {
                    if (string.IsNullOrEmpty(column.ParentName.DatabaseName) || m_source.EqualsString(dependency.DatabaseName, column.ParentName.DatabaseName))
                    {
                        if (string.IsNullOrEmpty(column.ParentName.ServerName) || m_source.EqualsString(dependency.ServerName, column.ParentName.ServerName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Places an unqualified INSERTED.x or DELETED.x on the latest prefix source. Once such a
        /// source exists, it returns true even in check-only mode. When none is registered it
        /// returns false, and normal matching continues.
        /// </summary>
        private bool ArrangeColumnByPrefix(ParsedColumn column, bool onlyCheck)
        {
            if (column.ParentName != null && IsPrefixColumn(column.ParentName.Name) &&
                String.IsNullOrEmpty(column.ParentName.ServerName) &&
                String.IsNullOrEmpty(column.ParentName.DatabaseName) &&
                String.IsNullOrEmpty(column.ParentName.SchemaName))
            {
                // Only the most recently pushed prefix source is used, regardless of which of the
                // two names was written.
                DataSource dependency = GetLastColPrefixDataSource();
                if (dependency != null)
                {
                    if (!onlyCheck)
                        AddColumn(dependency, column);
                    // The result of AddColumn is ignored. The reference counts as handled even if
                    // the source rejected the column.
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Tokenizing

        /// <summary>
        /// Walks one query at a new nesting level. It increments m_selectLevel, opens a level,
        /// handles UNION branches, then reads FROM, the select list, WHERE, GROUP BY, HAVING and
        /// ORDER BY in that order. At the end it removes this level and any deeper ones. FROM comes
        /// first so its sources are registered before the other clauses' columns are arranged.
        /// </summary>
        private DataSourceArray FindDependencyInQueryExpression(NonterminalToken root, bool columnArrange, ref List<ParsedColumn> columns)
        {
            long selectLevel;
            DataSourceArray dependencies;
            NonterminalToken expression;

            // The value is captured so the matching RemoveLevel at the end uses this query's level
            // even if nested walkers leave the counter elsewhere.
            selectLevel = ++m_selectLevel;

            // The new level holds the sources this query's FROM clause registers.
            AddLevel();

            dependencies = new DataSourceArray();

            // The root may be a query itself or a node that contains one.
            if (root.Symbol.Index == SqlParser.Symbols.QueryExpression)
                expression = root;
            else
                expression = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.QueryExpression, true);

            if (expression != null)
            {
                // Each UNION operator's branches are walked as separate queries one level deeper.
                // Their sources and columns are merged into this call's results.
                NonterminalToken unionOperator = (NonterminalToken)ParsedTreeHelper.FindToken(expression, SqlParser.Symbols.UnionOperator, false);
                if (unionOperator != null)
                {
                    dependencies.AddRange(FindDependencyInQueryExpressionUnion(unionOperator, ref columns));
                }

                // Follows successive nested QueryExpression tokens until none is found, processing
                // a union operator at every step. The clauses below are read from the last query
                // reached.
                while (true)
                {
                    NonterminalToken nextExpression = (NonterminalToken)ParsedTreeHelper.FindToken(expression, SqlParser.Symbols.QueryExpression, false);
                    if (nextExpression == null)
                        break;

                    expression = nextExpression;

                    unionOperator = (NonterminalToken)ParsedTreeHelper.FindToken(expression, SqlParser.Symbols.UnionOperator, false);
                    if (unionOperator != null)
                        dependencies.AddRange(FindDependencyInQueryExpressionUnion(unionOperator, ref columns));
                }

                // The remaining clauses come from the query specification of the last query
                // reached.
                NonterminalToken querySpecification = (NonterminalToken)ParsedTreeHelper.FindToken(expression, SqlParser.Symbols.QuerySpecification, false);
                if (querySpecification != null)
                {
                    // Sources from FROM are registered at this level by the table-source walkers,
                    // so the select-list columns below can bind to them.
                    NonterminalToken fromClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, SqlParser.Symbols.FromClause, false);
                    if (fromClause != null)
                    {
                        List<ParsedColumn> intCols = new List<ParsedColumn>();
                        IEnumerable<DataSource> dependenciesInFrom = FindDependencyInFrom(fromClause);

                        if (columnArrange)
                        {
                            ArrangeColumns(intCols);
                            dependencies.AddRange(dependenciesInFrom);
                        }
                        else
                        {
                            dependencies.AddRange(dependenciesInFrom);
                        }

                    }

                    // Select-list columns go into the caller's list, so enclosing code such as CTE
                    // or derived-table handling can copy the source columns from it.
                    NonterminalToken selectList = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, SqlParser.Symbols.SelectList, false);
                    if (selectList != null)
                    {
                        FindDependencyInSelectList(selectList, ref columns);

                        if (columnArrange)
                            ArrangeColumns(columns);
                    }

                    // Each clause collects into its own temporary list, which is arranged (if
                    // enabled) and then appended to the caller's list.
                    NonterminalToken whereClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, SqlParser.Symbols.WhereClause, false);
                    if (whereClause != null)
                    {
                        List<ParsedColumn> intCols = new List<ParsedColumn>();
                        FindDependencyInWhere(whereClause, ref intCols);

                        if (columnArrange)
                        {
                            ArrangeColumns(intCols);
                        }
                        columns.AddRange(intCols);
                    }

                    NonterminalToken groupByClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, SqlParser.Symbols.GroupByClause, false);
                    if (groupByClause != null)
                    {
                        List<ParsedColumn> intCols = new List<ParsedColumn>();
                        FindDependencyInGroupBy(groupByClause, ref intCols);
                        if (columnArrange)
                        {
                            ArrangeColumns(intCols);
                        }
                        columns.AddRange(intCols);
                    }

                    // HAVING columns are arranged whether or not columnArrange is set.
                    NonterminalToken havingClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification, SqlParser.Symbols.HavingClause, false);
                    if (havingClause != null)
                    {
                        List<ParsedColumn> intCols = new List<ParsedColumn>();
                        FindDependencyInWhere(havingClause, ref intCols);
                        ArrangeColumns(intCols);
                        columns.AddRange(intCols);
                    }

                    // ORDER BY is looked up from the root passed in, not from the query
                    // specification.
                    NonterminalToken orderByClause = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.OrderByClause, false);
                    if (orderByClause != null)
                    {
                        List<ParsedColumn> intCols = new List<ParsedColumn>();
                        FindDependencyInOrderBy(orderByClause, ref intCols);
                        if (columnArrange)
                        {
                            ArrangeColumns(intCols);
                        }
                        columns.AddRange(intCols);
                    }
                }
            }

            // Restores the depth and removes this query's level together with any deeper level
            // still open, returning the collector to its state before the call.
            m_selectLevel = m_selectLevel - 1;
            RemoveLevel((int)selectLevel);
            return dependencies;
        }

        /// <summary>
        /// Each UNION branch is walked as a separate query with arranging on, and the columns of
        /// all branches are appended to the caller's list in branch order.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInQueryExpressionUnion(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();
            foreach (Token query in ParsedTreeHelper.FindTokens(root, SqlParser.Symbols.QueryExpression, false))
            {
                List<ParsedColumn> unionColumns = new List<ParsedColumn>();

                ret.AddRange(FindDependencyInQueryExpression((NonterminalToken)query, true, ref unionColumns));

                columns.AddRange(unionColumns);
            }

            return ret;
        }

        /// <summary>
        /// Registers the sources of a FROM clause. Throughout the clause, the floor is one level
        /// above the current query, so column references inside the clause cannot bind to sources
        /// of the query level itself. Join ON conditions lower the floor again through
        /// UpMinUseLevel.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInFrom(NonterminalToken fromClause)
        {
            DataSourceArray dependencies = new DataSourceArray();

            // Example: inside a query at level 2, the floor becomes 3 until BreakMinUseLevel below
            // pops it.
            SetMinUseLevel((int)m_selectLevel + 1);

            NonterminalToken tableRef = (NonterminalToken)ParsedTreeHelper.FindToken(fromClause, SqlParser.Symbols.TableReferences, false);

            List<ParsedColumn> columns = new List<ParsedColumn>();

            if (tableRef != null)
            {
                List<int> skipSymbols = new List<int>();
                skipSymbols.Add(SqlParser.Symbols.TableReferences);

                // Only table sources directly under the reference list are taken. Nested
                // TableReferences nodes are not entered.
                var tableSources = ParsedTreeHelper.FindTokens(tableRef, SqlParser.Symbols.TableSource, skipSymbols);

                foreach (var tableSource in tableSources)
                {
                    dependencies.AddRange(FindDependencyInTableSource((NonterminalToken)tableSource));
                }
            }

            // Pops the floor pushed above so that later clauses of the same query can see this
            // level's sources again.
            BreakMinUseLevel();

            ArrangeColumns(columns);

            return dependencies;
        }

        /// <summary>
        /// Registers the sources of one FROM item and returns them. The case is chosen by the
        /// item's first non-comment child: a rowset function, a name or derived table, a join list,
        /// a nested source with PIVOT/UNPIVOT, or anything else. Aliased items become alias sources
        /// holding the alias text.
        /// </summary>
        private DataSourceArray FindDependencyInTableSource(NonterminalToken tableSource)
        {
            // Captured at entry and given to every alias source created here, so they all sit at
            // the level of the query that owns this FROM.
            var selectLevel = m_selectLevel;
            DataSourceArray ret = new DataSourceArray();
            Token child = ParsedTreeHelper.GetFirstChildSkipComments(tableSource);
            NonterminalToken childNonTerminal = child as NonterminalToken;
            List<ParsedColumn> columns;
            // Each case registers its sources with AddDataSource and also adds them to the
            // returned array.
            switch (child.Symbol.Index)
            {
                // A rowset function is registered only when it has an alias. Without one, the case
                // adds nothing.
                case SqlParser.Symbols.RowsetFunction:
                    NonterminalToken funcAlias = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, SqlParser.Symbols.TableAlias, false);
                    if (funcAlias != null)
                    {
                        DataSource dependency = GetInternalDependencyByAlias(funcAlias);
                        dependency.Level = selectLevel;
                        dependency = ret.Add(dependency);
                        AddDataSource(dependency);
                    }
                    break;

                // A name, function or derived table. It either registers what the expression
                // names, attaches the alias to a single named object, or builds an alias source
                // from a subquery's output columns.
                case SqlParser.Symbols.PrimaryExpression:
                    NonterminalToken alias = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, SqlParser.Symbols.TableAlias, false);
                    string aliasNameStr = String.Empty;
                    if (alias != null)
                    {
                        aliasNameStr = GetAliasString(alias);
                    }
                    DataSource aliasDependency = null;
                    // Only a bare subquery, with no operators around it, counts as a derived table
                    // for the alias decision below.
                    bool allIsSubQuery = IsSubQuery(childNonTerminal);

                    if (alias != null)
                    {
                        aliasDependency = GetInternalDependencyByAlias(alias);
                        aliasDependency.Level = selectLevel;
                    }
                    columns = new List<ParsedColumn>();
                    DataSourceArray dependencies = FindDependencyInExpression(childNonTerminal, true, true, false, ref columns);

                    // With no alias, the expression's names are taken as sources. A name that
                    // refers to a CTE is first swapped for the CTE source.
                    if (aliasDependency == null)
                    {
                        ProcessWithDataSources(dependencies);
                        ret.AddRange(dependencies);
                        AddDataSources(dependencies);
                    }
                    else if (!allIsSubQuery && dependencies.Count == 1)
                    {
                        // A single named object such as dbo.t AS x keeps its own identity and
                        // gains the alias, and no separate alias source is created.
                        dependencies[0].AddAlias(aliasNameStr);
                        aliasDependency = null;
                        ret.Add(dependencies[0]);
                        AddDataSource(dependencies[0]);
                    }
                    else
                    {
                        // A subquery, or an expression yielding several sources, is represented by
                        // an alias source whose columns are the subquery's source columns.
                        CopyColumnsToAliasSource(aliasDependency, columns, false);
                        AddDataSource(aliasDependency);
                        ret.Add(aliasDependency);
                    }

                    // An explicit column alias list such as AS x(a, b) replaces the alias source's
                    // columns. It is skipped when the alias was attached directly to a named
                    // object.
                    NonterminalToken colAliasList = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, SqlParser.Symbols.ColumnAliasList, false);
                    if (colAliasList != null && aliasDependency != null)
                    {
                        aliasDependency.Columns.Clear();
                        foreach (NonterminalToken colAlias in ParsedTreeHelper.FindTokens(colAliasList, SqlParser.Symbols.CTE_ObjName, new List<int>(new int[] { SqlParser.Symbols.ColumnAliasList })))
                        {
                            aliasDependency.AddColumn(colAlias.Text);
                        }
                    }

                    break;

                // A join list. The nested TableSourceList chain is followed to its last node, and
                // the joined sources and ON condition are read from there.
                case SqlParser.Symbols.TableSourceList:
                    {
                        Token temp = child;

                        // Loops until no further TableSourceList is found, so the joined sources
                        // and condition come from the last node reached.
                        while (true)
                        {
                            Token tempChild = ParsedTreeHelper.FindToken((NonterminalToken)temp, SqlParser.Symbols.TableSourceList, false);
                            if (tempChild == null)
                                break;

                            temp = tempChild;
                        }

                        List<int> joinTypes = new List<int>();
                        joinTypes.Add(SqlParser.Symbols.JoinParts);
                        joinTypes.Add(SqlParser.Symbols.ApplyPart);

                        // Table sources are collected without descending into join or apply parts
                        // beyond the list itself.
                        var joinParts = ParsedTreeHelper.FindTokens((NonterminalToken)temp, SqlParser.Symbols.TableSource, joinTypes);

                        // A CROSS keyword anywhere in the list marks every joined source for the
                        // lowered floor below.
                        bool isCrossJoin = ParsedTreeHelper.FindToken((NonterminalToken)temp, SqlParser.Symbols.CROSS, false) != null;

                        foreach (Token join in joinParts)
                        {
                            // A cross join or apply lowers the floor around each joined source, so
                            // a source can refer to those of the enclosing level.
                            if (isCrossJoin)
                                UpMinUseLevel(1);

                            ret.AddRange(FindDependencyInTableSource((NonterminalToken)join));

                            if (isCrossJoin)
                                BreakMinUseLevel();
                        }

                        // The ON condition is arranged only when exactly one search condition is
                        // found directly in the list.
                        var onConditions = ParsedTreeHelper.FindTokens((NonterminalToken)temp, SqlParser.Symbols.SearchCondition, joinTypes);

                        // The floor is lowered so ON columns can bind to the joined sources at
                        // this query's level. The matching BreakMinUseLevel follows.
                        UpMinUseLevel(1);
                        if (onConditions.Count == 1)
                        {
                            columns = new List<ParsedColumn>();
                            FindDependencyInSearchCondition((NonterminalToken)onConditions[0], ref columns);
                            ArrangeColumns(columns);
                        }

                        BreakMinUseLevel();
                    }
                    break;

                // A nested table source with PIVOT or UNPIVOT. The inner source is walked first,
                // then the pivot clause. An alias source is then built with "*", the generated
                // column names and the columns of inner sources at the same level.
                case SqlParser.Symbols.TableSource:
                    NonterminalToken tableAlias = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, SqlParser.Symbols.TableAlias, false);
                    NonterminalToken unpivot = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, SqlParser.Symbols.Unpivot_, false);
                    NonterminalToken pivot = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, SqlParser.Symbols.Pivot_, false);

                    columns = new List<ParsedColumn>();
                    // Recursive call on the inner source. Its sources are kept in
                    // dependenciesArray for merging into the alias source below.
                    DataSourceArray dependenciesArray = FindDependencyInTableSource(childNonTerminal);
                    ArrangeColumns(columns);

                    columns = new List<ParsedColumn>();
                    List<string> supposedCols;

                    // The pivot and unpivot branches both run with a lowered floor, so their
                    // column references can bind to the inner source.
                    if (pivot != null)
                    {
                        UpMinUseLevel(1);
                        FindDependencyInPivotClause(pivot, out supposedCols, ref columns);
                        ArrangeColumns(columns);
                        BreakMinUseLevel();
                    }
                    else
                    {
                        UpMinUseLevel(1);
                        FindDependencyInUnpivotClause(unpivot, out supposedCols, ref columns);
                        ArrangeColumns(columns);
                        BreakMinUseLevel();
                    }

                    DataSource aliasedDependency;

                    // Everything else in this case works on the alias source, so an unaliased
                    // pivot only returns the inner sources.
                    if (tableAlias != null)
                    {
                        aliasedDependency = GetInternalDependencyByAlias(tableAlias);
                        aliasedDependency.Level = selectLevel;
                        // "*" is recorded so a star from the outer query is accepted by this alias
                        // source.
                        aliasedDependency.AddColumn("*");
                        AddDataSource(ret.Add(aliasedDependency));
                    }
                    else
                        aliasedDependency = null;

                    if (aliasedDependency != null)
                    {
                        foreach (string col in supposedCols)
                            aliasedDependency.AddColumn(col);

                        int i = 0;
                        DataSourceArray removeArray = new DataSourceArray();
                        // Inner sources at the same level are folded into the alias source and
                        // then removed from the collector, so columns resolve through the alias
                        // only.
                        while (i < dependenciesArray.Count)
                        {
                            if (dependenciesArray[i].Level == selectLevel)
                            {
                                aliasedDependency.Columns.AddRange(dependenciesArray[i].Columns.Data);
                                removeArray.Add(dependenciesArray[i]);
                            }
                            i++;
                        }
                        // RemoveDataSources may also pop levels that have become empty.
                        RemoveDataSources(removeArray);
                    }
                    ret.AddRange(dependenciesArray);

                    break;

                // Any other table source is registered only when it carries an alias.
                default:
                    NonterminalToken aliasName = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, SqlParser.Symbols.TableAlias, false);
                    if (aliasName != null)
                    {
                        DataSource dependency = GetInternalDependencyByAlias(aliasName);
                        dependency.Level = selectLevel;
                        ret.Add(dependency);
                        AddDataSource(dependency);
                    }
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Collects pivot columns. Columns of the aggregate function and the FOR column are added
        /// to the caller's list to be arranged. The IN list names are returned as the output column
        /// names the pivot produces.
        /// </summary>
        private DataSourceArray FindDependencyInPivotClause(NonterminalToken pivotClause, out List<string> supposedColumns, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            supposedColumns = new List<string>();

            NonterminalToken aggFunction = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, SqlParser.Symbols.QualifiedFunction, false);
            if (aggFunction != null)
                FindDependencyInQualifiedFunction(aggFunction, ref columns);

            // The first ObjectName under the clause is taken as the FOR column.
            NonterminalToken forCol = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, SqlParser.Symbols.ObjectName, false);
            if (forCol != null)
            {
                columns.Add(new ParsedColumn(forCol, m_source));
            }

            // Each IN list entry's text, as written, becomes a column of the pivoted output.
            NonterminalToken inTokens = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, SqlParser.Symbols.ObjectNameList, false);
            if (inTokens != null)
            {
                List<int> exceptType = new List<int> { SqlParser.Symbols.ObjectNameList };

                var supposedColTokens = ParsedTreeHelper.FindTokens(inTokens, SqlParser.Symbols.ObjectName, exceptType);

                foreach (var supposedColToken in supposedColTokens)
                {
                    supposedColumns.Add(supposedColToken.Text);
                }
            }
            return ret;
        }

        /// <summary>
        /// Every ObjectName found under the UNPIVOT clause is recorded as a generated output column
        /// name. Names in the IN list are also reported as source columns to be arranged against
        /// the inner source.
        /// </summary>
        private DataSourceArray FindDependencyInUnpivotClause(NonterminalToken unpivotClause, out List<string> supposedColumns, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();
            supposedColumns = new List<string>();
            // The empty exclusion list means nothing is skipped in this search.
            foreach(var supposedColToken in ParsedTreeHelper.FindTokens(unpivotClause, SqlParser.Symbols.ObjectName, new List<int>()))
            {
                supposedColumns.Add(supposedColToken.Text);
            }

            NonterminalToken inTargets = (NonterminalToken)ParsedTreeHelper.FindToken(unpivotClause, SqlParser.Symbols.ObjectNameList, false);
            if (inTargets != null)
            {
                List<int> exceptType = new List<int> { SqlParser.Symbols.ObjectNameList };

                // IN list entries are columns of the inner source, so they also go into the
                // caller's list.
                var sourceColTokens = ParsedTreeHelper.FindTokens(inTargets, SqlParser.Symbols.ObjectName, exceptType);

                foreach (var sourceColToken in sourceColTokens)
                {
                    columns.Add(new ParsedColumn(sourceColToken, m_source));
                }
            }
            return ret;
        }

        /// <summary>
        /// Creates an alias source for a table alias. Its internal name is the alias text followed
        /// by that text's hash code, its alias is the text itself, and its level is the current
        /// depth. A column alias list is read for column names unless it turns out to be a table
        /// hint list.
        /// </summary>
        private DataSource GetInternalDependencyByAlias(NonterminalToken alias)
        {
            Token aliasNameToken = ParsedTreeHelper.FindToken(alias, SqlParser.Symbols.ObjectName, false);

            string aliasNameString = GetAliasString(alias);

            // The appended hash makes the internal name differ from the alias text, so lookups for
            // the alias go through HasAlias.
            DataSource dependency = new DataSource(aliasNameString + aliasNameString.GetHashCode(), true, m_source);
            dependency.AddAlias(aliasNameString);
            dependency.Level = m_selectLevel;

            NonterminalToken column_aliasList = (NonterminalToken)ParsedTreeHelper.FindToken(alias, SqlParser.Symbols.ExpressionItemList);
            // An ExpressionItemList after an alias can be either a column list or hints such as
            // WITH (NOLOCK), so hint lists are excluded first.
            if (column_aliasList != null && !IsTableHintList(column_aliasList))
            {
                List<int> colAliasTypes = new List<int>();
                colAliasTypes.Add(SqlParser.Symbols.ExpressionItemList);
                foreach (Token column_alias in ParsedTreeHelper.FindTokens(column_aliasList, SqlParser.Symbols.ExpressionItem, colAliasTypes))
                {
                    NonterminalToken simple_exp = (NonterminalToken)ParsedTreeHelper.FindToken((NonterminalToken)column_alias, SqlParser.Symbols.PrimaryExpression, false);
                    if (simple_exp != null)
                    {
                        // Items that are not a single plain name give an empty string and add no
                        // column.
                        string column_name = GetObjectNameFromExpression(simple_exp);
                        if (string.IsNullOrEmpty(column_name) == false)
                            dependency.AddColumn(column_name);
                    }
                }
            }

            return dependency;
        }

        /// <summary>
        /// Scans an expression for names, subqueries and function calls. When isDataSource is set,
        /// ObjectNames become sources; otherwise they become columns. isSourceColumn marks a column
        /// as part of the output only when the helper reports it as the top column.
        /// </summary>
        private DataSourceArray FindDependencyInExpression(NonterminalToken expressionToken, bool arrangeColumnInSelect, bool isDataSource, bool isSourceColumn, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            // These symbols are the forms the scan stops at. Each one is handed to the matching
            // handler below.
            List<int> first = new List<int>();
            first.Add(SqlParser.Symbols.ObjectName);
            first.Add(SqlParser.Symbols.QueryExpression);
            first.Add(SqlParser.Symbols.QualifiedFunction);
            first.Add(SqlParser.Symbols.CaseFunction);
            first.Add(SqlParser.Symbols.NextValueForFunction);
            first.Add(SqlParser.Symbols.CastFunction);
            first.Add(SqlParser.Symbols.IdentityFunction);
            first.Add(SqlParser.Symbols.ConvertFunction);
            first.Add(SqlParser.Symbols.Change_table_Function);
            first.Add(SqlParser.Symbols.TryConvertFunction);
            first.Add(SqlParser.Symbols.Percentile_calc_Function);
            first.Add(SqlParser.Symbols.PercentileCalcFunction);
            first.Add(SqlParser.Symbols.ParseFunction);
            first.Add(SqlParser.Symbols.IfFunction);

            var list = ParsedTreeHelper.FindTokens(expressionToken, first, null, first);

            foreach (NonterminalToken token in list)
            {
                switch (((Token)token).Symbol.Index)
                {
                    // The same ObjectName token becomes either a source or a column, depending
                    // only on the caller's flag.
                    case SqlParser.Symbols.ObjectName:
                        if (isDataSource)
                        {
                            DataSource dependency = new DataSource(token, m_source);
                            dependency.Level = m_selectLevel;
                            dependencies.Add(dependency);
                        }
                        else
                        {
                            ParsedColumn column = new ParsedColumn(token, m_source);
                            // Only a column that is the whole expression can be a source column. A
                            // name inside a larger expression is never one.
                            column.IsSourceColumn = isSourceColumn && ParsedTreeHelper.IsTopColumn(token);

                            columns.Add(column);
                        }
                        break;
                    // A subquery is walked at a deeper level. Its columns go into the same list
                    // and are arranged according to arrangeColumnInSelect.
                    case SqlParser.Symbols.QueryExpression:
                        dependencies.AddRange(FindDependencyInQueryExpression(token, arrangeColumnInSelect, ref columns));
                        break;
                    case SqlParser.Symbols.QualifiedFunction:
                        dependencies.AddRange(FindDependencyInQualifiedFunction(token, ref columns));
                        break;
                    case SqlParser.Symbols.CaseFunction:
                        dependencies.AddRange(FindDependencyInCaseFunction(token, ref columns));
                        break;
                    case SqlParser.Symbols.CastFunction:
                        dependencies.AddRange(FindDependencyInCastFunction(token, ref columns));
                        break;
                    case SqlParser.Symbols.ConvertFunction:
                    case SqlParser.Symbols.TryConvertFunction:
                        dependencies.AddRange(FindDependencyInConvertFunction(token, ref columns));
                        break;
                    case SqlParser.Symbols.Change_table_Function:
                        dependencies.AddRange(FindDataSourceInChangeTableFunctions(token));
                        break;
                    case SqlParser.Symbols.Percentile_calc_Function:
                    case SqlParser.Symbols.PercentileCalcFunction:
                        dependencies.AddRange(FindDependencyInPercentileFunctions(token, ref columns));
                        break;
                    case SqlParser.Symbols.ParseFunction:
                        dependencies.AddRange(FindDependencyInParseFunction(token, ref columns));
                        break;
                    case SqlParser.Symbols.IfFunction:
                        dependencies.AddRange(FindDependencyInIfFunction(token, ref columns));
                        break;
                }
            }

            // a data source without an object name is taken by its single identifier
            if (isDataSource && dependencies.Count == 0)
            {
                // If no ObjectName was found, an expression made of exactly one GenericIdentifier
                // terminal becomes an alias-style source with that text. Two identifiers, or any
                // other non-comment terminal, leave the result empty.
                Token name = null;
                TerminalToken tempToken = expressionToken.LeftmostTerminal;
                TerminalToken rightMostTerminal = expressionToken.RightmostTerminal;

                // comments are skipped; any other token or a second identifier means there is no single name
                while (tempToken != null)
                {
                    if (!(tempToken is CommentToken))
                    {
                        if (tempToken.Symbol.Index == SqlParser.Symbols.GenericIdentifier)
                        {
                            if (name != null)
                                return dependencies;

                            name = tempToken;
                        }
                        else
                        {
                            return dependencies;
                        }
                    }

                    // The walk stops at the expression's own last terminal so it does not run into
                    // following tokens.
                    if (tempToken == rightMostTerminal)
                        break;

                    tempToken = tempToken.NextTerminal;
                }

                // Example: a FROM item parsed as the bare identifier t becomes a source named t at
                // the current level.
                if (name != null)
                {
                    DataSource dependency = new DataSource(name.Text, true, m_source);
                    dependency.Level = m_selectLevel;
                    dependencies.Add(dependency);
                }
            }

            // if this is not a data source declaration and not a source column,
            // none of the found columns is a source column
            if (!isDataSource && !isSourceColumn)
            {
                // Clears flags that nested handlers may have set, so only top-level select items
                // expose source columns.
                foreach (ParsedColumn column in columns)
                    column.IsSourceColumn = false;
            }

            return dependencies;
        }

        /// <summary>
        /// Each element directly under the select list is handled separately, and their columns are
        /// appended in order.
        /// </summary>
        private void FindDependencyInSelectList(NonterminalToken selectItems, ref List<ParsedColumn> columns)
        {
            List<int> plainSelect = new List<int> { SqlParser.Symbols.SelectList };
            List<Token> selectElems = ParsedTreeHelper.FindTokens(selectItems, SqlParser.Symbols.SelectListElem, plainSelect);

            foreach (Token selectItem in selectElems)
            {
                FindDependencyInSelectItem((NonterminalToken)selectItem, ref columns);
            }
        }

        /// <summary>
        /// Collects one select item's columns and decides which of them are output columns. An
        /// alias makes the underlying columns non-output and adds a column named after the alias.
        /// Without an alias, an item with several columns (a + b) exposes none, while a lone column
        /// keeps its flag.
        /// </summary>
        private void FindDependencyInSelectItem(NonterminalToken selectItem, ref List<ParsedColumn> columns)
        {
            var tempColumns = new List<ParsedColumn>();

            NonterminalToken exp = (NonterminalToken)ParsedTreeHelper.FindToken(selectItem, SqlParser.Symbols.ElemCall, false);

            if (exp != null)
            {
                List<Token> selectExpressionList = ParsedTreeHelper.FindTokens(exp, SqlParser.Symbols.PrimaryExpression);
                if (selectExpressionList.Count > 0)
                {
                    foreach (Token selectExpr in selectExpressionList)
                    {
                        List<ParsedColumn> currCols = new List<ParsedColumn>();
                        FindDependencyInExpression(selectExpr.AsNonterminal, true, false, true, ref currCols);
                        tempColumns.AddRange(currCols);
                    }

                    // aliasString stays null when there is no alias, so the top internal
                    // dependency gains nothing below.
                    string aliasString = null;
                    NonterminalToken alias = (NonterminalToken)ParsedTreeHelper.FindToken(selectItem, SqlParser.Symbols.ColumnAlias, false);
                    if (alias != null)
                    {
                        aliasString = GetAliasString(alias);
                        // With AS x the item's output is x, not the columns it is computed from.
                        foreach (ParsedColumn nextDependency in tempColumns)
                            nextDependency.IsSourceColumn = false;
                        var parsedColumn = new ParsedColumn(m_source);
                        parsedColumn.SelectLevel = m_selectLevel;
                        parsedColumn.ColumnName = aliasString;
                        parsedColumn.IsSourceColumn = true;
                        tempColumns.Add(parsedColumn);
                    }
                    else
                    {
                        // A single unaliased column such as SELECT a keeps its flag and remains an
                        // output column.
                        if (tempColumns.Count > 1)
                        {
                            foreach (ParsedColumn nextDependency in tempColumns)
                                nextDependency.IsSourceColumn = false;
                        }
                    }

                    // Alias names are recorded on the top internal dependency only when that stack
                    // has an entry.
                    if (m_internalDependencies.Count > 0 && ! (string.IsNullOrEmpty(aliasString)))
                    {
                        m_internalDependencies.Peek().AddColumn(aliasString);
                    }
                }

                // ROWGUIDCOL marks only the first column found in the item.
                if (ParsedTreeHelper.FindToken(exp, SqlParser.Symbols.RowguidColFunction, false) != null && tempColumns.Count > 0)
                {
                    tempColumns[0].IsRowGuidCol = true;
                }
            }

            columns.AddRange(tempColumns);
        }

        /// <summary>
        /// Handles a call such as dbo.f(x). If the argument list is a table hint list, the name is
        /// treated as a table source. Otherwise the function name becomes a source (unless it is
        /// reinterpreted as a column or its schema is $PARTITION), and the arguments and OVER
        /// clause are scanned for columns.
        /// </summary>
        private DataSourceArray FindDependencyInQualifiedFunction(NonterminalToken token, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();
            var methodName = ParsedTreeHelper.FindToken(token, SqlParser.Symbols.ObjectName, false);

            // IsFunction returns false for a name followed by a hint list, such as a table with a
            // hint, so the call is read as a table reference.
            if (IsFunction(token))
            { 
                if (methodName != null)
                {
                    DataSource dependency = new DataSource(methodName, m_source);

                    ParsedColumn column;
                    // In rename processing, a qualified name that is not a known function and that
                    // would resolve as a column is reported as a column whose token is the method
                    // name.
                    if (m_renameProcessing && IsColumnMethod(dependency, out column))
                    {
                        column.ColumnToken = methodName;
                        columns.Add(column);
                    }
                    else if (!m_source.EqualsString(dependency.SchemaName, "$PARTITION"))
                    {
                        // $PARTITION-qualified calls are not added as sources.
                        dependency.Level = m_selectLevel;
                        ret.Add(dependency);
                    }
                }

                var methodParameters = ParsedTreeHelper.FindToken(token, SqlParser.Symbols.ExpressionList, false);

                if (methodParameters != null)
                {
                    FindDependencyInExpressionParameters((NonterminalToken)methodParameters, ref columns);
                }

                var over = ParsedTreeHelper.FindToken(token, SqlParser.Symbols.OverClause, false);

                if (over != null)
                {
                    ret.AddRange(FindDependencyInOver((NonterminalToken)over, ref columns));
                }
            }
            else
            {
                // The non-function branch records the name as a source at the current level.
                DataSource dependency = new DataSource(methodName, m_source);
                dependency.Level = m_selectLevel;
                ret.Add(dependency);
            }
            return ret;
        }

        /// <summary>
        /// False only when an expression list exists and is a table hint list. No list at all still
        /// counts as a function.
        /// </summary>
        private static bool IsFunction(NonterminalToken qualifiedFunction)
        {
            var optionsType = ParsedTreeHelper.FindToken(qualifiedFunction, SqlParser.Symbols.ExpressionList);
            return optionsType == null || !IsTableHintList(optionsType);
        }

        /// <summary>
        /// Each PrimaryExpression argument is scanned for columns, which are not marked as output
        /// columns. Nested expression lists and items are excluded from the search.
        /// </summary>
        private DataSourceArray FindDependencyInExpressionParameters(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            var exceptType = new List<int>(new int[] { SqlParser.Symbols.ExpressionItemList, SqlParser.Symbols.ExpressionItem});

            var expressionParams = ParsedTreeHelper.FindTokens(root, SqlParser.Symbols.PrimaryExpression, exceptType);

            foreach (var param in expressionParams)
            {
                ret.AddRange(FindDependencyInExpression((NonterminalToken)param, true, false,false, ref columns));
            }

            return ret;
        }

        /// <summary>
        /// Columns of the PARTITION BY list and the ORDER BY list inside OVER are appended to the
        /// caller's list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInOver(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            var expressionParams = ParsedTreeHelper.FindToken(root, SqlParser.Symbols.PartitionClause, false);

            // partition by part
            if (expressionParams != null)
            {
                ret.AddRange(FindDependencyInExpressionList((NonterminalToken)expressionParams, ref columns));
            }

            var orderByParams = ParsedTreeHelper.FindToken(root, SqlParser.Symbols.OrderBy, false);

            // order by part
            if (orderByParams != null)
            {
                ret.AddRange(FindDependencyInOrderBy((NonterminalToken)orderByParams, ref columns));
            }

            return ret;
        }

        private IEnumerable<DataSource> FindDependencyInExpressionList(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            List<int> exceptType = new List<int>();
            exceptType.Add(SqlParser.Symbols.PartitionClause);

            var expressionParams = ParsedTreeHelper.FindTokens(root, SqlParser.Symbols.PrimaryExpression, exceptType);

            foreach (var param in expressionParams)
            {
                ret.AddRange(FindDependencyInExpression((NonterminalToken)param, true, false, false, ref columns));
            }

            return ret;
        }

        /// <summary>
        /// Scans a CASE expression for value expressions and WHEN conditions, skipping the WHEN,
        /// THEN and ELSE keyword nodes. Both kinds of node are scanned for columns.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInCaseFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            List<int> first = new List<int>();
            first.Add(SqlParser.Symbols.PrimaryExpression);
            first.Add(SqlParser.Symbols.SearchCondition);

            // Excluding ElsePart and the keywords keeps the scan at the top-level operands.
            List<int> except = new List<int>();
            except.Add(SqlParser.Symbols.WHEN);
            except.Add(SqlParser.Symbols.ElsePart);
            except.Add(SqlParser.Symbols.THEN);
            except.Add(SqlParser.Symbols.ELSE);


            var list = ParsedTreeHelper.FindTokens(root, first, except, first);

            foreach (NonterminalToken token in list)
            {
                switch (((Token)token).Symbol.Index)
                {
                    case SqlParser.Symbols.PrimaryExpression:
                        ret.AddRange(FindDependencyInExpression(token, true, false, false, ref columns));
                        break;

                    case SqlParser.Symbols.SearchCondition:
                        ret.AddRange(FindDependencyInSearchCondition(token, ref columns));
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Only the first value expression inside CAST is scanned. The target type contains no
        /// columns.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInCastFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            var expressionVal = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.PrimaryExpression, false);

            if (expressionVal != null)
            {
                ret.AddRange(FindDependencyInExpression(expressionVal, true, false, false, ref columns));
            }
            return ret;
        }

        /// <summary>
        /// Every PrimaryExpression under CONVERT/TRY_CONVERT is scanned, which includes the value
        /// and any style argument.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInConvertFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            var expressionVal = ParsedTreeHelper.FindTokens(root, SqlParser.Symbols.PrimaryExpression, new List<int>());

            foreach(NonterminalToken expression in expressionVal)
            {
                ret.AddRange(FindDependencyInExpression(expression, true, false, false, ref columns));
            }
            return ret;
        }

        /// <summary>
        /// Builds a synthetic source for CHANGETABLE. CHANGES adds five system columns and VERSION
        /// adds two, followed by the primary key columns of the tracked table. The source is
        /// returned only when the table argument resolves to a Table in metadata; otherwise the
        /// result is empty.
        /// </summary>
        private IEnumerable<DataSource> FindDataSourceInChangeTableFunctions(NonterminalToken root)
        {
            DataSourceArray dependencies = new DataSourceArray();

            // The fixed internal name is the text CHANGETABLE joined to its hash code. The alias
            // below is what column references actually match.
            DataSource dependency = new DataSource(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "CHANGETABLE", "CHANGETABLE".GetHashCode()), true, m_source);

            // CASE 1: CHANGETABLE(CHANGES t,...), CHANGETABLE(VERSION t,...)
            NonterminalToken psParams = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.Changes____Version__Params, false);
            bool isChanges = false;
            DataSource tableObject = null;
            if (psParams != null)
            {
                // When both keywords appear, the later one decides, and the last ObjectName
                // becomes the tracked table.
                for (int i = 0; i < psParams.Tokens.Length; i++)
                {
                    Token token = psParams.Tokens[i];
                    switch (token.Symbol.Index)
                    {
                        case SqlParser.Symbols.CHANGES:
                            isChanges = true;
                            break;
                        case SqlParser.Symbols.VERSION:
                            isChanges = false;
                            break;
                        case SqlParser.Symbols.ObjectName:
                            tableObject = new DataSource(token, m_source);
                            break;
                    }
                }
            }

            NonterminalToken aliasInCaseOne = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.TableAlias, false);

            if (aliasInCaseOne != null)
            {
                dependency.AddAlias(GetAliasString(aliasInCaseOne));
            }

            // The system columns are added only when metadata knows the table. An unresolved name
            // yields no source at all.
            if (tableObject != null && tableObject.ObjRef != null &&
                tableObject.ObjRef.ObjectType == SqlTypes.Table)
            {
                if (isChanges)
                {
                    dependency.AddColumn("SYS_CHANGE_VERSION");
                    dependency.AddColumn("SYS_CHANGE_CREATION_VERSION");
                    dependency.AddColumn("SYS_CHANGE_OPERATION");
                    dependency.AddColumn("SYS_CHANGE_COLUMNS");
                    dependency.AddColumn("SYS_CHANGE_CONTEXT");
                }
                else
                {
                    dependency.AddColumn("SYS_CHANGE_VERSION");
                    dependency.AddColumn("SYS_CHANGE_CONTEXT");
                }

                // The primary key columns are also exposed by CHANGETABLE, so they are appended
                // after the system columns.
                dependency.Columns.AddRange(GetPrimaryKeyColumns(tableObject.ObjRef));
                dependencies.Add(dependency);
            }
            return dependencies;
        }

        /// <summary>
        /// Scans a percentile function's value expression, each ORDER BY expression and its OVER
        /// clause. The lookups look only at direct children, so nested functions are handled by the
        /// expression scan.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInPercentileFunctions(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            NonterminalToken valueExpr = root.FindTokenNonRecursive(new int[] { SqlParser.Symbols.ScalarExpression })
                as NonterminalToken;

            if (valueExpr != null)
            {
                ret.AddRange(FindDependencyInExpression(valueExpr, true, false,false, ref columns));
            }

            NonterminalToken orderByExpList = root.FindTokenNonRecursive(new int[] { SqlParser.Symbols.OrderByExpressionList })
                as NonterminalToken;
            
            if (orderByExpList != null)
            {
                foreach (NonterminalToken orderByExp in orderByExpList.FindTokens(
                    new int[] { SqlParser.Symbols.PrimaryExpression},
                    null, new int[] { SqlParser.Symbols.PrimaryExpression }))
                {
                    ret.AddRange(FindDependencyInExpression(orderByExp, true, false, false, ref columns));
                }
            }

            NonterminalToken over = root.FindTokenNonRecursive(new int[] { SqlParser.Symbols.OverClause })
                as NonterminalToken;
            
            if (over != null)
            {
                ret.AddRange(FindDependencyInOver(over, ref columns));
            }

            return ret;
        }

        /// <summary>
        /// Scans the value expression of PARSE and any OVER clause, appending columns to the
        /// caller's list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInParseFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            NonterminalToken valueExpr = root.FindTokenNonRecursive(new int[] { SqlParser.Symbols.ScalarExpression })
                as NonterminalToken;
            if (valueExpr != null)
            {
                ret.AddRange(FindDependencyInExpression(valueExpr, true, false, false, ref columns));
            }

            NonterminalToken over = root.FindTokenNonRecursive(new int[] { SqlParser.Symbols.OverClause })
                as NonterminalToken;
            if (over != null)
            {
                ret.AddRange(FindDependencyInOver(over, ref columns));
            }

            return ret;
        }

        /// <summary>
        /// Scans an IIF-style function: the condition through the search-condition walker, then
        /// each parameter expression.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInIfFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            NonterminalToken predicateToken = root.FindTokenNonRecursive(new int[] { SqlParser.Symbols.SearchCondition })
                as NonterminalToken;
            if (predicateToken != null)
            {
                ret.AddRange(FindDependencyInSearchCondition(predicateToken, ref columns));
            }

            NonterminalToken parameters = root.FindTokenNonRecursive(new int[] { SqlParser.Symbols.ExpressionItemList })
                as NonterminalToken;
            if (parameters != null)
            {
                foreach (var parameter in parameters.FindTokens(
                    new int[] { SqlParser.Symbols.PrimaryExpression },
                    null, new int[] { SqlParser.Symbols.PrimaryExpression }))
                {
                    ret.AddRange(FindDependencyInExpression((NonterminalToken)parameter, true, false, false, ref columns));
                }
            }

            return ret;
        }

        /// <summary>
        /// Collects primary key columns of a metadata table. Each is compared with the table's own
        /// case sensitivity.
        /// </summary>
        private IEnumerable<SourceColumn> GetPrimaryKeyColumns(ObjectItem table)
        {
            List<SourceColumn> columns = new List<SourceColumn>();

            // A single comparer is shared by every column built from this table.
            SourceColumnComparer comparer = new SourceColumnComparer(table.IsCaseInsensitiveObject, m_source);

            foreach (ColumnItem column in table.Columns)
            {
                if (column.IsPrimaryKeyColumn)
                    columns.Add(new SourceColumn(column, comparer));
            }

            return columns;
        }

        /// <summary>
        /// Each PrimaryExpression under GROUP BY is scanned for columns, which are not marked as
        /// output columns.
        /// </summary>
        private DataSourceArray FindDependencyInGroupBy(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();
            List<int> exceptType = new List<int> { SqlParser.Symbols.PrimaryExpression };

            var expList = ParsedTreeHelper.FindTokens(root, exceptType, null, exceptType);

            foreach (NonterminalToken exp in expList)
            {
                ret.AddRange(FindDependencyInExpression(exp, true, false, false, ref columns));
            }
            return ret;
        }

        /// <summary>
        /// Same scan as GROUP BY. ORDER BY position numbers contain no ObjectName and add nothing.
        /// </summary>
        private DataSourceArray FindDependencyInOrderBy(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();
            List<int> exceptType = new List<int> { SqlParser.Symbols.PrimaryExpression };

            var expList = ParsedTreeHelper.FindTokens(root, exceptType, null, exceptType);

            foreach (NonterminalToken exp in expList)
            {
                ret.AddRange(FindDependencyInExpression(exp, true, false, false, ref columns));
            }
            return ret;
        }

        /// <summary>
        /// Walks the search condition directly under the clause. A clause without one adds nothing.
        /// </summary>
        private DataSourceArray FindDependencyInWhere(NonterminalToken whereClause, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();
            Token searchExp = ParsedTreeHelper.FindToken(whereClause, SqlParser.Symbols.SearchCondition, false);

            if (searchExp != null)
            {
                ret.AddRange(FindDependencyInSearchCondition((NonterminalToken)searchExp, ref columns));
            }

            return ret;
        }

        /// <summary>
        /// Walks each predicate of a condition. FREETEXT and CONTAINS predicates add every
        /// ObjectName they contain as a column. Other predicates have their expressions scanned and
        /// any subqueries walked as nested queries.
        /// </summary>
        private DataSourceArray FindDependencyInSearchCondition(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            var exceptAncestor = new List<int>(new int[] { SqlParser.Symbols.Search__predicate });
            
            var searchPredicates = ParsedTreeHelper.FindTokens(root, exceptAncestor, null, exceptAncestor);

            foreach (NonterminalToken searchPredicate in searchPredicates)
            {
                // The first non-comment child identifies the predicate kind.
                int type = ParsedTreeHelper.GetFirstChildSkipComments(searchPredicate).Symbol.Index;
                if (type == SqlParser.Symbols.freetextpredicate || type == SqlParser.Symbols.containspredicate)
                {
                    foreach (var column in ParsedTreeHelper.FindTokens(searchPredicate, SqlParser.Symbols.ObjectName, null, null))
                    {
                        var exp = new ParsedColumn(column, m_source);
                        columns.Add(exp);
                    }

                    continue;
                }

                // Only expressions and subqueries are taken, so operators and literals between
                // them add nothing.
                List<int> validExpressions = new List<int> { SqlParser.Symbols.PrimaryExpression, SqlParser.Symbols.QueryExpression };

                var tmp = ParsedTreeHelper.FindTokens(searchPredicate, validExpressions, null, validExpressions);

                foreach (var token in tmp)
                {
                    NonterminalToken branch = token as NonterminalToken;

                    switch (((Token)token).Symbol.Index)
                    {
                        case SqlParser.Symbols.PrimaryExpression:
                            var tmpColumns = new List<ParsedColumn>();
                            ret.AddRange(FindDependencyInExpression(branch, true, false, false, ref tmpColumns));
                            columns.AddRange(tmpColumns);
                            break;

                        // A subquery such as IN (SELECT ...) arranges its own columns inside the
                        // nested walk. Its column list is discarded and not merged into the
                        // caller's.
                        case SqlParser.Symbols.QueryExpression:
                            var queryColumns = new List<ParsedColumn>();
                            ret.AddRange(FindDependencyInQueryExpression(branch, true, ref queryColumns));
                            break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Registers each CTE and walks its body. When the CTE has no explicit column list, its
        /// columns come from the body's output columns. The statement after the CTEs is then
        /// walked: either a query, or the query inside an INSERT.
        /// </summary>
        private IEnumerable<DataSource> FindDataSourceInWithStatement(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            NonterminalToken commonTableExps = ParsedTreeHelper.FindToken(root, SqlParser.Symbols.Common_table_exps, false).AsNonterminal;

            List<int> expectedTypes = new List<int>();

            if (commonTableExps != null)
            {
                expectedTypes.Add(SqlParser.Symbols.Common_table_exp);

                // CTEs are handled in written order, so a later CTE can find an earlier one in
                // m_withStatementDataSources.
                foreach (NonterminalToken cte in ParsedTreeHelper.FindTokens(commonTableExps, expectedTypes, null, expectedTypes))
                {
                    DataSource dependency = ParseCommonTableExpression(cte);

                    // Registered before its body is walked, so references to this CTE inside the
                    // body see its name.
                    m_withStatementDataSources.Add(dependency);

                    if (dependency != null)
                    {
                        NonterminalToken cteQueryExpression = (NonterminalToken)ParsedTreeHelper.FindToken(cte, SqlParser.Symbols.QueryExpression, false);
                        if (cteQueryExpression != null)
                        {
                            var cteColumns = new List<ParsedColumn>();
                            FindDependencyInQueryExpression(cteQueryExpression, true, ref cteColumns);

                            // An explicit column list already filled the source, so body columns
                            // are copied only when it is still empty.
                            if (dependency.Columns.Count == 0)
                                CopyColumnsToAliasSource(dependency, cteColumns, false);
                        }
                    }
                }
            }

            // The variable is reused for the statement that follows the CTE list.
            commonTableExps = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.BasedOnClause, false);

            if (commonTableExps != null)
            {
                NonterminalToken queryClause = ParsedTreeHelper.FindToken(commonTableExps, SqlParser.Symbols.QueryExpression, false) as NonterminalToken;

                if (queryClause != null)
                    ret.AddRange(FindDependencyInQueryExpression(queryClause, true, ref columns));
                else
                {
                    // If the main statement is not a plain query, the query inside an INSERT is
                    // looked for instead.
                    commonTableExps = (NonterminalToken)ParsedTreeHelper.FindToken(commonTableExps, SqlParser.Symbols.InsertStatement, false);

                    if (commonTableExps != null)
                    {
                        // The search skips the INSERT target and the insert source part.
                        int[] exceptSymbols = new int[] { SqlParser.Symbols.INSERT, SqlParser.Symbols.InsertSource };
                        commonTableExps = commonTableExps.FindToken(new int[] { SqlParser.Symbols.QueryExpression }, exceptSymbols, null) as NonterminalToken;

                        if (commonTableExps != null)
                        {
                            ret.AddRange(FindDependencyInQueryExpression(commonTableExps, true, ref columns));
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads a CTE header. The name becomes an alias source that carries its own name as alias.
        /// A column list that follows the name becomes that source's columns, all forced to be
        /// output columns.
        /// </summary>
        private DataSource ParseCommonTableExpression(NonterminalToken expression)
        {
            DataSource ret = null;

            for (int i = 0; i < expression.Tokens.Length; i++)
            {
                Token child = expression.Tokens[i];

                switch (child.Symbol.Index)
                {
                    // Adding its own name as alias lets references match through HasAlias as well
                    // as Equals.
                    case SqlParser.Symbols.CTE_ObjName:
                        ret = new DataSource(child, true, m_source);
                        ret.AddAlias(ret.Name);
                        break;

                    // A column list seen before any name is ignored because there is no source
                    // yet.
                    case SqlParser.Symbols.ObjectNameList:
                        if (ret != null)
                        {
                            IEnumerable<ParsedColumn> tempColumns = GetParsedColumnsFromObjectNameList((NonterminalToken)child);
                            CopyColumnsToAliasSource(ret, tempColumns, true);
                        }
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Copies output columns onto an alias source. A "*" copies the columns of the source it
        /// was placed on, if any. Each copied column gets the alias source as parent, which makes
        /// TryArrangeColumn treat it as already placed.
        /// </summary>
        private static void CopyColumnsToAliasSource(DataSource aliasDependency, IEnumerable<ParsedColumn> tempColumns, bool doDataSourceColumn)
        {
            foreach (ParsedColumn nextDependency in tempColumns)
            {
                // The CTE column list path forces every column to be an output column.
                if (doDataSourceColumn) nextDependency.IsSourceColumn = true;
                if (nextDependency.IsSourceColumn == true)
                {
                    // A source column with no name ends the whole copy, and later columns are left
                    // uncopied.
                    if (nextDependency.ColumnName == null)
                        return;

                    // An unplaced "*" contributes nothing, because there is no parent to copy
                    // columns from.
                    if (nextDependency.ColumnName.Equals("*"))
                    {
                        if (nextDependency.Parent != null)
                            aliasDependency.Columns.AddRange(nextDependency.Parent.Columns.Data);
                    }
                    else
                        aliasDependency.AddColumn(nextDependency.ColumnName);

                    // The column now belongs to the alias source, so later arranging skips it.
                    nextDependency.Parent = aliasDependency;
                }
            }
        }

        /// <summary>
        /// Walks a DELETE at a new level. With a FROM clause, the target is looked up among the
        /// FROM sources by name or alias; if not found, the target is registered itself. The WHERE
        /// condition is then arranged. Without FROM, the first target name is used and is not
        /// registered at any level. INSERTED/DELETED columns in OUTPUT go to the target.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInDelete(NonterminalToken deleteStatement)
        {
            var selectLevel = ++m_selectLevel;

            AddLevel();

            DataSourceArray dependencies = new DataSourceArray();

            NonterminalToken tableDestination = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, SqlParser.Symbols.TableDest, false);

            DataSource mainDependency = null;

            // DELETE ... FROM uses the same clause symbol as UPDATE ... FROM.
            NonterminalToken froms = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, SqlParser.Symbols.UpdateFromClause, false);

            if (froms != null)
            {
                var columns = new List<ParsedColumn>();
                dependencies.AddRange(FindDependencyInFrom(froms));
                ArrangeColumns(columns);

                if (tableDestination != null)
                {
                    // Only the first target name is considered, so both branches end with break.
                    foreach (DataSource dependency in FindDependencyInTableDestination(tableDestination))
                    {
                        mainDependency = FindByAlias(dependencies, dependency, selectLevel);

                        if (mainDependency != null)
                            break;

                        dependency.Level = selectLevel;
                        mainDependency = dependency;
                        AddDataSource(dependencies.Add(dependency));
                        break;
                    }
                }

                columns = new List<ParsedColumn>();

                // The WHERE condition is searched under the FROM clause node.
                FindDependencyInWhere(froms, ref columns);
                ArrangeColumns(columns);
            }
            else if (tableDestination != null)
            {
                // Without a FROM clause the target becomes the main dependency but is not added to
                // the collector.
                foreach (var dependency in FindAllObjectName(tableDestination))
                {
                    dependencies.Add(dependency);
                    mainDependency = dependency;
                    break;
                }
            }

            // The OUTPUT clause is read after the target is known, so INSERTED/DELETED columns can
            // be attached to it.
            NonterminalToken outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, SqlParser.Symbols.OutputClause, false);
            if (outputClause != null)
            {
                var columns = new List<ParsedColumn>();
                FindDependencyInOutput(outputClause, mainDependency, ref columns);
                ArrangeColumns(columns);
            }

            m_selectLevel--;
            RemoveLevel((int)selectLevel);

            return dependencies;
        }

        /// <summary>
        /// Finds a source the statement target refers to. An equal source is returned with its
        /// Level set to the current level. For an unqualified target, a source at the current level
        /// with a matching alias is also accepted. Example: in DELETE t FROM dbo.Tab t, the target
        /// t matches Tab through its alias t.
        /// </summary>
        private DataSource FindByAlias(IEnumerable<DataSource> dependencies, DataSource dependency, long currentLevel)
        {
            // The target's name is resolved first so that Equals compares qualified names on both
            // sides.
            InitializeDataSource(dependency);

            // Only an unqualified target can be an alias, so qualified targets skip the alias
            // comparison.
            bool allEmpty = string.IsNullOrEmpty(dependency.SchemaName)
                && string.IsNullOrEmpty(dependency.DatabaseName)
                && string.IsNullOrEmpty(dependency.ServerName);

            foreach (DataSource dataSource in dependencies)
            {
                // Equality wins on the first match in sequence order, and it moves that source to
                // the current level.
                if (dataSource.Equals(dependency))
                {
                    dataSource.Level = currentLevel;
                    return dataSource;
                }
                else if (allEmpty && dataSource.Level == currentLevel)
                {
                    // Alias matching is limited to the current level so that outer queries'
                    // aliases are not picked.
                    foreach (string alias in dataSource.Aliases)
                    {
                        if (m_source.EqualsString(dependency.Name, alias))
                        {
                            return dataSource;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds one source per ObjectName the helper returns under the node, in order, without
        /// setting levels.
        /// </summary>
        private DataSourceArray FindAllObjectName(NonterminalToken root)
        {
            List<int> desiredType = new List<int> { SqlParser.Symbols.ObjectName };
            DataSourceArray ret = new DataSourceArray();

            var objNames = ParsedTreeHelper.FindTokens(root, desiredType, null, desiredType);

            foreach (var objNameToken in objNames)
                ret.Add(new DataSource(objNameToken, m_source));
            return ret;
        }

        /// <summary>
        /// Scans OUTPUT expressions. $ACTION is skipped. INSERTED/DELETED columns are placed
        /// directly on the main dependency (or dropped when it is null). All other columns are
        /// returned for normal arranging.
        /// </summary>
        private DataSourceArray FindDependencyInOutput(NonterminalToken outputClause, DataSource mainDependency, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            NonterminalToken outputClauseList = ParsedTreeHelper.FindToken(outputClause, SqlParser.Symbols.OutputClauseList, false) as NonterminalToken;
            if (outputClauseList != null)
            {
                var outcSymbols = new List<int>(new int[] { SqlParser.Symbols.OutputClauseList,
                    SqlParser.Symbols.OutputClauseItem });

                // Expressions are taken without descending past the clause list and item nodes.
                var outputColItems = ParsedTreeHelper.FindTokens(outputClauseList, SqlParser.Symbols.PrimaryExpression, outcSymbols, null);

                foreach (NonterminalToken outputColItem in outputColItems)
                {
                    List<ParsedColumn> temp = new List<ParsedColumn>();

                    FindDependencyInExpression(outputColItem, true, false, false, ref temp);

                    foreach (ParsedColumn column in temp)
                    {
                        // $ACTION is a MERGE output pseudo-column, not a column of any source.
                        if (String.Equals(column.ColumnName, ACTION_COLUMN_NAME, StringComparison.OrdinalIgnoreCase))
                            continue;

                        // An INSERTED.x or DELETED.x reference is attached to the statement
                        // target, so it never reaches the caller's list.
                        if (column.ParentName != null && (String.Equals(column.ParentName.Name, INSERTED_DATASOURCE, StringComparison.OrdinalIgnoreCase) || String.Equals(column.ParentName.Name, DELETED_DATASOURCE, StringComparison.OrdinalIgnoreCase)))
                        {
                            if (mainDependency != null)
                                AddColumn(mainDependency, column);
                            continue;
                        }
                        columns.Add(column);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Walks an UPDATE at a new level. The target is matched against FROM sources by name or
        /// alias and registered itself unless the match has the same name. The SET list, the WHERE
        /// condition under FROM and the OUTPUT clause are then arranged against the open levels.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInUpdate(NonterminalToken updateStatement)
        {
            var selectLevel = ++m_selectLevel;

            AddLevel();

            DataSourceArray dependencies = new DataSourceArray();

            NonterminalToken tableDestination = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, SqlParser.Symbols.TableDest, false);

            DataSource mainDependency = null;

            NonterminalToken froms = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, SqlParser.Symbols.UpdateFromClause, false);
            if (froms != null)
            {
                List<ParsedColumn> columns = new List<ParsedColumn>();

                dependencies.AddRange(FindDependencyInFrom(froms));
                ArrangeColumns(columns);

                if (tableDestination != null)
                {
                    foreach (DataSource updateDependency in FindDependencyInTableDestination(tableDestination))
                    {
                        // A source found by alias or equality is accepted as the target only when
                        // its resolved name also equals the target text. Otherwise the target is
                        // registered as a source of its own.
                        mainDependency = FindByAlias(dependencies, updateDependency, selectLevel);

                        // Example: in UPDATE t SET ... FROM dbo.Tab t, the alias match returns
                        // Tab, whose name differs from t, so t is registered too.
                        if (mainDependency != null && m_source.EqualsString(RefactorHelper.GetDataSourceName(mainDependency), updateDependency.Name))
                            break;

                        updateDependency.Level = selectLevel;
                        AddDataSource(dependencies.Add(updateDependency));
                        break;
                    }
                }

                columns = new List<ParsedColumn>();

                FindDependencyInWhere(froms, ref columns);
                ArrangeColumns(columns);
            }
            else if (tableDestination != null)
            {
                // Without FROM, nothing is registered before this point, so FindByAlias has an
                // empty array and the target is always registered.
                foreach (DataSource updateDependency in FindDependencyInTableDestination(tableDestination))
                {
                    mainDependency = FindByAlias(dependencies, updateDependency, selectLevel);

                    if (mainDependency != null && m_source.EqualsString(RefactorHelper.GetDataSourceName(mainDependency), updateDependency.Name))
                        break;

                    updateDependency.Level = selectLevel;
                    AddDataSource(dependencies.Add(updateDependency));
                    break;
                }
            }

            NonterminalToken updateSetList = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, SqlParser.Symbols.UpdateSetList, false);
            if (updateSetList != null)
            {
                var tmpColumns = new List<ParsedColumn>();
                // The set list is walked with no main dependency, so the assignment targets are
                // arranged like any other column.
                FindDependencyInUpdateSetList(updateSetList, null, ref tmpColumns);

                ArrangeColumns(tmpColumns);
            }

            NonterminalToken outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, SqlParser.Symbols.OutputClause, false);
            if (outputClause != null)
            {
                var tmpColumns = new List<ParsedColumn>();
                FindDependencyInOutput(outputClause, mainDependency, ref tmpColumns);

                ArrangeColumns(tmpColumns);
            }

            m_selectLevel--;

            RemoveLevel((int)selectLevel);

            return dependencies;
        }

        /// <summary>
        /// Takes the first ObjectName or GenericIdentifier under the target. A plain identifier
        /// becomes an alias-style source with that text. An empty result means no target was found.
        /// </summary>
        private DataSourceArray FindDependencyInTableDestination(NonterminalToken tableDestination)
        {
            List<int> dataSourcesFilter = new List<int> { SqlParser.Symbols.ObjectName, SqlParser.Symbols.GenericIdentifier };
            List<Token> destTable = ParsedTreeHelper.FindTokens(tableDestination, dataSourcesFilter, null, dataSourcesFilter);
            DataSourceArray ret = new DataSourceArray();

            if (destTable.Count > 0)
            {
                DataSource dependency;

                // Only the first match is used. Any later names under the target are ignored.
                switch (destTable[0].Symbol.Index)
                {
                    case SqlParser.Symbols.GenericIdentifier:
                        dependency = new DataSource(destTable[0].Text, true, m_source);
                        ret.Add(dependency);
                        break;
                    case SqlParser.Symbols.ObjectName:
                        dependency = new DataSource(destTable[0], m_source);
                        ret.Add(dependency);
                        break;
                }

            }

            return ret;
        }

        /// <summary>
        /// Walks each assignment directly under the SET list. The returned array is always empty,
        /// and all results go through the column list.
        /// </summary>
        private DataSourceArray FindDependencyInUpdateSetList(NonterminalToken updateSetList, DataSource mainDependency, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();
            List<int> exceptAncestor = new List<int> { SqlParser.Symbols.UpdateSetList };

            var updateSetItems = ParsedTreeHelper.FindTokens(updateSetList, SqlParser.Symbols.UpdateSetItem, exceptAncestor);

            foreach (NonterminalToken updateSetItem in updateSetItems)
            {
                FindDependencyInUpdateSetItem(updateSetItem, mainDependency, ref columns);
            }

            return ret;
        }

        /// <summary>
        /// Reads one SET assignment. The target name becomes a column, placed directly on the main
        /// dependency when one is given. Every PrimaryExpression in the item is then scanned for
        /// further columns.
        /// </summary>
        private DataSourceArray FindDependencyInUpdateSetItem(NonterminalToken updateSetItem, DataSource mainDependency, ref List<ParsedColumn> columns)
        {
            DataSourceArray ret = new DataSourceArray();

            Token objName = null;
            Token firstChild = ParsedTreeHelper.GetFirstChildSkipComments(updateSetItem);

            // Only the assignment form yields a target. Other set items contribute only their
            // expressions.
            switch (firstChild.Symbol.Index)
            {
                case SqlParser.Symbols.UniqueNameAssignment_Expression:
                    // When the assignment's first child is an ObjectName, the assignment token
                    // itself is passed to ParsedColumn. Otherwise the first ObjectName under the
                    // item is used.
                    if (((NonterminalToken)firstChild).Tokens[0].Symbol.Index == SqlParser.Symbols.ObjectName)
                        objName = firstChild;
                    else
                        objName = ParsedTreeHelper.FindToken(updateSetItem, SqlParser.Symbols.ObjectName, false);
                    break;
            }

            // The column is added to the list even after AddColumn, so a later arrange call sees
            // it with its parent already set.
            if (objName != null)
            {
                var column = new ParsedColumn(objName, m_source);
                if (mainDependency != null)
                {
                    AddColumn(mainDependency, column);
                    columns.Add(column);
                }
                else
                    columns.Add(column);
            }

            // The scan stops at each PrimaryExpression, so nested expressions are handled inside
            // FindDependencyInExpression.
            List<int> filter = new List<int> { SqlParser.Symbols.PrimaryExpression };

            var objects = ParsedTreeHelper.FindTokens(updateSetItem, filter, null, filter);

            foreach (var obj in objects)
            {
                switch (obj.Symbol.Index)
                {
                    case SqlParser.Symbols.PrimaryExpression:
                        var tmpColumns = new List<ParsedColumn>();
                        FindDependencyInExpression((NonterminalToken)obj, true, false, false, ref tmpColumns);
                        columns.AddRange(tmpColumns);
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Walks a MERGE at a new level. It registers the target with its alias, then the source
        /// table, then arranges the ON condition, each WHEN condition, UPDATE SET items placed on
        /// the target, INSERT column lists placed on the target, and OUTPUT. The level opened here
        /// is closed with RemoveLevel on the top level.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInMerge(NonterminalToken root)
        {
            DataSourceArray dependencies = new DataSourceArray();

            var selectLevel = ++m_selectLevel;

            AddLevel();

            // The target is read from the MERGE target node, which holds a name and an optional
            // alias.
            NonterminalToken tableDestination = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.MergeTableDest, false);

            DataSource mainDependency = null;

            if (tableDestination != null)
            {
                // A named target becomes a real source at this level.
                var dataSourceToken = ParsedTreeHelper.FindToken(tableDestination, SqlParser.Symbols.UniqueNameAssignment_Expression, false);
                if (dataSourceToken != null)
                {
                    mainDependency = new DataSource(dataSourceToken, m_source);
                    mainDependency.Level = selectLevel;
                }

                // The alias is attached to the named target. When there is no name, an alias
                // source is created instead.
                NonterminalToken tmpTableAlias = (NonterminalToken)ParsedTreeHelper.FindToken(tableDestination, SqlParser.Symbols.TableAlias, false);
                if (tmpTableAlias != null)
                {
                    string aliasString = GetAliasString(tmpTableAlias);
                    if (mainDependency == null)
                    {
                        mainDependency = GetInternalDependencyByAlias(tmpTableAlias);
                        mainDependency.Level = selectLevel;
                    }
                    mainDependency.AddAlias(aliasString);
                }

                // Add on the array returns the stored source, and that value becomes the main
                // dependency used by SET and INSERT below.
                mainDependency = dependencies.Add(mainDependency);
                AddDataSource(mainDependency);
            }

            var tmpColumns = new List<ParsedColumn>();

            // The USING source is registered at this level so ON and WHEN columns can bind to it.
            NonterminalToken tableSource = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.TableSource, false);
            FindDependencyInTableSource(tableSource);

            ArrangeColumns(tmpColumns);

            NonterminalToken searchCondition = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.SearchCondition, false);
            if (searchCondition != null)
            {
                tmpColumns = new List<ParsedColumn>();
                FindDependencyInSearchCondition(searchCondition, ref tmpColumns);
                ArrangeColumns(tmpColumns);
            }

            // Each condition item under the WHEN clauses is read, and its direct children are
            // dispatched by kind.
            NonterminalToken whenClause = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.WhenClause, false);
            if (whenClause != null)
            {
                var expressionTypes = new List<int>(new int[] { SqlParser.Symbols.Search__Condition__Item });

                var exceptSymbol = new List<int>(new int[] { SqlParser.Symbols.WhenClause });

                // The WhenClause symbol is excluded so nested WHEN nodes are not visited twice.
                foreach (NonterminalToken searchOrUpdate in ParsedTreeHelper.FindTokens(whenClause, expressionTypes, exceptSymbol, null))
                {
                    for (int i = 0; i < searchOrUpdate.Tokens.Length; i++)
                    {
                        NonterminalToken tmp = searchOrUpdate.Tokens[i] as NonterminalToken;

                        if (tmp != null)
                        {
                            switch (searchOrUpdate.Tokens[i].Symbol.Index)
                            {
                                case SqlParser.Symbols.SearchCondition:
                                    tmpColumns = new List<ParsedColumn>();
                                    FindDependencyInSearchCondition(tmp, ref tmpColumns);
                                    ArrangeColumns(tmpColumns);
                                    break;
                                // SET targets in WHEN MATCHED go straight to the merge target.
                                case SqlParser.Symbols.UpdateMerge:
                                    NonterminalToken updateSetList = (NonterminalToken)ParsedTreeHelper.FindToken(tmp, SqlParser.Symbols.UpdateSetList, false);
                                    if (updateSetList != null)
                                    {
                                        tmpColumns = new List<ParsedColumn>();
                                        FindDependencyInUpdateSetList(updateSetList, mainDependency, ref tmpColumns);
                                        ArrangeColumns(tmpColumns);
                                    }
                                    break;

                                // Columns listed in WHEN NOT MATCHED THEN INSERT (a, b) are placed
                                // on the target with no arranging, and only when a target exists.
                                case SqlParser.Symbols.InsertMerge:
                                    Token columnNameList = ParsedTreeHelper.FindToken(tmp, SqlParser.Symbols.ObjectNameList, false);
                                    if (columnNameList != null && mainDependency != null)
                                    {
                                        List<int> columnNameType = new List<int>();
                                        columnNameType.Add(SqlParser.Symbols.ObjectName);
                                        foreach (var nameToken in ParsedTreeHelper.FindTokens(columnNameList.AsNonterminal, columnNameType, null, columnNameType))
                                        {
                                            AddColumn(mainDependency, new ParsedColumn(nameToken, m_source));
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            // OUTPUT is read last so INSERTED/DELETED columns attach to the target.
            NonterminalToken outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(root, SqlParser.Symbols.OutputClause, false);
            if (outputClause != null)
            {
                tmpColumns = new List<ParsedColumn>();
                FindDependencyInOutput(outputClause, mainDependency, ref tmpColumns);

                ArrangeColumns(tmpColumns);
            }

            // Restores the depth before removing this statement's level.
            m_selectLevel--;

            RemoveLevel();

            return dependencies;
        }

        /// <summary>
        /// Handles an INSERT without opening a level. The last target name found becomes the main
        /// dependency. Column names inside the statement's value parts are placed on it directly,
        /// and an OUTPUT clause under the INSERT node is arranged.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInInsert(NonterminalToken insertStatement)
        {
            DataSourceArray result = new DataSourceArray();

            NonterminalToken insertTableDest = (NonterminalToken)ParsedTreeHelper.FindToken(insertStatement, SqlParser.Symbols.TableDest, false);
            DataSource mainDependency = null;

            // Several names would each be added to the result, with the last becoming the target.
            if (insertTableDest != null)
            {
                foreach (DataSource dependency in FindDependencyInTableDestination(insertTableDest))
                {
                    result.Add(dependency);
                    mainDependency = dependency;
                }
            }

            // INSERT and OUTPUT are passed to the value-part search as symbols to leave out.
            int[] possibleLocation = new int[] { SqlParser.Symbols.INSERT, SqlParser.Symbols.OUTPUT };
            List<Token> columnNameInnerStatement = ParsedTreeHelper.FindTokens(insertStatement, SqlParser.Symbols.InsertStatementValue, new List<int>(possibleLocation));

            foreach(Token colNameStatementToken in columnNameInnerStatement)
            { 
                List<int> columnNameTokenType = new List<int>();
                columnNameTokenType.Add(SqlParser.Symbols.ObjectName);
                foreach (Token nameToken in ParsedTreeHelper.FindTokens(colNameStatementToken.AsNonterminal, columnNameTokenType, null, columnNameTokenType))
                {
                    // Each listed column, such as a in INSERT t (a), is placed on the target
                    // directly, with no search among other sources.
                    AddColumn(mainDependency, new ParsedColumn(nameToken, m_source));
                }
            }

            // The OUTPUT clause is searched under the INSERT token, not the whole statement.
            NonterminalToken mainInsertStatementDependecy =(NonterminalToken) ParsedTreeHelper.FindToken(insertStatement, SqlParser.Symbols.INSERT, false);

            if(mainInsertStatementDependecy != null)
            {
                NonterminalToken outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(mainInsertStatementDependecy, SqlParser.Symbols.OutputClause, false);
                if (outputClause != null)
                {
                    List<ParsedColumn> columns = new List<ParsedColumn>();
                    FindDependencyInOutput(outputClause, mainDependency, ref columns);
                    ArrangeColumns(columns);
                }
            }

            return result;
        }

        /// <summary>
        /// Decides in rename processing whether a qualified call such as a.b(...) is a column
        /// reference. Unqualified names and names found as functions in metadata are not. Otherwise
        /// the name is cloned, shifted with MoveRight, and tried as a column in check-only mode.
        /// </summary>
        private bool IsColumnMethod(ObjectName name, out ParsedColumn column)
        {
            column = null;
            // A name without a schema part is always treated as a function.
            if (String.IsNullOrEmpty(name.SchemaName))
                return false;

            // A metadata function with this exact name keeps the call a function.
            var func = m_source.FindObject(name, SqlTypes.Function);

            if (func != null)
                return false;

            // The clone keeps the original ObjectName unchanged for the source built by the
            // caller.
            var candidate = name.Clone();
            candidate.MoveRight();
            column = new ParsedColumn(candidate, m_source);
            column.IsSourceColumn = false;

            // Check-only mode places nothing and raises no event. The caller adds the column to
            // its list for later arranging.
            return TryArrangeColumn(column, GetDataSourcesForArrangeColumn(column), true);
        }

        #endregion
    }
}
