/*
 * Works out which data source (table or alias) owns each column reference and adds the resolved
 * column to that source's Columns list. Sources sit in numbered nesting levels in collector.
 * Callers add sources as a level opens, resolve columns through ArrangeColumn or the
 * CopyDependencyWithArrange overloads, and remove sources and levels as they leave. A stack of
 * minimum levels limits which levels are searched. A stack of prefix sources serves DELETED and
 * INSERTED qualifiers, and per-source ignore lists let FinishIgnoredColumnsArrange strip columns
 * at the end. All name comparisons go through dbInfo.IdComparator or the dependency comparer built
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Dependency.Comparers;

namespace SelsaRen.Common.Dependency.Internal
{
    internal class DataSourceCollector
    {
        /// <summary>
        /// Index i holds the sources of level i+1, and AddLevel sets each key to Count+1. Levels
        /// are only appended by AddLevel and only cut from the end by RemoveLevel, so the key
        /// always matches the position.
        /// </summary>
        private readonly List<KeyValuePair<int, List<Dependency>>> collector =
            new List<KeyValuePair<int, List<Dependency>>>();

        /// <summary>
        /// Equality used for failColumn keys, ignore-list lookups, duplicate removal and the
        /// all-equal test, in place of Dependency's own Equals.
        /// </summary>
        private readonly DependencyEqualityComparer comparer;
        /// <summary>
        /// Used as a stack: ArrangeColumnByPrefix and CreateAllowedDataSources read only the most
        /// recently added entry.
        /// </summary>
        private readonly List<Dependency> colPrefixDataSources = new List<Dependency>();
        /// <summary>
        /// Sorted with dbInfo.IdComparator in InitialColumnMethods, because FindColumnMethod uses
        /// BinarySearch with the same comparer. An entry added without re-sorting may not be found.
        /// </summary>
        private readonly List<string> columnMethods = new List<string>();
        private readonly DatabaseInfo dbInfo;
        /// <summary>
        /// Column names per source that must not be attached to that source. Read through
        /// GetFailColumn and IsFailColumn, emptied by Clear and pruned by RemoveFailColumn.
        /// </summary>
        private readonly Dictionary<Dependency, List<string>> failColumn;

        internal bool ignoreColumns;
        /// <summary>
        /// Kept in order. The last entry is the current one that AddIgnoreColumn(column) fills, and
        /// AddIgnoreColumnDS moves an existing entry to the end to make it current again.
        /// </summary>
        private readonly List<KeyValuePair<Dependency, List<ColumnDependency>>> ignoreColumnsList =
            new List<KeyValuePair<Dependency, List<ColumnDependency>>>();

        /// <summary>
        /// Stack of lower level bounds. Only the top entry limits the search in
        /// GetDataSourcesForArrangeColumn.
        /// </summary>
        private readonly List<int> minLevel = new List<int>();
        /// <summary>
        /// Names accepted by ValidAddColumn whatever the source's metadata says; sorted for
        /// BinarySearch.
        /// </summary>
        private readonly List<string> specificColumns = new List<string>();

        private readonly List<string> typesStaticMethods = new List<string>();
        /// <summary>
        /// False while at least one minimum level is pushed; set back to true only when
        /// BreakMinUseLevel empties the stack.
        /// </summary>
        private bool UseAllLevel = true;

        /// <summary>
        /// The order matters: comparer must exist before failColumn is built on it, and dbInfo must
        /// be set before the Initial methods sort with dbInfo.IdComparator.
        /// </summary>
        public DataSourceCollector( DatabaseInfo dataBaseInfo )
        {
            this.comparer = dataBaseInfo.IdComparator.GetDependencyComparer( );
            this.dbInfo = dataBaseInfo;
            this.failColumn = new Dictionary<Dependency, List<string>>( this.comparer );
            this.InitialColumnMethods( );
            this.InitialSpecificColumns( );
        }

        /// <summary>
        /// Levels are numbered 1 to MaxLevel, so this is also the number of the deepest level.
        /// </summary>
        internal int MaxLevel => this.collector.Count;

        /// <summary>
        /// Top of the minimum-level stack, or 0 when it is empty. UpMinUseLevel relies on the 0
        /// when it subtracts from it.
        /// </summary>
        private int MinUseLevel
        {
            get
            {
                if( this.minLevel.Count > 0 )
                {
                    return this.minLevel[ this.minLevel.Count - 1 ];
                }
                return 0;
            }
        }

        internal void AddColPrefixDataSource( Dependency dep )
        {
            this.colPrefixDataSources.Add( dep );
        }

        /// <summary>
        /// Dependency.Level is 1-based and becomes index Level-1. For example, with no levels and
        /// Level 3, one level is added here and PrivateAddDataSource adds levels 2 and 3 before
        /// storing the source in level 3. A Level of 0 or less stores nothing, but the first level
        /// is still created when the list was empty.
        /// </summary>
        internal void AddDataSource( Dependency dependency )
        {
            if( this.collector.Count == 0 )
            {
                this.AddLevel( );
            }
            this.PrivateAddDataSource( (int)dependency.Level - 1, dependency );
        }

        /// <summary>
        /// A null sequence is ignored; each item goes through AddDataSource in order.
        /// </summary>
        internal void AddDataSources( IEnumerable<Dependency> dependencies )
        {
            if( dependencies != null )
            {
                foreach( var dependency in dependencies )
                {
                    this.AddDataSource( dependency );
                }
            }
        }

        /// <summary>
        /// Goes to the current, last-registered ignore entry, so AddIgnoreColumnDS must come first.
        /// With no entries the column is dropped.
        /// </summary>
        internal void AddIgnoreColumn( ColumnDependency column )
        {
            if( this.ignoreColumnsList.Count > 0 )
            {
                this.AddIgnoreColumn( this.ignoreColumnsList.Count - 1, column );
            }
        }

        /// <summary>
        /// An entry equal by comparer is moved to the end with its columns kept. Returning right
        /// after the Remove and Add is required, because going on enumerating the changed list
        /// would throw InvalidOperationException.
        /// </summary>
        internal void AddIgnoreColumnDS( Dependency dep )
        {
            foreach( var pair in this.ignoreColumnsList )
            {
                if( this.comparer.Equals( pair.Key, dep ) )
                {
                    this.ignoreColumnsList.Remove( pair );
                    this.ignoreColumnsList.Add( pair );
                    return;
                }
            }
            this.ignoreColumnsList.Add( new KeyValuePair<Dependency, List<ColumnDependency>>( dep, new List<ColumnDependency>( ) ) );
        }

        internal void AddLevel() => this.collector.Add( new KeyValuePair<int, List<Dependency>>( this.collector.Count + 1, new List<Dependency>( ) ) );

        /// <summary>
        /// Candidate sources depend on the minimum-level stack and on whether the column is an
        /// unqualified star; see GetDataSourcesForArrangeColumn.
        /// </summary>
        internal void ArrangeColumn( ObjectRef column )
        {
            column.ConvertToColumn();
            this.ArrangeColumn( column, this.GetDataSourcesForArrangeColumn( column ) );
        }

        /// <summary>
        /// Resolution goes in a fixed order: internal variables are skipped, DELETED and INSERTED
        /// prefixes go to the prefix stack, and an unqualified star goes to every candidate. After
        /// that, alias matches win. Object-name matches are used only when no source matched by
        /// alias.
        /// </summary>
        internal void ArrangeColumn( ObjectRef column, IList<Dependency> datasources )
        {
            column.ConvertToColumn();
            // Internal variable names are looked up in upper case, so the column name is
            // upper-cased invariantly first.
            if( BuildInFunctionsList.IsInternalVariable( column.ColumnName.ToUpperInvariant( ) ) )
            {
                return;
            }
            if( this.ArrangeColumnByPrefix( column ) )
            {
                return;
            }
            // This can change the caller's datasources list in place, swapping DELETED or INSERTED
            // sources for the current prefix source.
            this.CreateAllowedDataSources( column, datasources, out var allowedDSByAlias, out var allowedDSByObject );
            if( this.ArrangeStarColumn( column, ref allowedDSByAlias, ref allowedDSByObject ) )
            {
                return;
            }
            // For example, with a reference t.x, one source aliased t gets x directly. Two sources
            // aliased t go to the narrowing in ArrangeColumnToSomeDataSourceByAlias. With no alias
            // match, sources whose object allows the column are tried.
            switch( allowedDSByAlias.Count )
            {
                case 0:
                    this.ArrangeColumnByObject( column, ref allowedDSByObject );
                    break;
                case 1:
                    this.AddColumn( allowedDSByAlias[ 0 ], column );
                    break;
                default:
                    this.ArrangeColumnToSomeDataSourceByAlias( column, ref allowedDSByAlias );
                    break;
            }
        }

        /// <summary>
        /// Column references are taken out of destination and resolved onto sources instead. The
        /// i-- after RemoveAt makes the next item, which moved into slot i, get checked. For
        /// example, in [column, table] the column is removed and the table at the new index 0 is
        /// still examined.
        /// </summary>
        internal void ArrangeColumnDependency( ref DependencyArray destination )
        {
            for( var i = 0; i < destination.Count; i++ )
            {
                var dependency = destination[ i ];
                if( dependency.DependencyType == DependencyType.columnDependency )
                {
                    destination.RemoveAt( i );
                    i--;
                    this.ArrangeColumn( dependency );
                }
            }
        }

        /// <summary>
        /// Pops one bound. Searches go back to all levels only when the stack becomes empty.
        /// </summary>
        internal void BreakMinUseLevel()
        {
            if( this.minLevel.Count > 0 )
            {
                this.minLevel.RemoveAt( this.minLevel.Count - 1 );
            }
            if( this.minLevel.Count == 0 )
            {
                this.UseAllLevel = true;
            }
        }

        /// <summary>
        /// Drops every level, the failed columns and the prefix stack, but pops just one minimum
        /// level. Ignore lists are left for FinishIgnoredColumnsArrange to clear.
        /// </summary>
        internal void Clear()
        {
            this.collector.Clear( );
            this.failColumn.Clear( );
            this.colPrefixDataSources.Clear( );
            this.BreakMinUseLevel( );
        }

        /// <summary>
        /// Instead of resolving columns across sources, this attaches every column reference that
        /// is not an internal variable to columnDestination. When columnDestination is null, those
        /// columns are not recorded.
        /// </summary>
        internal void CopyDependencyWithArrange( ref DependencyArray destination, IEnumerable<Dependency> source, ref Dependency columnDestination )
        {
            this.CopyDependencyWithOutUnknown( ref destination, source );
            foreach( var dependency in source )
            {
                if( dependency.IsColumnDependency( ) && !BuildInFunctionsList.IsInternalVariable( dependency.ObjectName.ToUpper( CultureInfo.InvariantCulture ) ) && columnDestination != null )
                {
                    columnDestination.Columns.Add( this.dbInfo.CreateColumnDependency( dependency ) );
                }
            }
        }

        /// <summary>
        /// Each dependency is classified before copying, so anything that became a column
        /// dependency here is filtered out by CopyDependencyWithOutUnknown at the end.
        /// </summary>
        internal void CopyDependencyWithArrange( ref DependencyArray destination, IEnumerable<Dependency> source )
        {
            foreach( var dependency in source )
            {
                // A name in columnMethods that dbInfo does not know as a user function is treated
                // as a method call on a column. It becomes a column reference with an empty column
                // name and, unless it is a type::method name, is then resolved by ArrangeColumn.
                if( this.FindColumnMethod( dependency.ObjectName ) && this.dbInfo.DetermineType( dependency.ToInternalString( ), ItemClass.UserFunc ).Length == 0 )
                {
                    dependency.ConvertToColumn( );
                    dependency.ColumnName = string.Empty;
                    dependency.SetDependencyType( DependencyType.columnDependency );
                }
                // A type::method call (for example a name starting with "geometry::") is marked as
                // a column dependency but is not resolved onto any source.
                if( this.IsTypeWithStatMethod( dependency.ObjectName ) )
                {
                    dependency.SetDependencyType( DependencyType.columnDependency );
                }
                else if( dependency.IsColumnDependency( ) )
                {
                    this.ArrangeColumn( dependency );
                }
            }
            this.CopyDependencyWithOutUnknown( ref destination, source );
        }

        /// <summary>
        /// Keeps only dependencies that are neither column references nor column-method or
        /// type-method calls, as judged by IsColumnMethod.
        /// </summary>
        internal void CopyDependencyWithOutUnknown( ref DependencyArray destination, IEnumerable<Dependency> source )
        {
            foreach( var dependency in source )
            {
                if( !dependency.IsColumnDependency( ) && !this.IsColumnMethod( dependency.ObjectName, dependency.ToInternalString( ) ) )
                {
                    destination.Add( dependency );
                }
            }
        }

        /// <summary>
        /// Filters into a temporary array, then appends the survivors to the parsed object's
        /// Dependencies.
        /// </summary>
        internal void CopyDependencyWithOutUnknown( ref ParsedObject destination, IEnumerable<Dependency> source )
        {
            var destination2 = new DependencyArray( );
            this.CopyDependencyWithOutUnknown( ref destination2, source );
            destination.Dependencies.AddRange( destination2 );
        }

        /// <summary>
        /// A ParsedObject has its child dependencies stripped; any other item is stripped directly.
        /// Clearing afterwards makes the ignore lists apply to one pass only. Nothing happens when
        /// no ignore entry exists.
        /// </summary>
        internal void FinishIgnoredColumnsArrange( DependencyArray result )
        {
            if( this.ignoreColumnsList.Count > 0 )
            {
                foreach( var dependency in result )
                {
                    if( dependency is ParsedObject parsedObject )
                    {
                        foreach( var columnListTemp in parsedObject.Dependencies )
                        {
                            this.RemoveIgnoredColumnsFromList( columnListTemp );
                        }
                    }
                    else
                    {
                        this.RemoveIgnoredColumnsFromList( dependency );
                    }
                }
                this.ignoreColumnsList.Clear( );
            }
        }

        /// <summary>
        /// Sources are returned deepest level first, as GetDataSourcesInLevels orders them.
        /// </summary>
        internal List<Dependency> GetAllDataSources( ) => this.GetDataSourcesInLevels( 1, this.collector.Count );

        /// <summary>
        /// Always returns a non-null list. When the source has no entry, the list is a new empty
        /// one, and adding to it records nothing.
        /// </summary>
        internal List<string> GetFailColumn( Dependency depOwn )
        {
            if( !this.failColumn.TryGetValue( depOwn, out var result ) )
            {
                return new List<string>( );
            }
            return result;
        }

        internal bool IsColumnMethod( string name, string fullName )
        {
            // The && binds tighter than ||, so this is true either for a known column method that
            // is not a user function, or for any type::method name.
            return this.FindColumnMethod( name ) && this.dbInfo.DetermineType( fullName, ItemClass.UserFunc ).Length == 0 || this.IsTypeWithStatMethod( name );
        }

        /// <summary>
        /// Each stored name is unquoted before comparing. Because text is a local copy passed by
        /// ref, the stored entry itself is unchanged.
        /// </summary>
        internal bool IsFailColumn( Dependency depOwn, string columnName )
        {
            var failColumn = this.GetFailColumn( depOwn );
            for( var i = 0; i < failColumn.Count; i++ )
            {
                var text = failColumn[ i ];
                ObjectRef.UnqouteString( ref text );
                if( this.dbInfo.IdComparator.CompareString( text, columnName ) )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The separator is found ordinally and only the part before the first "::" is looked up.
        /// "geography::Point" checks "geography", while a name without "::" is false.
        /// </summary>
        internal bool IsTypeWithStatMethod( string name )
        {
            var separatorIndex = name.IndexOf( "::", StringComparison.Ordinal );
            if( separatorIndex >= 0 )
            {
                var typeName = name.Substring( 0, separatorIndex );
                if( this.typesStaticMethods.BinarySearch( typeName, this.dbInfo.IdComparator ) >= 0 )
                {
                    return true;
                }
            }
            return false;
        }

        internal void RemoveColPrefixDataSource()
        {
            if( this.colPrefixDataSources.Count > 0 )
            {
                this.colPrefixDataSources.RemoveAt( this.colPrefixDataSources.Count - 1 );
            }
        }

        /// <summary>
        /// Each source is removed from its own level while the lowest and highest levels touched
        /// are tracked. When the highest touched level is the deepest one, empty levels are popped
        /// from the top, at most once per touched level.
        /// </summary>
        internal void RemoveDataSources( DependencyArray dependencies )
        {
            var lowestLevel = this.MaxLevel;
            var highestLevel = 0;
            foreach( var dependency in dependencies )
            {
                // With an empty sequence, lowestLevel stays MaxLevel and highestLevel stays 0, so
                // the trimming below runs only if no levels exist, and then the loop has no
                // iterations.
                if( lowestLevel > dependency.Level )
                {
                    lowestLevel = (int)dependency.Level;
                }
                if( highestLevel < dependency.Level )
                {
                    highestLevel = (int)dependency.Level;
                }
                this.RemoveDataSource( dependency, (int)dependency.Level );
            }
            if( lowestLevel < 1 )
            {
                lowestLevel = 1;
            }
            // For example, with levels 1 to 3 and sources removed from levels 2 and 3: j runs
            // 2..3, so level 3 is popped if empty, then level 2 if it is now the top and empty. A
            // top level that still holds sources stops nothing but is simply checked again.
            if( highestLevel == this.MaxLevel )
            {
                for( var j = lowestLevel; j <= highestLevel; j++ )
                {
                    if( this.collector[this.collector.Count - 1].Value.Count == 0 )
                    {
                        this.RemoveLevel( );
                    }
                }
            }
        }

        /// <summary>
        /// Only dependencies that already have an entry are considered.
        /// </summary>
        internal void RemoveFailColumn( IEnumerable<Dependency> deps )
        {
            foreach( var dependency in deps )
            {
                if( !this.failColumn.ContainsKey( dependency ) )
                {
                    continue;
                }
                // The keys are copied first, because removing from the dictionary while
                // enumerating its own Keys would throw.
                var list = new List<Dependency>( );
                list.AddRange( this.failColumn.Keys );
                foreach( var dependancy in list )
                {
                    // A key matches when it is equal by comparer and its Level is the same as the
                    // dependency's or one deeper.
                    if( this.comparer.Equals( dependancy, dependency ) && ( dependancy.Level == dependency.Level || dependancy.Level == dependency.Level + 1L ) )
                    {
                        this.failColumn.Remove( dependency );
                    }
                }
            }
        }

        internal void RemoveLevel( ) => this.RemoveLevel( this.MaxLevel );

        /// <summary>
        /// Removes the given level and every deeper one. For example, with 4 levels, RemoveLevel(2)
        /// loops for i = 4, 3, 2 and leaves only level 1. Levels out of range are ignored.
        /// </summary>
        internal void RemoveLevel( int level )
        {
            if( level > 0 && level <= this.collector.Count )
            {
                for( int i = this.collector.Count; i >= level; i-- )
                {
                    this.collector.RemoveAt( this.collector.Count - 1 );
                }
            }
        }

        /// <summary>
        /// Only positive levels are pushed. A value of 0 or less changes neither the stack nor
        /// UseAllLevel.
        /// </summary>
        internal void SetMinUseLevel( int level )
        {
            if( level > 0 )
            {
                this.UseAllLevel = false;
                this.minLevel.Add( level );
            }
        }

        /// <summary>
        /// With two or more bounds, the second-from-top one is pushed again: [2,5] becomes [2,5,2].
        /// Otherwise the top minus count is pushed: [5] with count 2 gives [5,3]. An empty stack
        /// gives 0-count, which SetMinUseLevel ignores when count is positive.
        /// </summary>
        internal void UpMinUseLevel( int count )
        {
            if( this.minLevel.Count >= 2 )
            {
                this.SetMinUseLevel( this.minLevel[ this.minLevel.Count - 2 ] );
            }
            else
            {
                this.SetMinUseLevel( this.MinUseLevel - count );
            }
        }

        /// <summary>
        /// Each accepted column becomes a new ColumnDependency built by dbInfo from the reference.
        /// </summary>
        private void AddColumn( Dependency dependency, ObjectRef column )
        {
            if( this.ValidAddColumn( dependency, column ) )
            {
                dependency.Columns.Add( this.dbInfo.CreateColumnDependency( column ) );
            }
        }

        /// <summary>
        /// A column already present by ColumnDependency.Equals is not added again. An out-of-range
        /// position or a null list adds nothing.
        /// </summary>
        private void AddIgnoreColumn( int position, ColumnDependency column )
        {
            if( position < this.ignoreColumnsList.Count )
            {
                var ignoreColumnList = this.ignoreColumnsList[ position ].Value;
                if( ignoreColumnList != null )
                {
                    foreach( var tempColumn in ignoreColumnList )
                    {
                        if( tempColumn.Equals( column ) )
                        {
                            return;
                        }
                    }
                    ignoreColumnList.Add( column );
                }
            }
        }

        /// <summary>
        /// Alias matching needs a one-part qualifier: for example, t.x matches a source with alias
        /// t, but dbo.t.x does not, because a schema is given.
        /// </summary>
        private static bool AllowColumnByAlias( Dependency dep, ObjectRef column ) => dep.Aliases.Count > 0 && column.ObjectName != string.Empty && column.ServerName == string.Empty && column.DatabaseName == string.Empty && column.InternalSchemaName == string.Empty && dep.HaveAlias( column.ObjectName );

        private static bool AllowColumnByObject( ObjectRef dep, ObjectRef column )
        {
            column.ConvertToColumn();
            return dep.AllowColumn( column );
        }

        /// <summary>
        /// One candidate gets the column unless the name is listed as failed for it. Several
        /// candidates go first to an exact object-name match and, when that does not decide, to
        /// column existence and level.
        /// </summary>
        private void ArrangeColumnByObject( ObjectRef column, ref List<Dependency> allowedDSByObject )
        {
            var count = allowedDSByObject.Count;
            if( count == 0 )
            {
                return;
            }
            if( count == 1 )
            {
                if( this.IsFailColumn( allowedDSByObject[ 0 ], column.ColumnName ) )
                {
                    return;
                }
                this.AddColumn( allowedDSByObject[ 0 ], column );
            }
            else if( !this.ArrangeColumnPreciselyByObjectName( column, ref allowedDSByObject ) )
            {
                this.ArrangeColumnToSomeDataSourceByObject( column, ref allowedDSByObject );
            }
        }

        /// <summary>
        /// Applies only to a DELETED or INSERTED qualifier with no server, database or schema. With
        /// an empty prefix stack it returns false so normal resolution goes on.
        /// </summary>
        private bool ArrangeColumnByPrefix( ObjectRef column )
        {
            if( this.IsPrefixColumn( column.ObjectName ) && column.ServerName == string.Empty &&
                column.DatabaseName == string.Empty && column.InternalSchemaName == string.Empty )
            {
                var lastColPrefixDataSource = this.GetLastColPrefixDataSource( );
                if( lastColPrefixDataSource != null )
                {
                    this.AddColumn( lastColPrefixDataSource, column );
                    return true;
                }
            }
            return false;
        }

        private bool ArrangeColumnPreciselyByObjectName( ObjectRef column, ref List<Dependency> allowedDSByObject )
        {
            Dependency dependency = null;
            // The column's qualifier is expanded with dbInfo's defaults so that it can be compared
            // with fully named sources.
            var objectRef = this.dbInfo.CreateObjectRefWithDefault( column.ToInternalString( ) );
            foreach( var dependency2 in allowedDSByObject )
            {
                if( objectRef.Equals( dependency2 ) )
                {
                    if( dependency != null )
                    {
                        // A second exact match makes the choice ambiguous; false sends the caller
                        // to the column-existence fallback.
                        return false;
                    }
                    dependency = dependency2;
                }
            }
            if( dependency != null && !this.IsFailColumn( dependency, column.ColumnName ) )
            {
                this.AddColumn( dependency, column );
            }
            // Returns true for a single match even when a failed column kept it from being added,
            // so no fallback runs in that case.
            return dependency != null;
        }

        /// <summary>
        /// For example, if sources A and B both have the alias, A has metadata with the column and
        /// B has none: both remain, list holds only A, and A gets the column. If every candidate is
        /// equal by comparer, the first one is used at once.
        /// </summary>
        private void ArrangeColumnToSomeDataSourceByAlias( ObjectRef column, ref List<Dependency> allowedDSByAlias )
        {
            if( this.EqualDependencies( allowedDSByAlias ) )
            {
                this.AddColumn( allowedDSByAlias[ 0 ], column );
                return;
            }
            var list = new List<Dependency>( );
            var i = 0;
            while( i < allowedDSByAlias.Count )
            {
                var dependency = allowedDSByAlias[ i ];
                if( dependency.ScripterSqlObject != null )
                {
                    // Only candidates with metadata (ScripterSqlObject set) can be ruled out.
                    // Candidates without metadata are kept but never enter list.
                    if( !dependency.ExistsColumn( column.ColumnName ) )
                    {
                        allowedDSByAlias.RemoveAt( i );
                        // No i++ here, because RemoveAt shifted the next candidate into slot i.
                        continue;
                    }
                    list.Add( allowedDSByAlias[ i ] );
                }
                i++;
            }
            if( allowedDSByAlias.Count == 1 )
            {
                this.AddColumn( allowedDSByAlias[ 0 ], column );
            }
            else if( allowedDSByAlias.Count > 1 && list.Count == 1 )
            {
                this.AddColumn( list[ 0 ], column );
            }
        }

        /// <summary>
        /// Candidates without the column are dropped. If several remain, the one with the highest
        /// Level wins, but only if no other survivor shares that Level.
        /// </summary>
        private void ArrangeColumnToSomeDataSourceByObject( ObjectRef column, ref List<Dependency> allowedDSByObject )
        {
            var list = new List<Dependency>( );
            var i = 0;
            while( i < allowedDSByObject.Count )
            {
                if( !allowedDSByObject[ i ].ExistsColumn( column.ColumnName ) )
                {
                    allowedDSByObject.RemoveAt( i );
                    continue;
                }
                list.Add( allowedDSByObject[ i ] );
                i++;
            }
            if( allowedDSByObject.Count == 1 )
            {
                if( !this.IsFailColumn( allowedDSByObject[ 0 ], column.ColumnName ) )
                {
                    this.AddColumn( allowedDSByObject[ 0 ], column );
                }
            }
            else if( allowedDSByObject.Count > 1 )
            {
                if( list.Count == 1 )
                {
                    if( !this.IsFailColumn( list[ 0 ], column.ColumnName ) )
                    {
                        this.AddColumn( list[ 0 ], column );
                    }
                }
                else if( list.Count > 1 )
                {
                    // For example, levels [1,3,2] pick 3 and add the column. Levels [3,1,3] find a
                    // tie at 3 and add nothing. Levels [2,2,3] reset the tie count when 3 is
                    // reached, so the level-3 source gets the column.
                    var dependency = list[ 0 ];
                    var sameLevelCount = 0;
                    i = 1;
                    // This loop ends only through the i >= list.Count check, where the final
                    // choice is made.
                    for( ;; i++ )
                    {
                        if( i >= list.Count )
                        {
                            if( sameLevelCount == 0 && !this.IsFailColumn( dependency, column.ColumnName ) )
                            {
                                this.AddColumn( dependency, column );
                            }
                            break;
                        }
                        var candidate = list[ i ];
                        if( dependency.Level < candidate.Level )
                        {
                            dependency = candidate;
                            sameLevelCount = 0;
                        }
                        else if( dependency.Level == candidate.Level )
                        {
                            sameLevelCount++;
                        }
                    }
                }
            }
        }

        private bool ArrangeStarColumn( ObjectRef column, ref List<Dependency> allowedDSByAlias, ref List<Dependency> allowedDSByObject )
        {
            // Only an unqualified star is handled here. It is added to every distinct candidate
            // without ValidAddColumn, so source metadata is not consulted.
            if( column.ColumnName == "*" && column.ObjectName == string.Empty )
            {
                this.ClearEqualDependencies( ref allowedDSByAlias );
                this.ClearEqualDependencies( ref allowedDSByObject );
                foreach( var dependency in allowedDSByAlias )
                {
                    dependency.Columns.Add( this.dbInfo.CreateColumnDependency( column ) );
                }
                foreach( var dependency2 in allowedDSByObject )
                {
                    dependency2.Columns.Add( this.dbInfo.CreateColumnDependency( column ) );
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps one source per group that is equal by comparer, taking the first one met as the
        /// key.
        /// </summary>
        private void ClearEqualDependencies( ref List<Dependency> dependencies )
        {
            var dictionary = new Dictionary<Dependency, Dependency>( this.comparer );
            foreach( var dependency in dependencies )
            {
                if( !dictionary.ContainsKey( dependency ) )
                {
                    dictionary.Add( dependency, dependency );
                }
            }
            dependencies.Clear( );
            dependencies.AddRange( dictionary.Keys );
        }

        /// <summary>
        /// Each source lands in at most one list: the alias list, or else the object list. Only the
        /// object list is de-duplicated, so the alias list can still show that all matches are
        /// equal.
        /// </summary>
        private void CreateAllowedDataSources( ObjectRef column, IList<Dependency> dataSources, out List<Dependency> allowedDSByAlias, out List<Dependency> allowedDSByObject )
        {
            allowedDSByAlias = new List<Dependency>( );
            allowedDSByObject = new List<Dependency>( );
            if (!column.ColumnName.Equals("*"))
            {
                for (var i = 0; i < dataSources.Count; i++)
                {
                    var dependency = dataSources[i];
                    // Sources named DELETED or INSERTED are replaced in the caller's list by the
                    // current prefix source. Without a prefix source they stay as they are.
                    if (dependency.EqualsBySingleName("DELETED") || dependency.EqualsBySingleName("INSERTED"))
                    {
                        var lastColPrefixDataSource = this.GetLastColPrefixDataSource();
                        if (lastColPrefixDataSource != null)
                        {
                            dataSources.RemoveAt(i);
                            dataSources.Insert(i, lastColPrefixDataSource);
                        }
                    }
                }
            }
            foreach (var dependency in dataSources)
            {
                if (AllowColumnByAlias( dependency, column ) )
                {
                    allowedDSByAlias.Add( dependency );
                }
                else if( AllowColumnByObject( dependency, column ) )
                {
                    allowedDSByObject.Add( dependency );
                }
            }
            this.ClearEqualDependencies( ref allowedDSByObject );
        }

        /// <summary>
        /// An empty list counts as all equal, because the loop never reads deps[0].
        /// </summary>
        private bool EqualDependencies( IList<Dependency> deps )
        {
            foreach( var dependency in deps )
            {
                if( !this.comparer.Equals( deps[ 0 ], dependency ) )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// BinarySearch is only correct because columnMethods was sorted with this same comparer.
        /// </summary>
        private bool FindColumnMethod( string name ) => this.columnMethods.BinarySearch( name, this.dbInfo.IdComparator ) >= 0;

        /// <summary>
        /// Returns the first entry equal by comparer, or null when the source has no ignore entry.
        /// </summary>
        private List<ColumnDependency> FindIgnoreColumnsList( Dependency dep )
        {
            foreach( var pair in this.ignoreColumnsList )
            {
                if( this.comparer.Equals( dep, pair.Key ) )
                {
                    return pair.Value;
                }
            }
            return null;
        }

        private List<Dependency> GetDataSourcesAfterLevel( int level ) => this.GetDataSourcesInLevels( level, this.collector.Count );

        /// <summary>
        /// An unqualified star searches only the deepest level. Otherwise, when a minimum level is
        /// pushed, the search covers that level and every deeper one: with 4 levels and a top bound
        /// of 2, levels 4, 3 and 2. With no bound, all levels are searched.
        /// </summary>
        private List<Dependency> GetDataSourcesForArrangeColumn( ObjectRef column )
        {
            List<Dependency> result;
            if( column.ColumnName == "*" && column.ObjectName == string.Empty )
            {
                result = this.GetDataSourcesAfterLevel( this.MaxLevel );
            }
            else if( !this.UseAllLevel && this.minLevel.Count > 0 )
            {
                result = this.GetDataSourcesAfterLevel( this.minLevel[ this.minLevel.Count - 1 ] );
            }
            else
            {
                result = this.GetAllDataSources( );
            }
            return result;
        }

        /// <summary>
        /// Sources come out deepest level first. For example, start 2 and finish 3 read index 2 and
        /// then index 1. Any bound out of range gives an empty list.
        /// </summary>
        private List<Dependency> GetDataSourcesInLevels( int start, int finish )
        {
            var list = new List<Dependency>( );
            if( start > 0 && start <= finish && finish <= this.collector.Count )
            {
                for( var i = finish - 1; i >= start - 1; i-- )
                {
                    list.AddRange( this.collector[ i ].Value );
                }
            }
            return list;
        }

        /// <summary>
        /// Top of the prefix stack, or null when it is empty.
        /// </summary>
        private Dependency GetLastColPrefixDataSource( )
        {
            if( this.colPrefixDataSources.Count > 0 )
            {
                return this.colPrefixDataSources[ this.colPrefixDataSources.Count - 1 ];
            }
            return null;
        }

        /// <summary>
        /// Names of methods of the spatial, hierarchyid and XML types. A dependency with such a
        /// name is treated as a method call on a column rather than as an object.
        /// </summary>
        private void InitialColumnMethods()
        {
            this.columnMethods.Add("AsGml");
            this.columnMethods.Add("AsTextZM");
            this.columnMethods.Add("BufferWithTolerance");
            this.columnMethods.Add("GetAncestor");
            this.columnMethods.Add("GetDescendant");
            this.columnMethods.Add("GetLevel");
            this.columnMethods.Add("InstanceOf");
            this.columnMethods.Add("IsDescendant");
            this.columnMethods.Add("IsNull");
            this.columnMethods.Add("Lat");
            this.columnMethods.Add("Long");
            this.columnMethods.Add("M");
            this.columnMethods.Add("NumRings");
            this.columnMethods.Add("Read");
            this.columnMethods.Add("Reparent");
            this.columnMethods.Add("RingN");
            this.columnMethods.Add("STArea");
            this.columnMethods.Add("STAsBinary");
            this.columnMethods.Add("STAsText");
            this.columnMethods.Add("STBoundary");
            this.columnMethods.Add("STBuffer");
            this.columnMethods.Add("STCentroid");
            this.columnMethods.Add("STContains");
            this.columnMethods.Add("STConvexHull");
            this.columnMethods.Add("STCrosses");
            this.columnMethods.Add("STDifference");
            this.columnMethods.Add("STDimension");
            this.columnMethods.Add("STDisjoint");
            this.columnMethods.Add("STDistance");
            this.columnMethods.Add("STEndpoint");
            this.columnMethods.Add("STEnvelope");
            this.columnMethods.Add("STEquals");
            this.columnMethods.Add("STExteriorRing");
            this.columnMethods.Add("STGeometryN");
            this.columnMethods.Add("STGeometryType");
            this.columnMethods.Add("STInteriorRingN");
            this.columnMethods.Add("STIntersection");
            this.columnMethods.Add("STIntersects");
            this.columnMethods.Add("STIsClosed");
            this.columnMethods.Add("STIsEmpty");
            this.columnMethods.Add("STLength");
            this.columnMethods.Add("STNumGeometries");
            this.columnMethods.Add("STNumPoints");
            this.columnMethods.Add("STPointN");
            this.columnMethods.Add("STSrid");
            this.columnMethods.Add("STStartPoint");
            this.columnMethods.Add("STSymDifference");
            this.columnMethods.Add("STUnion");
            this.columnMethods.Add("ToString");
            this.columnMethods.Add("Write");
            this.columnMethods.Add("Z");
            this.columnMethods.Add("PathName");
            this.columnMethods.Add("query");
            this.columnMethods.Add("value");
            this.columnMethods.Add("exist");
            this.columnMethods.Add("modify");
            this.columnMethods.Add("nodes");
            // Both lists are sorted because FindColumnMethod and IsTypeWithStatMethod look names
            // up with BinarySearch under IdComparator.
            this.columnMethods.Sort(this.dbInfo.IdComparator);
            this.typesStaticMethods.Add("hierarchyid");
            this.typesStaticMethods.Add("geometry");
            this.typesStaticMethods.Add("geography");
            this.typesStaticMethods.Sort(this.dbInfo.IdComparator);
        }

        /// <summary>
        /// Star and the identity and rowguid column names are accepted for any source by
        /// ValidAddColumn.
        /// </summary>
        private void InitialSpecificColumns()
        {
            this.specificColumns.Add("*");
            this.specificColumns.Add("IDENTITYCOL");
            this.specificColumns.Add("$IDENTITY");
            this.specificColumns.Add("ROWGUIDCOL");
            this.specificColumns.Add("$ROWGUID");
            this.specificColumns.Sort(this.dbInfo.IdComparator);
        }

        /// <summary>
        /// False when the source has no ignore entry; otherwise it matches by
        /// ColumnDependency.Equals.
        /// </summary>
        private bool IsColumnIgnored( Dependency dep, ColumnDependency column )
        {
            var list = this.FindIgnoreColumnsList( dep );
            if( list != null )
            {
                foreach( var dependency in list )
                {
                    if( dependency.Equals( column ) )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool IsPrefixColumn( string tableName ) => this.dbInfo.IdComparator.CompareString( tableName, "DELETED" ) || this.dbInfo.IdComparator.CompareString( tableName, "INSERTED" );

        /// <summary>
        /// The level is a zero-based index here. Missing levels are appended until the index
        /// exists, and a negative index or null dependency is ignored.
        /// </summary>
        private void PrivateAddDataSource( int level, Dependency dependency )
        {
            if( dependency != null && level >= 0 )
            {
                while( level > this.collector.Count - 1 )
                {
                    this.AddLevel( );
                }
                this.collector[ level ].Value.Add( dependency );
            }
        }

        private void RemoveDataSource( Dependency dep, int level )
        {
            if( level > 0 && level <= this.collector.Count )
            {
                // List.Remove uses Dependency's own equality, not this.comparer, and removes only
                // the first match.
                this.collector[ level - 1 ].Value.Remove( dep );
            }
        }

        private void RemoveIgnoredColumnsFromList( Dependency dependency )
        {
            var i = 0;
            // The index moves on only when a column is kept, because RemoveAt shifts the next
            // column into the same slot.
            while( i < dependency.Columns.Count )
            {
                if( this.IsColumnIgnored( dependency, dependency.Columns[ i ] ) )
                {
                    dependency.Columns.RemoveAt( i );
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Special names always pass. Any other name passes when the source has no metadata to
        /// check against, or when its metadata has the column.
        /// </summary>
        private bool ValidAddColumn( Dependency dependency, ObjectRef column )
        {
            if( this.specificColumns.BinarySearch( column.ColumnName, this.dbInfo.IdComparator ) >= 0 )
            {
                return true;
            }
            if( dependency.ScripterSqlObject == null || dependency.ExistsColumn( column.ColumnName ) )
            {
                return true;
            }
            return false;
        }
    }
}
