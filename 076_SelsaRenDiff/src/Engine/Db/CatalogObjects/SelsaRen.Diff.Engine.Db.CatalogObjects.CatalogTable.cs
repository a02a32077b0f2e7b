namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Diff.Engine.Db.Scripting;
    using SelsaRen.Diff.Engine.Xml;
    using SelsaRen.Diff.Engine.Comments;
    using SelsaRen.Diff.Engine.Db;
    using SelsaRen.Diff.Engine.Helper;

    #endregion Using Directives


    /// <summary>
    /// Table catalog object
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        #region DelegateAdditonalDiffCheck

        private readonly DelegateAdditionalDiffCheck checkBoundObject;
        private readonly DelegateAdditionalDiffCheck checkColumnConstraint;
        private readonly DelegateAdditionalDiffCheck checkDefaultConstraint;
        private readonly DelegateAdditionalDiffCheck checkIndexedConstraint;

        private readonly DelegateAdditionalDiffCheck checkReference;

        #endregion DelegateAdditonalDiffCheck

        internal readonly List<SqlSubObject> createdSqlConstraints = new List<SqlSubObject>();
        internal readonly List<SqlSubObject> droppedSqlConstraints = new List<SqlSubObject>();

        public CatalogTable(SqlTable obj1, SqlTable obj2, CoreProject currentProject)
            : base(obj1, obj2, SqlObjClass.SQL_TABLE, currentProject)
        {
            MatchedColumns = new Hashtable();
            MatchedUniques = new Hashtable();
            MatchedForeignKeys = new Hashtable();
            MatchedReferences = new Hashtable();
            MatchedChecks = new Hashtable();
            MatchedDefaults = new Hashtable();
            MatchedBoundRules = new Hashtable();
            MatchedBoundDefaults = new Hashtable();
            MatchedXmlIndexes = new Hashtable();
            MatchedStatistics = new Hashtable();
            MatchedExProperties = new Hashtable();

            checkIndexedConstraint = CheckIndexedConstraint;
            checkColumnConstraint = CheckColumnConstraint;
            checkDefaultConstraint = CheckDefaultConstraint;
            checkReference = CheckReference;
            checkBoundObject = CheckBoundObject;

            ClearBrokenDefaults(obj1);
            ClearBrokenDefaults(obj2);
        }

        public delegate void DelegateAdditionalColumnsMapping(object obj1, object obj2, CatalogTable table);

        public delegate void DelegateAdditionalTableProcessing(CatalogTable catalogTable);

        public DelegateAdditionalColumnsMapping AdditionalColumnsMapping { get; set; }

        public DelegateAdditionalTableProcessing AdditionalTableProcessing { get; set; }

        /// <summary>
        /// Flag that indicates if table is affected by added "NOT NULL" column which is without default.
        /// </summary>
        private bool AddedNotNullWithoutDefault
        {
            get
            {
                foreach (MatchedColumns column in MatchedColumns.Values)
                {
                    if (column.InSourceOnly && column.ColumnSource != null &&
                        !column.ColumnSource.IsIdentity && !column.ColumnSource.IsTimestamp &&
                        !column.ColumnSource.IsComputed && !column.ColumnSource.IsNullable &&
                        column.ColumnSource.DefaultConstraint == null && column.ColumnSource.DefaultId <= 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool? canAlterIfHasComputedColumns1;

        private bool? canAlterIfHasComputedColumns2;

        /// <summary>
        /// Indicating can alter table if has computed columns. False if have computed columns and can't alter the table.
        /// </summary>
        private bool CanAlterIfHasComputedColumns
        {
            get
            {
                // The result is cached per sync direction, because the destination side (and so
                // the computed-column map) swaps with Master2Target; the setter writes the slot
                // for the current direction.
                bool? toReturn = CurrentProject.Master2Target ? canAlterIfHasComputedColumns2 : canAlterIfHasComputedColumns1;
                if (!toReturn.HasValue)
                {
                    Dictionary<string, Dictionary<string, SqlColumn>> computedColumnsMap =
                        GetComputedColumnsMap(TableDestination);

                    // Any altered destination column that appears in some computed column's
                    // dependency map blocks an in-place alter, since SQL Server will not alter a
                    // column a computed column references.
                    foreach (MatchedColumns column in MatchedColumns.Values)
                    {
                        if (TypeOfChange.Alter == column.TypeOfChanging)
                            foreach (KeyValuePair<string, Dictionary<string, SqlColumn>> mapEntry in
                                     computedColumnsMap)
                                if (mapEntry.Value.ContainsKey(column.ColumnDestination.Name))
                                {
                                    MatchedColumns dependantColumn = null;
                                    foreach (MatchedColumns c in MatchedColumns.Values)
                                    {
                                        if (c.InDestination &&
                                            string.Compare(mapEntry.Key, c.ColumnDestination.Name,
                                                StringComparison.Ordinal) == 0)
                                        {
                                            dependantColumn = c;
                                            break;
                                        }
                                    }
                                    if (dependantColumn != null)
                                    {
                                        // A dependent computed column that is being dropped no
                                        // longer holds the reference, so this map entry is skipped
                                        // and the scan goes on.
                                        if ((dependantColumn.TypeOfChanging & TypeOfChange.Drop) ==
                                            TypeOfChange.Drop)
                                            continue;

                                        CanAlterIfHasComputedColumns = false;
                                        return false;
                                    }

                                    // When the computed column named by the map key is not among
                                    // the matched columns, the dependency is still treated as
                                    // blocking.
                                    CanAlterIfHasComputedColumns = false;
                                    return false;
                                }
                    }
                    CanAlterIfHasComputedColumns = true;
                    return true;
                }
                //otherwise return previously computed value

                return toReturn.Value;
            }
            set
            {
                if (CurrentProject.Master2Target)
                    canAlterIfHasComputedColumns2 = value;
                else
                    canAlterIfHasComputedColumns1 = value;
            }
        }

        /// <summary>
        /// Indicating if column rename operation is OK. False if dependent objects use a column, filestream columns have to be recreated or the destination table is memory optimized
        /// </summary>
        private bool CanUseRename
        {
            get
            {
                // A dependent object that uses a column of this table may reference it by name, so
                // renaming it in place could break that object.
                if (DependentActions.List.Count > 0)
                    foreach (ScriptAction action in DependentActions.List.Values)
                    {
                        if (action.ActionType == ScriptActionType.Use &&
                            action.SubObject.ObjectClassName == @"Column") return false;
                    }

                if (NeedRecreateFilestreamColumns)
                {
                    return false;
                }

                if (InDestination)
                {
                    Sql2014Table table = DestinationObject as Sql2014Table;

                    if (table != null && table.IsMemoryOptimized)
                    {
                        return false;
                    }
                }

                return true;
            }
        }


        public bool ColumnOrderChanged
        {
            get
            {
                // Builds the order the destination would have after an in-place alter: surviving
                // destination columns kept in their ColumnId order (under their source names when
                // unchanged or renamed), then newly created columns appended in source ColumnId
                // order. For example, destination (A=1, B=2) with B dropped and source column C
                // created gives "A, C"; if the source order list is "C, A" the order has changed.
                StringBuilder newColumnOrder = new StringBuilder("");
                SortedList columnList = new SortedList();

                foreach (MatchedColumns column in MatchedColumns.Values)
                {
                    if (!column.InDestination) continue;
                    // Columns that are unchanged or renamed use the source name so the string can
                    // be compared with the source order list.
                    if (SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.None) &&
                        !columnList.ContainsKey(column.ColumnDestination.ColumnId) && column.InSource)
                        columnList.Add(column.ColumnDestination.ColumnId, column.ColumnSource.Name);
                    else
                    {
                        if ((SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Rename) ||
                             SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.RenameTwice)) &&
                            !columnList.ContainsKey(column.ColumnDestination.ColumnId) && column.InSource)
                            columnList.Add(column.ColumnDestination.ColumnId, column.ColumnSource.Name);
                        else if (!SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Drop) &&
                                 !SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Create) &&
                                 !columnList.ContainsKey(column.ColumnDestination.ColumnId))
                            columnList.Add(column.ColumnDestination.ColumnId, column.ColumnDestination.Name);
                    }
                }
                foreach (int key in columnList.Keys)
                {
                    if (newColumnOrder.Length > 0)
                        newColumnOrder.Append(@", ");
                    newColumnOrder.Append(columnList[key] as string);
                }
                // The SortedList is reused for the created columns, so clearing it keeps them
                // apart from the surviving columns and they always come last, as ALTER TABLE ADD
                // places them.
                columnList.Clear();

                foreach (MatchedColumns column in MatchedColumns.Values)
                {
                    if (SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Create) && column.InSource)
                        columnList.Add(column.ColumnSource.ColumnId, column.ColumnSource.Name);
                }

                foreach (int key in columnList.Keys)
                {
                    if (newColumnOrder.Length > 0)
                        newColumnOrder.Append(@", ");
                    newColumnOrder.Append(columnList[key] as string);
                }

                // Plain ordinal string comparison, so a difference in name case also counts as an
                // order change.
                if ((SourceObject as SqlTable).ColumnOrderList != newColumnOrder.ToString())
                    return true;
                return false;
            }
        }

        public bool ColumnsMatchedByDefault { get; set; }

        /// <summary>
        /// Destination table columns count (excluding dropped and computed)
        /// </summary>
        private int DataColumnCount
        {
            // Counts the destination columns that would still hold data; a result below 1 forces a
            // full recreate in NeedFullRecreate, since a table cannot be left with no data
            // columns.
            get
            {
                if (MatchedColumns == null) return 0;
                SqlTable table = DestinationObject as SqlTable;

                if (table == null)
                {
                    return 0;
                }

                int count = table.Columns.Count;
                foreach (MatchedColumns column in MatchedColumns.Values)
                    if (SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Drop) ||
                        (column.InDestination && column.ColumnDestination.IsComputed))
                        count--;
                return count;
            }
        }

        public bool DiffBoundDefaults
        {
            get { return Diff.Get(DiffCode.BoundDefaults); }
        }

        public bool DiffBoundRules
        {
            get { return Diff.Get(DiffCode.BoundRules); }
        }

        public bool DiffChecks
        {
            get { return Diff.Get(DiffCode.CheckConstraints); }
        }

        private bool DiffColumns
        {
            get { return Diff.Get(DiffCode.Columns); }
        }


        public bool DiffDefaults
        {
            get { return Diff.Get(DiffCode.DefaultConstraints); }
        }

        private bool DiffExternalTable
        {
            get { return Diff.Get(DiffCode.ExternalTable); }
        }

        private bool DiffFilegroups
        {
            get { return Diff.Get(DiffCode.DataSpace); }
        }

        public bool DiffForeignKeys
        {
            get { return Diff.Get(DiffCode.ForeignKeys); }
        }

        public bool DiffFulltextIndexes
        {
            get { return Diff.Get(DiffCode.FulltextIndex); }
        }

        private bool DiffIdentities
        {
            get { return Diff.Get(DiffCode.Identities); }
        }

        public bool DiffIndexes
        {
            get { return Diff.Get(DiffCode.Indexes); }
        }

        /// <summary>
        /// True if difference in filegroup clause of this table is the only one
        /// </summary>
        private bool DiffJustInFileGroupStatement
        {
            get
            {
                IScriptFormatProvider formatter = Table1.Formater;
                // When filegroups are ignored, any filegroup difference counts as a statement-only
                // difference.
                if (formatter.Options.IgnoreFileGroups) return true;

                Sql2008Table t1 = obj1 as Sql2008Table;
                Sql2008Table t2 = obj2 as Sql2008Table;

                // From Sql2008R2 on, a FILESTREAM filegroup present on one side only, or named
                // differently, means more than the filegroup clause differs.
                if (formatter.Options.ScriptCompatibility >= ServerVersion.Sql2008R2 && t1 != null && t2 != null)
                {
                    if (t1.FileStreamGroup != null && t2.FileStreamGroup == null ||
                        t1.FileStreamGroup == null && t2.FileStreamGroup != null) return false;

                    if ((t1.FileStreamGroup != null && t2.FileStreamGroup != null) &&
                        formatter.CompareStrings(t1.FileStreamGroup.Name, t2.FileStreamGroup.Name,
                            formatter.Options.IgnoreCaseInNames) != 0) return false;
                }

                // True only when the data filegroup clause differs and the image (text/image)
                // filegroup clause is the same.
                return formatter.CompareStrings(Table1.FileGroupStatement, Table2.FileGroupStatement,
                    formatter.Options.IgnoreCaseInNames) != 0 &&
                       formatter.CompareStrings(Table1.FileGroupImageStatement, Table2.FileGroupImageStatement,
                           formatter.Options.IgnoreCaseInNames) == 0;
            }
        }

        private bool DiffMemoryOptimizedTable
        {
            get { return Diff.Get(DiffCode.MemoryOptimizedTable); }
        }

        public bool DiffPrimaryKeys
        {
            get { return Diff.Get(DiffCode.PrimaryKey); }
        }

        public bool DiffStatistics
        {
            get { return Diff.Get(DiffCode.Statistics); }
        }

        public bool DiffUniques
        {
            get { return Diff.Get(DiffCode.Unique); }
        }

        /// <summary>
        /// Flag that indicates if difference between source object and destination object is in columns declared as xml column set
        /// </summary>
        private bool DiffXmlColumnSet
        {
            get
            {
                // Column sets only exist from Sql2008R2, so at a lower synchronize level no
                // difference is reported.
                if (CurrentProject.SynchronizeCompatibilityLevel < ServerVersion.Sql2008R2) return false;
                foreach (var column in MatchedColumns.Values.Cast<MatchedColumns>().Where(column => column.InBoth))
                {
                    var col1 = column.ColumnSource as Sql2008Column;
                    var col2 = column.ColumnDestination as Sql2008Column;

                    if (col1 != null && col2 != null && col1.IsColumnSet != col2.IsColumnSet)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool DiffXmlIndexes
        {
            get { return Diff.Get(DiffCode.XMLIndexes); }
        }

        private bool DiffXmlSchemasInColumns
        {
            get
            {
                // Typed XML schema collections only exist from Sql2005, so at a lower synchronize
                // level no difference is reported.
                if (CurrentProject.SynchronizeCompatibilityLevel < ServerVersion.Sql2005) return false;
                foreach (var column in MatchedColumns.Values.Cast<MatchedColumns>().Where(column => column.InBoth))
                {
                    var col1 = column.ColumnSource as Sql2005Column;
                    var col2 = column.ColumnDestination as Sql2005Column;

                    if (col1 != null && col2 != null && col1.XmlCollectionName != col2.XmlCollectionName)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Indicates that the table has to be full recreated since a column within the table requires a recreate of the
        /// entire table
        /// </summary>
        private bool HasColumnsToRecreate
        {
            get
            {
                foreach (MatchedColumns column in MatchedColumns.Values)
                {
                    // A column marked both Drop and Create that is not computed must be rebuilt,
                    // and that forces a rebuild of the whole table.
                    if (SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Drop) &&
                        SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Create) &&
                        !SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Computed))
                        return true;
                    // On a Sql2000-or-earlier destination, altering an image, text, ntext or type
                    // 189 column forces a table rebuild.
                    if (CurrentProject.DestinationDatabase.ServerVersion <=
                        (int)SelsaRen.Common.Scripting.ServerVersion.Sql2000
                        && SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Alter) &&
                        (column.ColumnDestination.NativeTypeId == SqlHelper.ncolumnType.Image ||
                         column.ColumnDestination.NativeTypeId == SqlHelper.ncolumnType.Text ||
                         column.ColumnDestination.NativeTypeId == SqlHelper.ncolumnType.nText ||
                         column.ColumnDestination.NativeTypeId == 189))
                        return true;
                }
                return false;
            }
        }

        public bool HasComputedColumnsToCreate
        {
            get
            {
                foreach (MatchedColumns column in MatchedColumns.Values)
                    if (column.InSource && SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Computed) &&
                        SqlHelper.CheckBit(column.TypeOfChanging, TypeOfChange.Create))
                        return true;
                return false;
            }
        }

        public CatalogTable HistoryTable { get; set; }

        public bool IsDestinationTableExternal
        {
            get
            {
                if (CurrentProject.ComparisonCompatibilityLevel < ServerVersion.Sql2016)
                {
                    return false;
                }
                var table = DestinationObject as Sql2016Table;
                if (table == null)
                {
                    return false;
                }
                return table.IsExternal ||
                    table.IsRemoteDataArchiveEnabled;
            }
        }

        internal bool IsEdge
        {
            get
            {
                if (DestinationObject != null)
                {
                    Sql2017Table sql2017Table = DestinationObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsEdge)
                    {
                        return true;
                    }
                }

                if (SourceObject != null)
                {
                    Sql2017Table sql2017Table = SourceObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsEdge)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        internal bool IsGraphTable
        {
            get
            {
                if (DestinationObject != null)
                {
                    Sql2017Table sql2017Table = DestinationObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsGraphTable)
                    {
                        return true;
                    }
                }

                if (SourceObject != null)
                {
                    Sql2017Table sql2017Table = SourceObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsGraphTable)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        internal bool IsMemoryOptimizied
        {
            get
            {
                if (DestinationObject != null)
                {
                    Sql2014Table sql2014Table = DestinationObject as Sql2014Table;
                    if (null != sql2014Table && sql2014Table.IsMemoryOptimized)
                    {
                        return true;
                    }
                }

                if (SourceObject != null)
                {
                    Sql2014Table sql2014Table = SourceObject as Sql2014Table;
                    if (null != sql2014Table && sql2014Table.IsMemoryOptimized)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        internal bool IsNode
        {
            get
            {
                if (DestinationObject != null)
                {
                    Sql2017Table sql2017Table = DestinationObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsNode)
                    {
                        return true;
                    }
                }

                if (SourceObject != null)
                {
                    Sql2017Table sql2017Table = SourceObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsNode)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public Hashtable MatchedBoundDefaults { get; }

        public Hashtable MatchedBoundRules { get; }

        public Hashtable MatchedChecks { get; }

        public Hashtable MatchedColumns { get; }

        public Hashtable MatchedDefaults { get; }

        public Hashtable MatchedExProperties { get; }

        public Hashtable MatchedForeignKeys { get; }

        public Hashtable MatchedReferences { get; }

        public Hashtable MatchedStatistics { get; }

        public Hashtable MatchedUniques { get; }

        public Hashtable MatchedXmlIndexes { get; }

        public bool NeedFullRecreate
        {
            get
            {
                // A table on one side only has no in-place path.
                if (!InBoth)
                    return true;

                // A filegroup difference can only be handled in place when it lies just in the
                // data filegroup clause, the source has a primary key and the destination has
                // none; every other filegroup difference forces a rebuild.
                if (DiffFilegroups && (!DiffJustInFileGroupStatement || TableSource.PrimaryKey == null ||
                                       TableDestination.PrimaryKey != null))
                    return true;
                if (DiffAnsi) return true;
                if (DataColumnCount < 1) return true;
                if (HasColumnsToRecreate) return true;
                // Identity differences force a rebuild only when Table1 has an identity column.
                if (DiffIdentities && Table1.IdentityColumn != null)
                    return true;
                // A column order change forces a rebuild only if system versioning also differs or
                // column order is not ignored.
                if (ColumnOrderChanged && DiffColumns &&
                    (Diff.Get(DiffCode.SystemVersioning) || !CurrentProject.Options.IgnoreColumnOrders)) return true;
                if (DiffColumns && Different && TableSource.HasComputedColumns && TableDestination.HasComputedColumns &&
                    !CanAlterIfHasComputedColumns) return true;
                if (DiffXmlSchemasInColumns) return true;
                if (DiffXmlColumnSet) return true;
                // Adding a NOT NULL column with no default fails on a table with rows, so a
                // rebuild is forced when the data sources are treated as not empty.
                if (AddedNotNullWithoutDefault && CurrentProject.Options.ProcessDatasourcesAsNotEmpty) return true;
                if (NeedRecreateFilestreamColumns)
                {
                    return true;
                }

                if (BoundDefaultNotNullColumnIsAdded())
                {
                    return true;
                }

                if (DiffMemoryOptimizedTable)
                {
                    return true;
                }

                // Primary key differences force a rebuild when the script compatibility value is
                // -110.
                if (DiffPrimaryKeys && (int)TableSource.Formater.Options.ScriptCompatibility == -110)

                {
                    return true;
                }

                if (CurrentProject.Options.UseDropCreateInsteadOfAlterTables)
                {
                    return true;
                }

                if (DiffExternalTable)
                {
                    return true;
                }

                // A memory-optimized destination is always rebuilt rather than altered.
                Sql2014Table destinationTable = TableDestination as Sql2014Table;

                if (null != destinationTable && destinationTable.IsMemoryOptimized)
                {
                    return true;
                }

                IScriptFormatProvider formatter = TableSource.Formater;
                if (formatter.Options.ScriptCompatibility >= ServerVersion.Sql2016)
                {
                    Sql2016Table sourceTable = Table1 as Sql2016Table;
                    Sql2016Table destinationTable2 = Table2 as Sql2016Table;

                    // From Sql2016 script compatibility on, an external table on either side, or a
                    // Stretch Database difference, forces a rebuild.
                    if ((sourceTable != null && sourceTable.IsExternal) ||
                        (destinationTable2 != null && destinationTable2.IsExternal))
                    {
                        return true;
                    }

                    if (Diff.Get(DiffCode.StretchDatabase))
                    {
                        return true;
                    }
                }


                return false;
            }
        }

        private bool NeedIdentityInsert
        {
            get
            {
                foreach (MatchedColumns column in MatchedColumns.Values)
                    if (column.InBoth && column.ColumnSource.IsIdentity) return true;
                return false;
            }
        }

        private bool NeedIdentityInsertForDestination
        {
            get
            {
                foreach (MatchedColumns column in MatchedColumns.Values)
                    if (column.InBoth && column.ColumnDestination.IsIdentity) return true;
                return false;
            }
        }

        /// <summary>
        /// Flag that indicates if difference between source object and destination object is crucial and will lead into table recreation
        /// </summary>
        private bool NeedRecreateFilestreamColumns
        {
            get
            {
                if (CurrentProject.SynchronizeCompatibilityLevel < ServerVersion.Sql2008R2) return false;
                foreach (var column in MatchedColumns.Values.Cast<MatchedColumns>().Where(column => column.InBoth))
                {
                    var col1 = column.ColumnSource as Sql2008Column;
                    var col2 = column.ColumnDestination as Sql2008Column;

                    if (col1 != null && col2 != null && !ComparisonHelper.IsColumnsEqual(col1, col2, this))
                    {
                        if (col1.IsFilestream || col2.IsFilestream)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        public SqlTable Table1
        {
            get { return SqlObject1 as SqlTable; }
        }

        public SqlTable Table2
        {
            get { return SqlObject2 as SqlTable; }
        }

        public SqlTable TableDestination
        {
            get { return SqlObjectDestination as SqlTable; }
        }

        public SqlTable TableSource
        {
            get { return SqlObjectSource as SqlTable; }
        }

        public override void BuildSyncScript(StreamWriter script)
        {
            string tablePart;
            SyncScriptTable(script, out tablePart);
            script.Write(tablePart);
            script.Flush();
        }

        public override bool Compare()
        {
            // Columns are matched again on every compare, so matches from an earlier run do not
            // linger.
            FreeMatchedColumns();
            MatchColumns();

            if (!base.Compare()) return false;

            Compared = true;
            different = false;

            if (ObjectClass == SqlObjClass.SQL_TABLE)
            {
                Sql2016Table srcTable = InSource
                    ? SourceObject as Sql2016Table
                    : null;

                Sql2016Table destTable = InDestination
                    ? DestinationObject as Sql2016Table
                    : null;

                if (srcTable != null && srcTable.HistoryTable != null ||
                    destTable != null && destTable.HistoryTable != null)
                {
                    // A history table on either side gets its own CatalogTable so it can be
                    // compared and synchronized along with this one.
                    HistoryTable = new CatalogTable(
                        srcTable == null ? null : srcTable.HistoryTable,
                        destTable == null ? null : destTable.HistoryTable,
                        CurrentProject);
                }
            }

            if (InBoth)
            {
                if (Diff.Get(DiffCode.Columns))
                {
                    int similarCount = 0;
                    foreach (MatchedColumns cc in MatchedColumns.Values)
                        if (cc.SimilarColumns)
                            similarCount++;
                    // When every matched column is similar and column order is ignored, the only
                    // remaining column difference is order, so it is cleared.
                    if (similarCount == MatchedColumns.Count && CurrentProject.Options.IgnoreColumnOrders)
                        Diff.Set(DiffCode.Columns, false);
                }

                if (HistoryTable != null)
                {
                    // The history table is compared only when the table is on both sides; for
                    // one-sided tables it is created without a compare.
                    HistoryTable.Compare();
                }

                // Different is only set for tables present on both sides; otherwise it stays
                // false.
                different = Diff.HasDifferences;
            }

            return true;
        }

        public bool Synchronize(out string before, out string after, out string fkPart)
        {
            before = @"";
            after = @"";
            fkPart = @"";

            WarningDetector.DetectWarnings(this);
            if (Different && !EnforceDrop && !EnforceCreate)
            {
                // Mapped owners apply only while the sync script is built; finally resets the flag
                // even if scripting throws.
                CurrentProject.Options.UseMappedOwners = true;
                try
                {
                    if (NeedFullRecreate)
                    {
                        FullRecreateTable(out before, out after, out fkPart, true);
                    }
                    else
                    {
                        // Members are matched only on the in-place path, since a full recreate
                        // scripts the whole table.
                        MatchMembers();
                        SyncLightCase(out before, out after, out fkPart);
                    }
                }
                finally
                {
                    CurrentProject.Options.UseMappedOwners = false;
                }
            }
            else if (InDestinationOnly)
            {
                // A table that exists only in the destination is dropped, so a data-loss warning
                // is raised first.
                CurrentProject.Warnings.Add(WarningType.TableDataLoss, TableDestination.Name,
                    TableDestination);
                ScriptDrop(TableDestination, out before);
            }
            else if (InSourceOnly)
                TableSource.ScriptCreate(out after, out fkPart);
            else if (EnforceDrop && EnforceCreate)
            {
                // An enforced drop and create rebuilds the table without the data flag used in the
                // Different branch, and warns of data loss.
                CurrentProject.Warnings.Add(WarningType.TableDataLoss, TableDestination.Name,
                    TableDestination);
                if (EnforceCreate)
                {
                    CurrentProject.Options.UseMappedOwners = true;
                }

                try
                {
                    FullRecreateTable(out before, out after, out fkPart, false);
                }
                finally
                {
                    CurrentProject.Options.UseMappedOwners = false;
                }
            }

            return true;
        }
    }
}
