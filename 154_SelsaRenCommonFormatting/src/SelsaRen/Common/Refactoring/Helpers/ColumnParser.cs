/*
 * Resolves column references in a parsed SQL statement tree to the data sources they come from,
 * such as named objects, aliases, CTEs, derived tables and table variables, and reports each
 * binding through ProcessColumnEvent. ProcessColumns dispatches on the root statement kind to the
 * FindDependencyIn walkers. These descend the token tree, collect data sources and ParsedColumn
 * candidates, and call ArrangeColumns once the sources in scope are registered. Scope is kept in
 * m_collector, one list of sources per nesting level tied to m_selectLevel: each walker that opens
 * a level raises the level and calls AddLevel on entry, and removes the level on exit, so FROM
 * must be walked before the clauses that refer to it. TryArrangeColumn picks a source for each
 * column by DELETED/INSERTED prefix, then star expansion, then alias, then object name, with
 * m_minLevel narrowing which levels are searched.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring;

namespace SelsaRen.Common.Refactoring.Helpers
{
    /// <summary>
    /// Instances carry scope state from call to call. The walkers that open a nesting level also
    /// close it. CTE sources gathered by FindDataSourceInWithStatement and the prefix-source stack
    /// change only through their own methods, so a reused instance keeps earlier CTEs and prefix
    /// sources visible to later statements.
    /// </summary>
    internal class ColumnParser
    {
        private const string ACTION_COLUMN_NAME = "$ACTION";
        internal const SqlTypes COLUMN_PARENT_TYPE = SqlTypes.SynonymObjects;
        /// <summary>
        /// DELETED and INSERTED are matched ignoring case and only as one-part names. Wherever they
        /// appear they stand for the data source on top of the prefix-source stack, or for the main
        /// target in OUTPUT clauses.
        /// </summary>
        private const string DELETED_DATASOURCE = "DELETED";
        private const string INSERTED_DATASOURCE = "INSERTED";

        /// <summary>
        /// Case-insensitive invariant-culture comparer shared by the two static name lists.
        /// List.BinarySearch only finds entries correctly when the list is sorted with this same
        /// comparer, so any entries put in these lists must keep that order.
        /// </summary>
        private static readonly StringComparer s_caseInsensitiveComparer =
            StringComparer.Create(CultureInfo.InvariantCulture, true);

        /// <summary>
        /// Names that IsInternalVariable looks up. TryArrangeColumn uppercases a column name with
        /// the invariant culture before the lookup and gives up on the column on a hit.
        /// </summary>
        private static readonly List<string> s_internalVariable = new List<string>();

        /// <summary>
        /// Names that IsTableHint looks up. IsTableHintList uses it to tell a parenthesised
        /// table-hint list from function arguments or a column list.
        /// </summary>
        private static readonly List<string> s_tableHints = new List<string>();

        /// <summary>
        /// Scope stack of data sources, one entry per nesting level. The key is the 1-based level
        /// number given when AddLevel appended the entry, and a source whose Level is n lives at
        /// index n - 1. Walkers that raise m_selectLevel call AddLevel on entry and RemoveLevel on
        /// exit, so the entry count tracks the nesting depth.
        /// </summary>
        private readonly List<KeyValuePair<int, List<DataSource>>> m_collector =
            new List<KeyValuePair<int, List<DataSource>>>();

        /// <summary>
        /// Stack of prefix sources, with the last element as the current one. It supplies
        /// DELETED/INSERTED references, pseudo-table sources with those names, and the columns of
        /// sources whose column lists are empty. While it holds any entry, InitializeDataSource
        /// uses its checking variant.
        /// </summary>
        private readonly List<DataSource> m_colPrefixDataSources = new List<DataSource>();
        private readonly string m_defaultSchemaName;
        /// <summary>
        /// Stack whose top entry, when one is present, receives the alias of every aliased select
        /// item as a column name.
        /// </summary>
        private readonly Stack<DataSource> m_internalDependencies = new Stack<DataSource>();
        /// <summary>
        /// Stack of the lowest levels that column lookup may use. FindDependencyInFrom pushes one
        /// above the current select level, and UpMinUseLevel pushes a lower one around ON, pivot
        /// and unpivot clauses. Each push is undone with BreakMinUseLevel.
        /// </summary>
        private readonly List<int> m_minLevel = new List<int>();
        private readonly MetadataHelper m_source;
        /// <summary>
        /// CTE sources defined by WITH clauses, kept for the whole life of the instance.
        /// DetermineDataSources copies their columns into matching sources that have empty column
        /// lists, and ProcessWithDataSources swaps references to them for the CTE source itself.
        /// </summary>
        private readonly  DataSourceArray m_withStatementDataSources = new DataSourceArray();
        /// <summary>
        /// When set, AddColumn still binds and reports a column that the chosen source rejects, but
        /// does not add the column's name to that source.
        /// </summary>
        private bool m_processNotAllowedColumns;
        /// <summary>
        /// Statement root passed back to ProcessColumnEvent; it is set at the start of
        /// ProcessColumns.
        /// </summary>
        private NonterminalToken m_rootToken;
        /// <summary>
        /// Current SELECT nesting depth. It is 0 outside any statement, is raised on entry to a
        /// query expression, DELETE, UPDATE or MERGE, and is lowered on exit. New sources take it
        /// as their Level, and select-list alias columns take it as their SelectLevel.
        /// </summary>
        private long m_selectLevel;
        /// <summary>
        /// True while m_minLevel is empty; GetDataSourcesForArrangeColumn searches every level only
        /// in that state.
        /// </summary>
        private bool m_useAllLevel = true;

        /// <summary>
        /// ColumnParser constructor
        /// </summary>
        public ColumnParser(
            MetadataHelper source, IEnumerable<DataSource> additionalDataSources,
            string defaultSchemaName)
        {
            // Each extra source is pushed as a prefix source. The last one given becomes the
            // current target for DELETED/INSERTED and is the one GetLastColPrefixDataSource
            // returns.
            m_source = source;
            m_defaultSchemaName = defaultSchemaName;
            foreach (DataSource dataSource in additionalDataSources)
            {
                AddColPrefixDataSource(dataSource);
            }
        }

        /// <summary>
        /// Number of levels currently in m_collector, which is also the highest level number in
        /// use.
        /// </summary>
        internal int MaxLevel
        {
            get
            { 
                return m_collector.Count;
            }
        }
        
        /// <summary>
        /// Top of the m_minLevel stack, or 0 when nothing is pushed; UpMinUseLevel subtracts from
        /// it.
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

        /// <summary>
        /// Signature of the callback raised for each bound column. It receives the statement root,
        /// the column token, the column's ParentColumn text, its qualifier name and the data source
        /// it was bound to.
        /// </summary>
        public delegate void ProcessColumnDelegate(
            NonterminalToken statementToken, Token columnToken, string columnName, ObjectName parentName, DataSource ds);

        /// <summary>
        /// Optional subscriber; OnColumnProcess calls it only when it is set and the column carries
        /// a token.
        /// </summary>
        public ProcessColumnDelegate ProcessColumnEvent { get; set; }

        /// <summary>
        /// Write-only switch for m_processNotAllowedColumns.
        /// </summary>
        public bool ProcessNotAllowedColumns
        {
            set 
            { 
                m_processNotAllowedColumns = value; 
            }
        }

        /// <summary>
        /// Need when process rename to distinguish column names and
        /// column methods which possible schema columns
        /// </summary>
        internal bool RenameProcessing { get; set; }

        /// <summary>
        /// Pushes a prefix source. RemoveColPrefixDataSource pops the most recent one, so the two
        /// calls should be paired around the statement they apply to.
        /// </summary>
        internal void AddColPrefixDataSource(DataSource dependency)
        {
            m_colPrefixDataSources.Add(dependency);
        }

        /// <summary>
        /// Registers a source at the level it names, creating the first level when none exists.
        /// Example: with one level and a source at Level 3, PrivateAddDataSource grows the
        /// collector to three levels and adds the source at index 2.
        /// </summary>
        internal void AddDataSource(DataSource dependency)
        {
            if (m_collector.Count == 0)
            {
                AddLevel();
            }

            // A source with Level 0 maps to index -1, and PrivateAddDataSource drops it without
            // notice.
            PrivateAddDataSource((int)dependency.Level - 1, dependency);
        }

        /// <summary>
        /// Null input is ignored; each source goes to the level stored on it.
        /// </summary>
        internal void AddDataSources(IEnumerable<DataSource> dependencies)
        {
            if (dependencies != null)
            {
                foreach (DataSource dataSource in dependencies)
                {
                    AddDataSource(dataSource);
                }
            }
        }

        /// <summary>
        /// The new level's key is its 1-based position. Keys stay equal to index + 1 only because
        /// levels are added and removed at the end.
        /// </summary>
        internal void AddLevel()
        {
            m_collector.Add(new KeyValuePair<int, List<DataSource>>(m_collector.Count + 1, new List<DataSource>()));
        }

        /// <summary>
        /// Binds the column for real rather than only checking it. The result of TryArrangeColumn
        /// is discarded, so a column that finds no source simply stays without a Parent.
        /// </summary>
        internal void ArrangeColumn(ParsedColumn column, DataSourceArray dataSources)
        {
            TryArrangeColumn(column, dataSources, false);
        }

        /// <summary>
        /// Each column gets its own candidate set, chosen by GetDataSourcesForArrangeColumn from
        /// the scope in force at the time of the call. Columns must therefore be arranged while the
        /// sources they refer to are still registered.
        /// </summary>
        internal void ArrangeColumns(IEnumerable<ParsedColumn> columns)
        {
            foreach (ParsedColumn column in columns)
            {
                ArrangeColumn(column, GetDataSourcesForArrangeColumn(column));
            }
        }

        /// <summary>
        /// Pops one minimum level, and once the stack is empty every level becomes searchable
        /// again. On an empty stack nothing is popped and the all-levels flag is set.
        /// </summary>
        internal void BreakMinUseLevel()
        {
            if (m_minLevel.Count > 0)
            {
                m_minLevel.RemoveAt(m_minLevel.Count - 1);
            }

            if (m_minLevel.Count == 0)
            {
                m_useAllLevel = true;
            }
        }

        /// <summary>
        /// All registered sources, innermost level first.
        /// </summary>
        internal DataSourceArray GetAllDataSources()
        {
            return GetDataSourcesInLevels(1, m_collector.Count);
        }

        /// <summary>
        /// Only the sources of the innermost level.
        /// </summary>
        internal DataSourceArray GetDataSources()
        {
            return GetDataSourcesInLevels(m_collector.Count, m_collector.Count);
        }

        /// <summary>
        /// BinarySearch returns a non-negative index on a hit and a negative complement on a miss,
        /// so a result above -1 means the name was found.
        /// </summary>
        internal static bool IsInternalVariable(string name)
        {
            return s_internalVariable.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }

        internal static bool IsTableHint(string name)
        {
            return s_tableHints.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }

        /// <summary>
        /// Entry point for one statement tree. The root's grammar symbol picks the walker, and any
        /// other statement kind leaves the state untouched. The collected sources are not returned:
        /// results reach the caller through ProcessColumnEvent and through the column names added
        /// to data sources.
        /// </summary>
        internal void ProcessColumns(NonterminalToken root)
        {
            // Stored before walking, so every event raised during the walk carries this root.
            m_rootToken = root;

            var datasources = new DataSourceArray();
            var columns = new List<ParsedColumn>();

            switch (root.Symbol.Index)
            {
                case (int)SqlDefinition.QUERY_EXPRESSION_HASH:
                    datasources.AddRange(FindDependencyInQueryExpression(root, true, ref columns));
                    break;
                case (int)SqlDefinition.WITH_STMT_HASH:
                    datasources.AddRange(FindDataSourceInWithStatement(root, ref columns));
                    break;                
                case (int)SqlDefinition.DELETE_STATEMENT_HASH:                 
                    datasources.AddRange(FindDependencyInDelete(root));
                    break;
                case (int)SqlDefinition.UPDATE_STATEMENT_HASH:
                    datasources.AddRange(FindDependencyInUpdate(root));                    
                    break;
                case (int)SqlDefinition.MERGE_STATEMENT_HASH:
                    datasources.AddRange(FindDependencyInMerge(root));
                    break;
                case (int)SqlDefinition.INSERT_STATEMENT_HASH:
                    datasources.AddRange(FindDependencyInInsert(root));
                    break;
            }
        }

        /// <summary>
        /// Pops the current prefix source; does nothing when the stack is empty.
        /// </summary>
        internal void RemoveColPrefixDataSource()
        {
            if (m_colPrefixDataSources.Count > 0)
            {
                m_colPrefixDataSources.RemoveAt(m_colPrefixDataSources.Count - 1);
            }
        }

        /// <summary>
        /// Removes each source from the level its Level names, then trims trailing levels that
        /// became empty. Trimming happens only when the highest level touched is the top level, and
        /// at most maxLevel - minLevel + 1 times. Example: with four levels, removing the only
        /// sources of levels 3 and 4 leaves both empty, and two passes remove level 4 and then
        /// level 3.
        /// </summary>
        internal void RemoveDataSources(DataSourceArray dependencies)
        {
            // Starts at the top level so that any lower source lowers the minimum. An empty input
            // leaves maxLevel at 0, which matches MaxLevel only when no levels exist, and the loop
            // then does not run.
            int minLevel = MaxLevel;
            int maxLevel = 0;
            foreach (DataSource dependency in dependencies)
            {
                if (minLevel > dependency.Level)
                {
                    minLevel = (int) dependency.Level;
                }

                if (maxLevel < dependency.Level)
                {
                    maxLevel = (int) dependency.Level;
                }

                RemoveDataSource(dependency, (int) dependency.Level);
            }

            // Levels are 1-based; a source with Level 0 would otherwise start the trimming loop at
            // zero.
            if (minLevel < 1)
            {
                minLevel = 1;
            }

            if (maxLevel == MaxLevel)
            {
                for (int level = minLevel; level <= maxLevel; level++)
                {
                    if (m_collector[m_collector.Count - 1].Value.Count == 0)
                    {
                        RemoveLevel();
                    }
                }
            }
        }

        /// <summary>
        /// Drops the innermost level only.
        /// </summary>
        internal void RemoveLevel()
        {
            RemoveLevel(MaxLevel);
        }

        /// <summary>
        /// Removes the given level and every level above it; values out of range do nothing.
        /// Example: with four levels, RemoveLevel(2) runs the loop for index 4, 3 and 2, removing
        /// three entries and leaving level 1.
        /// </summary>
        internal void RemoveLevel(int level)
        {
            if (level > 0 && level <= m_collector.Count)
            {
                for (int index = m_collector.Count; index >= level; index--)
                {
                    m_collector.RemoveAt(m_collector.Count - 1);
                }
            }
        }

        /// <summary>
        /// Pushes a new lower bound for column lookup and turns off all-levels mode. Zero or
        /// negative values are ignored and push nothing.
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
        /// Widens lookup by pushing an earlier bound. With two or more entries it repeats the one
        /// below the top, so [2, 3] becomes [2, 3, 2]. With one entry it pushes the top minus
        /// count, so [3] with count 1 becomes [3, 2]. With no entries, 0 - count is not positive
        /// and nothing is pushed. Callers pair each call with BreakMinUseLevel.
        /// </summary>
        internal void UpMinUseLevel(int count)
        {
            if (m_minLevel.Count >= 2)
            {
                SetMinUseLevel(m_minLevel[m_minLevel.Count - 2]);
                return;
            }

            SetMinUseLevel(MinUseLevel - count);
        }

        /// <summary>
        /// Binds a column to a source: it sets Parent, raises the event and records the column name
        /// on the source. If the source rejects the column but not-allowed columns are being
        /// processed, the column is bound and reported without recording its name. Returns false
        /// only when neither case applies.
        /// </summary>
        private bool AddColumn(DataSource dependency, ParsedColumn column)
        {
            if (ValidAddColumn(dependency, column))
            {
                column.Parent = dependency;
                OnColumnProcess(column, dependency);
                dependency.AddColumn(column.ColumnName);
                return true;
            }

            if (m_processNotAllowedColumns)
            {
                column.Parent = dependency;
                OnColumnProcess(column, dependency);
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the column is qualified by a bare one-part name that the source has as an
        /// alias, for example t.id against a source aliased t. Any schema, database or server part,
        /// a missing column name, or a source without aliases makes the test fail.
        /// </summary>
        private static bool AllowColumnByAlias(DataSource dependency, ParsedColumn column)
        {
            return dependency.Aliases.Count > 0 && !string.IsNullOrEmpty(column.ColumnName) &&
                    column.ParentName != null && string.IsNullOrEmpty(column.ParentName.ServerName) &&
                    string.IsNullOrEmpty(column.ParentName.DatabaseName) && 
                    string.IsNullOrEmpty(column.ParentName.SchemaName) && dependency.HasAlias(column.ParentName.Name);
        }

        /// <summary>
        /// Qualifier parts that the column leaves empty act as wildcards, and each part it gives
        /// must equal the source's part under the metadata's string comparison. An unqualified
        /// column matches every source. Example: dbo.Orders.id matches a source db1.dbo.Orders
        /// because name and schema agree and the column gives no database or server part.
        /// </summary>
        private bool AllowColumnByObject(ObjectName dependency, ParsedColumn column)
        {
            if (column.ParentName == null)
            {
                return true;
            }

            if (string.IsNullOrEmpty(column.ParentName.Name) ||  
                m_source.EqualsString(dependency.Name, column.ParentName.Name))
            {
                if (string.IsNullOrEmpty(column.ParentName.SchemaName) || 
                    m_source.EqualsString(dependency.SchemaName, column.ParentName.SchemaName))
                {
                    if (string.IsNullOrEmpty(column.ParentName.DatabaseName) || 
                        m_source.EqualsString(dependency.DatabaseName, column.ParentName.DatabaseName))
                    {
                        if (string.IsNullOrEmpty(column.ParentName.ServerName) || 
                            m_source.EqualsString(dependency.ServerName, column.ParentName.ServerName))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Chooses among the sources that matched by object name. With none it fails, and with one
        /// it binds the column to it or, in check mode, only tests it. With several, an exact name
        /// match is tried first; if that finds none or more than one,
        /// ArrangeColumnToSomeDataSourceByObject narrows the list by AllowColumn and by level.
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
                {
                    return ValidAddColumn(allowedDataSourceByObject[0], column);
                }
                return AddColumn(allowedDataSourceByObject[0], column);
            }
            if (!ArrangeColumnPreciselyByObjectName(column, allowedDataSourceByObject, onlyCheck))
            {
                return ArrangeColumnToSomeDataSourceByObject(column, allowedDataSourceByObject, onlyCheck);
            }
            return false;
        }

        /// <summary>
        /// Handles DELETED.col and INSERTED.col with no further qualifier by binding them to the
        /// current prefix source. It reports success whenever such a source exists, even in check
        /// mode and even if AddColumn refused the column, so alias and object matching are skipped
        /// for these names.
        /// </summary>
        private bool ArrangeColumnByPrefix(ParsedColumn column, bool onlyCheck)
        {
            if (column.ParentName != null && IsPrefixColumn(column.ParentName.Name) &&
                string.IsNullOrEmpty(column.ParentName.ServerName) && 
                string.IsNullOrEmpty(column.ParentName.DatabaseName) &&
                string.IsNullOrEmpty(column.ParentName.SchemaName))
            {
                DataSource dependency = GetLastColPrefixDataSource();
                if (dependency != null)
                {
                    if (!onlyCheck)
                    {
                        AddColumn(dependency, column);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks for the single source whose name equals the column's qualifier. A second match
        /// makes the result ambiguous and nothing is bound. No qualifier or no match also returns
        /// false, so the caller can fall back.
        /// </summary>
        private bool ArrangeColumnPreciselyByObjectName(ParsedColumn column, DataSourceArray allowedDataSourceByObject, bool onlyCheck)
        {
            if (column.ParentName == null)
            {
                return false;
            }

            DataSource dependencyByName = null;
            foreach (DataSource dependency in allowedDataSourceByObject)
            {
                if (column.ParentName.Equals(dependency))
                {
                    if (dependencyByName != null)
                    {
                        return false;
                    }

                    dependencyByName = dependency;
                }
            }

            if (dependencyByName != null)
            {
                if (onlyCheck)
                {
                    return true;
                }

                AddColumn(dependencyByName, column);
            }

            return dependencyByName != null;
        }

        /// <summary>
        /// Resolves a column whose qualifier matched several aliases. If all candidates are equal
        /// objects, the first one is used. Otherwise candidates whose AllowColumn rejects the
        /// column are removed from the caller's array. A single survivor is used, and several
        /// survivors leave the column unbound.
        /// </summary>
        private bool ArrangeColumnToSomeDataSourceByAlias(ParsedColumn column, ref DataSourceArray allowedDataSourceByAlias, bool onlyCheck)
        {
            // same objects
            if (EqualDependencies(allowedDataSourceByAlias))
            {
                if (onlyCheck)
                {
                    return ValidAddColumn(allowedDataSourceByAlias[0], column);
                }
                return AddColumn(allowedDataSourceByAlias[0], column);
            }

            // different objects
            var allowedDependencyByAliasWithoutDependencyChecking 
                = new DataSourceArray();

            // The index advances only when the current entry is kept, because RemoveAt shifts the
            // following entries down.
            int dependencyIndex = 0;
            while (dependencyIndex < allowedDataSourceByAlias.Count)
            {
                if (!allowedDataSourceByAlias[dependencyIndex].AllowColumn(column))
                {
                    allowedDataSourceByAlias.RemoveAt(dependencyIndex);
                    continue;
                }

                allowedDependencyByAliasWithoutDependencyChecking.Add(
                    allowedDataSourceByAlias[dependencyIndex]);
                dependencyIndex++;
            }

            if (allowedDataSourceByAlias.Count == 1)
            {
                if (onlyCheck)
                {
                    return ValidAddColumn(allowedDataSourceByAlias[0], column);
                }
                return AddColumn(allowedDataSourceByAlias[0], column);
            }

            if (allowedDataSourceByAlias.Count > 1
                && allowedDependencyByAliasWithoutDependencyChecking.Count == 1)
            {
                if (onlyCheck)
                {
                    return ValidAddColumn(allowedDependencyByAliasWithoutDependencyChecking[0], column);
                }
                return AddColumn(allowedDependencyByAliasWithoutDependencyChecking[0], column);
            }

            return false;
        }

        /// <summary>
        /// Narrows object-name matches. Sources whose AllowColumn rejects the column are removed
        /// from the passed array, and a single survivor is used. Among several survivors, the
        /// source at the single highest Level wins, which is the most deeply nested scope.
        /// </summary>
        private bool ArrangeColumnToSomeDataSourceByObject(ParsedColumn column, DataSourceArray allowedDataSourceByObject, bool onlyCheck)
        {            
            var allowedDataSourceByObjectWithoutDependencyChecking = new DataSourceArray();

            int dependencyIndex = 0;
            while (dependencyIndex < allowedDataSourceByObject.Count)
            {
                if (!allowedDataSourceByObject[dependencyIndex].AllowColumn(column))
                {
                    allowedDataSourceByObject.RemoveAt(dependencyIndex);
                    continue;
                }

                allowedDataSourceByObjectWithoutDependencyChecking.Add(
                    allowedDataSourceByObject[dependencyIndex]);
                dependencyIndex++;
            }

            if (allowedDataSourceByObject.Count == 1)
            {
                if (onlyCheck)
                {
                    return ValidAddColumn(allowedDataSourceByObject[0], column);
                }
                return AddColumn(allowedDataSourceByObject[0], column);
            }

            if (allowedDataSourceByObject.Count > 1)
            {
                if (allowedDataSourceByObjectWithoutDependencyChecking.Count == 1)
                {
                    if (onlyCheck)
                    {
                        return ValidAddColumn(allowedDataSourceByObjectWithoutDependencyChecking[0], column);
                    }
                    return AddColumn(allowedDataSourceByObjectWithoutDependencyChecking[0], column);
                }

                if (allowedDataSourceByObjectWithoutDependencyChecking.Count > 1)
                {
                    // Finds the deepest level while counting other survivors that tie with the
                    // current best; a strictly deeper source resets the count. Example: levels 2,
                    // 2, 3 give a tie count of 1 after the second entry, which the third entry
                    // resets to 0, so the level 3 source wins. Levels 1, 2, 2 end with a count of
                    // 1 and nothing is bound.
                    DataSource dependency = allowedDataSourceByObjectWithoutDependencyChecking[0];
                    int sameDependenciesOnLevel = 0;
                    for (int i = 1; i < allowedDataSourceByObjectWithoutDependencyChecking.Count; i++)
                    {
                        DataSource dep = allowedDataSourceByObjectWithoutDependencyChecking[i];
                        if (dependency.Level < dep.Level)
                        {
                            dependency = dep;
                            sameDependenciesOnLevel = 0;
                            continue;
                        }

                        if (dependency.Level == dep.Level)
                        {
                            sameDependenciesOnLevel++;
                        }
                    }

                    if (sameDependenciesOnLevel == 0)
                    {
                        if (onlyCheck)
                        {
                            return ValidAddColumn(dependency, column);
                        }
                        return AddColumn(dependency, column);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// An unqualified * takes its parent from the candidate sources through
        /// FillParentFromSources and is reported with whatever Parent that sets. Qualified stars
        /// such as t.* fall through to alias and object matching.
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
        /// Copies the output columns of a derived table or CTE body into its alias source and gives
        /// those columns the alias source as their parent. Only columns marked IsSourceColumn take
        /// part, unless doDataSourceColumn first marks every column, as for an explicit CTE column
        /// list. A * copies every column of its current Parent.
        /// </summary>
        private static void CopyColumnsToAliasSource(
            DataSource aliasDependency, IEnumerable<ParsedColumn> tempColumns, bool doDataSourceColumn)
        {
            foreach (ParsedColumn column in tempColumns)
            {
                if (doDataSourceColumn)
                {
                    column.IsSourceColumn = true;
                }

                if (column.IsSourceColumn)
                {
                    // The first source column with no name ends the whole copy, so columns after
                    // it are neither copied nor given the alias source as parent.
                    if (column.ColumnName == null)
                    {
                        return;
                    }

                    if (column.ColumnName.Equals("*"))
                    {
                        if (column.Parent != null)
                        {
                            aliasDependency.Columns.AddRange(column.Parent.Columns.Data);
                        }
                    }
                    else
                    {
                        aliasDependency.AddColumn(column.ColumnName);
                    }

                    column.Parent = aliasDependency;
                }
            }
        }

        /// <summary>
        /// Splits the candidate sources into alias matches and object-name matches; a source that
        /// matches by alias is not also tested by object. Before that, for non-star columns, any
        /// candidate named plainly DELETED or INSERTED is replaced in the array by a clone of the
        /// current prefix source that also carries the pseudo-table's aliases.
        /// </summary>
        private void CreateAllowedDataSources(ParsedColumn column, DataSourceArray dataSources, out DataSourceArray allowedDataSourcesByAlias, out DataSourceArray allowedDataSourcesByObject)
        {
            allowedDataSourcesByAlias = new DataSourceArray();
            allowedDataSourcesByObject = new DataSourceArray();

            if (!column.ColumnName.Equals("*"))
            {
                for (int dependenciesIndex = 0; dependenciesIndex < dataSources.Count; dependenciesIndex++)
                {
                    DataSource dataSource = dataSources[dependenciesIndex];
                    if (EqualsBySingleName(dataSource, DELETED_DATASOURCE) || 
                        EqualsBySingleName(dataSource, INSERTED_DATASOURCE))
                    {
                        DataSource colPrefixDataSource = GetLastColPrefixDataSource();
                        if (colPrefixDataSource != null)
                        {
                            // Only the slot in the passed array changes; when the array came from
                            // GetDataSourcesInLevels, the levels in m_collector keep the original
                            // source.
                            dataSources[dependenciesIndex] = colPrefixDataSource.Clone();
                            dataSources[dependenciesIndex].Aliases.AddRange(dataSource.Aliases);
                        }
                    }
                }
            }

            foreach (DataSource dependency in dataSources)
            {
                if (AllowColumnByAlias(dependency, column))
                {                    
                    allowedDataSourcesByAlias.Add(dependency);
                    continue;
                }

                if (AllowColumnByObject(dependency, column))
                {
                    allowedDataSourcesByObject.Add(dependency);
                }
            }
        }

        /// <summary>
        /// Builds a column for a name in a CTE column list and stamps it with the current select
        /// level.
        /// </summary>
        private ParsedColumn CreateParsedColumnFromObjectToken(Token objNameToken)
        {            
            return new ParsedColumn(objNameToken, m_source)
                {
                    SelectLevel = m_selectLevel
            };
        }

        /// <summary>
        /// Fills sources that have no columns yet, in place. CTE sources are consulted first,
        /// matching by equality or by the CTE having the source's name as an alias. Prefix sources
        /// are consulted the same way only if the source is still empty. Every match adds its
        /// columns, so two matching CTEs both contribute.
        /// </summary>
        private void DetermineDataSources(DataSourceArray dataSources)
        {
            for (int index = 0; index < dataSources.Count; index++)
            {
                DataSource dataSource = dataSources[index];
                if (dataSource.Columns.Data.Count == 0)
                {
                    //from with statement
                    foreach (DataSource withStatementdataSource in m_withStatementDataSources)
                    {
                        if (dataSource.Equals(withStatementdataSource) ||
                            withStatementdataSource.HasAlias(dataSource.Name))
                        {
                            dataSource.Columns.AddRange(withStatementdataSource.Columns.Data);
                        }
                    }
                }

                if (dataSource.Columns.Data.Count == 0)
                {
                    //from with DELETED, INSERTED definition
                    foreach (DataSource colPrefixDataSource in m_colPrefixDataSources)
                    {
                        if (dataSource.Equals(colPrefixDataSource) ||
                            colPrefixDataSource.HasAlias(dataSource.Name))
                        {
                            dataSource.Columns.AddRange(colPrefixDataSource.Columns.Data);
                        }
                    }
                }
            }
        }        

        /// <summary>
        /// True when every entry equals the first. An empty array counts as equal, but the only
        /// caller passes two or more entries.
        /// </summary>
        private static bool EqualDependencies(DataSourceArray dependencies)
        {
            foreach (DataSource dependency in dependencies)
            {
                if (!dependencies[0].Equals(dependency))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True for a one-part name equal to the given text, ignoring case; any schema, database or
        /// server part makes it false.
        /// </summary>
        private static bool EqualsBySingleName(ObjectName obj, string name)
        {
            return string.Equals(obj.Name, name, StringComparison.OrdinalIgnoreCase) &&
                string.IsNullOrEmpty(obj.SchemaName) && string.IsNullOrEmpty(obj.DatabaseName) &&
                    string.IsNullOrEmpty(obj.ServerName);
        }

        /// <summary>
        /// Every full object name under the node becomes a data source, in tree order.
        /// </summary>
        private DataSourceArray FindAllObjectName(NonterminalToken root)
        {
            var ids = new List<int> { (int)SqlDefinition.FULL_OBJECT_NAME_HASH };
            var dependencies = new DataSourceArray();
            foreach (Token token in ParsedTreeHelper.FindTokens(
                root, ids, null, ids))
            {
                dependencies.Add(new DataSource(token, m_source));
            }

            return dependencies;
        }

        /// <summary>
        /// Finds the source that a DML target refers to. The target is first resolved against
        /// metadata. A source equal to it is taken and has its Level set to currentLevel.
        /// Otherwise, when the target is a one-part name, a source already at currentLevel that has
        /// that name as an alias is taken; so in DELETE t FROM Orders t, the target t maps to
        /// Orders. Returns null when nothing matches.
        /// </summary>
        private DataSource FindByAlias(IEnumerable<DataSource> dataSources, DataSource alias, long currentLevel)
        {
            InitializeDataSource(alias);
            bool onlyAlias = string.IsNullOrEmpty(alias.SchemaName) && string.IsNullOrEmpty(alias.DatabaseName)
                             && string.IsNullOrEmpty(alias.ServerName);
            foreach (DataSource dependency in dataSources)
            {
                // Sources are tried in order, and the first one that matches by either test is
                // returned.
                if (dependency.Equals(alias))
                {
                    dependency.Level = currentLevel;
                    return dependency;
                }

                if (onlyAlias && dependency.Level == currentLevel)
                {
                    foreach (string name in dependency.Aliases)
                    {
                        if (m_source.EqualsString(alias.Name, name))
                        {
                            return dependency;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a pseudo source for a CHANGETABLE call. Its name is generated, and its alias
        /// comes from the correlation clause. It gets columns only when the function's object name
        /// resolves to a table: change-tracking columns plus the table's primary-key columns.
        /// Otherwise the result is empty.
        /// </summary>
        private IEnumerable<DataSource> FindDataSourceInChangeTableFunctions(NonterminalToken root)
        {
            DataSourceArray result = new DataSourceArray();

            DataSource ds = new DataSource(
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "CHANGETABLE", "CHANGETABLE".GetHashCode()),
                true, m_source);

            bool needCheckColumn = false;
            DataSource resultDS = null;
            NonterminalToken functionRoot = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                (int)SqlDefinition.CHAGETABLE_HASH, false);
            if (functionRoot != null)
            {
                // Scans only the direct children of the function node. The last NULL or DELETE
                // literal seen decides between the five-column and two-column sets, and the last
                // object name seen is the tracked table.
                for (int index = 0; index < functionRoot.Tokens.Length; index++)
                {
                    Token token = functionRoot.Tokens[index];
                    switch (token.Symbol.Index)
                    {
                        case (int)SqlDefinition.NULL_HASH:
                            needCheckColumn = true;
                            continue;
                        case (int)SqlDefinition.DELETE_LITERAL_HASH:
                            needCheckColumn = false;
                            continue;
                        case (int)SqlDefinition.FULL_OBJECT_NAME_HASH:
                            resultDS = new DataSource(token, m_source);
                            continue;
                    }
                }
            }

            NonterminalToken aliasRoot 
                = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlDefinition.CORRELATION_CLAUSE_HASH, false);
            if (aliasRoot != null)
            {
                ds.AddAlias(GetAliasString(aliasRoot));
            }

            if (resultDS != null && resultDS.ObjRef != null
                && resultDS.ObjRef.ObjectType == SqlTypes.Table)
            {
                if (needCheckColumn)
                {
                    ds.AddColumn("SYS_CHANGE_VERSION");
                    ds.AddColumn("SYS_CHANGE_CREATION_VERSION");
                    ds.AddColumn("SYS_CHANGE_OPERATION");
                    ds.AddColumn("SYS_CHANGE_COLUMNS");
                    ds.AddColumn("SYS_CHANGE_CONTEXT");
                }
                else
                {
                    ds.AddColumn("SYS_CHANGE_VERSION");
                    ds.AddColumn("SYS_CHANGE_CONTEXT");
                }
                // Primary-key columns are read from the resolved table's metadata.
                ds.Columns.AddRange(GetPrimaryKeyColumns(resultDS.ObjRef));
                result.Add(ds);
            }

            return result;
        }

        /// <summary>
        /// Handles WITH statements in two passes. Each CTE is parsed into an alias source and
        /// stored in m_withStatementDataSources before the main statement is walked, so later CTEs
        /// and the main statement can refer to earlier ones. The main statement is then either a
        /// query expression or an INSERT whose query follows the INTO or INSERT keyword.
        /// </summary>
        private IEnumerable<DataSource> FindDataSourceInWithStatement(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();
            NonterminalToken withClauseRoot
                = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlDefinition.WITH_TAG_HASH, false);
            List<int> ids;
            if (withClauseRoot != null)
            {
                // CTE is looked at first, the subsequent SELECT statement can reference it.
                ids = new List<int> { (int)SqlDefinition.COMMON_TABLE_HASH };
                foreach (NonterminalToken commonTableExpression 
                    in ParsedTreeHelper.FindTokens(withClauseRoot, ids,
                    null, ids))
                {
                    DataSource aliasDependency = ParseCommonTableExpression(commonTableExpression);
                    // Stored before the CTE body is walked, so the body can already see this
                    // source. At that point its columns are only those of the explicit column
                    // list, if there is one.
                    m_withStatementDataSources.Add(aliasDependency);
                    if (aliasDependency != null)
                    {
                        NonterminalToken cteRoot
                            = (NonterminalToken)ParsedTreeHelper.FindToken(commonTableExpression, 
                            (int)SqlDefinition.QUERY_EXPRESSION_HASH, false);

                        if (cteRoot != null)
                        {
                            var localColumns = new List<ParsedColumn>();
                            // The body is walked at a nested level with arrangement on, which
                            // binds its columns. The columns it collects stay local and only feed
                            // the alias source below.
                            FindDependencyInQueryExpression(cteRoot, true, ref localColumns);
                            // An explicit column list wins; otherwise the output columns of the
                            // body's select items become the CTE's columns.
                            if (aliasDependency.Columns.Count == 0)
                            {
                                CopyColumnsToAliasSource(aliasDependency, localColumns, false);
                            }
                        }
                    }
                }
            }

            withClauseRoot = (NonterminalToken)ParsedTreeHelper.FindToken(root, 
                (int)SqlDefinition.WITH_CONTENT_HASH, false);
            if (withClauseRoot != null)
            {
                NonterminalToken withClauseRootDataSources
                    = (NonterminalToken)ParsedTreeHelper.FindToken(
                    withClauseRoot, (int)SqlDefinition.QUERY_EXPRESSION_HASH, false);
                if (withClauseRootDataSources != null)
                {
                    dependencies.AddRange(
                        FindDependencyInQueryExpression(withClauseRootDataSources, true, ref columns));
                }
                else
                {
                    // DELETE and INSERT can have the data sources defined
                    withClauseRootDataSources = (NonterminalToken)ParsedTreeHelper.
                        FindToken(withClauseRoot, (int)SqlDefinition.INSERT_STATEMENT_HASH, false);
                    if (withClauseRootDataSources != null)
                    {
                        int[] terminalHashs = new int[2] { (int)SqlDefinition.INTO_HASH, (int)SqlDefinition.INSERT_LITERAL_HASH };

                        withClauseRootDataSources = withClauseRootDataSources.FindToken(
                            new int[] { (int)SqlDefinition.QUERY_EXPRESSION_HASH }, terminalHashs, null) as NonterminalToken;

                        if (withClauseRootDataSources != null)
                        {
                            dependencies.AddRange(
                            FindDependencyInQueryExpression(withClauseRootDataSources, true, ref columns));
                        }
                    }
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Collects columns and sources from the expressions and search conditions inside a CASE,
        /// appending the columns it finds to the caller's list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInCaseFunction(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            var ids = new List<int>
                {
                    (int) SqlDefinition.EXPRESSION_HASH,
                    (int) SqlDefinition.SEARCH_CONDITION_HASH
                };

            var excludeId = new List<int>
                {
                    (int) SqlDefinition.WHEN_EXPRESSION_HASH,
                    (int) SqlDefinition.THEN_EXPRESSION_HASH,
                    (int) SqlDefinition.ELSE_EXPRESSION_HASH,
                    (int) SqlDefinition.INPUT_EXPRESSION_HASH
                };
            foreach (NonterminalToken nt in ParsedTreeHelper.FindTokens(root, ids, excludeId, ids))
            {
                switch (nt.Symbol.Index)
                {
                    case (int) SqlDefinition.EXPRESSION_HASH:
                        dependencies.AddRange(FindDependencyInExpression(
                            nt, true, false, false, ref columns));
                        break;
                    case (int) SqlDefinition.SEARCH_CONDITION_HASH:
                        dependencies.AddRange(FindDependencyInSearchCondition(nt, ref columns));
                        break;
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Only the first expression under CAST is walked.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInCastFunction(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            NonterminalToken exprRoot
                = (NonterminalToken) ParsedTreeHelper.FindToken(root, (int) SqlDefinition.EXPRESSION_HASH, false);
            if (exprRoot != null)
            {
                dependencies.AddRange(FindDependencyInExpression(
                    exprRoot, true, false, false, ref columns));                
            }

            return dependencies;
        }

        /// <summary>
        /// Every expression argument of CONVERT is walked, and its columns are appended to the
        /// caller's list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInConvertFunction(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            foreach (NonterminalToken nt in 
                ParsedTreeHelper.FindTokens(root, 
                (int)SqlDefinition.EXPRESSION_HASH, new List<int>(), null))
            {
                dependencies.AddRange(FindDependencyInExpression(
                    nt, true, false, false, ref columns));                                
            }

            return dependencies;
        }

        /// <summary>
        /// Walks a DELETE at a new level. With a FROM clause, the FROM sources are registered first
        /// and the target is matched to one of them by FindByAlias, or registered itself at the new
        /// level when nothing matches; the WHERE condition is then arranged against these sources.
        /// Without FROM, the first object name of the target becomes the main source but is not
        /// registered. OUTPUT columns qualified by DELETED or INSERTED bind to that main source.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInDelete(NonterminalToken deleteStatement)
        {            
            // The level number is kept so that the exit can remove exactly this level and anything
            // opened under it.
            long selectLevelCopy = ++m_selectLevel;
            AddLevel();

            DataSourceArray dependencies = new DataSourceArray();

            NonterminalToken tableHintRoot
                = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, (int)SqlDefinition.DML_TABLE_SOURCE_HASH, false);

            DataSource mainDependency = null;

            NonterminalToken dataSourcesRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                deleteStatement, (int)SqlDefinition.DML_FROM_CLAUSE_HASH, false);
            if (dataSourcesRoot != null)
            {
                var columns = new List<ParsedColumn>();
                dependencies.AddRange(FindDependencyInFrom(dataSourcesRoot));
                ArrangeColumns(columns);

                if (tableHintRoot != null)
                {
                    foreach (DataSource dependency in FindDependencyInTableDestination(tableHintRoot))
                    {
                        mainDependency = FindByAlias(dependencies, dependency, selectLevelCopy);
                        if (mainDependency != null)
                        {
                            break;
                        }
                        // The unmatched target takes this statement's level, so it is registered
                        // beside the FROM sources.
                        dependency.Level = selectLevelCopy;
                        mainDependency = dependency;
                        // The instance that Add returns is the one registered in the collector.
                        AddDataSource(dependencies.Add(dependency));
                        break;
                    }
                }

                columns = new List<ParsedColumn>();
                // The WHERE condition is looked up under the DML FROM clause node.
                FindDependencyInWhere(dataSourcesRoot, ref columns);
                ArrangeColumns(columns);
            }
            else
            {                
                if (tableHintRoot != null)
                {
                    foreach (DataSource dependency in FindAllObjectName(tableHintRoot))
                    {
                        dependencies.Add(dependency);
                        mainDependency = dependency;
                        break;
                    }
                }
            }

            NonterminalToken outputRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                deleteStatement,(int)SqlDefinition.OUTPUT_CLAUSE_HASH, false);
            if (outputRoot != null)
            { 
                var columns = new List<ParsedColumn>();
                FindDependencyInOutput(outputRoot, mainDependency, ref columns);
                ArrangeColumns(columns);
            }

            // Exit mirrors entry: the select level goes back down, and RemoveLevel drops this
            // level along with any deeper one still open.
            --m_selectLevel;
            RemoveLevel((int)selectLevelCopy);
            return dependencies;
        }
        

        /// <summary>
        /// Core walker for one expression. Object names become data sources when isDataSource is
        /// set, as for a FROM item; otherwise they become columns appended to the shared list.
        /// Subqueries and function forms recurse into their own walkers. The returned array holds
        /// only sources, and the columns reach the caller through the ref list.
        /// </summary>
        private DataSourceArray FindDependencyInExpression(
            NonterminalToken expressionToken, bool arrangeColumnInSelect, 
            bool isDataSource, bool isSourceColumn, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            var ids = new List<int>
                {
                    (int) SqlDefinition.FULL_OBJECT_NAME_HASH,
                    (int) SqlDefinition.QUERY_EXPRESSION_HASH,
                    (int) SqlDefinition.QUALIFICATE_FUNCTION_HASH,
                    (int) SqlDefinition.CASE_FUNCTION_HASH,
                    (int) SqlDefinition.ORACLE_CAST_MULTI_HASH,
                    (int) SqlDefinition.CAST_FUNCTION_HASH,
                    (int) SqlDefinition.ORACLE_CAST_FUNCTION_HASH,
                    (int) SqlDefinition.CONVERT_FUNCTION_HASH,
                    (int) SqlDefinition.CHANGETABLE_HASH,
                    (int) SqlDefinition.ORACLE_CONVERT_FUNCTION_HASH,
                    (int) SqlDefinition.PERCENTILE_CONT_HASH,
                    (int) SqlDefinition.PERCENTILE_DISC_HASH,
                    (int) SqlDefinition.PARSE_FUNCTION_HASH,
                    (int) SqlDefinition.IIF_FUNCTION_HASH
                };

            foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(expressionToken, ids, null, ids))
            {
                switch (token.Symbol.Index)
                {
                    case (int) SqlDefinition.FULL_OBJECT_NAME_HASH:
                        if (isDataSource)
                        {
                            var ds = new DataSource(token, m_source);
                            ds.Level = m_selectLevel;
                            dependencies.Add(ds);
                        }
                        else
                        {
                            var column = new ParsedColumn(token, m_source);
                            // Only top-level column references of a select item are marked as
                            // candidate output columns; a reference nested inside a function or
                            // operator is not marked.
                            column.IsSourceColumn = isSourceColumn && ParsedTreeHelper.IsTopColumn(token);
                            columns.Add(column);
                        }
                        break;
                    case (int) SqlDefinition.QUERY_EXPRESSION_HASH:                        
                        //get only available data sources in original query
                        dependencies.AddRange(FindDependencyInQueryExpression(token,
                            arrangeColumnInSelect, ref columns));
                        break;
                    case (int) SqlDefinition.QUALIFICATE_FUNCTION_HASH:
                        dependencies.AddRange(FindDependencyInQualifiedFunction(token, ref columns));
                        break;
                    case (int) SqlDefinition.CASE_FUNCTION_HASH:
                        dependencies.AddRange(FindDependencyInCaseFunction(token, ref columns));
                        break;
                    case (int) SqlDefinition.CAST_FUNCTION_HASH:
                        // CAST ( expression AS data_type [ (length) ] )
                        dependencies.AddRange(FindDependencyInCastFunction(token, ref columns));
                        break;
                    case (int) SqlDefinition.CONVERT_FUNCTION_HASH:
                    case (int) SqlDefinition.ORACLE_CONVERT_FUNCTION_HASH:
                        dependencies.AddRange(FindDependencyInConvertFunction(token, ref columns));
                        break;
                    case (int) SqlDefinition.CHANGETABLE_HASH:
                        dependencies.AddRange(FindDataSourceInChangeTableFunctions(token));
                        break;
                    case (int)SqlDefinition.PERCENTILE_CONT_HASH:
                    case (int)SqlDefinition.PERCENTILE_DISC_HASH:
                        dependencies.AddRange(FindDependencyInPercentileFunctions(token, ref columns));
                        break;

                    // SQL 2012
                    case (int)SqlDefinition.PARSE_FUNCTION_HASH:
                        dependencies.AddRange(FindDependencyInParseFunction(token, ref columns));
                        break;
                    case (int)SqlDefinition.IIF_FUNCTION_HASH:
                        dependencies.AddRange(FindDependencyInIfFunction(token, ref columns));
                        break;
                }
            }

            // Fallback for a FROM item with no object name. If the expression consists of exactly
            // one table-variable token, ignoring comments, that variable becomes a data source.
            // Example: @t yields a source named by its text, while @t + @u or any other terminal
            // yields nothing.
            if (isDataSource && dependencies.Count == 0)
            {
                // a single table variable may be used as a data source
                Token resultToken = null;
                TerminalToken firstToken = expressionToken.LeftmostTerminal;
                TerminalToken lastToken = expressionToken.RightmostTerminal;
                // Walks the terminals from leftmost to rightmost. The firstToken == lastToken
                // checks end the walk at the expression's last terminal, so terminals after the
                // expression are not visited.
                while (firstToken != null)
                {
                    if (firstToken is CommentToken)
                    {
                        if (firstToken == lastToken)
                        {
                            break;
                        }

                        firstToken = firstToken.NextTerminal;
                        continue;
                    }

                    switch (firstToken.Symbol.Index)
                    {
                        case (int)SqlDefinition.TABLE_LOCAL_VARIABLE_HASH:
                            if (resultToken != null)
                            {
                                // more than one variable is not a data source
                                return dependencies;
                            }
                            resultToken = firstToken;
                            break;
                        default:
                            return dependencies;
                    }

                    if (firstToken == lastToken)
                    {
                        break;
                    }

                    firstToken = firstToken.NextTerminal;
                }

                if (resultToken != null)
                {
                    var ds = new DataSource(resultToken.Text, true, m_source);
                    ds.Level = m_selectLevel;
                    dependencies.Add(ds);
                }
            }

            // In plain expression mode the source-column mark is cleared on every entry of the
            // list, including entries added by earlier calls that share the same list.
            if (!isDataSource && !isSourceColumn)
            {
                //ParsedColumn was added because it may be [table] case
                //need turn off marker IsSourceColumn
                foreach (ParsedColumn column in columns)
                {
                    column.IsSourceColumn = false;
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Walks each expression of an expression list, such as a PARTITION BY list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInExpressionList(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();
            var ids = new List<int> { (int)SqlDefinition.EXPRESSION_LIST_HASH };
            foreach (Token token in 
                ParsedTreeHelper.FindTokens(
                root, (int)SqlDefinition.EXPRESSION_HASH, ids, null))
            {
                dependencies.AddRange(FindDependencyInExpression(
                    (NonterminalToken)token, true, false,false, ref columns));
            }

            return dependencies;
        }

        /// <summary>
        /// Walks each expression in a function's argument list, appending columns to the caller's
        /// list.
        /// </summary>
        private DataSourceArray FindDependencyInExpressionParameters(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();
            var ids = new List<int> { (int)SqlDefinition.EXPRESSION_PARENTHESIS_LIST_HASH,
                (int)SqlDefinition.COLUMN_ALIAS_HASH };

            foreach (Token token in 
                ParsedTreeHelper.FindTokens(
                root, (int)SqlDefinition.EXPRESSION_HASH, ids, null))
            {
                dependencies.AddRange(FindDependencyInExpression(
                    (NonterminalToken)token, true, false, false, ref columns));
            }

            return dependencies;
        }

        /// <summary>
        /// Registers the sources of a FROM list. While the items are walked, the lowest searchable
        /// level is set one above the current select level, so columns inside a derived table in
        /// this FROM look only at deeper levels. The bound is popped before returning.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInFrom(NonterminalToken fromClause)
        {
            DataSourceArray dependencies = new DataSourceArray();
            // Example: at select level 1 this pushes 2, so columns arranged while the items are
            // walked look only at levels 2 and above.
            SetMinUseLevel((int)m_selectLevel + 1);
            NonterminalToken root 
                = (NonterminalToken)ParsedTreeHelper.FindToken(fromClause, (int)SqlDefinition.TABLE_SOURCE_LIST_HASH, false);
            var columns = new List<ParsedColumn>();
            if (root != null)
            {
                var ids = new List<int> { (int)SqlDefinition.TABLE_SOURCE_LIST_HASH };
                foreach (Token token in 
                    ParsedTreeHelper.FindTokens(
                    root, (int)SqlDefinition.TABLE_SOURCE_LIST_EXPRESSION_HASH, ids, null))
                {
                    dependencies.AddRange(
                        FindDependencyInTableSource((NonterminalToken)token));
                }
            }
            BreakMinUseLevel();
            ArrangeColumns(columns);
            return dependencies;
        }

        /// <summary>
        /// Walks each GROUP BY expression.
        /// </summary>
        private DataSourceArray FindDependencyInGroupBy(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();
            var ids = new List<int> { (int)SqlDefinition.EXPRESSION_HASH };

            foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(
                root, ids, null, ids))
            {
                dependencies.AddRange(FindDependencyInExpression(token, true, false, false, ref columns));
            }

            return dependencies;
        }

        /// <summary>
        /// Walks IIF: the condition as a search condition, and both value expressions from the
        /// parenthesised list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInIfFunction(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            // оператор BOOLEAN_EXP
            var booleanExprRoot = root.FindTokenNonRecursive((int)SqlDefinition.SEARCH_CONDITION_HASH) as NonterminalToken;
            if (booleanExprRoot != null)
            {
                dependencies.AddRange(FindDependencyInSearchCondition(
                    booleanExprRoot, ref columns));
            }

            // операторы value_expression1, value_expression2
            var valueExprRoot = root.FindTokenNonRecursive((int)SqlDefinition.EXPRESSION_PARENTHESIS_LIST_HASH) as NonterminalToken;
            if (valueExprRoot != null)
            {
                foreach (NonterminalToken token in 
                    valueExprRoot.FindTokens(new int[] { (int)SqlDefinition.EXPRESSION_HASH }, null,
                    new int[] { (int)SqlDefinition.EXPRESSION_HASH }))
                {
                    dependencies.AddRange(FindDependencyInExpression(
                        token, true, false, false, ref columns));
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Walks an INSERT without opening a level. The destination becomes the target source, and
        /// each name in the insert column list is bound to it directly with AddColumn rather than
        /// through arrangement. OUTPUT columns are looked for under the INTO part, and INSERTED and
        /// DELETED references there bind to the target.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInInsert(NonterminalToken insertStatement)
        {
            DataSourceArray dependencies = new DataSourceArray();

            NonterminalToken destinationRoot =
                (NonterminalToken)ParsedTreeHelper.FindToken(insertStatement, (int)SqlDefinition.DML_TABLE_SOURCE_HASH, false);

            DataSource dependency = null;
            if (destinationRoot != null)
            {
                // FindDependencyInTableDestination returns at most one source, so the loop keeps
                // that one as the target.
                foreach (DataSource dependencyByDestination in FindDependencyInTableDestination(destinationRoot))
                {
                    dependencies.Add(dependencyByDestination);
                    dependency = dependencyByDestination;
                }
            }

            var ids = new List<int>
                {
                    (int) SqlDefinition.INTO_HASH,
                    (int) SqlDefinition.INSERT_LIST_USING_COLUMN_LIST_HASH,
                };

            foreach (Token token in 
                ParsedTreeHelper.FindTokens(
                insertStatement, (int)SqlDefinition.INSERT_PARAMETERS_HASH, ids, null))
            {
                var idsInsert = new List<int> { (int)SqlDefinition.FULL_OBJECT_NAME_HASH };
                foreach (Token parameterToken in ParsedTreeHelper.FindTokens(
                    token.AsNonterminal, idsInsert, null, idsInsert))
                {
                    // The target is not looked up in any level, so the column binds even though
                    // nothing was registered.
                    AddColumn(dependency, new ParsedColumn(parameterToken, m_source));
                }
            }

            NonterminalToken outputRoot
                = (NonterminalToken) ParsedTreeHelper.FindToken(
                insertStatement, (int) SqlDefinition.INTO_HASH, false);

            if (outputRoot != null)
            {
                NonterminalToken outputClauseRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                    outputRoot, (int)SqlDefinition.OUTPUT_CLAUSE_HASH, false);
                if (outputClauseRoot != null)
                {
                    var columns = new List<ParsedColumn>();
                    FindDependencyInOutput(outputClauseRoot, dependency, ref columns);
                    ArrangeColumns(columns);
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Walks a MERGE at a new level. The target is registered first, either as the named object
        /// or, when only an alias exists, as a pseudo alias source. The source table, the ON
        /// condition, each WHEN clause and OUTPUT are then processed in that order, so every clause
        /// sees both target and source.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInMerge(NonterminalToken root)
        {
            DataSourceArray dependencies = new DataSourceArray();

            // set SELECT level by one
            long currentLevel = ++m_selectLevel;
            // create internal dependency collector
            AddLevel();
            // find target object before source
            NonterminalToken tableSourceNonterminal
                = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                (int)SqlDefinition.MERGE_TARGET_HASH, false);

            // Stays null when the MERGE has no target clause. In that case the INSERT branch below
            // skips its column list, and the SET and OUTPUT handling receive null.
            DataSource targetDependency = null;
            if (tableSourceNonterminal != null)
            {
                Token tableSourceToken = ParsedTreeHelper.FindToken(tableSourceNonterminal,
                    (int)SqlDefinition.UPDATE_VALUE_HASH, false);
                if (tableSourceToken != null)
                {
                    targetDependency = new DataSource(tableSourceToken, m_source);
                    targetDependency.Level = currentLevel;
                }

                NonterminalToken dependencyByAliasRoot
                    = (NonterminalToken)ParsedTreeHelper.FindToken(tableSourceNonterminal,
                    (int)SqlDefinition.CORRELATION_CLAUSE_HASH, false);

                if (dependencyByAliasRoot != null)
                {
                    string alias = GetAliasString(dependencyByAliasRoot);
                    // With an alias but no name token, a pseudo source built from the alias stands
                    // in for the target.
                    if (targetDependency == null)
                    {
                        targetDependency = GetInternalDependencyByAlias(dependencyByAliasRoot);
                        targetDependency.Level = currentLevel;
                    }

                    targetDependency.AddAlias(alias);
                }

                targetDependency = dependencies.Add(targetDependency);
                AddDataSource(targetDependency);
            }

            List<ParsedColumn> columns = new List<ParsedColumn>();
            tableSourceNonterminal =
                (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlDefinition.TABLE_SOURCE_LIST_EXPRESSION_HASH, false);

            // The source table registers its own sources in the collector; the array it returns is
            // not kept.
            FindDependencyInTableSource(tableSourceNonterminal);
            ArrangeColumns(columns);

            tableSourceNonterminal =
                (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlDefinition.SEARCH_CONDITION_HASH, false);

            if (tableSourceNonterminal != null)
            {
                columns = new List<ParsedColumn>();
                FindDependencyInSearchCondition(tableSourceNonterminal, ref columns);
                ArrangeColumns(columns);
            }

            tableSourceNonterminal =
                (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlDefinition.MATCHED_CLAUSE_HASH, false);

            if (tableSourceNonterminal != null)
            {
                List<int> ids = new List<int> { (int)SqlDefinition.MERGE_WHEN_CLAUSE_HASH };
                List<int> excludeIds = new List<int> { (int)SqlDefinition.MATCHED_CLAUSE_HASH };
                foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(
                    tableSourceNonterminal, ids, excludeIds, null))
                {
                    // Only the direct children of each WHEN clause are examined. A search
                    // condition is arranged as its extra condition, a SET clause updates target
                    // columns, and an insert rule lists target columns.
                    for (int index = 0; index < token.Tokens.Length; index++)
                    {
                        var neterminal = token.Tokens[index] as NonterminalToken;
                        if (neterminal == null)
                        {
                            continue;
                        }

                        switch (token.Tokens[index].Symbol.Index)
                        {
                            case (int)SqlDefinition.SEARCH_CONDITION_HASH:
                                columns = new List<ParsedColumn>();
                                FindDependencyInSearchCondition(
                                    neterminal, ref columns);
                                ArrangeColumns(columns);
                                break;
                            case (int)SqlDefinition.SET_CLAUSE_HASH:
                                NonterminalToken insertClauseToken
                                    = (NonterminalToken)ParsedTreeHelper.FindToken(
                                    neterminal, (int)SqlDefinition.UPDATE_SET_ITEM_LIST_HASH, false);
                                if (insertClauseToken != null)
                                {
                                    columns = new List<ParsedColumn>();
                                    FindDependencyInUpdateSetList(
                                        insertClauseToken, targetDependency, ref columns);
                                    ArrangeColumns(columns);
                                }
                                break;
                            case (int)SqlDefinition.INSERT_RULE_HASH:
                                // Insert column names are bound straight to the target with
                                // AddColumn.
                                Token insertRow =
                                    ParsedTreeHelper.FindToken(
                                    neterminal, (int)SqlDefinition.OBJECT_NAME_LIST_HASH, false);
                                if (insertRow != null && targetDependency != null)
                                {
                                    var insertIds = new List<int> { (int)SqlDefinition.FULL_OBJECT_NAME_HASH };
                                    foreach (Token insertToken in ParsedTreeHelper.FindTokens(
                                        insertRow.AsNonterminal, insertIds, null, insertIds))
                                    {
                                        AddColumn(targetDependency, new ParsedColumn(insertToken, m_source));
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            tableSourceNonterminal
                = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SqlDefinition.OUTPUT_CLAUSE_HASH, false);

            if (tableSourceNonterminal != null)
            {
                columns = new List<ParsedColumn>();
                FindDependencyInOutput(tableSourceNonterminal, targetDependency, ref columns);
                ArrangeColumns(columns);
            }

            // recover level
            m_selectLevel--;
            // Only the top level is removed here, which is this statement's level once every
            // nested walker has closed its own.
            RemoveLevel();
            return dependencies;
        }

        /// <summary>
        /// Walks each ORDER BY expression.
        /// </summary>
        private DataSourceArray FindDependencyInOrderBy(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();
            var ids = new List<int> { (int)SqlDefinition.EXPRESSION_HASH };
            foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(
                root, ids, null, ids))
            {
                dependencies.AddRange(FindDependencyInExpression(token, true, false,false, ref columns));
            }

            return dependencies;
        }

        /// <summary>
        /// Collects columns from OUTPUT items. $ACTION is skipped, and INSERTED.x and DELETED.x
        /// bind directly to the main source, or are dropped when that source is null. All other
        /// columns are appended for the caller to arrange. The returned array is always empty.
        /// </summary>
        private DataSourceArray FindDependencyInOutput(
           NonterminalToken outputClause, DataSource mainDependency, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            NonterminalToken outputItemNode = ParsedTreeHelper.FindToken(
                outputClause, (int)SqlDefinition.OUTPUT_STATEMENT_ITEM_HASH, false) as NonterminalToken;

            if (outputItemNode != null)
            {
                var ids = new List<int> { (int)SqlDefinition.OUTPUT_STATEMENT_ITEM_HASH,
                                          (int)SqlDefinition.OUTPUT_CLAUSE_LIST_HASH };
                List<Token> expressions = ParsedTreeHelper.FindTokens(
                    outputItemNode, (int)SqlDefinition.EXPRESSION_HASH, ids, null);

                foreach (NonterminalToken columnExpr in expressions)
                {
                    List<ParsedColumn> cols = new List<ParsedColumn>();
                    // Each item gets a fresh list, so the clearing of source marks in
                    // FindDependencyInExpression touches only this item's columns.
                    FindDependencyInExpression(columnExpr, true, false, false, ref cols);
                    foreach (ParsedColumn col in cols)
                    {
                        if (string.Equals(col.ColumnName, ACTION_COLUMN_NAME, 
                            StringComparison.OrdinalIgnoreCase))
                        {
                            // $ACTION is special intrinsic function which returns 
                            // INSERT or DELETE or UPDATE, so there is no table to match
                            continue;
                        }

                        if (col.ParentName != null)
                        {
                            if (string.Equals(col.ParentName.Name, INSERTED_DATASOURCE,
                                StringComparison.OrdinalIgnoreCase)
                                || string.Equals(col.ParentName.Name, DELETED_DATASOURCE,
                                StringComparison.OrdinalIgnoreCase))
                            {
                                // INSERTED and DELETED columns belong to the target table
                                if (mainDependency == null)
                                {
                                    continue;
                                }
                                AddColumn(mainDependency, col);
                                continue;
                            }
                        }
                        columns.Add(col);
                    }
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Walks an OVER clause: PARTITION BY expressions first, then ORDER BY expressions, both
        /// appending columns to the caller's list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInOver(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            // find expressions using partition groups
            Token partitionRoot 
                = ParsedTreeHelper.FindToken(root, (int)SqlDefinition.EXPRESSION_LIST_HASH, false);
            if (partitionRoot != null)
            {
                dependencies.AddRange(
                    FindDependencyInExpressionList((NonterminalToken)partitionRoot, ref columns));
            }
            
            // find expression using partition order
            partitionRoot 
                = ParsedTreeHelper.FindToken(root, (int)SqlDefinition.ORDER_BY_EXPRESSION_HASH, false);
            if (partitionRoot != null)
            {
                dependencies.AddRange(
                    FindDependencyInOrderBy((NonterminalToken)partitionRoot, ref columns));
            }

            return dependencies;
        }

        /// <summary>
        /// Walks PARSE: its first argument expression and any OVER clause.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInParseFunction(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            var argRoot = root.FindTokenNonRecursive((int)SqlDefinition.EXPRESSION5_HASH) as NonterminalToken;
            if (argRoot != null)
            {
                dependencies.AddRange(FindDependencyInExpression(
                    argRoot, true, false, false, ref columns));
            }

            var overRoot = root.FindTokenNonRecursive((int)SqlDefinition.OVER_CLAUSE_HASH) as NonterminalToken;
            if (overRoot != null)
            {
                dependencies.AddRange(FindDependencyInOver(overRoot, ref columns));
            }

            return dependencies;
        }

        /// <summary>
        /// Appends columns from the argument, the ordering expressions and the OVER clause of
        /// PERCENTILE_CONT or PERCENTILE_DISC to the caller's list, and returns the sources found.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInPercentileFunctions(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            // first argument is percentage expression
            var argRoot = root.FindTokenNonRecursive((int)SqlDefinition.EXPRESSION5_HASH) as NonterminalToken;
            if (argRoot != null)
            {
                dependencies.AddRange(FindDependencyInExpression(
                    argRoot, true, false, false, ref columns));
            }

            // second argument is sort column, assumed only one
            var orderRoot = root.FindTokenNonRecursive((int)SqlDefinition.ORDER_BY_CLAUSE_OF_PERCENTILE_HASH) as NonterminalToken;
            if (orderRoot != null)
            {
                foreach (NonterminalToken expr in orderRoot.FindTokens(
                    new int[] { (int)SqlDefinition.EXPRESSION_HASH }, null,
                    new int[] { (int)SqlDefinition.EXPRESSION_HASH }))
                {
                    dependencies.AddRange(FindDependencyInExpression(
                        expr, true, false, false, ref columns));
                }
            }

            // last argument can be over clause
            var overRoot = root.FindTokenNonRecursive((int)SqlDefinition.OVER_CLAUSE_HASH) as NonterminalToken;
            if (overRoot != null)
            {
                dependencies.AddRange(FindDependencyInOver(overRoot, ref columns));
            }

            return dependencies;
        }

        /// <summary>
        /// Splits a PIVOT clause. The aggregated argument becomes a column to bind against the
        /// pivoted source, while the IN list names are returned as plain strings for the alias
        /// source. The returned array is always empty.
        /// </summary>
        private DataSourceArray FindDependencyInPivotClause(
            NonterminalToken pivotClause, out List<string> supposedColumns,
            ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();
            supposedColumns = new List<string>();

            // Columns considered to be for aggregation: just columns or
            // unqualified functions of columns
            NonterminalToken columnArgRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                pivotClause, (int)SqlDefinition.QUALIFICATE_FUNCTION_HASH, false);
            if (columnArgRoot != null)
            {
                // if column arg is a function, it should be processed
                FindDependencyInQualifiedFunction(columnArgRoot, ref columns);
            }
            
            columnArgRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                pivotClause, (int)SqlDefinition.FULL_OBJECT_NAME_HASH, false);
            // Only the first object name under the clause is taken as the aggregated column.
            if (columnArgRoot != null)
            {
                columns.Add(new ParsedColumn(columnArgRoot, m_source));
            }

            // Columns over which pivoting is applied
            // we collect them as names for they may be non-existent yet in datasource
            // if this is a cte
            columnArgRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                pivotClause, (int)SqlDefinition.OBJECT_NAME_LIST_HASH, false);
            if (columnArgRoot != null)
            {
                var ids = new List<int> { (int)SqlDefinition.OBJECT_NAME_LIST_HASH };
                foreach (Token t in ParsedTreeHelper.FindTokens(
                    columnArgRoot, (int)SqlDefinition.FULL_OBJECT_NAME_HASH, ids, null))
                {
                    supposedColumns.Add(t.Text);
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Decides whether a name followed by parentheses is a function or a table with hints. For
        /// a function, the name is registered as a source at the current level unless renaming is
        /// active and the name resolves as a column method, or its schema is $PARTITION; the
        /// arguments and OVER clause are then walked. For a hint list, the name is a table source.
        /// </summary>
        private DataSourceArray FindDependencyInQualifiedFunction(
            NonterminalToken token, ref List<ParsedColumn> columns)
        {
            DataSourceArray result = new DataSourceArray();
            Token nameToken = ParsedTreeHelper.FindToken(token, (int)SqlDefinition.FULL_OBJECT_NAME_HASH, false);
            if (IsFunction(token))
            {
                if (nameToken != null)
                {
                    DataSource name = new DataSource(nameToken, m_source);
                    ParsedColumn column;
                    if (RenameProcessing && IsColumnMethod(name, out column))
                    {
                        column.ColumnToken = nameToken;
                        columns.Add(column);
                    }
                    else if (!m_source.EqualsString(name.SchemaName, "$PARTITION"))
                    {
                        // $PARTITION is a virtual schema, and should not be parsed as a table
                        name.Level = m_selectLevel;
                        result.Add(name);
                    }
                }
                NonterminalToken fncArgumentList = ParsedTreeHelper.FindToken(
                    token, (int)SqlDefinition.FUNCTION_ARGS_HASH, false) as NonterminalToken;
                if (fncArgumentList != null)
                {
                    // Argument columns go to the caller's list; the sources found inside the
                    // arguments are not added to the result.
                    FindDependencyInExpressionParameters(fncArgumentList, ref columns);
                }
                NonterminalToken overClauseNode = ParsedTreeHelper.FindToken(
                    token, (int)SqlDefinition.OVER_CLAUSE_HASH, false) as NonterminalToken;
                if (overClauseNode != null)
                {
                    result.AddRange(FindDependencyInOver(overClauseNode, ref columns));
                }
            }
            else
            {
                // Here the parentheses held table hints, so the name itself is the data source.
                DataSource name = new DataSource(nameToken, m_source);
                name.Level = m_selectLevel;
                result.Add(name);
            }
            return result;
        }

        /// <summary>
        /// Walks one query expression at a new level. Nested query expressions are followed down to
        /// the innermost one, and every left UNION branch met on the way is walked as its own
        /// query. The innermost specification is then walked in clause order: FROM, select list,
        /// WHERE, GROUP BY, HAVING and ORDER BY. Each clause is arranged only when columnArrange is
        /// set, except HAVING, which is always arranged.
        /// </summary>
        private DataSourceArray FindDependencyInQueryExpression(
            NonterminalToken root, bool columnArrange, ref List<ParsedColumn> columns)
        {
            long needLevel = ++m_selectLevel;
            AddLevel();
            DataSourceArray dependencies = new DataSourceArray();
            NonterminalToken queryExpressionNode; 
            // The root may be the query expression itself or a node that contains one.
            if (root.Symbol.Index == (int)SqlDefinition.QUERY_EXPRESSION_HASH)
            {
                queryExpressionNode = root;
            }
            else
            {
                queryExpressionNode
                    = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                    (int)SqlDefinition.QUERY_EXPRESSION_HASH, true);
            }

            if (queryExpressionNode != null)
            {
                NonterminalToken leftUnionNode
                    = (NonterminalToken)ParsedTreeHelper.FindToken(queryExpressionNode, 
                    (int)SqlDefinition.LEFT_UNION_HASH, false);
                if (leftUnionNode != null)
                {
                    dependencies.AddRange(FindDependencyInQueryExpressionUnion(leftUnionNode, ref columns));
                }

                // Each pass moves to the query expression nested directly under the current one,
                // collecting left UNION branches; the loop ends at a node with no nested query
                // expression.
                while (true)
                {
                    NonterminalToken subQueryExpressionNode
                        = (NonterminalToken)ParsedTreeHelper.FindToken(
                        queryExpressionNode, (int)SqlDefinition.QUERY_EXPRESSION_HASH, false);
                    if (subQueryExpressionNode == null)
                    {
                        break;
                    }

                    queryExpressionNode = subQueryExpressionNode;

                    leftUnionNode = 
                        (NonterminalToken)ParsedTreeHelper.FindToken(queryExpressionNode, (int)SqlDefinition.LEFT_UNION_HASH, false);

                    if (leftUnionNode != null)
                    {
                        dependencies.AddRange(FindDependencyInQueryExpressionUnion(leftUnionNode, ref columns));
                    }
                }

                NonterminalToken selectStatement
                    = (NonterminalToken)ParsedTreeHelper.FindToken(queryExpressionNode, 
                    (int)SqlDefinition.QUERY_SPECIFICATION_HASH, false);

                if (selectStatement != null)
                {
                    // FROM must be walked before any other clause, because ArrangeColumns can only
                    // bind to sources already registered at a level.
                    NonterminalToken fromClauseRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                        selectStatement, (int)SqlDefinition.FROM_CLAUSE_HASH, false);
                    if (fromClauseRoot != null)
                    {
                        var fromColumns = new List<ParsedColumn>();
                        IEnumerable<DataSource> dependencyCol 
                            = FindDependencyInFrom(fromClauseRoot);
                        if (columnArrange)
                        {
                            ArrangeColumns(fromColumns);
                            dependencies.AddRange(dependencyCol);
                        }
                        else
                        {
                            dependencies.AddRange(dependencyCol);
                        }
                    }

                    NonterminalToken selectList = (NonterminalToken)ParsedTreeHelper.FindToken(
                        selectStatement, (int)SqlDefinition.SELECT_LIST_HASH, false);

                    if (selectList != null)
                    {
                        // Select-list columns go to the caller's list, which a derived table or
                        // CTE uses to build its output columns.
                        FindDependencyInSelectList(selectList, ref columns);
                        if (columnArrange)
                        {
                            ArrangeColumns(columns);
                        }
                    }

                    NonterminalToken whereNode = (NonterminalToken)ParsedTreeHelper.FindToken(
                        selectStatement, (int)SqlDefinition.WHERE_CLAUSE_HASH, false);
                    if (whereNode != null)
                    {
                        var additionalCol = new List<ParsedColumn>();
                        FindDependencyInWhere(whereNode, ref additionalCol);

                        if (columnArrange)
                        {
                            ArrangeColumns(additionalCol);
                        }

                        // WHERE columns are appended after arrangement, but they carry no source
                        // mark, so CopyColumnsToAliasSource skips them.
                        columns.AddRange(additionalCol);
                    }

                    NonterminalToken groupByRoot 
                        = (NonterminalToken)ParsedTreeHelper.FindToken(
                        selectStatement, (int)SqlDefinition.ORACLE_GROUP_BY_HASH, false);

                    if (groupByRoot != null)
                    {
                        var additionalCol = new List<ParsedColumn>();
                        FindDependencyInGroupBy(groupByRoot, ref additionalCol);
                        if (columnArrange)
                        {
                            ArrangeColumns(additionalCol);
                        }
                        columns.AddRange(additionalCol);
                    }

                    NonterminalToken havingRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                        selectStatement, (int)SqlDefinition.HAVING_CLAUSE_HASH, false);  
                    if (havingRoot != null)
                    {
                        var additionalCol = new List<ParsedColumn>();
                        FindDependencyInWhere(havingRoot, ref additionalCol);
                        // HAVING is arranged even when columnArrange is off.
                        ArrangeColumns(additionalCol);
                        columns.AddRange(additionalCol);
                    }

                    // ORDER BY is looked up under the root passed in, not under the select
                    // specification.
                    NonterminalToken orderByRoot 
                        = (NonterminalToken)ParsedTreeHelper.FindToken(
                        root, (int)SqlDefinition.ORDER_BY_CLAUSE_HASH, false);
                    if (orderByRoot != null)
                    {
                        var additionalCol = new List<ParsedColumn>();
                        FindDependencyInOrderBy(orderByRoot, ref additionalCol);
                        if (columnArrange)
                        {
                            ArrangeColumns(additionalCol);
                        }
                        columns.AddRange(additionalCol);
                    }
                }
            }

            // Leaving restores the select level and removes this level and any deeper one, so the
            // query's sources are out of scope afterwards.
            m_selectLevel--;
            RemoveLevel((int)needLevel);
            return dependencies;
        }

        /// <summary>
        /// Each UNION branch is walked as a separate query with arrangement on, and its columns are
        /// appended to the caller's list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInQueryExpressionUnion(
            NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();
            // there can be only two
            foreach (Token queryExpression in ParsedTreeHelper.FindTokens(
                root, (int)SqlDefinition.QUERY_EXPRESSION_HASH, false))
            {
                var cols = new List<ParsedColumn>();
                dependencies.AddRange(FindDependencyInQueryExpression(
                    (NonterminalToken)queryExpression, true, ref cols));
                columns.AddRange(cols);
            }

            return dependencies;
        }

        /// <summary>
        /// Walks each sub-condition. For CONTAINS and FREETEXT predicates, every object name is
        /// taken as a column. Otherwise, expressions contribute columns to the caller's list, while
        /// subqueries are walked and arranged at their own level and their columns are not passed
        /// back.
        /// </summary>
        private DataSourceArray FindDependencyInSearchCondition(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            DataSourceArray result = new DataSourceArray();

            var ids = new List<int> { (int)SqlDefinition.SUB_CONDITION_HASH };
            
            // in sub_condition we can find search condition, expression or
            //     full object name : unnamed constraint
            foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(
                root, ids, null, ids))
            {
                int firstChildIndex = ParsedTreeHelper.GetFirstChildSkipComments(token).Symbol.Index;
                if (firstChildIndex == (int)SqlDefinition.CONTAINS_PREDICATE_HASH
                    || firstChildIndex == (int)SqlDefinition.FREETEXT_PREDICATE_HASH)
                {
                    foreach (Token objectNameToken in ParsedTreeHelper.FindTokens(
                        token, (int)SqlDefinition.FULL_OBJECT_NAME_HASH, null, null))
                    {
                        ParsedColumn column = new ParsedColumn(objectNameToken, m_source);
                        columns.Add(column);
                    }
                    continue;
                }
                // search condition
                ids.Clear();
                ids.Add((int)SqlDefinition.EXPRESSION_HASH);
                ids.Add((int)SqlDefinition.QUERY_EXPRESSION_HASH);
                foreach (Token exprOrQuery in ParsedTreeHelper.FindTokens(
                    token, ids, null, ids))
                {
                    var nt = exprOrQuery as NonterminalToken;
                    switch (exprOrQuery.Symbol.Index)
                    {
                        case (int)SqlDefinition.EXPRESSION_HASH:
                            var exprOrQueryColumns = new List<ParsedColumn>();
                            result.AddRange(FindDependencyInExpression(
                                nt, true, false, false ,ref exprOrQueryColumns));
                            columns.AddRange(exprOrQueryColumns);
                            break;
                        case (int)SqlDefinition.QUERY_EXPRESSION_HASH:
                            var exprOrQueryColumns2 = new List<ParsedColumn>();
                            result.AddRange(FindDependencyInQueryExpression(
                                nt, true, ref exprOrQueryColumns2));
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the columns of one select item and decides which can serve as output columns.
        /// Example: SELECT t.a keeps t.a marked. SELECT a AS x unmarks a and adds a column named x
        /// marked as a source. SELECT a + b unmarks both, because the output has no single source
        /// column.
        /// </summary>
        private void FindDependencyInSelectItem(
            NonterminalToken selectItem, ref List<ParsedColumn> columns)
        {
            List<ParsedColumn> colmns = new List<ParsedColumn>();

            NonterminalToken exprRoot 
                = (NonterminalToken)ParsedTreeHelper.FindToken(
                selectItem, (int)SqlDefinition.SELECT_LIST_ELEMENT_HASH, false);
            
            if (exprRoot != null)
            {
                List<Token> exprListRoot 
                    = ParsedTreeHelper.FindTokens(exprRoot, (int)SqlDefinition.EXPRESSION_HASH);

                if (exprListRoot.Count > 0)
                {
                    foreach (Token expr in exprListRoot)
                    {
                        List<ParsedColumn> cols = new List<ParsedColumn>();
                        FindDependencyInExpression(expr.AsNonterminal, true, false, true, ref cols);
                        colmns.AddRange(cols);
                    }

                    //find some alias
                    NonterminalToken aliasRoot 
                        = (NonterminalToken)ParsedTreeHelper.FindToken(
                        selectItem, (int)SqlDefinition.PREP_ALIAS_HASH, false);

                    string alias = null;
                    if (aliasRoot != null)
                    {
                        alias = GetAliasString(aliasRoot);
                        foreach (ParsedColumn column in colmns)
                        {
                            column.IsSourceColumn = false;
                        }
                        //add some alias, when it's...
                        ParsedColumn aliasColumn = new ParsedColumn(m_source);
                        // The alias column is built without a token argument; it names the item's
                        // output column for CopyColumnsToAliasSource.
                        aliasColumn.SelectLevel = m_selectLevel;
                        aliasColumn.ColumnName = alias;
                        aliasColumn.IsSourceColumn = true;
                        colmns.Add(aliasColumn);
                    }
                    else
                    {
                        if (colmns.Count > 1)
                        {
                            //we are searching for some alias only for
                            //columns with explicity given dependencies
                            //(single IsSourceColumn)
                            foreach (ParsedColumn column in colmns)
                            {
                                column.IsSourceColumn = false;
                            }
                        }
                    }

                    //add to internal expression, when it's [variable = expr ] case
                    if (m_internalDependencies.Count > 0
                        && !string.IsNullOrEmpty(alias))
                    {
                        m_internalDependencies.Peek().AddColumn(alias);
                    }
                }

                // ROWGUIDCOL marks the item's first column.
                if (ParsedTreeHelper.FindToken(exprRoot, (int)SqlDefinition.ROWGUIDCOL_HASH, false) != null
                    && colmns.Count > 0)
                {
                    colmns[0].IsRowGuidCol = true;
                }
            }

            columns.AddRange(colmns);
        }

        /// <summary>
        /// Walks each element of the select list in order.
        /// </summary>
        private void FindDependencyInSelectList(NonterminalToken selectItems, ref List<ParsedColumn> columns)
        {
            var ids = new List<int> { (int)SqlDefinition.SELECT_LIST_HASH };
            foreach (Token token in ParsedTreeHelper.FindTokens(
                selectItems, (int)SqlDefinition.SELECT_LIST_ELEMENTS_LIST_HASH, ids, null))
            {
                FindDependencyInSelectItem((NonterminalToken)token, ref columns);
            }
        }

        /// <summary>
        /// Only the first object name or table variable under the destination is used, so the
        /// result holds at most one source.
        /// </summary>
        private DataSourceArray FindDependencyInTableDestination(NonterminalToken tableDestination)
        {
            // Table destination can be an object and a local variable
            var ids = new List<int>
                {
                    (int)SqlDefinition.FULL_OBJECT_NAME_HASH,
                    (int)SqlDefinition.TABLE_LOCAL_VARIABLE_HASH
                };

            List<Token> tokens = ParsedTreeHelper.FindTokens(tableDestination, ids, null, ids);

            DataSourceArray dependencies = new DataSourceArray();
            if (tokens.Count > 0)
            {
                switch (tokens[0].Symbol.Index)
                {
                    case (int)SqlDefinition.TABLE_LOCAL_VARIABLE_HASH:
                        // A table variable is built from its text with the same name-and-flag
                        // constructor that the generated alias sources use.
                        DataSource ds1 = new DataSource(tokens[0].Text, true, m_source);
                        dependencies.Add(ds1);
                        break;
                    case (int)SqlDefinition.FULL_OBJECT_NAME_HASH:
                        DataSource ds = new DataSource(tokens[0], m_source);
                        dependencies.Add(ds);
                        break;
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Registers the sources of one FROM item, choosing the handling by the item's first child.
        /// The cases are an identifier with an alias; an expression, which may be a plain table, a
        /// table variable, a function or a derived table; a bracketed join; a pivot or unpivot; and
        /// anything else that has an alias. Registered sources take the current select level.
        /// </summary>
        private DataSourceArray FindDependencyInTableSource(NonterminalToken tableSource)
        {
            // at the beginning find dependency and bind columns
            long currentLevel = m_selectLevel;            
            DataSourceArray dependencies = new DataSourceArray();

            Token firstTableNode 
                = ParsedTreeHelper.GetFirstChildSkipComments(tableSource);          
            NonterminalToken firstTable = firstTableNode as NonterminalToken;
            switch (firstTableNode.Symbol.Index)
            {
                // An identifier item is known only by its alias and is registered as a pseudo
                // source.
                case (int)SqlDefinition.COLUMN_IDENTIFIER_HASH:
                    NonterminalToken nt = 
                        (NonterminalToken)ParsedTreeHelper.FindToken(
                        tableSource, (int)SqlDefinition.CORRELATION_CLAUSE_HASH, false);

                    if (nt != null)
                    {
                        DataSource ds = GetInternalDependencyByAlias(nt);
                        ds.Level = currentLevel;
                        ds = dependencies.Add(ds);
                        AddDataSource(ds);
                    }
                    break;
                case (int)SqlDefinition.EXPRESSION_HASH:// derived table as subquery
                    NonterminalToken dependencyByAliasRoot;
                    dependencyByAliasRoot = (NonterminalToken)
                        ParsedTreeHelper.FindToken(
                        tableSource, (int)SqlDefinition.CORRELATION_CLAUSE_HASH, false);
                    string alias = string.Empty;
                    if (dependencyByAliasRoot != null)
                    {
                        alias = GetAliasString(dependencyByAliasRoot);
                    }
                    DataSource aliasDependency = null;

                    // IsSubQuery tells a real subquery from a parenthesised name. This decides
                    // below whether the alias names a new source or just renames the inner one.
                    bool isSubQuery = IsSubQuery(firstTable);

                    if (dependencyByAliasRoot != null)
                    {
                        aliasDependency = GetInternalDependencyByAlias(dependencyByAliasRoot);
                        aliasDependency.Level = currentLevel;
                    }

                    var columns = new List<ParsedColumn>();
                    // The expression is walked in data-source mode; a derived table's select-item
                    // columns come back in columns for the alias source.
                    DataSourceArray dependency = FindDependencyInExpression(
                        firstTable, true, true, false, ref columns);

                    if (aliasDependency != null)
                    {
                        // existing pseudo dependency collector for hand data source
                        if (!isSubQuery && dependency.Count == 1)
                        {
                            // like "(tablename)" - very strange data source decl
                            dependency[0].AddAlias(alias);
                            // without saving collector
                            aliasDependency = null;

                            dependencies.Add(dependency[0]);
                            AddDataSource(dependency[0]);
                        }
                        else
                        {
                            // A derived table's output columns become the alias source's columns.
                            // Only the alias source is registered; the inner query's sources were
                            // kept in its own level, which has already been removed.
                            CopyColumnsToAliasSource(aliasDependency, columns, false);
                            AddDataSource(aliasDependency);
                            dependencies.Add(aliasDependency);
                        }
                    }
                    else
                    {
                        // Without an alias, names that refer to CTEs are swapped for the CTE
                        // sources, and every resulting source is registered. Example: FROM cte,
                        // where cte is a WITH name, registers the CTE source with this item's
                        // Level.
                        ProcessWithDataSources(dependency);
                        dependencies.AddRange(dependency);
                        AddDataSources(dependency);
                    }

                    if (aliasDependency != null)
                    {
                        NonterminalToken columnListRoot =
                            (NonterminalToken)ParsedTreeHelper.FindToken(
                            tableSource, (int)SqlDefinition.COLUMN_ALIAS_LIST_HASH, false);

                        // An explicit column alias list replaces whatever columns the alias source
                        // got from the subquery or from its alias clause.
                        if (columnListRoot != null)
                        {
                            aliasDependency.Columns.Clear();
                            foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(
                                columnListRoot, (int)SqlDefinition.OBJECT_HASH,
                                new List<int> { (int)SqlDefinition.COLUMN_ALIAS_LIST_HASH }, null))
                            {
                                aliasDependency.AddColumn(token.Text);
                            }
                        }
                    }
                    break;
                case (int)SqlDefinition.JOINED_TABLE_HASH://bracketed
                    // Descends while a nested JOINED_TABLE exists, leaving tableSource at the
                    // innermost one.
                    Token pivotLighthouse = firstTableNode;
                    while (pivotLighthouse != null)
                    {
                        // descend to the innermost nested brackets
                        tableSource = (NonterminalToken)pivotLighthouse;
                        pivotLighthouse 
                            = ParsedTreeHelper.FindToken(
                            (NonterminalToken)pivotLighthouse,
                            (int)SqlDefinition.JOINED_TABLE_HASH, false);
                    }

                    var ids = new List<int>
                        {
                            (int) SqlDefinition.TABLE_SOURCE_JOIN_HASH,
                            (int) SqlDefinition.TABLE_SOURCE_LIST_EXPRESSIONS_HASH
                        };

                    List<Token> joined =
                        ParsedTreeHelper.FindTokens(
                        tableSource, (int)SqlDefinition.TABLE_SOURCE_LIST_EXPRESSION_HASH, ids, null);

                    // if WITH token is present inside the brackets, the joined
                    // tables are processed with a widened use level
                    bool wasWith = ParsedTreeHelper.FindToken(tableSource, (int)SqlDefinition.WITH_TOKEN_HASH, false) != null;
                    // Each joined item is walked recursively. When WITH occurs inside the
                    // brackets, the searchable range is widened by one level for that item and
                    // restored after it.
                    foreach (NonterminalToken tblSource in joined)
                    {
                        if (wasWith)
                        {
                            UpMinUseLevel(1);
                        }
                        dependencies.AddRange(
                            FindDependencyInTableSource(tblSource));
                        if (wasWith)
                        {
                            BreakMinUseLevel();
                        }
                    }

                    // ON cannot be included in previous search
                    // if such search is applied the recursion occurs and
                    // creates incorrect object tree
                    List<Token> searchConditions =
                        ParsedTreeHelper.FindTokens(
                        tableSource, (int)SqlDefinition.SEARCH_CONDITION_HASH, ids, null);

                    // The ON condition may refer to any of the joined sources at this level, so
                    // the lower bound set by FindDependencyInFrom is widened by one before the
                    // condition is arranged, for example from 2 to 1 at select level 1.
                    UpMinUseLevel(1);
                    // A condition is arranged only when exactly one is found at this depth.
                    if (searchConditions.Count == 1)
                    {
                        var columnsSearchConditions = new List<ParsedColumn>();
                        FindDependencyInSearchCondition((NonterminalToken)searchConditions[0], ref columnsSearchConditions);
                        ArrangeColumns(columnsSearchConditions);
                    }

                    BreakMinUseLevel();
                    break;
                case (int)SqlDefinition.TABLE_SOURCE_LIST_EXPRESSION_HASH: // pivot or unpivot
                    columns = new List<ParsedColumn>();

                    // The inner source is walked first, so its sources are registered before the
                    // pivot or unpivot clause is arranged against them.
                    dependency = FindDependencyInTableSource(firstTable);
                    ArrangeColumns(columns);
                    columns = new List<ParsedColumn>();

                    NonterminalToken pivotOrUnpivotNode 
                        = (NonterminalToken)ParsedTreeHelper.FindToken(
                        tableSource, (int)SqlDefinition.PIVOT_CLAUSE_HASH, false);

                    List<string> supposedColumnNames;

                    // The clause columns are arranged with the range widened by one level, so they
                    // can reach the inner source at the current level.
                    if (pivotOrUnpivotNode != null)
                    {
                        UpMinUseLevel(1);
                        FindDependencyInPivotClause(pivotOrUnpivotNode, out supposedColumnNames, ref columns);
                        ArrangeColumns(columns);
                        BreakMinUseLevel();
                    }
                    else
                    {
                        pivotOrUnpivotNode 
                            = (NonterminalToken)ParsedTreeHelper.FindToken(
                            tableSource, (int)SqlDefinition.UNPIVOT_CLAUSE_HASH, false);

                        UpMinUseLevel(1);
                        FindDependencyInUnpivotClause(pivotOrUnpivotNode, out supposedColumnNames, ref columns);
                        ArrangeColumns(columns);
                        BreakMinUseLevel();
                    }
                    dependencyByAliasRoot
                        = (NonterminalToken)ParsedTreeHelper.FindToken(
                        tableSource, (int)SqlDefinition.CORRELATION_CLAUSE_HASH, false);
                    
                    // define target dependency
                    if (dependencyByAliasRoot != null)
                    {
                        // The alias becomes the pivot's output source; * plus the clause's new
                        // column names make up its columns.
                        aliasDependency = GetInternalDependencyByAlias(dependencyByAliasRoot);
                        aliasDependency.Level = currentLevel;
                        aliasDependency.AddColumn("*");
                        AddDataSource(dependencies.Add(aliasDependency));
                    }
                    else
                    {
                        aliasDependency = null;
                    }
                    // define columns for target dependency
                    if (aliasDependency != null)
                    {
                        foreach (string name in supposedColumnNames)
                        {
                            aliasDependency.AddColumn(name);
                        }

                        // we may have additional columns through star (*)
                        // find them over dependencies 
                        int index = 0;
                        DataSourceArray toRemove = new DataSourceArray();
                        // Inner sources at the current level hand their columns to the alias
                        // source and are then unregistered, so later columns in the outer query
                        // bind to the alias instead.
                        while (index < dependency.Count)
                        {
                            if (dependency[index].Level == currentLevel)
                            {
                                aliasDependency.Columns.AddRange(dependency[index].Columns.Data);
                                toRemove.Add(dependency[index]);
                            }
                            index++;
                        }
                        RemoveDataSources(toRemove);
                    }

                    // The inner sources are still returned to the caller, even when they were
                    // unregistered above.
                    dependencies.AddRange(dependency);
                    break;
                // Any other item is known only by its alias and is registered as a pseudo source.
                default:
                    nt = (NonterminalToken)ParsedTreeHelper.FindToken(
                        tableSource, (int)SqlDefinition.CORRELATION_CLAUSE_HASH, false);

                    if (nt != null)
                    {
                        DataSource dataSource = GetInternalDependencyByAlias(nt);
                        dataSource.Level = currentLevel;
                        dependencies.Add(dataSource);
                        AddDataSource(dataSource);
                    }
                    break;
            }

            return dependencies;
        }

        /// <summary>
        /// Collects the object names of an UNPIVOT clause as names for the alias source, and turns
        /// each IN list name into a column to bind against the inner source. The returned array is
        /// always empty.
        /// </summary>
        private DataSourceArray FindDependencyInUnpivotClause(
            NonterminalToken unpivotClause, out List<string> supposedColumns,
            ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            // it is only column names before "FOR" keyword
            supposedColumns = new List<string>();
            foreach (Token t in ParsedTreeHelper.FindTokens(
                unpivotClause, (int)SqlDefinition.FULL_OBJECT_NAME_HASH, 
                new List<int>(), null))
            {
                supposedColumns.Add(t.Text);
            }

            NonterminalToken inListRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                unpivotClause, (int)SqlDefinition.OBJECT_NAME_LIST_HASH, false);
            if (inListRoot != null)
            {
                var ids = new List<int> { (int)SqlDefinition.OBJECT_NAME_LIST_HASH };
                foreach (Token col in ParsedTreeHelper.FindTokens(
                    inListRoot, (int)SqlDefinition.FULL_OBJECT_NAME_HASH, ids, null))
                {
                    columns.Add(new ParsedColumn(col, m_source));
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Walks an UPDATE at a new level, in the same shape as DELETE. The target is matched to a
        /// FROM source through FindByAlias, but a match is accepted only if that source's
        /// data-source name equals the target's name; otherwise the target is registered itself at
        /// this level. Without FROM there are no candidates, so the target is always registered.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInUpdate(NonterminalToken updateStatement)
        {
            // this search should take complex pattern
            // ( UPDATE ( FROM )? 
            //
            DataSourceArray dependencies = new DataSourceArray();
            // set SELECT level by one
            long currentLevel = ++m_selectLevel;
            // create internal dependency collector
            AddLevel();

            NonterminalToken destinationRoot
                = (NonterminalToken)ParsedTreeHelper.FindToken(
                updateStatement, (int)SqlDefinition.DML_TABLE_SOURCE_HASH, false);
            // find target object before source
            DataSource mainDependency = null;

            // find dependency in "FROM" source clause
            NonterminalToken dataSourcesRoot = (NonterminalToken)ParsedTreeHelper.FindToken(
                updateStatement, (int)SqlDefinition.DML_FROM_CLAUSE_HASH, false);

            if (dataSourcesRoot != null)
            {
                var columns = new List<ParsedColumn>();
                dependencies.AddRange(FindDependencyInFrom(dataSourcesRoot));
                ArrangeColumns(columns);

                if (destinationRoot != null)
                {
                    foreach (DataSource dependency in FindDependencyInTableDestination(destinationRoot))
                    {
                        mainDependency = FindByAlias(dependencies, dependency, currentLevel);
                        if (mainDependency != null && m_source.EqualsString(
                            RefactorHelper.GetDataSourceName(mainDependency), dependency.Name))
                        {
                            break;
                        }
                        dependency.Level = currentLevel;
                        AddDataSource(dependencies.Add(dependency));
                        break;
                    }
                }

                columns = new List<ParsedColumn>();
                FindDependencyInWhere(dataSourcesRoot, ref columns);

                ArrangeColumns(columns);
            }
            else
            {                
                if (destinationRoot != null)
                {
                    foreach (DataSource dependency in FindDependencyInTableDestination(destinationRoot))
                    {
                        mainDependency = FindByAlias(dependencies, dependency, currentLevel);

                        if (mainDependency != null && m_source.EqualsString(
                            RefactorHelper.GetDataSourceName(mainDependency), dependency.Name))
                        {
                            break;
                        }

                        dependency.Level = currentLevel;
                        AddDataSource(dependencies.Add(dependency));
                        break;
                    }
                }
            }

            NonterminalToken assignmenStatementRoot 
                = (NonterminalToken)ParsedTreeHelper.FindToken(
                updateStatement, (int)SqlDefinition.UPDATE_SET_ITEM_LIST_HASH, false);
            
            if (assignmenStatementRoot != null)
            {
                var columns = new List<ParsedColumn>();
                // SET items are walked with no main source, so their target columns are arranged
                // like any other column against the registered sources.
                FindDependencyInUpdateSetList(assignmenStatementRoot, null, ref columns);
                ArrangeColumns(columns);
            }

            NonterminalToken outputRoot
                = (NonterminalToken)ParsedTreeHelper.FindToken(
                updateStatement, (int)SqlDefinition.OUTPUT_CLAUSE_HASH, false);

            if (outputRoot != null)
            {
                var columns = new List<ParsedColumn>();
                // OUTPUT INSERTED/DELETED columns bind to mainDependency as the target lookup
                // above left it, which is null when FindByAlias found nothing.
                FindDependencyInOutput(outputRoot, mainDependency, ref columns);
                ArrangeColumns(columns);
            }

            // recover level
            m_selectLevel--;
            RemoveLevel((int)currentLevel);
            return dependencies;
        }

        /// <summary>
        /// Handles one SET item. The assigned column is taken from the item's UPDATE_VALUE child:
        /// the child itself when it starts with an object name, otherwise the first object name
        /// found in the item. With a main source the column is bound to it at once. Either way it
        /// is appended to columns, where arrangement leaves an already bound column as it is.
        /// Columns of the assigned expressions are appended too.
        /// </summary>
        private DataSourceArray FindDependencyInUpdateSetItem(
            NonterminalToken updateSetItem, DataSource mainDependency, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();
            Token update = null;
            Token firstChild = ParsedTreeHelper.GetFirstChildSkipComments(updateSetItem);
            if (firstChild.Symbol.Index == (int)SqlDefinition.UPDATE_VALUE_HASH)
            {
                // not defined or found local variable
                if (firstChild.AsNonterminal.Tokens[0].Symbol.Index
                    == (int)SqlDefinition.FULL_OBJECT_NAME_HASH)
                {
                    update = firstChild;
                }
                else
                {
                    // try to find internal expression
                    update = ParsedTreeHelper.FindToken(updateSetItem, 
                        (int)SqlDefinition.FULL_OBJECT_NAME_HASH, false);
                }
            }
            if (update != null)
            {
                ParsedColumn col = new ParsedColumn(update, m_source);

                if (mainDependency != null)
                {
                    AddColumn(mainDependency, col);// long name col
                    columns.Add(col);              // pure column name
                }
                else
                {
                    columns.Add(col);
                }
            }

            // otherwise, it's simply sql_scalar_expression, easy...
            var ids = new List<int> { (int)SqlDefinition.EXPRESSION_HASH };
            foreach (Token expr in ParsedTreeHelper.FindTokens(
                updateSetItem, ids, null, ids))
            {
                if (expr.Symbol.Index == (int)SqlDefinition.EXPRESSION_HASH)
                {   
                    // these names are just a prefix to real column name
                    List<ParsedColumn> cols = new List<ParsedColumn>();
                    FindDependencyInExpression((NonterminalToken)expr, 
                        true, false,false, ref cols);
                    // this section definitely contains columns not datasources
                    columns.AddRange(cols);
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Walks each SET item; the returned array is always empty.
        /// </summary>
        private DataSourceArray FindDependencyInUpdateSetList(
            NonterminalToken updateSetList, DataSource mainDependency,
            ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            var ids = new List<int> { (int)SqlDefinition.UPDATE_SET_ITEM_LIST_HASH };

            List<Token> items = ParsedTreeHelper.FindTokens(
                updateSetList, (int)SqlDefinition.UPDATE_SET_ITEM_HASH, ids, null);

            foreach (Token token in items)
            {
                FindDependencyInUpdateSetItem(
                    (NonterminalToken)token, mainDependency, ref columns);
            }

            return dependencies;
        }

        /// <summary>
        /// Walks the search condition under a WHERE or HAVING node, if there is one.
        /// </summary>
        private DataSourceArray FindDependencyInWhere(NonterminalToken whereClause, ref List<ParsedColumn> columns)
        {
            DataSourceArray dependencies = new DataSourceArray();

            Token searchCondition 
                = ParsedTreeHelper.FindToken(whereClause, (int)SqlDefinition.SEARCH_CONDITION_HASH, false);

            if (searchCondition != null)
            {
                dependencies.AddRange(
                    FindDependencyInSearchCondition((NonterminalToken)searchCondition, ref columns));
            }

            return dependencies;
        }

        /// <summary>
        /// Reads an alias name: the first string literal or object name under the node, unquoted by
        /// StringHelper. When neither exists, the node's full text is used.
        /// </summary>
        private static string GetAliasString(NonterminalToken root)
        {
            var ids = new List<int>
                {
                    (int) SqlDefinition.STRING_LITERAL_HASH,
                    (int) SqlDefinition.FULL_OBJECT_NAME_HASH
                };

            List<Token> aliasList = ParsedTreeHelper.FindTokens(
                root, ids, new List<int>(), null);
            

            if (aliasList.Count > 0)
            {
                Token alias = aliasList[0];
                if (alias.Symbol.Index == (int) SqlDefinition.STRING_LITERAL_HASH)
                {
                    return StringHelper.ExtractQuoteString(alias.Text);
                }
                return StringHelper.UnquoteObjectName(ParsedTreeHelper.GetTextWithoutComment(alias));
            }

            return ((Token)root).Text;
        }

        /// <summary>
        /// Sources from the given level up to the top, innermost first; a level above the top gives
        /// an empty array.
        /// </summary>
        private DataSourceArray GetDataSourcesAfterLevel(int level)
        {
            return GetDataSourcesInLevels(level, m_collector.Count);
        }

        /// <summary>
        /// Picks the candidate range for one column. An unqualified * sees only the innermost
        /// level. Otherwise, while a lower bound is pushed, the levels from that bound up are
        /// searched, and when no bound is pushed every level is searched. Example: with levels 1 to
        /// 3 and bound 2, levels 3 and 2 are searched.
        /// </summary>
        private DataSourceArray GetDataSourcesForArrangeColumn(ParsedColumn column)
        {
            DataSourceArray dataSources;

            if (column.ColumnName == "*" && column.ParentName == null)
            {
                dataSources = GetDataSourcesAfterLevel(MaxLevel);
            }
            else if (!m_useAllLevel && m_minLevel.Count > 0)
            {
                dataSources = GetDataSourcesAfterLevel(
                    m_minLevel[m_minLevel.Count - 1]);
            }
            else
            {
                dataSources = GetAllDataSources();
            }

            return dataSources;
        }

        /// <summary>
        /// Returns the sources of levels start to finish, innermost first, so earlier entries are
        /// the more deeply nested ones. Invalid ranges, including start 0 or finish above the level
        /// count, give an empty array.
        /// </summary>
        private DataSourceArray GetDataSourcesInLevels(int start, int finish)
        {
            DataSourceArray dataSources = new DataSourceArray();
            if (start > 0 && start <= finish && finish <= m_collector.Count)
            {
                for (int index = finish - 1; index >= start - 1; index--)
                {
                    dataSources.AddRange(m_collector[index].Value);
                }
            }

            return dataSources;
        }

        /// <summary>
        /// Builds a pseudo source for an alias, named from the alias text and its hash code, and
        /// carrying the alias and the current select level. Names in a following parenthesised list
        /// become its columns, unless the list is a table-hint list. A column entry counts only
        /// when its expression is exactly one object name.
        /// </summary>
        private DataSource GetInternalDependencyByAlias(NonterminalToken alias)
        {
            Token aliasToken 
                = ParsedTreeHelper.FindToken(
                alias, (int)SqlDefinition.FULL_OBJECT_NAME_HASH, false);

            string aliasName = GetAliasString(alias);
            DataSource ds = new DataSource(aliasName + aliasName.GetHashCode(), true, m_source);
            ds.AddAlias(aliasName);
            ds.Level = m_selectLevel;

            NonterminalToken columnListRoot 
                = (NonterminalToken)ParsedTreeHelper.FindToken(alias, (int)SqlDefinition.EXPRESSION_PARENTHESIS_LIST_HASH);           
           
            if (columnListRoot != null && !IsTableHintList(columnListRoot))
            {
                var ids = new List<int> { (int)SqlDefinition.EXPRESSION_PARENTHESIS_LIST_HASH };

                foreach (Token col in ParsedTreeHelper.FindTokens(
                    columnListRoot, (int)SqlDefinition.COLUMN_ALIAS_HASH, ids, null))
                {
                    // solve correct column names for derived tables
                    NonterminalToken expr 
                        = (NonterminalToken)
                        ParsedTreeHelper.FindToken(
                        (NonterminalToken)col, (int)SqlDefinition.EXPRESSION_HASH, false);
                    if (expr != null)
                    {
                        string colName 
                            = GetObjectNameFromExpression(expr);
                        if (!string.IsNullOrEmpty(colName))
                        {
                            ds.AddColumn(colName);
                        }
                    }
                }
            }

            return ds;
        }

        /// <summary>
        /// Top of the prefix-source stack, or null when the stack is empty.
        /// </summary>
        private DataSource GetLastColPrefixDataSource()
        {
            if (m_colPrefixDataSources.Count > 0)
            {
                return m_colPrefixDataSources[m_colPrefixDataSources.Count - 1];
            }

            return null;
        }

        /// <summary>
        /// Returns the text of the expression's only object name, or an empty string when it has
        /// none or several. Example: a gives a, and a + b gives an empty string.
        /// </summary>
        private static string GetObjectNameFromExpression(NonterminalToken expression)
        {
            string result = string.Empty;
            var ids = new List<int> { (int)SqlDefinition.FULL_OBJECT_NAME_HASH };

            List<Token> tokens = ParsedTreeHelper.FindTokens(
                expression, ids, null, ids);                

            if (tokens.Count == 1)
            {
                result = tokens[0].Text;
            }

            return result;
        }

        /// <summary>
        /// Turns each object name of a list into a column at the current select level.
        /// </summary>
        private IEnumerable<ParsedColumn> GetParsedColumnsFromObjectNameList(NonterminalToken listToken)
        {
            List<ParsedColumn> resultColumns = new List<ParsedColumn>();
            var ids = new List<int> { (int)SqlDefinition.FULL_OBJECT_NAME_HASH };

            foreach (Token objNameToken in ParsedTreeHelper.FindTokens(
                listToken, ids, null, ids))
            {
                resultColumns.Add(CreateParsedColumnFromObjectToken(objNameToken));
            }

            return resultColumns;
        }

        /// <summary>
        /// Wraps each primary-key column of the table with a comparer that follows the table's case
        /// sensitivity.
        /// </summary>
        private IEnumerable<SourceColumn> GetPrimaryKeyColumns(ObjectItem table)
        {
            List<SourceColumn> columns = new List<SourceColumn>();
            var columnComparer = new SourceColumnComparer(table.IsCaseInsensitiveObject, m_source);            
            foreach (ColumnItem column in table.Columns)
            {
                if (column.IsPrimaryKeyColumn)
                {
                    columns.Add(new SourceColumn(column, columnComparer));
                }
            }

            return columns;
        }

        /// <summary>
        /// Resolves a named source against metadata using the default schema; pseudo alias sources
        /// are left as they are. The checking variant is used whenever a prefix source is present.
        /// </summary>
        private void InitializeDataSource(DataSource dataSource)
        {            
            if (!dataSource.IsAliasSource)
            {
                if (m_colPrefixDataSources.Count > 0)
                {
                    RefactorHelper.InitializeObjectNameWithCheck(
                        dataSource, m_source, SqlTypes.SynonymObjects, m_defaultSchemaName);
                    return;
                }
                RefactorHelper.InitializeObjectName(
                        dataSource, m_source, SqlTypes.SynonymObjects, m_defaultSchemaName);
            }
        }

        /// <summary>
        /// During renaming, tells whether a schema-qualified call is really a method on a column.
        /// Names that resolve to a function are ruled out. Otherwise the name is shifted by
        /// MoveRight and the result is tested in check mode against the current scope, so nothing
        /// is bound here.
        /// </summary>
        private bool IsColumnMethod(ObjectName name, out ParsedColumn column)
        {
            column = null;

            if (string.IsNullOrEmpty(name.SchemaName))
            {
                // Column methods have schema name
                return false;
            }

            // System functions don't count
            if (m_source.FindObject(name, SqlTypes.Function) != null)
            {
                return false;
            }

            var columnName = name.Clone();
            // Schema.table.upper(column)
            //     ^^^^^
            columnName.MoveRight();
            column = new ParsedColumn(columnName, m_source);
            column.IsSourceColumn = false;
            return TryArrangeColumn(column, GetDataSourcesForArrangeColumn(column), true);
        }

        private static bool IsFunction(NonterminalToken qualifiedFunction)
        {
            Token tableHint = ParsedTreeHelper.FindToken(qualifiedFunction, (int)SqlDefinition.FUNCTION_ARGS_HASH);
            // Function or Table hint
            return tableHint == null || !IsTableHintList(tableHint);
        }

        /// <summary>
        /// True for DELETED or INSERTED, compared ignoring case.
        /// </summary>
        private static bool IsPrefixColumn(string tableName)
        {
            if (string.Equals(tableName, DELETED_DATASOURCE, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(tableName, INSERTED_DATASOURCE, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Peels single-child wrappers in a fixed order: expression, primary, nested expression and
        /// over-clause sub. Each must be present with exactly one child, and a query expression
        /// must remain at the end. Any missing or wider wrapper means the expression is not a
        /// subquery.
        /// </summary>
        private static bool IsSubQuery(NonterminalToken allExpression)
        {
            // check expression is complex construction ((expression)) or
            // (select-statement)
            var ids = new List<int>
                {
                    (int) SqlDefinition.EXPRESSION_HASH,
                    (int) SqlDefinition.EXPRESSION_PRIMARY_HASH,
                    (int) SqlDefinition.NESTED_EXPRESSION_HASH,
                    (int) SqlDefinition.OVER_CLAUSE_SUB_HASH
                };

            foreach (int id in ids)
            {
                if (allExpression != null && allExpression.Symbol.Index == id
                    && allExpression.Tokens.Length == 1)
                {
                    allExpression = allExpression.Tokens[0] as NonterminalToken;
                    continue;
                }

                return false;
            }

            if (allExpression != null && allExpression.Symbol.Index == (int)SqlDefinition.QUERY_EXPRESSION_HASH)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when any column-alias entry of the parenthesised list starts with an OPTION token,
        /// or has text that IsTableHint finds. An empty list is not a hint list.
        /// </summary>
        private static bool IsTableHintList(Token root)
        {
            List<int> ids = new List<int> { (int)SqlDefinition.EXPRESSION_PARENTHESIS_LIST_HASH };
            List<Token> hints = ParsedTreeHelper.FindTokens(
                (NonterminalToken)root, (int)SqlDefinition.COLUMN_ALIAS_HASH, ids, null);
            if (hints.Count > 0)
            {
                foreach (NonterminalToken nt in hints)
                {
                    if (nt.Tokens[0].Symbol.Index == (int)SqlDefinition.OPTION_HASH
                        || IsTableHint(nt.Text))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reports a binding only when a subscriber exists and the column has a token.
        /// </summary>
        private void OnColumnProcess(ParsedColumn column, DataSource ds)
        {
            if (ProcessColumnEvent != null && column.ColumnToken != null)
            {
                ProcessColumnEvent(m_rootToken, column.ColumnToken,
                    column.ParentColumn, column.ParentName, ds);
            }
        }

        /// <summary>
        /// Reads a CTE definition from its direct children. The name becomes an alias source that
        /// also carries itself as an alias, and an explicit column list, if one follows, becomes
        /// its columns. Returns null when there is no name child.
        /// </summary>
        private DataSource ParseCommonTableExpression(NonterminalToken expression)
        {
            DataSource aliasDependency = null;
            // two elements we need: table and column_name_list
            for (int index = 0; index < expression.Tokens.Length; index++)
            {
                Token token = expression.Tokens[index];

                switch (token.Symbol.Index)
                {
                    case (int)SqlDefinition.OBJECT_HASH:
                        aliasDependency = new DataSource(token, true, m_source);
                        aliasDependency.AddAlias(aliasDependency.Name);
                        break;
                    case (int)SqlDefinition.OBJECT_NAME_LIST_HASH:
                        if (aliasDependency != null)
                        {
                            IEnumerable<ParsedColumn> columns 
                                = GetParsedColumnsFromObjectNameList(token.AsNonterminal);
                            CopyColumnsToAliasSource(aliasDependency, columns, true);
                        }
                        break;
                }
            }

            return aliasDependency;
        }

        /// <summary>
        /// Grows the collector until the level index exists, resolves the source against metadata,
        /// then adds it. A null source or a negative index does nothing.
        /// </summary>
        private void PrivateAddDataSource(int level, DataSource dependency)
        {
            if (dependency != null && level >= 0)
            {
                while (level > m_collector.Count - 1)
                {
                    AddLevel();
                }
                InitializeDataSource(dependency);
                m_collector[level].Value.Add(dependency);
            }
        }

        /// <summary>
        /// Matches a one-part source name against CTE names and aliases. On a match, the CTE source
        /// is returned with its Level set to the reference's level. Because the CTE source is
        /// shared, that Level changes for every later user too.
        /// </summary>
        private bool ProcessWithDataSource(out DataSource revertDs, DataSource ds)
        {
            revertDs = null;            
            if (!string.IsNullOrEmpty(ds.SchemaName) ||
                !string.IsNullOrEmpty(ds.DatabaseName) ||
                !string.IsNullOrEmpty(ds.ServerName))
            {
                return false;
            }

            foreach (DataSource dependency in m_withStatementDataSources)
            {
                if (m_source.EqualsString(ds.Name, dependency.Name) || dependency.HasAlias(ds.Name))
                {
                    revertDs = dependency;
                    revertDs.Level = ds.Level;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces CTE references in place; replaced entries are moved to the end in their order.
        /// Example: [A, c, B], where c is a CTE, becomes [A, B, c'].
        /// </summary>
        private void ProcessWithDataSources(DataSourceArray dataSources)
        {
            List<DataSource> withDataSources = new List<DataSource>();
            for (int index = 0; index < dataSources.Count; index++)
            {
                DataSource ds;
                if (ProcessWithDataSource(out ds, dataSources[index]))
                {                    
                    dataSources.RemoveAt(index);
                    withDataSources.Add(ds);
                    // Stepping back re-checks the entry that moved into the removed slot.
                    index--;
                }
            }

            dataSources.AddRange(withDataSources);
        }

        /// <summary>
        /// Removes one source from the given level; levels out of range do nothing.
        /// </summary>
        private void RemoveDataSource(DataSource source, int level)
        {
            if (level > 0 && level <= m_collector.Count)
            {
                m_collector[level - 1].Value.Remove(source);
            }
        }

        /// <summary>
        /// Chooses a source for one column in a fixed order: already bound, then DELETED/INSERTED
        /// prefix, then unqualified *, then alias matches and finally object-name matches. In check
        /// mode nothing is bound, and only the outcome is reported. The steps it passes through may
        /// change the candidate array in place.
        /// </summary>
        private bool TryArrangeColumn(ParsedColumn column, DataSourceArray datasources, bool onlyCheck)
        {
            if (column.Parent != null)
            {
                return true;
            }

            if (column.ParentColumn == null)
            {
                return false;
            }

            // Empty sources in the candidate list are filled from CTEs or prefix sources first, so
            // the AllowColumn tests below have columns to check against.
            DetermineDataSources(datasources);
            if (IsInternalVariable(column.ColumnName.ToUpper(CultureInfo.InvariantCulture)))
            {
                return false;                
            }

            if (ArrangeColumnByPrefix(column, onlyCheck))
            {
                return true;
            }

            if (onlyCheck && column.ParentColumn.Equals("*"))
            {// иногда * (звездочка) при поиске колонок, чаще при Rename, имеет свойство
                // скатываться в колонки родительского DataSource.
                // Поэтому для данного случая просто игнорируем такие колонки.
                return false;
            }

            if (!onlyCheck && ArrangeStarColumn(column, ref datasources))
            {
                return true;
            }

            DataSourceArray allowedDataSourcesByAlias;
            DataSourceArray allowedDataSourcesByObject;
            
            CreateAllowedDataSources(column, datasources,
                out allowedDataSourcesByAlias, out allowedDataSourcesByObject);

            // One alias match is used directly, several go through narrowing by AllowColumn, and
            // none falls back to object-name matching.
            switch (allowedDataSourcesByAlias.Count)
            {
                case 0:
                    return ArrangeColumnByObject(column, allowedDataSourcesByObject, onlyCheck);
                case 1:
                    if (onlyCheck)
                    {
                        return ValidAddColumn(allowedDataSourcesByAlias[0], column);
                    }
                    return AddColumn(allowedDataSourcesByAlias[0], column);
            }

            return ArrangeColumnToSomeDataSourceByAlias(column,
                ref allowedDataSourcesByAlias, onlyCheck);
        }

        /// <summary>
        /// A * is always accepted; any other column is left to the source's AllowColumn test.
        /// </summary>
        private static bool ValidAddColumn(DataSource dependency, ParsedColumn column)
        {
            if (column.ParentColumn == "*" || dependency.AllowColumn(column))
            {
                return true;
            }
            return false;
        }
    }
}
