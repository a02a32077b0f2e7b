/*
 * Works out which data source (table, alias, derived table, common table expression, table
 * variable or CHANGETABLE result) each column reference in a parsed SQL statement belongs to, so
 * autocomplete can use it. ProcessColumns takes a statement root and hands it to one of the
 * FindDependencyIn* walkers, which recurse through query expressions, FROM items, joins,
 * expressions and DML clauses, returning DataSource collections and filling ParsedColumn lists.
 * Every nested query or DML statement raises m_selectLevel and opens a level in m_collector, and
 * closes it on exit, so a source is only visible while its query is being walked; the m_minLevel
 * stack narrows which levels a column may see. TryArrangeColumn binds a column by inserted/deleted
 * prefix, star, alias and then object name; each binding raises ProcessColumnEvent and records the
 * column name on the chosen source. Column-prefix sources passed to the constructor or
 * AddColumnPrefixDataSource must be registered before ProcessColumns runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using MetadataHelper = SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata.SelectMetadataHelper;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
    /// <summary>
    /// Keeps state for the whole walk in instance fields, so one instance handles one statement at
    /// a time. Clear empties the level collector and the prefix sources between statements but
    /// leaves m_withStatementDataSources and m_selectLevel as they are.
    /// </summary>
    internal class AutocompleteColumnParser
    {
        #region Private data members

        /// <summary>
        /// A column with this name in an OUTPUT clause is skipped entirely (compared
        /// case-insensitively) rather than bound or collected.
        /// </summary>
        private const string ACTION_COLUMN_NAME = "$ACTION";
        /// <summary>
        /// A source or column qualifier with exactly this single-part name, in any letter case, is
        /// redirected to the last column-prefix data source instead of being looked up as a real
        /// table.
        /// </summary>
        private const string DELETED_DATASOURCE = "DELETED";
        /// <summary>
        /// Handled like DELETED_DATASOURCE: single-part, case-insensitive, resolved to the last
        /// column-prefix data source.
        /// </summary>
        private const string INSERTED_DATASOURCE = "INSERTED";
        /// <summary>
        /// Invariant-culture comparer with ignoreCase set; BinarySearch on the two static lists
        /// uses it, so those lists must be sorted under this same comparer for lookups to be
        /// correct.
        /// </summary>
        private static readonly StringComparer s_caseInsensitiveComparer = StringComparer.Create(CultureInfo.InvariantCulture, true);
        /// <summary>
        /// Looked up only by IsInternalVariable through BinarySearch, which requires the list to be
        /// kept sorted by s_caseInsensitiveComparer.
        /// </summary>
        private static readonly List<string> s_internalVariable = new List<string>();
        /// <summary>
        /// Looked up by IsTableHint through BinarySearch; the same sorted-order requirement
        /// applies.
        /// </summary>
        private static readonly List<string> s_tableHints = new List<string>();
        /// <summary>
        /// Init data sources
        /// Pair, where key is a special number for each level and each level contain data source collection.
        /// Level 1 is the first level in List.
        /// </summary>
        private readonly List<KeyValuePair<int, List<DataSource>>> m_collector = new List<KeyValuePair<int, List<DataSource>>>();

        /// <summary>
        /// For example, deleted.name, inserted.id
        /// </summary>
        private readonly List<DataSource> m_colPrefixDataSources = new List<DataSource>();

        /// <summary>
        /// stack with implicit dependencies
        /// like [* FROM [ForeignObject =>ToObject]] 
        /// </summary>
        private readonly Stack<DataSource> m_internalDependencies = new Stack<DataSource>();
        /// <summary>
        /// Level of using dependency
        /// </summary>
        private readonly List<int> m_minLevel = new List<int>();
        /// <summary>
        /// Sources built from WITH clauses by FindDataSourceInWithStatement. DetermineDataSources
        /// copies their columns into matching references, and ProcessWithDataSource swaps a
        /// matching reference for the stored instance. Clear does not empty this list.
        /// </summary>
        private readonly DataSourceCollection m_withStatementDataSources = new DataSourceCollection();
        /// <summary>
        /// Metadata helper used for name comparison (EqualsString), object lookup, and initializing
        /// DataSource names.
        /// </summary>
        private readonly MetadataHelper m_source;
        /// <summary>
        /// Set at the start of ProcessColumns and passed unchanged to every ProcessColumnEvent call
        /// as the statement token.
        /// </summary>
        private NonterminalToken m_rootToken;
        /// <summary>
        /// Current nesting depth: each query expression, DELETE, UPDATE and MERGE walker increments
        /// it on entry and decrements it on exit, and new sources are stamped with it, so 1 is the
        /// outermost level. It is cast to int wherever it indexes levels.
        /// </summary>
        private long m_selectLevel;

        /// <summary>
        /// Specifies that Dependency use all levels.
        /// </summary>
        private bool m_useAllLevel = true;

        #endregion Private data members

        #region .Ctor

        /// <summary>
        /// Each additional source is appended as a column-prefix source; the last one becomes the
        /// target of inserted./deleted. qualifiers. additionalDs is enumerated at once, and a null
        /// argument throws from the foreach.
        /// </summary>
        public AutocompleteColumnParser(MetadataHelper source, 
            IEnumerable<DataSource> additionalDs)
        {
            this.m_source = source;
            foreach (DataSource dataSource in additionalDs)
            {
                AddColumnPrefixDataSource(dataSource);
            }
        }

        #endregion

        /// <summary>
        /// Receives the root token, the token of the column, the column's ParentColumn text, its
        /// parent qualifier (may be null) and the source it was bound to.
        /// </summary>
        public delegate void ProcessColumnDelegate(NonterminalToken statementToken,
            Token columnToken, string columnName, ObjectName parentName,
            DataSource dataSource);

        #region Private properties

        /// <summary>
        /// Number of open levels; since keys are assigned 1..Count in order, this is also the
        /// highest level number.
        /// </summary>
        internal int MaxLevel
        {
            get
            {
                return m_collector.Count;
            }
        }

        /// <summary>
        /// Top of the m_minLevel stack, or 0 when no restriction is active; UpMinUseLevel derives
        /// new restrictions from it.
        /// </summary>
        private int MinUseLevel
        {
            get
            {
                return m_minLevel.Count > 0 ? m_minLevel[m_minLevel.Count - 1] : 0;
            }
        }

        #endregion

        /// <summary>
        /// Optional callback; OnColumnProcess calls it only when it is set and the bound column has
        /// a ColumnToken.
        /// </summary>
        internal ProcessColumnDelegate ProcessColumnEvent { get; set; }

        /// <summary>
        /// Prefix sources are only appended, so the most recently added one wins for
        /// inserted./deleted. resolution; having any also makes InitializeDataSource use the
        /// checking initializer.
        /// </summary>
        internal void AddColumnPrefixDataSource(DataSource dataSource)
        {
            m_colPrefixDataSources.Add(dataSource);
        }

        /// <summary>
        /// Guarantees at least one level exists, then stores the source at index Level-1. Example:
        /// Level 3 with one level open makes PrivateAddDataSource add two more levels and store it
        /// at index 2. A Level of 0 gives index -1 and is dropped.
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
        /// A null sequence is accepted and adds nothing.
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
        /// The key is Count+1, keeping keys 1-based and contiguous: the first call creates key 1,
        /// the next key 2.
        /// </summary>
        internal void AddLevel()
        {
            m_collector.Add(new KeyValuePair<int, List<DataSource>>(m_collector.Count + 1, new List<DataSource>()));
        }

        /// <summary>
        /// Pops the most recent visibility restriction; once the stack is empty, m_useAllLevel is
        /// turned back on so columns see every level again. On an already empty stack the stack is
        /// left untouched.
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
        /// Drops every level and prefix source and pops at most one entry of the m_minLevel stack.
        /// </summary>
        internal void Clear()
        {
            m_collector.Clear();
            m_colPrefixDataSources.Clear();
            BreakMinUseLevel();
        }

        /// <summary>
        /// Collects every level, innermost (highest) level first, which is the order in which
        /// candidates are tried.
        /// </summary>
        internal DataSourceCollection GetAllDataSources()
        {
            return GetDataSourcesInLevels(1, m_collector.Count);
        }

        /// <summary>
        /// Picks the display name by priority: first alias, then Name if non-empty, then the
        /// resolved object's name, else null. Example: a source for dbo.orders aliased o returns
        /// "o".
        /// </summary>
        internal static string GetDataSourceName(DataSource ds)
        {
            return ds.Aliases.Count > 0 ? ds.Aliases[0] : !string.IsNullOrEmpty(ds.Name) ? ds.Name : ds.ObjRef != null ? ds.ObjRef.Name : null;
        }

        /// <summary>
        /// BinarySearch returns a non-negative index on a hit and a negative complement on a miss,
        /// so &gt; -1 means the name is present, ignoring case.
        /// </summary>
        internal static bool IsInternalVariable(string name)
        {
            return s_internalVariable.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }

        /// <summary>
        /// Same lookup as IsInternalVariable against the table-hint list.
        /// </summary>
        internal static bool IsTableHint(string name)
        {
            return s_tableHints.BinarySearch(name, s_caseInsensitiveComparer) > -1;
        }

        /// <summary>
        /// Entry point: records the root for callbacks, then walks it; the collected sources stay
        /// in a local collection, and the results reach callers through ProcessColumnEvent and
        /// through the columns added to each DataSource.
        /// </summary>
        internal void ProcessColumns(NonterminalToken root)
        {
            m_rootToken = root;
            var dataSources = new DataSourceCollection();
            var columns = new List<ParsedColumn>();
            // Only the six listed statement kinds are walked; any other root symbol only updates
            // m_rootToken.
            switch (root.Symbol.Index)
            {
                case SelsaRenGrammarSymbols.QUERY_EXPRESSION:
                    // true asks the walker to bind select-list columns as soon as its FROM sources
                    // are registered.
                    dataSources.AddRange(FindDependencyInQueryExpression(root, true, ref columns));
                    break;
                case SelsaRenGrammarSymbols.COMMON_TABLE_EXPRESSION:
                    dataSources.AddRange(FindDataSourceInWithStatement(root, ref columns));
                    break;
                case SelsaRenGrammarSymbols.DELETE_STATEMENT:
                    dataSources.AddRange(FindDependencyInDelete(root));
                    break;
                case SelsaRenGrammarSymbols.UPDATE_STATEMENT:
                    dataSources.AddRange(FindDependencyInUpdate(root));
                    break;
                case SelsaRenGrammarSymbols.MERGE_STATEMENT:
                    dataSources.AddRange(FindDependencyInMerge(root));
                    break;
                case SelsaRenGrammarSymbols.INSERT_STATEMENT:
                    dataSources.AddRange(FindDependencyInInsert(root));
                    break;
            }
        }

        /// <summary>
        /// Removes each given source from the level given by its own Level while tracking the
        /// lowest and highest levels touched, then trims empty levels from the top.
        /// </summary>
        internal void RemoveDataSources(DataSourceCollection dependencies)
        {
            var minLevel = MaxLevel;
            var maxLevel = 0;
            foreach (DataSource dependency in dependencies)
            {
                // minLevel starts at MaxLevel and maxLevel at 0 so the first source sets both
                // bounds.
                if (minLevel > dependency.Level)
                {
                    minLevel = (int)dependency.Level;
                }
                if (maxLevel < dependency.Level)
                {
                    maxLevel = (int)dependency.Level;
                }
                RemoveDataSource(dependency, (int)dependency.Level);
            }

            // Levels are 1-based, so a source stamped with Level 0 must not start the trim range
            // below 1.
            if (minLevel < 1)
            {
                minLevel = 1;
            }

            // Trimming is only attempted when the highest touched level is the current top,
            // because lower empty levels cannot be removed without also dropping the levels above
            // them.
            if (maxLevel == MaxLevel)
            {
                // Runs once per level in the touched range. Example: with 3 levels and sources
                // removed from levels 2 and 3, it runs twice, each time dropping the top level if
                // it is empty.
                for (var index = minLevel; index <= maxLevel; index++)
                {
                    if (m_collector[m_collector.Count - 1].Value.Count == 0)
                    {
                        RemoveLevel();
                    }
                }
            }
        }

        /// <summary>
        /// Drops only the topmost level.
        /// </summary>
        internal void RemoveLevel()
        {
            RemoveLevel(MaxLevel);
        }

        /// <summary>
        /// Drops the given level and every level above it; out-of-range values do nothing. Example:
        /// 5 levels and RemoveLevel(3) removes three entries, leaving levels 1 and 2.
        /// </summary>
        internal void RemoveLevel(int level)
        {
            if (level > 0 && level <= m_collector.Count)
            {
                for (var index = m_collector.Count; index >= level; index--)
                {
                    m_collector.RemoveAt(m_collector.Count - 1);
                }
            }
        }

        /// <summary>
        /// Pushes a restriction so GetDataSourcesForArrangeColumn only offers levels from this
        /// number upward; zero or negative values are ignored and leave m_useAllLevel as it was.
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
        /// Pushes a restriction one step wider than the current one. With two or more entries it
        /// re-pushes the second-from-top value; otherwise it pushes top minus count. Example: stack
        /// [2,4] pushes 2; stack [3] with count 1 pushes 2; an empty stack computes -1, which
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
        /// Binds a column to a source: with withoutCheck the source's AllowColumn test is skipped.
        /// On success the column gets its Parent, the callback fires, and the source records the
        /// name; on failure the column stays unbound.
        /// </summary>
        private bool AddColumn(DataSource dependency, ParsedColumn column, bool withoutCheck)
        {
            if (withoutCheck || ValidAddColumn(dependency, column))
            {
                // Parent is set first; once it is non-null TryArrangeColumn returns true for this
                // column at once, so it is never bound twice.
                column.Parent = dependency;
                OnColumnProcess(column, dependency);
                dependency.AddColumn(column.ColumnName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches only an unqualified one-part qualifier that equals one of the source's aliases;
        /// a source with no aliases never matches here. Example: o.id matches a source aliased o,
        /// but dbo.o.id does not.
        /// </summary>
        private static bool AllowColumnByAlias(DataSource dataSource, ParsedColumn column)
        {
            return dataSource.Aliases.Count > 0 &&
                   !string.IsNullOrEmpty(column.ColumnName) &&
                   column.ParentName != null &&
                   string.IsNullOrEmpty(column.ParentName.ServerName) &&
                   string.IsNullOrEmpty(column.ParentName.DatabaseName) &&
                   string.IsNullOrEmpty(column.ParentName.SchemaName) &&
                   dataSource.HasAlias(column.ParentName.Name);
        }

        /// <summary>
        /// Each part the column's qualifier supplies must equal the matching part of the source
        /// under EqualsString; parts it leaves empty act as wildcards, and no qualifier at all
        /// matches every source. Example: dbo.t.id matches srv.db.dbo.t, while db2.dbo.t.id does
        /// not match db.dbo.t.
        /// </summary>
        private bool AllowColumnByObject(ObjectName dataSource, ParsedColumn column)
        {
            if (column.ParentName == null)
            {
                return true;
            }
            if (string.IsNullOrEmpty(column.ParentName.Name) ||
                m_source.EqualsString(dataSource.Name, column.ParentName.Name))
            {
                if (string.IsNullOrEmpty(column.ParentName.SchemaName) || 
                    m_source.EqualsString(dataSource.SchemaName, column.ParentName.SchemaName))
                {
                    if (string.IsNullOrEmpty(column.ParentName.DatabaseName) || 
                        m_source.EqualsString(dataSource.DatabaseName, column.ParentName.DatabaseName))
                    {
                        if (string.IsNullOrEmpty(column.ParentName.ServerName) ||
                            m_source.EqualsString(dataSource.ServerName, column.ParentName.ServerName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Binding mode of TryArrangeColumn, used when walking select lists.
        /// </summary>
        private void ArrangeColumn(ParsedColumn column, DataSourceCollection dataSources)
        {
            TryArrangeColumn(column, dataSources, false);
        }

        /// <summary>
        /// With no object-matched candidates it returns false. With one, it binds without the
        /// AllowColumn test (or validates it in check mode). With several, it first looks for
        /// exactly one source equal to the qualifier.
        /// </summary>
        private bool ArrangeColumnByObject(ParsedColumn column,
            DataSourceCollection allowedDsByObject, bool onlyCheck)
        {
            var countDsByObj = allowedDsByObject.Count;
            if (countDsByObj != 0)
            {
                if (countDsByObj == 1)
                {
                    // A single candidate is taken as the owner even when its known columns do not
                    // list the name, because withoutCheck is true.
                    return onlyCheck ? 
                        ValidAddColumn(allowedDsByObject[0], column) : 
                        AddColumn(allowedDsByObject[0], column, true);
                }

                // When no exact match is found, binding mode keeps the candidates on the column
                // for later, and check mode tries narrowing them by their known columns.
                if (!ArrangeColumnPreciselyByObjectName(column, allowedDsByObject, onlyCheck))
                {
                    if (!onlyCheck)
                    {
                        SaveDataSourcesToColumn(column, allowedDsByObject);
                    }
                    else
                    {
                        return ArrangeColumnToSomeDataSourceByObject(column,
                            allowedDsByObject, true);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Chooses among several alias-matched sources. If they are all equal, the first is used;
        /// otherwise the list is filtered in place (ref, so the caller sees it) to sources whose
        /// AllowColumn accepts the column, and a single survivor is chosen. Example: two sources
        /// aliased a where only one knows column id leaves one, which gets the column.
        /// </summary>
        private bool ArrangeColumnToSomeDataSourceByAlias(ParsedColumn column,
            ref DataSourceCollection allowedDsByAlias, bool onlyCheck)
        {
            if (EqualDependencies(allowedDsByAlias))
            {
                return onlyCheck ? 
                    ValidAddColumn(allowedDsByAlias[0], column) : 
                    AddColumn(allowedDsByAlias[0], column, false);
            }

            var removeCollection = new DataSourceCollection();
            // index only advances when the entry is kept, because RemoveAt shifts the next entry
            // into the current slot.
            for (var index = 0; index < allowedDsByAlias.Count;)
            {
                if (!allowedDsByAlias[index].AllowColumn(column))
                {
                    allowedDsByAlias.RemoveAt(index);
                }
                else
                {
                    removeCollection.Add(allowedDsByAlias[index]);
                    index++;
                }
            }

            if (allowedDsByAlias.Count == 1)
            {
                return onlyCheck ? 
                    ValidAddColumn(allowedDsByAlias[0], column) : 
                    AddColumn(allowedDsByAlias[0], column, false);
            }

            if (allowedDsByAlias.Count > 1 && removeCollection.Count == 1)
            {
                return onlyCheck ? 
                    ValidAddColumn(removeCollection[0], column) : 
                    AddColumn(removeCollection[0], column, false);
            }

            return false;
        }

        /// <summary>
        /// Filters the object-matched candidates in place by AllowColumn. One survivor is chosen;
        /// with several, the one with the highest Level wins if no other survivor shares that
        /// level, so the innermost query's source is preferred.
        /// </summary>
        private bool ArrangeColumnToSomeDataSourceByObject(ParsedColumn column,
            DataSourceCollection allowedDsByObject, bool onlyCheck)
        {
            var removeCollection = new DataSourceCollection();
            for (int index = 0; index < allowedDsByObject.Count;)
            {
                if (!allowedDsByObject[index].AllowColumn(column))
                {
                    allowedDsByObject.RemoveAt(index);
                }
                else
                {
                    removeCollection.Add(allowedDsByObject[index]);
                    index++;
                }
            }

            if (allowedDsByObject.Count == 1)
            {
                if (onlyCheck)
                {
                    return ValidAddColumn(allowedDsByObject[0], column);
                }
                return AddColumn(allowedDsByObject[0], column, false);
            }

            if (allowedDsByObject.Count > 1)
            {
                if (removeCollection.Count == 1)
                {
                    if (onlyCheck)
                    {
                        return ValidAddColumn(removeCollection[0], column);
                    }
                    return AddColumn(removeCollection[0], column, false);
                }

                if (removeCollection.Count > 1)
                {
                    // Scans for the highest Level; count is reset whenever a new maximum appears
                    // and counts only ties with it. Example: levels [2,3,3] ends with count 1 and
                    // binds nothing; levels [3,2] ends with count 0 and binds the level-3 source.
                    var result = removeCollection[0];
                    var count = 0;
                    for (var index = 1; index < removeCollection.Count; index++)
                    {
                        var dataSource = removeCollection[index];
                        if (result.Level < dataSource.Level)
                        {
                            result = dataSource;
                            count = 0;
                        }
                        else if (result.Level == dataSource.Level)
                        {
                            count++;
                        }
                    }

                    if (count == 0)
                    {
                        if (onlyCheck)
                        {
                            return ValidAddColumn(result, column);
                        }
                        return AddColumn(result, column, false);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only a bare * with no qualifier is handled here; FillParentFromSources picks its parent
        /// from the candidate sources, and the callback reports that parent. It returns true once
        /// it handles the column.
        /// </summary>
        private bool ArrangeStarColumn(ParsedColumn column,
            ref DataSourceCollection dataSources)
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
        /// Copies source columns of a subquery or column list into a synthetic source;
        /// doDataSourceColumn forces every column to count as a source column first. A star is
        /// copied only when it already has a parent.
        /// </summary>
        private static void CopyColumnsToAliasSource(DataSource aliasDataSource,
            IEnumerable<ParsedColumn> temporaryColumns, bool doDataSourceColumn)
        {
            foreach (ParsedColumn columnFromQueryExpression in temporaryColumns)
            {
                if (doDataSourceColumn)
                {
                    columnFromQueryExpression.IsSourceColumn = true;
                }

                if (columnFromQueryExpression.IsSourceColumn)
                {
                    // A source column with no name ends the whole copy with return, so columns
                    // after it in the sequence are not copied.
                    if (columnFromQueryExpression.ColumnName == null)
                    {
                        return;
                    }

                    if (columnFromQueryExpression.ColumnName.Equals("*"))
                    {
                        if (columnFromQueryExpression.Parent != null)
                        {
                            aliasDataSource.AddColumn(columnFromQueryExpression);
                        }
                    }
                    else
                    {
                        aliasDataSource.AddColumn(columnFromQueryExpression);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the candidates into alias matches and object matches; a source that matches by
        /// alias is not tested by object, so it lands in at most one list.
        /// </summary>
        private void CreateAllowedDataSources(ParsedColumn column, 
            DataSourceCollection dataSources, out DataSourceCollection allowedDsByAlias,
            out DataSourceCollection allowedDsByObject)
        {
            allowedDsByAlias = new DataSourceCollection();
            allowedDsByObject = new DataSourceCollection();
            // For named columns, any candidate that is a bare inserted or deleted pseudo-table is
            // first replaced in the caller's own collection by a copy of the last prefix source.
            if (!column.ColumnName.Equals("*"))
            {
                for (var index = 0; index < dataSources.Count; index++)
                {
                    DataSource currentSource = dataSources[index];
                    if (EqualsBySingleName(currentSource, DELETED_DATASOURCE) ||
                        EqualsBySingleName(currentSource, INSERTED_DATASOURCE))
                    {
                        var revertDataSource = GetLastColPrefixDataSource();
                        if (revertDataSource != null)
                        {
                            // A clone is stored so that adding the pseudo-table's aliases does not
                            // change the shared prefix source.
                            dataSources[index] = (DataSource)revertDataSource.Clone();
                            dataSources[index].Aliases.AddRange(currentSource.Aliases);
                        }
                    }
                }
            }
            foreach (DataSource dataSource in dataSources)
            {
                if (AllowColumnByAlias(dataSource, column))
                {
                    allowedDsByAlias.Add(dataSource);
                }
                else if (AllowColumnByObject(dataSource, column))
                {
                    allowedDsByObject.Add(dataSource);
                }
            }
        }

        /// <summary>
        /// Wraps an object-name token as a column resolved against the same metadata helper.
        /// </summary>
        private ParsedColumn CreatePasedColumnFromObjectToken(Token objNameToken)
        {
            return new ParsedColumn(objNameToken, m_source);
        }

        /// <summary>
        /// Determine data sources 
        /// When data source is table defined in with statment, 
        /// or table defined as some column profixes
        /// </summary>
        private void DetermineDataSources(DataSourceCollection dataSources)
        {
            // A candidate that has no known columns borrows them from every WITH definition equal
            // to it or carrying its name as an alias, then, if still empty, from matching prefix
            // sources. The columns are appended to the candidate, so a later call finds it
            // non-empty and skips it.
            for (var dsIndex = 0; dsIndex < dataSources.Count; dsIndex++)
            {
                var curDataSource = dataSources[dsIndex];
                if (curDataSource.Columns.Data.Count == 0)
                {
                    foreach (var dataSource in m_withStatementDataSources)
                    {
                        if(curDataSource.Equals(dataSource) || 
                            dataSource.HasAlias(curDataSource.Name))
                        {
                            curDataSource.Columns.AddRange(dataSource.Columns.Data);
                        }
                    }
                }
                if (curDataSource.Columns.Data.Count == 0)
                {
                    foreach (DataSource dataSource in m_colPrefixDataSources)
                    {
                        if (curDataSource.Equals(dataSource) || 
                            dataSource.HasAlias(curDataSource.Name))
                        {
                            curDataSource.Columns.AddRange(dataSource.Columns.Data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when every entry equals the first; an empty collection gives true because the loop
        /// body never runs.
        /// </summary>
        private static bool EqualDependencies(DataSourceCollection dataSourceCollection)
        {
            foreach (var dataSource in dataSourceCollection)
            {
                if (!dataSourceCollection[0].Equals(dataSource))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Case-insensitive match on Name with schema, database and server all empty. Example:
        /// deleted matches, dbo.deleted does not.
        /// </summary>
        private static bool EqualsBySingleName(ObjectName obj, string name)
        {
            return string.Equals(obj.Name, name,
                StringComparison.OrdinalIgnoreCase) &&
                   string.IsNullOrEmpty(obj.SchemaName) &&
                   string.IsNullOrEmpty(obj.DatabaseName) &&
                   string.IsNullOrEmpty(obj.ServerName);
        }

        /// <summary>
        /// Wraps each OBJECT_NAME token that ParsedTreeHelper.FindTokens reports under the root as
        /// a DataSource, in the order returned.
        /// </summary>
        private DataSourceCollection FindAllObjectName(NonterminalToken root)
        {
            var symbols = new List<int> {SelsaRenGrammarSymbols.OBJECT_NAME};
            var dataSources = new DataSourceCollection();
            var tokens = ParsedTreeHelper.FindTokens(root, symbols, null, symbols);
            foreach (Token token in tokens)
            {
                dataSources.Add(new DataSource(token, m_source));
            }
            return dataSources;
        }

        /// <summary>
        /// Resolves a DML target written as a name or alias against the statement's FROM sources.
        /// The alias is initialized through metadata first, then the first source equal to it is
        /// returned; failing that, a one-part name may match an alias of a source on the current
        /// level.
        /// </summary>
        private DataSource FindByAlias(IEnumerable<DataSource> dataSources, DataSource alias, long currLevel)
        {
            InitializeDataSource(alias);
            bool emptyOwnerNames = string.IsNullOrEmpty(alias.SchemaName) &&
                                 string.IsNullOrEmpty(alias.DatabaseName) &&
                                 string.IsNullOrEmpty(alias.ServerName);
            foreach (DataSource dataSource in dataSources)
            {
                if (dataSource.Equals(alias))
                {
                    // Only the Level property is re-stamped; the source keeps its slot in
                    // m_collector.
                    dataSource.Level = currLevel;
                    return dataSource;
                }

                // Alias matching is limited to one-part names and to sources already on the
                // current level, so an alias from an outer query is not picked up.
                if (emptyOwnerNames && dataSource.Level == currLevel)
                {
                    foreach (string aliasName in dataSource.Aliases)
                    {
                        if (m_source.EqualsString(alias.Name, aliasName))
                        {
                            return dataSource;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a synthetic source for a CHANGETABLE call, named "CHANGETABLE_" followed by the
        /// hash of that word. It is returned only when the tracked object resolves to a table, and
        /// then carries fixed system column names plus the table's primary key columns.
        /// </summary>
        private IEnumerable<DataSource> FindDataSourceInChangeTableFunctions(NonterminalToken root)
        {
            var result = new DataSourceCollection();
            var dependency = new DataSource(string.Format(CultureInfo.InvariantCulture, "{0}_{1}",
                "CHANGETABLE", "CHANGETABLE".GetHashCode()), true, false, m_source);
            var changeTableBody = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                SelsaRenGrammarSymbols.SQL_CHANGETABLE_BODY, false);
            var isVersions = false;
            DataSource addDependency = null;

            // Find tokens between "(" and ")" for folowing tempalte:
            // CHANGETABLE (CHANGES object, @v_METADATA_COUNT_SINCE_LAST_BM_SYNC) AS lcm 
            if (changeTableBody != null)
            {
                var tokens = changeTableBody.Tokens;
                // Only direct children of the body are inspected; a later VERSIONS/VERSION token
                // overrides an earlier one, and the last OBJECT_NAME wins as the tracked object.
                for (var tokensIndex = 0; tokensIndex < tokens.Length; tokensIndex++)
                {
                    Token curToken = tokens[tokensIndex];
                    switch (curToken.Symbol.Index)
                    {
                        case (int)SelsaRenRefactoringTokens.VERSIONS:
                            isVersions = true;
                            break;
                        case (int)SelsaRenRefactoringTokens.VERSION:
                            isVersions = false;
                            break;
                        case SelsaRenGrammarSymbols.OBJECT_NAME:
                            addDependency = new DataSource(curToken, m_source);
                            break;
                    }
                }
            }
            var columns = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                SelsaRenGrammarSymbols.TABLE_ALIAS, false);
            if (columns != null)
            {
                // The call's TABLE_ALIAS, as in AS lcm, is the name columns will be qualified
                // with.
                dependency.AddAlias(GetAliasString(columns));
            }
            if (addDependency != null && addDependency.ObjRef != null &&
                addDependency.ObjRef.ObjectType == SqlTypes.Table)
            {
                // Example: CHANGETABLE(CHANGES dbo.t, @v) contains no VERSIONS token, so the
                // source gets SYS_CHANGE_VERSION and SYS_CHANGE_CONTEXT plus dbo.t's primary key
                // columns; with VERSIONS it gets the five names below.
                if (isVersions)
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
                dependency.Columns.AddRange(GetPrimaryKeyColumns(addDependency.ObjRef));
                result.Add(dependency);
            }
            return result;
        }

        /// <summary>
        /// Each CTE in the list becomes a source stored in m_withStatementDataSources before its
        /// query is walked, and the outer query is walked only after all CTEs are stored. That way
        /// references to CTE names inside later definitions and the main query can be swapped by
        /// ProcessWithDataSources.
        /// </summary>
        private IEnumerable<DataSource> FindDataSourceInWithStatement(NonterminalToken root,
            ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var with = ParsedTreeHelper.FindToken(root, SelsaRenGrammarSymbols.WITH_COMMON_TABLE_EXPRESSION, false).AsNonterminal;

            // Find different Common Table Expressions
            // WITH ExpressionName (Column_Name [ ,...n ] ) AS (CTE_query_definition)
            var symbols = new List<int>();
            if (with != null)
            {
                symbols.Add(SelsaRenGrammarSymbols.COMMON_TABLE_EXPRESSION_LIST);
                // Each COMMON_TABLE_EXPRESSION_LIST node found under the WITH clause is taken as
                // one CTE definition.
                var cteList = ParsedTreeHelper.FindTokens(with, symbols, null, symbols);

                foreach (NonterminalToken cteItem in cteList)
                {
                    DataSource curDataSource = ParseCommonTableExpression(cteItem);
                    m_withStatementDataSources.Add(curDataSource);
                    if (curDataSource != null)
                    {
                        // At this point, expression list are arranged. So need to find data sorces.
                        NonterminalToken queryExpression =
                            (NonterminalToken)ParsedTreeHelper.FindToken(cteItem, SelsaRenGrammarSymbols.QUERY_EXPRESSION, false);
                        if (queryExpression != null)
                        {
                            // The CTE body uses its own column list so its columns do not leak
                            // into the caller's list.
                            var tempColumns = new List<ParsedColumn>();
                            FindDependencyInQueryExpression(queryExpression, true, ref tempColumns);
                            // An explicit column list from ParseCommonTableExpression takes
                            // precedence; only a CTE without one takes its columns from its
                            // query's source columns.
                            if (curDataSource.Columns.Count == 0)
                            {
                                CopyColumnsToAliasSource(curDataSource, tempColumns, false);
                            }
                        }
                    }
                }
            }

            // The statement that follows the WITH clause is walked with the caller's list, and
            // only its sources are returned.
            with = (NonterminalToken)ParsedTreeHelper.FindToken(root, 
                SelsaRenGrammarSymbols.SEPARATE_COMMON_TABLE_EXPRESSION, false);
            if (with != null)
            {
                with = (NonterminalToken)ParsedTreeHelper.FindToken(with, SelsaRenGrammarSymbols.QUERY_EXPRESSION, false);
                if (with != null)
                {
                    dependency.AddRange(FindDependencyInQueryExpression(with, true, ref columns));
                }
            }
            return dependency;
        }

        /// <summary>
        /// Handles one SET item: finds the target column, binds it to mainDep when one is given
        /// (MERGE passes its target) with the AllowColumn test, or only collects it otherwise.
        /// Every column referenced in the value expressions is then collected, not bound.
        /// </summary>
        private void FindDependecyInUpdateSetItem(NonterminalToken updateSetItem, DataSource mainDep,
            ref List<ParsedColumn> columns)
        {
            Token columnToken = null;
            var setItem = ParsedTreeHelper.GetFirstChildSkipComments(updateSetItem);

            // Find column to update
            if (setItem.Symbol.Index == SelsaRenGrammarSymbols.UPDATE_ELEM)
            {
                // If the UPDATE_ELEM starts with an object name, the element itself is the column
                // token; otherwise the first OBJECT_NAME under the set item is used.
                if(setItem.AsNonterminal.Tokens[0].Symbol.Index == SelsaRenGrammarSymbols.OBJECT_NAME)
                {
                    columnToken = setItem;
                }
                else
                {
                    columnToken = ParsedTreeHelper.FindToken(updateSetItem, SelsaRenGrammarSymbols.OBJECT_NAME, false);
                }
            }

            // Arrange column
            if (columnToken != null)
            {
                var column = new ParsedColumn(columnToken, m_source);
                if (mainDep != null)
                {
                    AddColumn(mainDep, column, false);
                    columns.Add(column);
                }
                else
                {
                    columns.Add(column);
                }
            }
            var symbolList = new List<int> { SelsaRenGrammarSymbols.EXPRESSION };
            var tokens = ParsedTreeHelper.FindTokens(updateSetItem, symbolList, null, symbolList);
            foreach (Token exprToken in tokens)
            {
                if (exprToken.Symbol.Index == SelsaRenGrammarSymbols.EXPRESSION)
                {
                    var tempColumns = new List<ParsedColumn>();
                    FindDependencyInExpression((NonterminalToken)exprToken, true, false, false, ref tempColumns);
                    // Search in expression
                    columns.AddRange(tempColumns);
                }
            }
        }

        /// <summary>
        /// Walks every UPDATE_SET_ITEM under the list, sharing one column list and the same
        /// mainDep.
        /// </summary>
        private void FindDependecyInUpdateSetList(NonterminalToken updateSetList, DataSource mainDep, 
            ref List<ParsedColumn> columns)
        {
            var symbols = new List<int> { SelsaRenGrammarSymbols.UPDATE_SET_LIST };
            var tokens = ParsedTreeHelper.FindTokens(updateSetList, 
                SelsaRenGrammarSymbols.UPDATE_SET_ITEM, symbols);
            foreach (Token updateSetItem in tokens)
            {
                FindDependecyInUpdateSetItem((NonterminalToken)updateSetItem, mainDep, ref columns);
            }
        }

        /// <summary>
        /// Walks each EXPRESSION and SEARCH_CONDITION that FindTokens reports, given the WHEN, THEN
        /// and ELSE symbols, so columns in every branch of the CASE are collected.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInCaseFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var firstSymbolList = new List<int> 
                { SelsaRenGrammarSymbols.EXPRESSION, 
                  SelsaRenGrammarSymbols.SEARCH_CONDITION 
                };
            var secondSymbolList = new List<int>();
            secondSymbolList.Add(SelsaRenGrammarSymbols.WHEN_EXPRESSION);
            secondSymbolList.Add(SelsaRenGrammarSymbols.WHEN_SEARCH_CONDITION);
            secondSymbolList.Add(SelsaRenGrammarSymbols.THEN_EXPRESSION);
            secondSymbolList.Add(SelsaRenGrammarSymbols.ELSE_EXPRESSION);

            var tokens = ParsedTreeHelper.FindTokens(root, firstSymbolList, secondSymbolList, firstSymbolList);
            foreach (NonterminalToken subRoot in tokens)
            {
                switch (subRoot.Symbol.Index)
                {
                    case SelsaRenGrammarSymbols.EXPRESSION:
                        dependency.AddRange(FindDependencyInExpression(subRoot, true, false, false, ref columns));
                        break;
                    case SelsaRenGrammarSymbols.SEARCH_CONDITION:
                        dependency.AddRange(FindDependencyInSearchCondition(subRoot, ref columns));
                        break;
                }
            }
            return dependency;
        }

        /// <summary>
        /// Only the first EXPRESSION found is walked, which is the value being cast.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInCastFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var expressToken = (NonterminalToken)ParsedTreeHelper.FindToken(root, SelsaRenGrammarSymbols.EXPRESSION, false);
            if (expressToken != null)
            {
                dependency.AddRange(FindDependencyInExpression(expressToken, true, false, false, ref columns));
            }
            return dependency;
        }

        /// <summary>
        /// Walks every EXPRESSION argument, so columns in each argument are collected.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInConvertFunction(NonterminalToken root, 
            ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var tokens = ParsedTreeHelper.FindTokens(root, 
                SelsaRenGrammarSymbols.EXPRESSION, new List<int>());
            foreach (NonterminalToken expressToken in tokens)
            {
                dependency.AddRange(FindDependencyInExpression(expressToken, true, false, false, ref columns));
            }
            return dependency;
        }

        /// <summary>
        /// Opens its own level for the statement. With a FROM clause its sources are registered
        /// first, and the target is then matched to one of them by alias, as in DELETE t FROM tbl
        /// t. Otherwise the target is registered as a new source at this level. Only the first
        /// target token is used.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInDelete(NonterminalToken deleteStatement)
        {
            var result = new DataSourceCollection();
            var level = ++m_selectLevel;
            AddLevel();
            var deleteClause = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, 
                SelsaRenGrammarSymbols.TABLE_DESTINATION, false);
            DataSource deleteTable = null;
            // The WHERE condition is then searched for under the FROM clause node, with a scratch
            // column list.
            var fromClause = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, SelsaRenGrammarSymbols.DML_FROM_CLAUSE, false);
            if (fromClause != null)
            {
                result.AddRange(FindDependencyInFrom(fromClause));
                if (deleteClause != null)
                {
                    foreach (DataSource ds in FindDependencyInTableDestination(deleteClause))
                    {
                        deleteTable = FindByAlias(result, ds, level);
                        if (deleteTable != null)
                        {
                            break;
                        }

                        ds.Level = level;
                        deleteTable = ds;
                        // The instance returned by result.Add is the one that gets registered.
                        AddDataSource(result.Add(ds));
                        break;
                    }
                }

                var columns = new List<ParsedColumn>();
                FindDependencyInWhere(fromClause, ref columns);
            }
            else if(deleteClause != null)
            {
                // Without FROM, the first object name becomes the target; it is returned but not
                // added to m_collector, so nothing at this level can bind to it.
                foreach (DataSource ds in FindAllObjectName(deleteClause))
                {
                    result.Add(ds);
                    deleteTable = ds;
                    break;
                }
            }

            var outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement,
                SelsaRenGrammarSymbols.OUTPUT_CLAUSE, false);
            if (outputClause != null)
            {
                var addColumns = new List<ParsedColumn>();
                // OUTPUT columns qualified by inserted/deleted are bound to the target found
                // above.
                FindDependencyInOutput(outputClause, deleteTable, ref addColumns);
            }

            // Restores the counter and drops this level and everything above it, so sources opened
            // for this statement cannot be seen afterwards; it must pair with the increment at
            // entry.
            m_selectLevel--;
            RemoveLevel((int)level);
            return result;
        }

        /// <summary>
        /// Walks one expression. isDs reads object names as data sources (FROM context) instead of
        /// columns; isSourceColumn marks top-level column references as output columns of a select
        /// item; arrangeColumnInSelect is passed to nested queries. Functions, CASE, CAST, CONVERT,
        /// CHANGETABLE, PARSE, IIF and percentile calls go to their own walkers.
        /// </summary>
        private DataSourceCollection FindDependencyInExpression(NonterminalToken exprToken, 
            bool arrangeColumnInSelect, bool isDs, bool isSourceColumn, ref List<ParsedColumn> columns)
        {
            var dataSource = new DataSourceCollection();
            var symbols = new List<int>();
            symbols.Add(SelsaRenGrammarSymbols.OBJECT_NAME);
            symbols.Add(SelsaRenGrammarSymbols.QUERY_EXPRESSION);
            symbols.Add(SelsaRenGrammarSymbols.QUALIFIED_FUNCTION);
            symbols.Add(SelsaRenGrammarSymbols.SQL_CASE);
            symbols.Add(SelsaRenGrammarSymbols.SQL_STATEMENT);
            symbols.Add(SelsaRenGrammarSymbols.SQL_CAST);
            symbols.Add(SelsaRenGrammarSymbols.SQL_SOURCE_CONVERT);
            symbols.Add(SelsaRenGrammarSymbols.SQL_CONVERT);
            symbols.Add(SelsaRenGrammarSymbols.SQL_CHANGETABLE);
            symbols.Add(SelsaRenGrammarSymbols.SQL_WITHIN);
            symbols.Add(SelsaRenGrammarSymbols.SQL_TRY_CONVERT);
            symbols.Add(SelsaRenGrammarSymbols.SQL_PERCENTILE_CONT);
            symbols.Add(SelsaRenGrammarSymbols.SQL_PERCENTILE_DISC);
            symbols.Add(SelsaRenGrammarSymbols.SQL_PARSE);
            symbols.Add(SelsaRenGrammarSymbols.SQL_IIF_COMMAND);
            var tokens = ParsedTreeHelper.FindTokens(exprToken, symbols, null, symbols);
            foreach (NonterminalToken tokenObj in tokens)
            {
                switch (tokenObj.Symbol.Index)
                {
                    case SelsaRenGrammarSymbols.OBJECT_NAME:
                        if (isDs)
                        {
                            var ds = new DataSource(tokenObj, m_source);
                            ds.Level = m_selectLevel;
                            dataSource.Add(ds);
                        }
                        else
                        {
                            var column = new ParsedColumn(tokenObj, m_source);
                            // Only a reference that IsTopColumn reports for its token is marked as
                            // a source column; nested references inside calls or operators are
                            // not.
                            column.IsSourceColumn = isSourceColumn && ParsedTreeHelper.IsTopColumn(tokenObj);
                            columns.Add(column);
                        }
                        break;
                    case SelsaRenGrammarSymbols.QUERY_EXPRESSION:
                        dataSource.AddRange(FindDependencyInQueryExpression(tokenObj, arrangeColumnInSelect, ref columns));
                        break;
                    case SelsaRenGrammarSymbols.QUALIFIED_FUNCTION:
                        dataSource.AddRange(FindDependencyInQualifiedFunction(tokenObj, ref columns));
                        break;
                    case SelsaRenGrammarSymbols.SQL_CASE:
                        dataSource.AddRange(FindDependencyInCaseFunction(tokenObj, ref columns));
                        break;
                    case SelsaRenGrammarSymbols.SQL_CAST:
                        dataSource.AddRange(FindDependencyInCastFunction(tokenObj, ref columns));
                        break;
                    case SelsaRenGrammarSymbols.SQL_CONVERT:
                    case SelsaRenGrammarSymbols.SQL_TRY_CONVERT:
                        dataSource.AddRange(FindDependencyInConvertFunction(tokenObj, ref columns));
                        break;
                    case SelsaRenGrammarSymbols.SQL_CHANGETABLE:
                        dataSource.AddRange(FindDataSourceInChangeTableFunctions(tokenObj));
                        break;
                    case SelsaRenGrammarSymbols.SQL_PERCENTILE_CONT:
                    case SelsaRenGrammarSymbols.SQL_PERCENTILE_DISC:
                        dataSource.AddRange(FindDependencyInPercentileFunctions(tokenObj, ref columns));
                        break;
                    case SelsaRenGrammarSymbols.SQL_PARSE:
                        dataSource.AddRange(FindDependencyInParseFunction(tokenObj, ref columns));
                        break;
                    case SelsaRenGrammarSymbols.SQL_IIF_COMMAND:
                        dataSource.AddRange(FindDependencyInIifFunction(tokenObj, ref columns));
                        break;
                    // WITHIN nodes are matched but add no sources or columns.
                    case SelsaRenGrammarSymbols.SQL_WITHIN:
                        break;
                }
            }

            // Table-variable fallback: when a data source was expected and none was found, the
            // expression is accepted only if its terminals, comments aside, are exactly one
            // SINGLE_LOCAL_ID. Example: FROM @t yields a source named @t; @t + 1 returns empty at
            // the + token, and a second variable also returns empty.
            if (isDs && dataSource.Count == 0)
            {
                Token varToken = null;
                var leftTokenValue = exprToken.LeftmostTerminal;
                var rightTokenValue = exprToken.RightmostTerminal;
                while (leftTokenValue != null)
                {
                    if (!(leftTokenValue is CommentToken))
                    {
                        if (leftTokenValue.Symbol.Index == SelsaRenGrammarSymbols.SINGLE_LOCAL_ID)
                        {
                            if (varToken != null)
                            {
                                return dataSource;
                            }
                            varToken = leftTokenValue;
                        }
                        else
                        {
                            return dataSource;
                        }
                    }

                    // The walk stops at the expression's rightmost terminal because NextTerminal
                    // would continue past the expression.
                    if (leftTokenValue == rightTokenValue)
                    {
                        break;
                    }

                    leftTokenValue = leftTokenValue.NextTerminal;
                }

                // The variable source is stamped with the current level and keeps its token as
                // OriginalName.
                if (varToken != null)
                {
                    var internalDep = new DataSource(varToken.Text, true, true, m_source);
                    internalDep.Level = m_selectLevel;
                    internalDep.OriginalName = varToken;
                    dataSource.Add(internalDep);
                }
            }
            // When neither mode applies, every column in the list loses IsSourceColumn, including
            // columns that were already in the list on entry.
            if (!isDs && !isSourceColumn)
            {
                foreach (ParsedColumn column in columns)
                {
                    column.IsSourceColumn = false;
                }
            }
            return dataSource;
        }

        /// <summary>
        /// Walks each EXPRESSION under a PARTITION BY list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInExprList(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var symbols = new List<int> {SelsaRenGrammarSymbols.PARTITION_EXPRESS_LIST};
            var tokens = ParsedTreeHelper.FindTokens(root,
                SelsaRenGrammarSymbols.EXPRESSION, symbols);
            foreach (Token expr in tokens)
            {
                dependency.AddRange(FindDependencyInExpression((NonterminalToken)expr, true, false, false, ref columns));
            }
            return dependency;
        }

        /// <summary>
        /// Collects columns from each function argument expression; only the column list reaches
        /// the caller.
        /// </summary>
        private void FindDependencyInExprParameters(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var symbols = new List<int>();
            symbols.Add(SelsaRenGrammarSymbols.FUNCTION_PARAMS);
            symbols.Add(SelsaRenGrammarSymbols.FUNCTION_PARAM);
            var tokens = ParsedTreeHelper.FindTokens(root, 
                SelsaRenGrammarSymbols.EXPRESSION, symbols);
            foreach (Token expr in tokens)
            {
                dependency.AddRange(FindDependencyInExpression((NonterminalToken)expr, true, false, false, ref columns));
            }
        }

        /// <summary>
        /// While walking FROM items, column visibility is narrowed to levels from current+1 upward.
        /// Example: in a query at level 2 this pushes 3, so a derived-table subquery sees only its
        /// own and deeper sources; a JOIN's ON part then uses UpMinUseLevel to push 2 and sees
        /// level-2 sources too.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInFrom(NonterminalToken fromClause)
        {
            var result = new DataSourceCollection();
            SetMinUseLevel((int)m_selectLevel + 1);
            var list = (NonterminalToken)ParsedTreeHelper.FindToken(
                fromClause, SelsaRenGrammarSymbols.TABLE_REFERENCE_LIST, false);
            var columns = new List<ParsedColumn>();
            if (list != null)
            {
                var symbols = new List<int> { SelsaRenGrammarSymbols.TABLE_REFERENCE_LIST };
                var items = ParsedTreeHelper.FindTokens(list, 
                    SelsaRenGrammarSymbols.TABLE_REFERENCE, symbols);
                foreach (Token table in items)
                {
                    result.AddRange(FindDependencyInTableSource((NonterminalToken)table, ref columns));
                }
            }
            // Removes the restriction pushed above; every return path must pass here to keep the
            // stack balanced.
            BreakMinUseLevel();
            return result;
        }

        /// <summary>
        /// Columns from each GROUP BY expression are collected into the caller's list; nothing is
        /// bound here.
        /// </summary>
        private void FindDependencyInGroupBy(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var symbols = new List<int>{ SelsaRenGrammarSymbols.EXPRESSION};
            var tokens = ParsedTreeHelper.FindTokens(root, symbols, null, symbols);
            foreach (NonterminalToken exprToken in tokens)
            {
                dependency.AddRange(FindDependencyInExpression(exprToken, true, false, false, ref columns));
            }
        }

        /// <summary>
        /// IIF: the condition is walked first, then every expression in the argument list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInIifFunction(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var boolExpr = root.FindTokenNonRecursive(SelsaRenGrammarSymbols.SEARCH_CONDITION) as NonterminalToken;
            if (boolExpr != null)
            {
                dependency.AddRange(FindDependencyInSearchCondition(boolExpr, ref columns));
            }
            var list = root.FindTokenNonRecursive(SelsaRenGrammarSymbols.FUNCTION_PARAMS) as NonterminalToken;
            if (list != null)
            {
                var symbols = new[] { SelsaRenGrammarSymbols.EXPRESSION };
                var items = list.FindTokens(symbols, null, symbols);
                foreach (NonterminalToken table in items)
                {
                    dependency.AddRange(FindDependencyInExpression(table, true, false, false, ref columns));
                }
            }
            return dependency;
        }

        /// <summary>
        /// Unlike the other DML walkers this opens no level and does not register the target in
        /// m_collector. The destination is taken from TABLE_DESTINATION (with no break, so the last
        /// token returned wins), and the listed target columns are bound to it with the AllowColumn
        /// test.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInInsert(NonterminalToken insertStatement)
        {
            var result = new DataSourceCollection();
            var deleteClause = (NonterminalToken)ParsedTreeHelper.FindToken(insertStatement, 
                SelsaRenGrammarSymbols.TABLE_DESTINATION, false);
            DataSource deleteTable = null;
            if (deleteClause != null)
            {
                foreach (DataSource temp in FindDependencyInTableDestination(deleteClause))
                {
                    result.Add(temp);
                    deleteTable = temp;
                }
            }
            // Arrange inserted columns
            var symbolList = new List<int> {SelsaRenGrammarSymbols.INSERT_VALUES, SelsaRenGrammarSymbols.SELECT_COLUMN_LIST};
            // COLUMN_NAME_LIST nodes are searched with the VALUES and select-list symbols passed
            // as the third argument, so the insert column list is the one meant here.
            var tokens = ParsedTreeHelper.FindTokens(insertStatement, SelsaRenGrammarSymbols.COLUMN_NAME_LIST, symbolList);
            foreach (Token columnList in tokens)
            {
                var searchColumns = new List<int> {SelsaRenGrammarSymbols.OBJECT_NAME};
                foreach (Token tempColumn in ParsedTreeHelper.FindTokens(columnList.AsNonterminal, searchColumns, null, searchColumns))
                {
                    AddColumn(deleteTable, new ParsedColumn(tempColumn, m_source), false);
                }
            }

            // OUTPUT is looked for inside INSERT_VALUES, and its inserted/deleted columns bind to
            // the destination.
            var insertValues = (NonterminalToken)ParsedTreeHelper.FindToken(insertStatement,
                SelsaRenGrammarSymbols.INSERT_VALUES, false);
            if (insertValues != null)
            {
                var outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(insertValues,
                    SelsaRenGrammarSymbols.OUTPUT_CLAUSE, false);
                if (outputClause != null)
                {
                    var addColumns = new List<ParsedColumn>();
                    FindDependencyInOutput(outputClause, deleteTable, ref addColumns);
                }
            }
            return result;
        }

        /// <summary>
        /// Opens a level, registers the MERGE target, walks the USING source, the ON condition and
        /// each WHEN clause, then OUTPUT, and finally closes the topmost level. The column lists
        /// here are scratch lists; the result that matters is each column bound along the way.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInMerge(NonterminalToken root)
        {
            var result = new DataSourceCollection();
            var level = ++m_selectLevel;
            AddLevel();

            // Into sub class
            var into = (NonterminalToken)ParsedTreeHelper.FindToken(root, SelsaRenGrammarSymbols.MERGE_INTO, false);
            DataSource targetDataSource = null;
            if (into != null)
            {
                // Object name of merge
                Token objectNameToken = ParsedTreeHelper.FindToken(into, SelsaRenGrammarSymbols.UPDATE_ELEM, false);
                // The target name is read from the UPDATE_ELEM under MERGE_INTO.
                if (objectNameToken != null)
                {
                    DataSource adding = new DataSource(objectNameToken, m_source);
                    adding.Level = level;
                    targetDataSource = adding;
                }

                // Table alias of merge
                var alias = (NonterminalToken)ParsedTreeHelper.FindToken(into, 
                    SelsaRenGrammarSymbols.TABLE_ALIAS, false);
                if (alias != null)
                {
                    string aliasString = GetAliasString(alias);

                    // With only an alias and no name, a synthetic alias source stands in as the
                    // target.
                    if(targetDataSource == null)
                    {
                        targetDataSource = GetInternalDependencyByAlias(alias);
                        targetDataSource.Level = level;
                    }
                    targetDataSource.AddAlias(aliasString);
                }

                // The instance returned by result.Add is kept as the target and registered, so
                // later WHEN and OUTPUT bindings go to the registered object.
                targetDataSource = result.Add(targetDataSource);
                AddDataSource(targetDataSource);
            }

            var columns = new List<ParsedColumn>();

            // Using sub class
            var table = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                SelsaRenGrammarSymbols.TABLE_REFERENCE, false);
            // The USING source is registered at this level, so the ON and WHEN conditions can see
            // it alongside the target.
            FindDependencyInTableSource(table, ref columns);

            // Search condition sub class
            var searchCondition = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                SelsaRenGrammarSymbols.SEARCH_CONDITION, false);
            if (searchCondition != null)
            {
                columns = new List<ParsedColumn>();
                FindDependencyInSearchCondition(searchCondition, ref columns);
            }

            // Clauses sub class
            var clauses = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                SelsaRenGrammarSymbols.OPTIONAL_MATCH_CLAUSE, false);
            if (clauses != null)
            {
                var mergeSymbols = new List<int>();
                mergeSymbols.Add(SelsaRenGrammarSymbols.OPTIONAL_MATCH_LIST);
                var optionalMergeSymbols = new List<int>();
                optionalMergeSymbols.Add(SelsaRenGrammarSymbols.OPTIONAL_MATCH_CLAUSE);
                var optionalMatch = ParsedTreeHelper.FindTokens(clauses, mergeSymbols, optionalMergeSymbols, null);

                foreach (NonterminalToken clause in optionalMatch)
                {
                    // Tokens addresed to differents sub classes
                    var tokens = clause.Tokens;
                    for (var tokenIndex = 0; tokenIndex < tokens.Length; tokenIndex++)
                    {
                        var curNonterminal = tokens[tokenIndex] as NonterminalToken;
                        // clause.Tokens[tokenIndex] is the same token as tokens[tokenIndex];
                        // curNonterminal is its nonterminal view, null for terminals.
                        switch (clause.Tokens[tokenIndex].Symbol.Index)
                        {
                            // UPDATE SET sub class
                            // WHEN MATCHED [ AND <search_condition> ] THEN <merge_matched>
                            case SelsaRenGrammarSymbols.SEARCH_CONDITION:
                                columns = new List<ParsedColumn>();
                                FindDependencyInSearchCondition(curNonterminal, ref columns);
                                break;
                            case SelsaRenGrammarSymbols.WHEN_MATCHED:
                                var refSetClause = (NonterminalToken)ParsedTreeHelper.FindToken(curNonterminal,
                                    SelsaRenGrammarSymbols.UPDATE_SET_LIST, false);
                                if (refSetClause != null)
                                {
                                    columns = new List<ParsedColumn>();
                                    // SET items under WHEN MATCHED are bound directly to the MERGE
                                    // target.
                                    FindDependecyInUpdateSetList(refSetClause, targetDataSource, ref columns);
                                }
                                break;
                            // INSERT sub class
                            // WHEN NOT MATCHED [ BY TARGET ] [ AND <search_condition> ] THEN <merge_not_matched>
                            case SelsaRenGrammarSymbols.WHEN_NOT_MATCHED:
                                var values = ParsedTreeHelper.FindToken(curNonterminal, 
                                    SelsaRenGrammarSymbols.COLUMN_NAME_LIST, false);
                                // Insert column names under WHEN NOT MATCHED are bound to the
                                // target only when a target was found.
                                if (values != null && targetDataSource != null)
                                {
                                    var searchColumns = new List<int> { SelsaRenGrammarSymbols.OBJECT_NAME };
                                    foreach (Token tempColumn in ParsedTreeHelper.FindTokens(values.AsNonterminal,
                                        searchColumns, null, searchColumns))
                                    {
                                        AddColumn(targetDataSource, new ParsedColumn(tempColumn, 
                                            m_source), false);
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            var outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                SelsaRenGrammarSymbols.OUTPUT_CLAUSE, false);
            if (outputClause != null)
            {
                columns = new List<ParsedColumn>();
                FindDependencyInOutput(outputClause, targetDataSource, ref columns);
            }

            m_selectLevel--;
            // Closes the topmost level, which is the one opened at entry as long as nested walkers
            // closed their own.
            RemoveLevel();
            return result;
        }

        /// <summary>
        /// Walks every EXPRESSION under ORDER BY and returns any sources found, such as function
        /// names.
        /// </summary>
        private DataSourceCollection FindDependencyInOrderBy(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var symbols = new List<int>{ SelsaRenGrammarSymbols.EXPRESSION };
            var tokens = ParsedTreeHelper.FindTokens(root, symbols, null, symbols);
            foreach (NonterminalToken exprToken in tokens)
            {
                dependency.AddRange(FindDependencyInExpression(exprToken, true, false, false, ref columns));
            }
            return dependency;
        }

        /// <summary>
        /// Walks every expression in the OUTPUT list: $ACTION is skipped, columns qualified by
        /// inserted or deleted are bound to mainDep with the AllowColumn test when mainDep is
        /// present, and everything else goes to the caller's list. Example: OUTPUT deleted.id,
        /// $action, s.name binds id to the target and returns s.name.
        /// </summary>
        private void FindDependencyInOutput(NonterminalToken outputClause, 
            DataSource mainDep, ref List<ParsedColumn> columns)
        {
            var outputColumns = ParsedTreeHelper.FindToken(outputClause, SelsaRenGrammarSymbols.OUTPUT_DML_LIST_ELEM, false) as NonterminalToken;
            if (outputColumns != null)
            {
                var symbol = new List<int> { SelsaRenGrammarSymbols.OUTPUT_DML_LIST_ELEM , SelsaRenGrammarSymbols.COLUMN_ELEM};
                var tokens = ParsedTreeHelper.FindTokens(outputColumns, 
                    SelsaRenGrammarSymbols.EXPRESSION, symbol);
                foreach (NonterminalToken nonterminalToken in tokens)
                {
                    var tempColumns = new List<ParsedColumn>();
                    FindDependencyInExpression(nonterminalToken, true, false, false, ref tempColumns);
                    foreach (ParsedColumn outputColumn in tempColumns)
                    {
                        if (!string.Equals(outputColumn.ColumnName, ACTION_COLUMN_NAME, StringComparison.OrdinalIgnoreCase))
                        {
                            if (outputColumn.ParentName != null 
                                && (string.Equals(outputColumn.ParentName.Name, INSERTED_DATASOURCE, StringComparison.OrdinalIgnoreCase)
                                    || string.Equals(outputColumn.ParentName.Name, DELETED_DATASOURCE, StringComparison.OrdinalIgnoreCase)))
                            {
                                if (mainDep != null)
                                {
                                    AddColumn(mainDep, outputColumn, false);
                                }
                            }
                            else
                            {
                                columns.Add(outputColumn);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Window clause: PARTITION BY expressions first, then the ORDER BY part, both into the
        /// same column list.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInOver(NonterminalToken root, ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            // Search in partition
            var partToken = ParsedTreeHelper.FindToken(root, 
                SelsaRenGrammarSymbols.PARTITION_EXPRESS_LIST, false);
            if (partToken != null)
            {
                dependency.AddRange(FindDependencyInExprList((NonterminalToken)partToken, ref columns));
            }
            // Search in order by
            partToken = ParsedTreeHelper.FindToken(root, 
                SelsaRenGrammarSymbols.ORDER_BY_WITH_OFFSET, false);
            if (partToken != null)
            {
                dependency.AddRange(FindDependencyInOrderBy((NonterminalToken)partToken, ref columns));
            }
            return dependency;
        }

        /// <summary>
        /// Walks the node found as SQL_PARSE_COMMAND and then any OVER clause.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInParseFunction(NonterminalToken root,
            ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var strToken = root.FindTokenNonRecursive(SelsaRenGrammarSymbols.SQL_PARSE_COMMAND) as NonterminalToken;
            if (strToken != null)
            {
                dependency.AddRange(FindDependencyInExpression(strToken, true, false, false, ref columns));
            }

            var overToken = root.FindTokenNonRecursive(SelsaRenGrammarSymbols.SQL_OVER) as NonterminalToken;
            if (overToken != null)
            {
                dependency.AddRange(FindDependencyInOver(overToken, ref columns));
            }
            return dependency;
        }

        /// <summary>
        /// Walks the SQL_PARSE_COMMAND child, each ORDER BY expression of the WITHIN GROUP list,
        /// and any OVER clause.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInPercentileFunctions(NonterminalToken root,
            ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();

            var contToken = root.FindTokenNonRecursive(SelsaRenGrammarSymbols.SQL_PARSE_COMMAND) as NonterminalToken;
            if (contToken != null)
            {
                dependency.AddRange(FindDependencyInExpression(contToken, true, false, false, ref columns));
            }

            var memberSymbolList = new[] {SelsaRenGrammarSymbols.EXPRESSION};
            var memberList = root.FindTokenNonRecursive(SelsaRenGrammarSymbols.ORDER_BY_LIST) as NonterminalToken;
            if (memberList != null)
            {
                foreach (NonterminalToken member in memberList.FindTokens( 
                     memberSymbolList, null, memberSymbolList))
                {
                    dependency.AddRange(FindDependencyInExpression(member, true, false, false, ref columns));
                }
            }

            var overToken = root.FindTokenNonRecursive(SelsaRenGrammarSymbols.SQL_OVER) as NonterminalToken;
            if (overToken != null)
            {
                dependency.AddRange(FindDependencyInOver(overToken, ref columns));
            }
            return dependency;
        }

        /// <summary>
        /// PIVOT: columns in the aggregate call and the first OBJECT_NAME found are collected as
        /// references, and the names in the IN list are returned as text in supposedColumns, which
        /// become output columns of the pivot's alias source.
        /// </summary>
        private void FindDependencyInPivotClause(NonterminalToken pivotClause,
            out List<String> supposedColumns, ref List<ParsedColumn> columns)
        {
            supposedColumns = new List<String>();
            
            // Find aggregate funciton
            var token = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, SelsaRenGrammarSymbols.QUALIFIED_FUNCTION, false);
            if (token != null)
            {
                // This is aggregate funciton
                FindDependencyInQualifiedFunction(token, ref columns);
            }

            // check inserted column
            token = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, SelsaRenGrammarSymbols.OBJECT_NAME, false);
            if (token != null)
            {
                columns.Add(new ParsedColumn(token, m_source));
            }

            // Check left column, wich will inserted into source column list
            token = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, SelsaRenGrammarSymbols.COLUMN_NAME_LIST, false);
            if(token != null)
            {
                var symbols = new List<int> {SelsaRenGrammarSymbols.COLUMN_NAME_LIST};
                var tokens = ParsedTreeHelper.FindTokens(token, SelsaRenGrammarSymbols.OBJECT_NAME, symbols);
                foreach (var item in tokens)
                {
                    supposedColumns.Add(item.Text);
                }
            }
        }

        /// <summary>
        /// Treats a call as a function unless its parameter list looks like table hints. A
        /// schema-qualified name that passes IsColumnMethod becomes a column; any other name
        /// becomes a source at the current level, except names whose schema part is $PARTITION.
        /// </summary>
        private DataSourceCollection FindDependencyInQualifiedFunction(NonterminalToken token,
            ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var name = ParsedTreeHelper.FindToken(token, SelsaRenGrammarSymbols.OBJECT_NAME, false);

            // Check context
            if (IsFunction(token))
            {
                if (name != null)
                {
                    var nameObj = new DataSource(name, m_source);
                    ParsedColumn nameColumn;
                    // IsColumnMethod can only succeed for a name that has a schema part, is not a
                    // known function in metadata, and whose shifted form binds as a column in
                    // check mode.
                    if (IsColumnMethod(nameObj, out nameColumn))
                    {
                        nameColumn.ColumnToken = name;
                        columns.Add(nameColumn);
                    }
                    else if (!m_source.EqualsString(nameObj.SchemaName, "$PARTITION"))
                    {
                        nameObj.Level = m_selectLevel;
                        dependency.Add(nameObj);
                    }
                }

                var funcParam = ParsedTreeHelper.FindToken(token, SelsaRenGrammarSymbols.FUNCTION_PARAM_LIST, false);
                if (funcParam != null)
                {
                    FindDependencyInExprParameters((NonterminalToken)funcParam, ref columns);
                }

                // Check over
                var offset = ParsedTreeHelper.FindToken(token, SelsaRenGrammarSymbols.SQL_OVER, false);
                if (offset != null)
                {
                    dependency.AddRange(FindDependencyInOver((NonterminalToken)offset, ref columns));
                }
            }
            // This method call time_table.get_[column]
            else
            {
                var ds = new DataSource(name, m_source);
                ds.Level = m_selectLevel;
                dependency.Add(ds);
            }
            return dependency;
        }

        /// <summary>
        /// Opens a level for the query and walks set-operation branches, then the innermost nested
        /// query's FROM, select list and clauses. FROM runs before the select list so its sources
        /// are registered when columnArrange binds select-list columns. WHERE, GROUP BY, HAVING and
        /// ORDER BY columns are appended to the caller's list without being bound here.
        /// </summary>
        private DataSourceCollection FindDependencyInQueryExpression(NonterminalToken root,
            bool columnArrange, ref List<ParsedColumn> columns)
        {
            var level = ++m_selectLevel;
            var dependency = new DataSourceCollection();
            AddLevel();

            NonterminalToken queryExpression;
            if (root.Symbol.Index == SelsaRenGrammarSymbols.QUERY_EXPRESSION)
            {
                queryExpression = root;
            }
            else
            {
                // When the root is not itself a query expression, the first QUERY_EXPRESSION under
                // it is used.
                queryExpression = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                    SelsaRenGrammarSymbols.QUERY_EXPRESSION, true);
            }

            if (queryExpression != null)
            {
                // Find union query expression
                var unionExpression = (NonterminalToken)ParsedTreeHelper.FindToken(queryExpression,
                    SelsaRenGrammarSymbols.BINARY_QUERY_EXPRESSION, false);
                if (unionExpression != null)
                {
                    dependency.AddRange(FindDependencyInQueryExpressionUnion(
                        unionExpression, ref columns));
                }

                // Find right part in recurse value
                // select [a].[id] from table_3 [a] union all select [b].[id] from table_4 [b]
                //                  ^^^^^^^^^^^^^^^^^^^^^^
                // right part
                while (true)
                {
                    // Follows the chain of directly nested query expressions until none is left,
                    // walking any union found at each step; the specification of the last one
                    // reached is the one processed below.
                    var queryExpressionRecursive = (NonterminalToken)ParsedTreeHelper.FindToken(
                        queryExpression, SelsaRenGrammarSymbols.QUERY_EXPRESSION, false);
                    if (queryExpressionRecursive == null)
                    {
                        break;
                    }

                    queryExpression = queryExpressionRecursive;
                    unionExpression = (NonterminalToken)ParsedTreeHelper.FindToken(
                        queryExpression, SelsaRenGrammarSymbols.BINARY_QUERY_EXPRESSION, false);
                    if (unionExpression != null)
                    {
                        dependency.AddRange(FindDependencyInQueryExpressionUnion(unionExpression, ref columns));
                    }
                }

                // Select without source, ex. select 'a'
                var querySpecification = (NonterminalToken)ParsedTreeHelper.FindToken(queryExpression,
                    SelsaRenGrammarSymbols.QUERY_SPECIFICATION, false);
                if (querySpecification != null)
                {
                    var fromClause = (NonterminalToken)ParsedTreeHelper.FindToken(
                        querySpecification, SelsaRenGrammarSymbols.FROM_CLAUSE, false);
                    if (fromClause != null)
                    {
                        var fromDependency = FindDependencyInFrom(fromClause);
                        if (columnArrange)
                        {
                            dependency.AddRange(fromDependency);
                        }
                        else
                        {
                            dependency.AddRange(fromDependency);
                        }
                    }

                    // On first iter this column arrange on the next iter column arrange when data source define
                    var selectList = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification,
                        SelsaRenGrammarSymbols.SELECT_LIST, false);
                    if (selectList != null)
                    {
                        // Select-list columns go into the caller's list, so an outer caller can
                        // copy them as the output columns of a derived table or CTE.
                        FindDependencyInSelectList(selectList, ref columns);
                        if (columnArrange)
                        {
                            ArrangeColumns(columns);
                        }
                    }

                    // Clauses
                    // Arrange columns in where clause
                    var whereClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification,
                        SelsaRenGrammarSymbols.WHERE_CLAUSE, false);
                    if (whereClause != null)
                    {
                        var tempColumns = new List<ParsedColumn>();
                        FindDependencyInWhere(whereClause, ref tempColumns);
                        columns.AddRange(tempColumns);
                    }

                    // Arrange columns in group by clause
                    var groupByClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification,
                        SelsaRenGrammarSymbols.GROUP_BY_CLAUSE, false);
                    if (groupByClause != null)
                    {
                        var tempColumns = new List<ParsedColumn>();
                        FindDependencyInGroupBy(groupByClause, ref tempColumns);
                        columns.AddRange(tempColumns);
                    }

                    // Arrange columns in having clause
                    var havingClause = (NonterminalToken)ParsedTreeHelper.FindToken(querySpecification,
                        SelsaRenGrammarSymbols.HAVING_CLAUSE, false);
                    if (havingClause != null)
                    {
                        var tempColumns = new List<ParsedColumn>();
                        FindDependencyInWhere(havingClause, ref tempColumns);
                        columns.AddRange(tempColumns);
                    }

                    // Arrange columns in order by clause
                    // Arrange implicity column alias called in order by clause
                    var orderByClause = (NonterminalToken)ParsedTreeHelper.FindToken(
                        root, SelsaRenGrammarSymbols.ORDER_BY_CLAUSE, false);
                    if (orderByClause != null)
                    {
                        var tempColumns = new List<ParsedColumn>();
                        FindDependencyInOrderBy(orderByClause, ref tempColumns);
                        columns.AddRange(tempColumns);
                    }
                }
            }

            // Restores the counter and drops this level and all above it, so nothing from this
            // query stays visible to columns outside it.
            m_selectLevel--;
            RemoveLevel((int)level);
            return dependency;
        }

        /// <summary>
        /// Important: Root is the union token, not a parent class of union.
        /// </summary>
        /// <param name="root">Union token</param>
        /// <param name="columns">Columns for pointing the righy part of the union bool</param>
        /// <returns>Dependencies inside a dependency, which can be query or union</returns>
        private IEnumerable<DataSource> FindDependencyInQueryExpressionUnion(NonterminalToken root, 
            ref List<ParsedColumn> columns)
        {
            // Each union branch is walked with its own fresh column list and level, so a branch's
            // columns bind only to that branch's sources; all branch columns are then appended to
            // the caller's list.
            var dependency = new DataSourceCollection();
            var tokens = ParsedTreeHelper.FindTokens(root, SelsaRenGrammarSymbols.QUERY_EXPRESSION, false);
            foreach (NonterminalToken query in tokens)
            {
                var queryColumn = new List<ParsedColumn>();
                dependency.AddRange(FindDependencyInQueryExpression(query, true, ref queryColumn));
                columns.AddRange(queryColumn);
            }
            return dependency;
        }

        /// <summary>
        /// Walks each boolean expression of a condition. EXISTS and NOT EXISTS collect every
        /// OBJECT_NAME inside, table names of the subquery included, as columns without walking the
        /// subquery; other predicates walk their expressions and subqueries.
        /// </summary>
        private DataSourceCollection FindDependencyInSearchCondition(NonterminalToken root,
            ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var symbols = new List<int> { SelsaRenGrammarSymbols.BOOLEAN_EXPRESSION };
            var tokens = ParsedTreeHelper.FindTokens(root, symbols, null, symbols);
            foreach (NonterminalToken searchCondition in tokens)
            {
                var firstItem = ParsedTreeHelper.GetFirstChildSkipComments(searchCondition).Symbol.Index;
                switch (firstItem)
                {
                    // Case EXISTS (subcommand) or NOT EXISTS( subcommand )
                    // Need to find objects and arrage columns in subcommand
                    // In this moment expression "select 1 from[t3] where [t3].[id] = [id]"
                    // must arrange all columns.
                    // It can happen, [id] column is from data sourse upper data sorce
                    case SelsaRenGrammarSymbols.EXIST_PREDICATE:
                    case SelsaRenGrammarSymbols.NOT_EXIST_PREDICATE:
                        var namesInSubcommand = ParsedTreeHelper.FindTokens(searchCondition,
                            SelsaRenGrammarSymbols.OBJECT_NAME, null, null);
                        foreach (Token tempName in namesInSubcommand)
                        {
                            var addColumn = new ParsedColumn(tempName, m_source);
                            columns.Add(addColumn);
                        }
                        break;
                    default:
                        // The symbol list is reused; the outer search already returned its tokens
                        // before the loop, so refilling it does not affect them.
                        symbols.Clear();
                        symbols.Add(SelsaRenGrammarSymbols.EXPRESSION);
                        symbols.Add(SelsaRenGrammarSymbols.QUERY_EXPRESSION);
                        // Only level one
                        var tokenLevelOne = ParsedTreeHelper.FindTokens(searchCondition, symbols, null, symbols);
                        foreach (Token token in tokenLevelOne)
                        {
                            List<ParsedColumn> tempColumns;
                            var downToken = (NonterminalToken)token;
                            switch (token.Symbol.Index)
                            {
                                case SelsaRenGrammarSymbols.EXPRESSION:
                                    tempColumns = new List<ParsedColumn>();
                                    dependency.AddRange(FindDependencyInExpression(downToken, true, false, false,
                                        ref tempColumns));
                                    columns.AddRange(tempColumns);
                                    break;
                                case SelsaRenGrammarSymbols.QUERY_EXPRESSION:
                                    tempColumns = new List<ParsedColumn>();
                                    // A subquery binds its own select list inside its walk; its
                                    // column list is not passed to the caller.
                                    dependency.AddRange(FindDependencyInQueryExpression(downToken, true, ref tempColumns));
                                    break;
                            }
                        }
                        break;
                }
            }
            return dependency;
        }

        /// <summary>
        /// Walks one select item in source-column mode. With an alias, the referenced columns are
        /// demoted and a new source column named by the alias is added; without an alias and with
        /// several references, only the first stays a source column. Example: COALESCE(a, b) x
        /// yields a, b (not source) and x marked IsExpression; a + b yields a as source and b not.
        /// </summary>
        private void FindDependencyInSelectItem(NonterminalToken selectItem, ref List<ParsedColumn> columns)
        {
            var tempColumns = new List<ParsedColumn>();
            var alias = (NonterminalToken)ParsedTreeHelper.FindToken(selectItem, SelsaRenGrammarSymbols.ALIAS_BODY, false);

            // Select item
            // When this select item with alias 
            // SELECT o=LEN('sys.objects'), b=LEN('sys.objects') 
            //                   or 
            // SELECT m.id FROM sys.objects m
            //                   or
            // SELECT distinct m.id FROM sys.objects m
            //                   or
            // SELECT sc.name AS schema_name, st.name, sp.name FROM sch.stored_procs AS sp AS sp
            //                   or
            // SELECT DISTINCT [a].[author], [a].[title] FROM [authors] [a]
            var selectItemExpression = (NonterminalToken)ParsedTreeHelper.FindToken(selectItem, SelsaRenGrammarSymbols.SELECT_LIST_SELECT_ITEM_EXPRESSION, false);
            if (selectItemExpression != null)
            {
                var exprList = ParsedTreeHelper.FindTokens(selectItemExpression, SelsaRenGrammarSymbols.EXPRESSION);
                if (exprList.Count > 0)
                {
                    foreach (Token expr in exprList)
                    {
                        var arrangeColumns = new List<ParsedColumn>();
                        FindDependencyInExpression(expr.AsNonterminal, true, false, true, ref arrangeColumns);
                        tempColumns.AddRange(arrangeColumns);
                    }

                    string aliasString = null;
                    ParsedColumn tempColumn = null;
                    if (alias != null) // Alias item
                    {
                        aliasString = GetAliasString(alias);
                        foreach (ParsedColumn arrangedColumn in tempColumns)
                        {
                            arrangedColumn.IsSourceColumn = false;
                        }
                        tempColumn = new ParsedColumn(m_source);
                        tempColumn.ColumnName = aliasString;
                        tempColumn.IsSourceColumn = true;

                        // SELECT [id] [iii] FROM [t0]
                        if (tempColumns.Count == 1)
                        {
                            var sourceColumn = tempColumns[0];
                            tempColumn.ParentColumn = sourceColumn.ParentColumn;
                            tempColumn.Parent = sourceColumn.Parent;
                        }
                        // SELECT COALESCE([iii], [last_update]) [last_value] FROM [t0]
                        else
                        {
                            tempColumn.IsExpression = true;
                        }
                        tempColumns.Add(tempColumn);
                    }
                    else if (tempColumns.Count > 1) // One item, but without alias
                    {
                        // SELECT m.id FROM sys.objects m 
                        // Here "id" is without a data source
                        for (var index = 1; index < tempColumns.Count; index++)
                        {
                            tempColumns[index].IsSourceColumn = false;
                        }
                    }

                    // SELECT a = id FROM t0
                    // Collection m_internalDependencies is not empty when this parser work
                    // in view or function create
                    if (m_internalDependencies.Count > 0 && !string.IsNullOrEmpty(aliasString))
                    {
                        m_internalDependencies.Peek().AddColumn(tempColumn);
                    }
                }

                // A ROWGUIDCOL marker flags the first collected column of the item.
                if (ParsedTreeHelper.FindToken(selectItemExpression, (int)SelsaRenToken.ROWGUIDCOL, false) != null &&
                    tempColumns.Count > 0)
                {
                    tempColumns[0].IsRowGuidCol = true;
                }
            }

            columns.AddRange(tempColumns);
        }

        /// <summary>
        /// Walks every SELECT_LIST_SELECT_ITEM, sharing the caller's list.
        /// </summary>
        private void FindDependencyInSelectList(NonterminalToken selectItems, ref List<ParsedColumn> columns)
        {
            var symbols = new List<int> { SelsaRenGrammarSymbols.SELECT_LIST };
            var tokens = ParsedTreeHelper.FindTokens(selectItems, 
                SelsaRenGrammarSymbols.SELECT_LIST_SELECT_ITEM, symbols);
            foreach (Token selectItem in tokens)
            {
                FindDependencyInSelectItem((NonterminalToken)selectItem, ref columns);
            }
        }

        /// <summary>
        /// Reads only the first variable or object-name token: a variable becomes an internal
        /// source named by its text, an object name a normal source; with neither the result is
        /// empty.
        /// </summary>
        private DataSourceCollection FindDependencyInTableDestination(NonterminalToken tableDestination)
        {

            var symbols = new List<int>();
            symbols.Add(SelsaRenGrammarSymbols.OBJECT_NAME);
            symbols.Add((int)SelsaRenToken.VARIABLE);
            var tokens = ParsedTreeHelper.FindTokens(tableDestination.AsNonterminal, symbols, null, symbols);
            var result = new DataSourceCollection();
            if (tokens.Count > 0)
            {
                switch (tokens[0].Symbol.Index)
                {
                    case (int)SelsaRenToken.VARIABLE:
                        var internalDs = new DataSource(tokens[0].Text, true, true, m_source);
                        result.Add(internalDs);
                        break;
                    case SelsaRenGrammarSymbols.OBJECT_NAME:
                        var dataSource2 = new DataSource(tokens[0], m_source);
                        result.Add(dataSource2);
                        break;
                }               
            }
            return result;
        }

        /// <summary>
        ///  <table_source_item> 	::= 
        ///           <lhs table_source_item>> 
        ///         | ( <table_source> )
        /// </summary>
        private DataSourceCollection FindDependencyInTableSource(NonterminalToken tableSource, ref List<ParsedColumn> columns)
        {
            // The level at entry is captured because recursive calls below can change
            // m_selectLevel; every source created for this item is stamped with this value.
            var selectLevelValue = m_selectLevel;
            var dsCollection = new DataSourceCollection();
            var root = ParsedTreeHelper.GetFirstChildSkipComments(tableSource);
            switch (root.Symbol.Index)
            {
                // Internal dependency [a] joined [b]                                   (1)
                // (select t.id, t.value from table[t])                                 (2)
                // (select t.id, t.value from table[t]) [new_t] join (select t1.id...  (3)
                // (select id, value from table) as t                                   (4)
                case SelsaRenGrammarSymbols.DERIVED_TABLE:
                    // A derived table yields a source only when it has an alias; that synthetic
                    // source is registered and keeps the derived-table token as OriginalName.
                    var derivedAlias = (NonterminalToken)ParsedTreeHelper.FindToken(
                        tableSource, SelsaRenGrammarSymbols.TABLE_ALIAS, false);
                    if (derivedAlias != null)
                    {
                        var internalDependency = GetInternalDependencyByAlias(derivedAlias);
                        internalDependency.Level = selectLevelValue;
                        internalDependency = dsCollection.Add(internalDependency);
                        AddDataSource(internalDependency);
                        internalDependency.OriginalName = root;
                    }
                    break;

                // Subquery
                case SelsaRenGrammarSymbols.EXPRESSION:

                    //token table_alias
                    var alias = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, SelsaRenGrammarSymbols.TABLE_ALIAS, false);
                    // Stays empty when there is no alias; it is used only in the single
                    // plain-object branch, which requires an alias.
                    string aliasString = string.Empty;
                    if (alias != null)
                    {
                        aliasString = GetAliasString(alias);
                    }
                    DataSource internalDS = null;
                    var boolExpr = (NonterminalToken) root;
                    // True only for an expression that is nothing but a parenthesized query, see
                    // IsSubQuery.
                    bool isSubquery = IsSubQuery(boolExpr);

                    if (alias != null)
                    {
                        internalDS = GetInternalDependencyByAlias(alias);
                        internalDS.Level = selectLevelValue;
                    }

                    var temporaryColumns = new List<ParsedColumn>();

                    //expression can be data source, function name from
                    //other objects, for example emp.get_column_name() and
                    //column is data source and it is column source in info
                    var ds = FindDependencyInExpression(boolExpr, true, true, false, ref temporaryColumns);

                    // Three outcomes: without an alias, CTE references are swapped and all sources
                    // registered; with an alias over a single plain object such as dbo.t AS x, the
                    // alias is added to that object and the synthetic source dropped; otherwise
                    // the synthetic source takes the subquery's output columns and is registered.
                    if (internalDS == null)
                    {
                        ProcessWithDataSources(ds);
                        dsCollection.AddRange(ds);
                        AddDataSources(ds);
                    }
                    else if (!isSubquery && ds.Count == 1)
                    {
                        ds[0].AddAlias(aliasString);
                        internalDS = null;
                        dsCollection.Add(ds[0]);
                        AddDataSource(ds[0]);
                    }
                    else
                    {
                        CopyColumnsToAliasSource(internalDS, temporaryColumns, false);

                        internalDS.OriginalName = root;
                        AddDataSource(internalDS);
                        dsCollection.Add(internalDS);
                    }

                    // Check table hitns for values
                    // (001) FROM temp1 t1 WITH(INDEX = iii) LEFT JOIN temp_table t ON 0=1
                    // (002) FROM temp1 t1 WITH(INDEX(iii, jjj)) LEFT JOIN temp_table t ON 0=1
                    // (003) FROM temp1 t1 WITH(INDEX  iii, jjj) LEFT JOIN temp_table t ON 0=1
                    // (004) FROM temp1 t1 WITH(INDEX=iii, jjj) LEFT JOIN temp_table t ON 0=1
                    // (005) FROM Person.Address1 pa WITH(INDEX(pk_Address_AddressID), INDEX (NC)) LEFT JOIN Person.Addr ON 0=1
                    // (006) FROM [Person].[Address] pa WITH(INDEX(NC), INDEX(pk_Address_AddressID))
                    var hintList = ParsedTreeHelper.FindToken(tableSource, SelsaRenGrammarSymbols.WITH_TABLE_HINTS, false);
                    if (hintList != null && internalDS != null)
                    {
                        internalDS.Columns.Clear();
                        foreach (NonterminalToken idObject in ParsedTreeHelper.FindTokens(
                            (NonterminalToken)hintList, SelsaRenGrammarSymbols.SIMPLE_ID, 
                            new List<int> { SelsaRenGrammarSymbols.WITH_TABLE_HINTS }, null))
                        {
                            internalDS.AddColumn(idObject.Text);
                        }
                    }

                    break;

                // ([t]([id]) join [t2]([id]))
                case SelsaRenGrammarSymbols.JOINED_TABLE:
                    // Descends through directly nested JOINED_TABLE nodes to the innermost one
                    // before reading its parts.
                    while (true)
                    {
                        var curRoot = ParsedTreeHelper.FindToken(root.AsNonterminal, SelsaRenGrammarSymbols.JOINED_TABLE, false);
                        if(curRoot == null)
                        {
                            break;
                        }
                        root = curRoot;
                    }
                    var joinedTable = root.AsNonterminal;
                    var joinSymbols = new List<int> { SelsaRenGrammarSymbols.JOINED_TABLE_PART, SelsaRenGrammarSymbols.JOINED_TABLE_PARTS };
                    var condition = ParsedTreeHelper.FindTokens(joinedTable, SelsaRenGrammarSymbols.TABLE_REFERENCE, joinSymbols);
                    // When the join has an ON keyword, each side is walked with visibility widened
                    // by one level, and the ON condition is then walked with the same widening so
                    // it can see the sources just registered.
                    var onCondition = ParsedTreeHelper.FindToken(joinedTable, (int)SelsaRenToken.ON, false) != null;
                    foreach (Token cond in condition)
                    {
                        if (onCondition)
                        {
                            UpMinUseLevel(1);
                        }
                        dsCollection.AddRange(
                            FindDependencyInTableSource((NonterminalToken)cond, ref columns));
                        if (onCondition)
                        {
                            BreakMinUseLevel();
                        }
                    }
                    var joinedConditions = ParsedTreeHelper.FindTokens(joinedTable, SelsaRenGrammarSymbols.SEARCH_CONDITION, 
                        joinSymbols);
                    UpMinUseLevel(1);
                    // The condition is walked only when exactly one SEARCH_CONDITION is found; its
                    // columns go to a scratch list.
                    if(joinedConditions.Count == 1)
                    {
                        var joinedColumns = new List<ParsedColumn>();
                        FindDependencyInSearchCondition((NonterminalToken)joinedConditions[0],
                            ref joinedColumns);
                    }
                    BreakMinUseLevel();
                    break;
                // select * from [employees].[informix].[mixedCaseQuotedId_Master~!@#$%^&()_+`-={]},._;z]~`]~]] pps
                // (select [pps].* from [primary_db]..[sp_addarticle] mr)
                // unpivot ( 
                // [city_employees_salary] for city in ( 
                //                        [city1], [city2], [NewColumn]
                // )) t1
                case SelsaRenGrammarSymbols.TABLE_REFERENCE:
                    // PIVOT/UNPIVOT: the inner table source is walked first, then the pivot or
                    // unpivot clause with widened visibility; when PIVOT_CLAUSE is absent the
                    // UNPIVOT path is taken.
                    NonterminalToken subQueryExpression = (NonterminalToken)root;
                    var tableAliasSource = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource, 
                        SelsaRenGrammarSymbols.TABLE_ALIAS, false);
                    var pivotToken = (NonterminalToken) ParsedTreeHelper.FindToken(tableSource,
                        SelsaRenGrammarSymbols.PIVOT_CLAUSE, false);
                    var unpivotToken = (NonterminalToken)ParsedTreeHelper.FindToken(tableSource,
                        SelsaRenGrammarSymbols.UNPIVOT_CLAUSE, false);
                    var temporaryColumns2 = new List<ParsedColumn>();
                    var exprList =
                        FindDependencyInTableSource(subQueryExpression, ref temporaryColumns2);
                    temporaryColumns2 = new List<ParsedColumn>();
                    List<string> columnList;

                    if (pivotToken != null)
                    {
                        UpMinUseLevel(1);
                        FindDependencyInPivotClause(pivotToken, out columnList,
                            ref temporaryColumns2);
                        BreakMinUseLevel();
                    }
                    else
                    {
                        UpMinUseLevel(1);
                        FindDependencyInUnpivotClause(unpivotToken, out columnList,
                            ref temporaryColumns2);
                        BreakMinUseLevel();
                    }
                    

                    DataSource addDataSourceForPivot;
                    // With an alias, a synthetic source holding * plus the new pivot columns is
                    // registered.
                    if (tableAliasSource != null)
                    {
                        addDataSourceForPivot = GetInternalDependencyByAlias(tableAliasSource);
                        addDataSourceForPivot.Level = selectLevelValue;
                        addDataSourceForPivot.AddColumn("*");
                        AddDataSource(dsCollection.Add(addDataSourceForPivot));
                    }
                    else
                    {
                        addDataSourceForPivot = null;
                    }

                    if (addDataSourceForPivot != null)
                    {
                        foreach (var tempColumn in columnList)
                        {
                            addDataSourceForPivot.AddColumn(tempColumn);
                        }
                        var index = 0;
                        var deletedDataSources = new DataSourceCollection();
                        // Inner sources on the same level are folded into the pivot source: their
                        // columns are copied, and they are removed from m_collector. The returned
                        // collection still lists them through exprList.
                        while (index < exprList.Count)
                        {
                            if (exprList[index].Level == selectLevelValue)
                            {
                                addDataSourceForPivot.Columns.AddRange(exprList[index].Columns.Data);
                                deletedDataSources.Add(exprList[index]);
                            }
                            index++;
                        }
                        RemoveDataSources(deletedDataSources);
                    }
                    dsCollection.AddRange(exprList);
                    break;
                default:
                    // Find data source name
                    var aliasObjectTable = (NonterminalToken) ParsedTreeHelper.FindToken(tableSource 
                        , SelsaRenGrammarSymbols.TABLE_ALIAS, false);
                    // Any other item yields a source only when an alias is present, built by
                    // GetInternalDependencyByAlias; without an alias nothing is returned.
                    if (aliasObjectTable != null)
                    {
                        var addDataSource = GetInternalDependencyByAlias(aliasObjectTable);
                        addDataSource.Level = selectLevelValue;
                        dsCollection.Add(addDataSource);
                        AddDataSource(addDataSource);
                    }
                    break;
            }
            return dsCollection;
        }

        /// <summary>
        /// UNPIVOT: OBJECT_NAME texts found under the clause become the new output column names;
        /// names in its column list are collected as references to source columns.
        /// </summary>
        private void FindDependencyInUnpivotClause(NonterminalToken unpivotClause, 
            out List<string> supposedColumns, ref List<ParsedColumn> columns)
        {
            supposedColumns = new List<string>();

            // Check left column, wich will inserted into source column list
            foreach (var item in 
                ParsedTreeHelper.FindTokens(unpivotClause, SelsaRenGrammarSymbols.OBJECT_NAME, new List<int>()))
            {
                supposedColumns.Add(item.Text);
            }

            // Insert and looked columns
            var token = (NonterminalToken)ParsedTreeHelper.FindToken(unpivotClause, 
                SelsaRenGrammarSymbols.COLUMN_NAME_LIST, false);
            if (token != null)
            {
                var symbols = new List<int>{SelsaRenGrammarSymbols.COLUMN_NAME_LIST};
                var tokens = ParsedTreeHelper.FindTokens(token, SelsaRenGrammarSymbols.OBJECT_NAME, symbols);
                foreach (var item in tokens)
                {
                    columns.Add(new ParsedColumn(item, m_source));
                }
            }
        }

        /// <summary>
        /// Same shape as the DELETE walker: opens a level, registers FROM sources, then resolves
        /// the target. A FindByAlias match is reused only if its display name equals the target's
        /// Name, as in UPDATE t ... FROM tbl t, where the first alias t equals t; otherwise the
        /// target is registered as a new source at this level.
        /// </summary>
        private IEnumerable<DataSource> FindDependencyInUpdate(NonterminalToken updateStatement)
        {
            var result = new DataSourceCollection();
            var level = ++m_selectLevel;
            AddLevel();
            var updateClause = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, 
                SelsaRenGrammarSymbols.TABLE_DESTINATION, false);
            DataSource updateTable = null;
            var fromClause = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement, SelsaRenGrammarSymbols.DML_FROM_CLAUSE, false);
            if (fromClause != null)
            {
                result.AddRange(FindDependencyInFrom(fromClause));
                if (updateClause != null)
                {
                    foreach (DataSource ds in FindDependencyInTableDestination(updateClause))
                    {
                        updateTable = FindByAlias(result, ds, level);
                        if (updateTable != null && 
                            m_source.EqualsString(GetDataSourceName(updateTable), ds.Name))
                        {
                            break;
                        }

                        ds.Level = level;
                        AddDataSource(result.Add(ds));
                        break;
                    }
                }

                var columns = new List<ParsedColumn>();
                FindDependencyInWhere(fromClause, ref columns);
            }
            else if (updateClause != null)
            {
                // Without FROM, result is still empty, so FindByAlias finds nothing and the target
                // is registered as a new source.
                foreach (DataSource ds in FindDependencyInTableDestination(updateClause))
                {
                    updateTable = FindByAlias(result, ds, level);
                    if (updateTable != null && m_source.EqualsString(GetDataSourceName(updateTable), ds.Name))
                    {
                        break;
                    }

                    ds.Level = level;
                    AddDataSource(result.Add(ds));
                    break;
                }
            }

            var setList = (NonterminalToken)ParsedTreeHelper.FindToken(
                updateStatement, SelsaRenGrammarSymbols.UPDATE_SET_LIST, false);
            if (setList != null)
            {
                var columns = new List<ParsedColumn>();
                // SET targets are collected, not bound, because no main source is passed.
                FindDependecyInUpdateSetList(setList, null, ref columns);
            }

            var outputClause = (NonterminalToken)ParsedTreeHelper.FindToken(updateStatement,
                SelsaRenGrammarSymbols.OUTPUT_CLAUSE, false);
            if (outputClause != null)
            {
                var addColumns = new List<ParsedColumn>();
                FindDependencyInOutput(outputClause, updateTable, ref addColumns);
            }

            // Restores the counter and drops this level and everything above it.
            m_selectLevel--;
            RemoveLevel((int)level);
            return result;
        }

        /// <summary>
        /// Only the first SEARCH_CONDITION found under the clause is walked.
        /// </summary>
        private void FindDependencyInWhere(NonterminalToken whereClause, ref List<ParsedColumn> columns)
        {
            var dependency = new DataSourceCollection();
            var token = ParsedTreeHelper.FindToken(whereClause, SelsaRenGrammarSymbols.SEARCH_CONDITION, false);
            if (token != null)
            {
                dependency.AddRange(FindDependencyInSearchCondition((NonterminalToken)token, ref columns));
            }
        }

        /// <summary>
        /// Alias text from the first STRING or OBJECT_NAME found: a string literal has its quotes
        /// removed, an object name loses comments and identifier quoting; with neither, the node's
        /// raw text is used.
        /// </summary>
        private static string GetAliasString(NonterminalToken root)
        {
            var symbols = new List<int> { (int)SelsaRenToken.STRING, SelsaRenGrammarSymbols.OBJECT_NAME };
            var aliases = ParsedTreeHelper.FindTokens(root, symbols,
                new List<int>(), null);
            if (aliases.Count > 0)
            {
                var alias = aliases[0];
                if (alias.Symbol.Index == (int)SelsaRenToken.STRING)
                {
                    return StringHelper.ExtractQuoteString(alias.Text);
                }
                return StringHelper.UnquoteObjectName(ParsedTreeHelper.GetTextWithoutComment(alias));
            }
            return root.Text;
        }

        /// <summary>
        /// From the given level up to the top, innermost first.
        /// </summary>
        private DataSourceCollection GetDataSourcesAfterLevel(int level)
        {
            return GetDataSourcesInLevels(level, m_collector.Count);
        }

        /// <summary>
        /// A bare * sees only the topmost level; when a restriction is active, levels from the top
        /// of the stack upward; otherwise every level.
        /// </summary>
        private DataSourceCollection GetDataSourcesForArrangeColumn(ParsedColumn column)
        {
            DataSourceCollection allDataSources;
            if (column.ColumnName == "*" && column.ParentName == null)
            {
                allDataSources =
                    GetDataSourcesAfterLevel(MaxLevel);
            }
            else if (!m_useAllLevel && m_minLevel.Count > 0)
            {
                allDataSources = GetDataSourcesAfterLevel(m_minLevel[m_minLevel.Count - 1]);
            }
            else
            {
                allDataSources = GetAllDataSources();
            }
            return allDataSources;
        }

        /// <summary>
        /// Bounds are 1-based and inclusive; an invalid range returns empty. Example: with 4
        /// levels, (2,4) reads indices 3, 2, 1 in that order.
        /// </summary>
        private DataSourceCollection GetDataSourcesInLevels(int start, int finish)
        {
            var result = new DataSourceCollection();
            if (start > 0 && start <= finish && finish <= m_collector.Count)
            {
                for (var index = finish - 1; index >= start - 1; index--)
                {
                    result.AddRange(m_collector[index].Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Synthetic source for an alias: its name is the alias text followed by that text's hash
        /// code, and the alias itself is added to it, stamped with the current level. A column list
        /// such as AS t(a, b) adds a and b, skipping any parameter that is not a single object
        /// name.
        /// </summary>
        private DataSource GetInternalDependencyByAlias(NonterminalToken alias)
        {
            var nameToken = ParsedTreeHelper.FindToken(alias, SelsaRenGrammarSymbols.OBJECT_NAME, false);
            string tokenText = nameToken.Text;
            var subDependency = new DataSource(tokenText + tokenText.GetHashCode().ToString(), 
                true, false, m_source);
            subDependency.AddAlias(nameToken.Text);
            subDependency.Level = m_selectLevel;
            var columns = (NonterminalToken)ParsedTreeHelper.FindToken(alias, SelsaRenGrammarSymbols.FUNCTION_PARAMS);
            // A parameter list that looks like table hints is not read as a column list.
            if (columns != null && !IsTableHintList(columns))
            {
                var columnListSym = new List<int> { SelsaRenGrammarSymbols.FUNCTION_PARAMS };
                foreach (var token in ParsedTreeHelper.FindTokens(columns, SelsaRenGrammarSymbols.FUNCTION_PARAM, columnListSym))
                {
                    var expr = (NonterminalToken)ParsedTreeHelper.FindToken(token.AsNonterminal, SelsaRenGrammarSymbols.EXPRESSION, false);
                    if (expr == null) continue;
                    string columnName = GetObjectNameFromExpression(expr);
                    if (!string.IsNullOrEmpty(columnName))
                    {
                        subDependency.AddColumn(columnName);
                        continue;
                    }
                }
            }
            return subDependency;
        }

        /// <summary>
        /// The most recently added prefix source, or null when none was added.
        /// </summary>
        private DataSource GetLastColPrefixDataSource()
        {
            return m_colPrefixDataSources.Count > 0 ? m_colPrefixDataSources[m_colPrefixDataSources.Count - 1] : null;
        }

        /// <summary>
        /// Returns the text only when the expression contains exactly one object name. Example: a
        /// gives "a"; a + b gives an empty string.
        /// </summary>
        private static string GetObjectNameFromExpression(NonterminalToken expression)
        {
            var result = string.Empty;
            var symbols = new List<int> {SelsaRenGrammarSymbols.OBJECT_NAME};
            var tokens = ParsedTreeHelper.FindTokens(expression, symbols, null, symbols);
            if (tokens.Count == 1)
            {
                result = tokens[0].Text;
            }
            return result;
        }

        /// <summary>
        /// Wraps each OBJECT_NAME found in the list as a ParsedColumn.
        /// </summary>
        private IEnumerable<ParsedColumn> GetParsedColumnsFromObjectNameList(NonterminalToken listToken)
        {
            var columns = new List<ParsedColumn>();
            var symbols = new List<int> {SelsaRenGrammarSymbols.OBJECT_NAME};
            foreach (Token column in ParsedTreeHelper.FindTokens(listToken, symbols, null, symbols))
            {
                columns.Add(CreatePasedColumnFromObjectToken(column));
            }
            return columns;
        }

        /// <summary>
        /// Primary key columns of the table, each compared using the table's case sensitivity.
        /// </summary>
        private IEnumerable<SourceColumn> GetPrimaryKeyColumns(ObjectItem table)
        {
            var sourceColumns = new List<SourceColumn>();
            var cmp = new SourceColumnComparer(table.IsCaseInsensitiveObject, 
                m_source);
            foreach (ColumnItem column in table.Columns)
            {
                if (column.IsPrimaryKeyColumn)
                    sourceColumns.Add(new SourceColumn(column, cmp));
            }
            return sourceColumns;
        }

        /// <summary>
        /// Alias sources are not real objects and are left as they are; once prefix sources exist,
        /// the checking initializer is used instead of the plain one.
        /// </summary>
        private void InitializeDataSource(DataSource dataSource)
        {
            if(!dataSource.IsAliasSource)
            {
                if (m_colPrefixDataSources.Count > 0)
                {
                    m_source.InitializeObjectNameWithCheck(dataSource);
                }
                else
                {
                    m_source.InitializeObjectName(dataSource);
                }
            }
        }

        /// <summary>
        /// Tests whether a schema-qualified name that is not a known function is really a column
        /// followed by a method. A clone shifted with MoveRight is tried in check-only mode against
        /// the sources currently visible, and the column is passed out for the caller to keep.
        /// </summary>
        private bool IsColumnMethod(ObjectName name, out ParsedColumn column)
        {
            column = null;
            if (string.IsNullOrEmpty(name.SchemaName))
            {
                return false;
            }
            if (m_source.FindObject(name, SqlTypes.Function) != null)
            {
                return false;
            }
            var methodDependency = name.Clone();
            methodDependency.MoveRight();
            column = new ParsedColumn(methodDependency, m_source);
            column.IsSourceColumn = false;
            return TryArrangeColumn(column, GetDataSourcesForArrangeColumn(column), true);
        }

        /// <summary>
        /// A call with no parameter list, or with parameters that are not table hints, counts as a
        /// function.
        /// </summary>
        private static bool IsFunction(NonterminalToken qualifiedFunction)
        {
            var paramToken = ParsedTreeHelper.FindToken(qualifiedFunction, SelsaRenGrammarSymbols.FUNCTION_PARAM_LIST);
            return paramToken == null || !IsTableHintList(paramToken);
        }

        /// <summary>
        /// True for inserted or deleted in any letter case.
        /// </summary>
        private static bool IsPrefixColumn(string tableName)
        {
            return string.Equals(tableName, DELETED_DATASOURCE, StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(tableName, INSERTED_DATASOURCE, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Requires the exact single-child chain EXPRESSION, SIMPLE_EXPRESSION, PRIMARY_EXPRESSION,
        /// ENCRYPT_SUBQUERY ending in a QUERY_EXPRESSION. Example: (SELECT ...) passes, while
        /// (SELECT ...) + 1 fails at the first step because EXPRESSION has more than one child.
        /// </summary>
        private static bool IsSubQuery(NonterminalToken allExpression)
        {
            var symbols = new List<int>();
            symbols.Add(SelsaRenGrammarSymbols.EXPRESSION);
            symbols.Add(SelsaRenGrammarSymbols.SIMPLE_EXPRESSION);
            symbols.Add(SelsaRenGrammarSymbols.PRIMARY_EXPRESSION);
            symbols.Add(SelsaRenGrammarSymbols.ENCRYPT_SUBQUERY);
            foreach (var symbol in symbols)
            {
                if (allExpression != null && allExpression.Symbol.Index == symbol && allExpression.Tokens.Length == 1)
                {
                    allExpression = allExpression.Tokens[0] as NonterminalToken;
                }
                else
                {
                    return false;
                }
            }
            return allExpression != null && allExpression.Symbol.Index == SelsaRenGrammarSymbols.QUERY_EXPRESSION;
        }

        /// <summary>
        /// True when any parameter starts with an INDEX_VALUE token or its text is in the
        /// table-hint list.
        /// </summary>
        private static bool IsTableHintList(Token root)
        {
            var queryHint = ParsedTreeHelper.FindTokens((NonterminalToken)root,
                SelsaRenGrammarSymbols.FUNCTION_PARAM,
                new List<int> { SelsaRenGrammarSymbols.FUNCTION_PARAMS });
            if (queryHint.Count > 0)
            {
                foreach (NonterminalToken idObject in queryHint)
                {
                    if (idObject.FirstTokenNonComment.Symbol.Index == SelsaRenGrammarSymbols.INDEX_VALUE ||
                        IsTableHint(idObject.Text))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reports a binding only when a callback is set and the column has a token to point at.
        /// </summary>
        private void OnColumnProcess(ParsedColumn column, DataSource ds)
        {
            if (ProcessColumnEvent != null && column.ColumnToken != null)
            {
                ProcessColumnEvent(m_rootToken, column.ColumnToken, column.ParentColumn,
                                   column.ParentName, ds);
            }
        }

        /// <summary>
        /// Builds a CTE source from the SIMPLE_ID child, whose alias is its own name, so references
        /// by name match. A following column list marks its columns as source columns and copies
        /// them. Returns null when no SIMPLE_ID is found.
        /// </summary>
        private DataSource ParseCommonTableExpression(NonterminalToken expression)
        {
            DataSource dependency = null;
            for (var tempIndex = 0; tempIndex < expression.Tokens.Length; tempIndex++)
            {
                var currentToken = expression.Tokens[tempIndex];
                switch (currentToken.Symbol.Index)
                {
                    case SelsaRenGrammarSymbols.SIMPLE_ID:
                        dependency = new DataSource(currentToken, true, false, m_source);
                        dependency.AddAlias(dependency.Name);
                        break;
                    case SelsaRenGrammarSymbols.COLUMN_NAME_LIST:
                        if (dependency != null)
                        {
                            var addColumns = GetParsedColumnsFromObjectNameList(currentToken.AsNonterminal);
                            CopyColumnsToAliasSource(dependency, addColumns, true);
                        }
                        break;
                }
            }
            return dependency;
        }

        /// <summary>
        /// Null sources and negative indexes are ignored; missing levels are created up to the
        /// index, and the source is initialized before it is stored.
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
        /// Only a one-part name can refer to a CTE. The first stored CTE whose name or alias
        /// matches is returned, and its Level is overwritten with the reference's level; the stored
        /// instance itself is changed.
        /// </summary>
        private bool ProcessWithDataSource(out DataSource revertDataSource, DataSource dataSource)
        {
            revertDataSource = null;
            if (!string.IsNullOrEmpty(dataSource.SchemaName) ||
                !string.IsNullOrEmpty(dataSource.DatabaseName) ||
                !string.IsNullOrEmpty(dataSource.ServerName))
            {
                return false;
            }
            foreach (DataSource cteDataSource in m_withStatementDataSources)
            {
                if (m_source.EqualsString(dataSource.Name, cteDataSource.Name) 
                    || cteDataSource.HasAlias(dataSource.Name))
                {
                    revertDataSource = cteDataSource;
                    revertDataSource.Level = dataSource.Level;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces references to CTEs with the stored CTE sources; replacements are appended at
        /// the end, so their order changes.
        /// </summary>
        private void ProcessWithDataSources(DataSourceCollection dataSources)
        {
            var result = new List<DataSource>();
            for (var index = 0; index < dataSources.Count; index++)
            {
                DataSource cteDataSource;
                if (ProcessWithDataSource(out cteDataSource, dataSources[index]))
                {
                    dataSources.RemoveAt(index);
                    result.Add(cteDataSource);
                    // The index is stepped back because RemoveAt shifted the next entry into the
                    // current slot.
                    index--;
                }
            }
            dataSources.AddRange(result);
        }

        /// <summary>
        /// Out-of-range levels are ignored; otherwise the source is removed from level index
        /// level-1.
        /// </summary>
        private void RemoveDataSource(DataSource dataSource, int level)
        {
            if (level > 0 && level <= m_collector.Count)
            {
                m_collector[level - 1].Value.Remove(dataSource);
            }
        }

        /// <summary>
        /// Only source columns keep their candidate list and are marked NotArranged, so the choice
        /// can be made later.
        /// </summary>
        private static void SaveDataSourcesToColumn(ParsedColumn column, 
            IEnumerable<DataSource> allowedDsByObject)
        {
            if (column.IsSourceColumn)
            {
                column.NotArranged = true;
                column.DataSourcesForArrange.AddRange(allowedDsByObject);
            }
        }

        /// <summary>
        /// Tries binding in a fixed order: already bound, no name, internal variable,
        /// inserted/deleted prefix, bare star, then one alias match, several alias matches, or
        /// object matches. Check mode never binds, and a star always fails there.
        /// </summary>
        private bool TryArrangeColumn(ParsedColumn column, DataSourceCollection dataSources, bool onlyCheck)
        {
            if (column.Parent != null)
            {
                return true;
            }
            if (column.ParentColumn == null)
            {
                return false;
            }
            // Sources without columns borrow them from CTEs or prefix sources first, so the
            // AllowColumn tests below have names to compare.
            DetermineDataSources(dataSources);

            if (IsInternalVariable(column.ColumnName.ToUpper(CultureInfo.InvariantCulture)))
            {
                return false;
            }

            if (ArrangeColumnByPrefix(column, onlyCheck))
            {
                return true;
            }

            if (onlyCheck && column.ParentColumn.Equals("*"))
            {
                return false;
            }

            if (!onlyCheck && ArrangeStarColumn(column, ref dataSources))
            {
                return true;
            }

            DataSourceCollection allowedDsByAlias, allowedDsByObject;
            CreateAllowedDataSources(column, dataSources, out allowedDsByAlias, out allowedDsByObject);
            switch (allowedDsByAlias.Count)
            {
                case 0:
                    return ArrangeColumnByObject(column,
                       allowedDsByObject, onlyCheck);
                case 1:
                    return onlyCheck ? 
                        ValidAddColumn(allowedDsByAlias[0], column) : 
                        AddColumn(allowedDsByAlias[0], column, true);
                default:
                    return ArrangeColumnToSomeDataSourceByAlias(column, ref allowedDsByAlias, onlyCheck);
            }
        }

        /// <summary>
        /// A column whose ParentColumn is * is always accepted; otherwise the source decides by its
        /// known columns.
        /// </summary>
        private static bool ValidAddColumn(DataSource dependency, ParsedColumn column)
        {
            return column.ParentColumn == "*" || dependency.AllowColumn(column);
        }

        /// <summary>
        /// Succeeds only when exactly one candidate equals the column's qualifier; two equal
        /// matches count as ambiguous and return false. Check mode only reports the match without
        /// binding.
        /// </summary>
        private bool ArrangeColumnPreciselyByObjectName(ParsedColumn column,
            DataSourceCollection allowedDsByObject, bool onlyCheck)
        {
            if (column.ParentName == null)
            {
                return false;
            }
            DataSource matchedDs = null;
            foreach (DataSource ds in allowedDsByObject)
            {
                if (column.ParentName.Equals(ds))
                {
                    if (matchedDs != null)
                    {
                        return false;
                    }
                    matchedDs = ds;
                }
            }
            if (matchedDs != null)
            {
                if (onlyCheck)
                {
                    return true;
                }
                AddColumn(matchedDs, column, false);
            }
            return matchedDs != null;
        }

        /// <summary>
        /// Binds each column against the sources visible for it at this moment, so it must run
        /// while the current query's level is still open.
        /// </summary>
        private void ArrangeColumns(IEnumerable<ParsedColumn> columns)
        {
            foreach (ParsedColumn column in columns)
            {
                ArrangeColumn(column, GetDataSourcesForArrangeColumn(column));
            }
        }

        /// <summary>
        /// An unqualified inserted. or deleted. column goes to the last prefix source, if any,
        /// before any other matching; check mode reports true without binding.
        /// </summary>
        private bool ArrangeColumnByPrefix(ParsedColumn column, bool onlyCheck)
        {
            if (column.ParentName != null
                && IsPrefixColumn(column.ParentName.Name) && string.IsNullOrEmpty(column.ParentName.ServerName)
                && string.IsNullOrEmpty(column.ParentName.DatabaseName)
                && string.IsNullOrEmpty(column.ParentName.SchemaName))
            {
                DataSource lastDataSource = GetLastColPrefixDataSource();
                if (lastDataSource != null)
                {
                    if (!onlyCheck)
                    {
                        AddColumn(lastDataSource, column, false);
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
