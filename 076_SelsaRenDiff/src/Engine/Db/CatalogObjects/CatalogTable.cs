/*
 * Compares a source and a destination SQL table and decides how to synchronize them. The
 * constructor creates empty match tables for each kind of table sub-object and strips default
 * constraints with empty bodies from both tables. The column properties read the MatchedColumns
 * values, whose TypeOfChanging flags say how each column changes. They feed NeedFullRecreate,
 * which runs a fixed sequence of checks and returns true at the first one that calls for dropping
 * and recreating the table instead of altering it. ProduceWarningForFullRecreating records why
 * such a rebuild may lose data or reorder columns, and SyncScriptTable writes the generated script
 * to a stream.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Comments;
using DiffCode = SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode;
using IColumn = SelsaRen.Common.Scripting.IColumn;


namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    // This class is used for diffing one Catalog table to another

    /// <summary>
    /// Catalog object representing table
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        #region Fields
        /// <summary>
        /// Values are MatchedColumns entries, each holding a source column, a destination column or
        /// both, plus TypeOfChanging flags; every column property in this class iterates over these
        /// values.
        /// </summary>
        private readonly Hashtable matchedColumns;
        private bool columnsMatchedByDefault;
        private readonly Hashtable matchedUniques;
        private readonly Hashtable matchedForeignKeys;
        private readonly Hashtable matchedReferences;
        private readonly Hashtable matchedChecks;
        private readonly Hashtable matchedDefaults;
        private readonly Hashtable matchedBoundRules;
        private Hashtable matchedBoundDefaults;
        private readonly Hashtable matchedXmlIndexes;
        private readonly Hashtable matchedStatistics;
        private readonly Hashtable matchedExProperties;
         
        /// <summary>
        /// Cached results of CanAlterIfHasComputedColumns, one slot per comparison direction (slot
        /// 2 when Master2Target is set, slot 1 otherwise); null means the value has not been
        /// computed yet for that direction.
        /// </summary>
        private bool? canAlterIfHasComputedColumns1, canAlterIfHasComputedColumns2;

        /// <summary>
        /// Each check method is wrapped in a delegate once in the constructor, so the instance
        /// holds one fixed delegate per kind of additional diff check.
        /// </summary>
        private readonly DelegateAdditionalDiffCheck checkIndexedConstraint;
        private readonly DelegateAdditionalDiffCheck checkColumnConstraint;
        private readonly DelegateAdditionalDiffCheck checkDefaultConstraint;
        private readonly DelegateAdditionalDiffCheck checkReference;
        private readonly DelegateAdditionalDiffCheck checkBoundObject;

        private DelegateAdditionalColumnsMapping additionalColumnsMapping;
        private DelegateAdditionalTableProcessing additionalTableProcessing;
        #endregion
        #region Properties
        #region clone of SqlTable properties
        public Hashtable MatchedColumns
        {
            get { return matchedColumns; }
        }

        public bool ColumnsMatchedByDefault
        {
            get { return columnsMatchedByDefault; }
            set { columnsMatchedByDefault = value; }
        }

        public Hashtable MatchedUniques
        {
            get { return matchedUniques; }
        }

        public Hashtable MatchedForeignKeys
        {
            get { return matchedForeignKeys; }
        }

        public Hashtable MatchedReferences
        {
            get { return matchedReferences; }
        }

        public Hashtable MatchedChecks
        {
            get { return matchedChecks; }
        }

        public Hashtable MatchedDefaults
        {
            get { return matchedDefaults; }
        }

        public Hashtable MatchedBoundRules
        {
            get { return matchedBoundRules; }
        }

        public Hashtable MatchedBoundDefaults
        {
            get { return matchedBoundDefaults; }
        }

        public Hashtable MatchedXmlIndexes
        {
            get { return matchedXmlIndexes; }
        }

        public Hashtable MatchedStatistics
        {
            get { return matchedStatistics; }
        }

        public Hashtable MatchedExProperties
        {
            get { return matchedExProperties; }
        }

        #endregion
        /// <summary>
        /// True only when the comparison level is Sql2016 or higher, the destination object is a
        /// Sql2016Table and that table is marked external; at lower levels the destination type is
        /// not inspected.
        /// </summary>
        public bool IsDestinationTableExternal
        {
            get { return (int)CurrentProject.ComparisonCompatibilityLevel >= (int)ScriptCompatibilityLevel.Sql2016 && DestinationObject is Sql2016Table && ((Sql2016Table)DestinationObject).IsExternal; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// CatalogTable constructor accepting Source and Destination SqlObjects and current project type
        /// </summary>
        /// <param name="obj1">Source SqlObject</param>
        /// <param name="obj2">Destination SqlObject</param>
        /// <param name="currentProject">Project type</param>
        public CatalogTable(SqlTable obj1, SqlTable obj2, CoreProject currentProject) : base(obj1, obj2, SqlObjClass.Table, currentProject)
        {
            // All match tables start empty, so the properties below never see a null table; the
            // column properties then loop over no entries and report no change.
            matchedColumns = new Hashtable();
            matchedUniques = new Hashtable();
            matchedForeignKeys = new Hashtable();
            matchedReferences = new Hashtable();
            matchedChecks = new Hashtable();
            matchedDefaults = new Hashtable();
            matchedBoundRules = new Hashtable();
            matchedBoundDefaults = new Hashtable();
            matchedXmlIndexes = new Hashtable();
            matchedStatistics = new Hashtable();
            matchedExProperties = new Hashtable();

            // Method group conversions: each field refers to the instance method of the same name,
            // bound to this object.
            checkIndexedConstraint = CheckIndexedConstraint;
            checkColumnConstraint = CheckColumnConstraint;
            checkDefaultConstraint = CheckDefaultConstraint;
            checkReference = CheckReference;
            checkBoundObject = CheckBoundObject;

            // Either table may be null, for example when the table exists on one side only;
            // ClearBrokenDefaults ignores a null argument.
            ClearBrokenDefaults(obj1);
            ClearBrokenDefaults(obj2);
        }

        /// <summary>
        /// Removes every default constraint whose Body is null or empty, so such defaults take no
        /// part in matching or scripting. Entries that are not SqlDefaultConstraint are left alone.
        /// </summary>
        private void ClearBrokenDefaults(SqlTable obj)
        {
            if (obj != null)
            {
                List<string> remove = new List<string>();

                // Keys to drop are collected first so that the Defaults collection is not changed
                // while its keys are being enumerated.
                foreach (string key in obj.Defaults.AsIDictionary.Keys)
                {
                    SqlDefaultConstraint defC = obj.Defaults[key] as SqlDefaultConstraint;
                    if (defC != null)
                    {
                        if (string.IsNullOrEmpty(defC.Body))
                            remove.Add(key);
                    }
                }

                // Removal happens only after enumeration has finished; with no broken defaults the
                // list is empty and nothing is removed.
                foreach (string rStr in remove)
                {
                    obj.Defaults.Remove(rStr);
                }
            }
        }

        #endregion

        #region functions

        #region cloned functions of sql table
        /// <summary>
        /// Resolves a sub-object collection from its display name: the base class is asked first,
        /// and its result is used as is whenever it is not null.
        /// </summary>
        internal override SubObjectsCollection GetMembersCollectionByClassName(string name, SqlObject obj)
        {
            SubObjectsCollection result = base.GetMembersCollectionByClassName(name, obj);

            // Fallback for table-specific names; if obj is not a SqlTable or the name matches none
            // of the branches, the method returns null.
            if (result == null)
            {
                SqlTable sqlTable = obj as SqlTable;
                if (sqlTable != null)
                {
                    if (name == "Permission")
                    {
                        result = sqlTable.Permissions;
                    }
                    else if (name == "Index")
                    {
                        result = sqlTable.Indexes;
                    }
                    else if (name == "Unique")
                    {
                        result = sqlTable.Uniques;
                    }
                    else if (name == "Check Constraint")
                    {
                        result = sqlTable.Checks;
                    }
                    else if (name == "Default Constraint")
                    {
                        result = sqlTable.Defaults;
                    }
                    else if (name == "Bound Default")
                    {
                        result = sqlTable.BoundDefaults;
                    }
                    else if (name == "Bound Rule")
                    {
                        result = sqlTable.BoundRules;
                    }
                    else if (name == "Foreign Key")
                    {
                        result = sqlTable.ForeignKeys;
                    }
                    else if (name == "Reference")
                    {
                        result = sqlTable.References;
                    }
                    else if (name == "Extended Property")
                    {
                        result = sqlTable.ExProperties;
                    }
                    else if (name == "Statistics")
                    {
                        result = sqlTable.Statistics;
                    }
                    else if (name == "Primary Key")
                    {
                        result = sqlTable.PrimaryKeys;
                    }
                    else if (name == "Xml Index")
                    {
                        // Xml indexes exist only on Sql2005Table; for an older table type the
                        // result stays null even though the name matched.
                        Sql2005Table sql2005Table = obj as Sql2005Table;
                        if (sql2005Table != null)
                        {
                            result = sql2005Table.XmlIndexes;
                        }
                    }
                }
            }

            return result;
        }

        #endregion

     
      
        /// <summary>
        /// Number of destination columns that still hold stored data after synchronization.
        /// Starting from the destination column count, each match flagged Drop, or whose
        /// destination column is computed, subtracts one. A column that is both dropped and
        /// computed counts once, since the test is an OR. Example: 5 destination columns, one
        /// dropped and one computed, gives 3. NeedFullRecreate treats a result below 1 as a reason
        /// to rebuild.
        /// </summary>
        private int DataColumnCount
        {
            get
            {
                if (MatchedColumns == null)
                    return 0;

                SqlTable destinationTable = DestinationObject as SqlTable;

                if (destinationTable == null)
                    return 0;

                //caclulating real column count
                int dataDestinationColumnCount = destinationTable.Columns.Count;
                
                // Returns 0 when there is no destination table; the null check on MatchedColumns
                // comes first, so a missing match table also gives 0.
                foreach (MatchedColumns mC in MatchedColumns.Values)
                {
                    if (SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Drop) || (mC.InDestination && mC.ColumnDestination.IsComputed))
                        dataDestinationColumnCount--;
                }

                return dataDestinationColumnCount;
            }
        }

        /// <summary>
        /// True as soon as one source column is flagged both Computed and Create;
        /// ProduceWarningForFullRecreating uses it to report a column order change.
        /// </summary>
        public bool HasComputedColumnsToCreate
        {
            get
            {
                foreach (MatchedColumns mC in MatchedColumns.Values)
                {
                    if (mC.InSource && SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Computed) && SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Create))
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Builds the column order the destination would have after an alter and compares it with
        /// the source's ColumnOrderList. Surviving destination columns come first in destination
        /// ColumnId order, then created columns in source ColumnId order. Example: destination
        /// A(1), B(2), C(3, dropped) with D(4) created gives "A, B, D"; a source list of "A, D, B"
        /// makes the result true.
        /// </summary>
        public bool ColumnOrderChanged
        {
            get
            {
                StringBuilder orderStringDest = new StringBuilder("");
                SortedList SortedInOrderCL = new SortedList();
                
                foreach (MatchedColumns mC in MatchedColumns.Values)
                {
                    if (mC.InDestination)
                    {
                        // Unchanged and renamed columns are listed under their source name so that
                        // a rename alone does not count as reordering. Other destination columns
                        // that are neither dropped nor created keep their destination name. The
                        // ContainsKey tests keep the first entry for a ColumnId.
                        if (SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.None) && !SortedInOrderCL.ContainsKey(mC.ColumnDestination.ColumnId) && mC.InSource)
                            SortedInOrderCL.Add(mC.ColumnDestination.ColumnId, mC.ColumnSource.Name);
                        else if ((SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Rename) || SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.RenameTwice)) && !SortedInOrderCL.ContainsKey(mC.ColumnDestination.ColumnId) && mC.InSource)
                            SortedInOrderCL.Add(mC.ColumnDestination.ColumnId, mC.ColumnSource.Name);
                        else if (!SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Drop) && !SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Create) && !SortedInOrderCL.ContainsKey(mC.ColumnDestination.ColumnId))
                            SortedInOrderCL.Add(mC.ColumnDestination.ColumnId, mC.ColumnDestination.Name);
                    }
                }

                foreach (object key in SortedInOrderCL.Keys)
                {
                    if (orderStringDest.Length > 0)
                        orderStringDest.Append(", ");
                    orderStringDest.Append(SortedInOrderCL[key] as string);
                }

                SortedInOrderCL.Clear();

                // Second pass over the cleared list: created source columns are ordered by their
                // source ColumnId and appended after the surviving columns.
                foreach (MatchedColumns mC in MatchedColumns.Values)
                {
                    if (SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Create) && mC.InSource)
                        SortedInOrderCL.Add(mC.ColumnSource.ColumnId, mC.ColumnSource.Name);
                }

                foreach (object key in SortedInOrderCL.Keys)
                {
                    if (orderStringDest.Length > 0)
                        orderStringDest.Append(", ");
                    orderStringDest.Append(SortedInOrderCL[key] as string);
                }


                // The result depends on exact string equality, so the ", " separator used above
                // must match the format of ColumnOrderList.
                if ((SourceObject as SqlTable).ColumnOrderList != orderStringDest.ToString())
                    return true;

                return false;
            }
        }
        /// <summary>
        /// True when a non-computed column is flagged both Drop and Create, which means its data
        /// cannot be carried over by an alter.
        /// </summary>
        private bool HasColumnsToRecreate
        {
            get
            {
                foreach (MatchedColumns mC in MatchedColumns.Values)
                {
                    if (SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Drop) && SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Create) && !SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Computed))
                        return true;
                    else if (CurrentProject.DestinationDatabase.ServerVersion <= 80 && SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Alter))
                    {
                        if (mC.ColumnDestination.NativeTypeId == 34 || mC.ColumnDestination.NativeTypeId == 35 || mC.ColumnDestination.NativeTypeId == 99 || mC.ColumnDestination.NativeTypeId == 189)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Below Sql2005 synchronize compatibility this always returns false. Otherwise it is true
        /// when a column present on both sides has a different XmlCollectionName, compared with the
        /// case-sensitive string operator.
        /// </summary>
        private bool DiffXmlSchemasInColumns
        {
            get
            {
                if ((int)CurrentProject.SynchronizeCompatibilityLevel < (int)ScriptCompatibilityLevel.Sql2005)
                    return false;

                foreach (MatchedColumns mC in MatchedColumns.Values)
                {
                    if (mC.InBoth)
                    {
                        Sql2005Column columnSource = mC.ColumnSource as Sql2005Column;
                        Sql2005Column columnDestination = mC.ColumnDestination as Sql2005Column;
                        if (columnSource != null && columnDestination != null && columnSource.XmlCollectionName != columnDestination.XmlCollectionName)
                            return true;
                    }
                }

                return false;
            }
        }
        /// <summary>
        /// Same pattern at the Sql2008 level: true when a column present on both sides has a
        /// different IsColumnSet flag.
        /// </summary>
        private bool DiffXmlColumnSet
        {
            get
            {
                if ((int)CurrentProject.SynchronizeCompatibilityLevel < (int)ScriptCompatibilityLevel.Sql2008)
                    return false;

                foreach (MatchedColumns mC in MatchedColumns.Values)
                {
                    if (mC.InBoth)
                    {
                        Sql2008Column columnSource = mC.ColumnSource as Sql2008Column;
                        Sql2008Column columnDestination = mC.ColumnDestination as Sql2008Column;
                        if (columnSource != null && columnDestination != null && columnSource.IsColumnSet != columnDestination.IsColumnSet)
                            return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// True when a source-only column is NOT NULL and has no way to get a value: not identity,
        /// timestamp or computed, with no default constraint and a DefaultId of 0 or less.
        /// NeedFullRecreate acts on it only when data sources are processed as not empty.
        /// </summary>
        private bool AddedNotNullWithoutDefault
        {
            get
            {
                foreach (MatchedColumns mC in MatchedColumns.Values)
                {
                    if (mC.InSourceOnly && mC.ColumnSource != null && mC.ColumnSource.IsIdentity == false && mC.ColumnSource.IsTimestamp == false && mC.ColumnSource.IsComputed == false && mC.ColumnSource.IsNullable == false && mC.ColumnSource.DefaultConstraint == null && mC.ColumnSource.DefaultId <= 0)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// At Sql2008 level and above, a column present on both sides forces a rebuild when the two
        /// versions are not equal and either side is a filestream column.
        /// </summary>
        private bool NeedRecreateFilestreamColumns
        {
            get
            {
                if ((int)CurrentProject.SynchronizeCompatibilityLevel < (int)ScriptCompatibilityLevel.Sql2008)
                    return false;

                foreach (MatchedColumns mC in MatchedColumns.Values)
                {
                    if (mC.InBoth)
                    {
                        Sql2008Column columnSource = mC.ColumnSource as Sql2008Column;
                        Sql2008Column columnDestination = mC.ColumnDestination as Sql2008Column;
                        if (columnSource != null && columnDestination != null && ComparisonHelper.IsColumnsEqual(columnSource, columnDestination, this) == false)
                        {
                            if (columnSource.IsFilestream || columnDestination.IsFilestream)
                                return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Method that returns status of BoundDefault not null checking
        /// </summary>
        /// <returns>True if new Not Null column exists which references to bound default</returns>
        private bool BoundDefaultNotNullColumnIsAdded()
        {
            // Only non-computed, non-nullable, non-identity source columns are considered.
            foreach (MatchedColumns matCol in MatchedColumns.Values)
            {
                if (matCol.InSource && matCol.ColumnSource != null && matCol.ColumnSource.IsComputed != true && matCol.ColumnSource.IsNullable != true && matCol.ColumnSource.IsIdentity != true)
                {                    
                    // The column counts as added NOT NULL when it is new on the source side or was
                    // nullable in the destination.
                    if (matCol.InBoth == false || matCol.ColumnDestination.IsNullable == true)
                    {
                        SqlDefault sqlDefault = matCol.ColumnSource.Default as SqlDefault;
                        if (sqlDefault != null)
                        {
                            // IgnoreOptions set to true overrides IgnoreBoundDefaults, so the
                            // bound default still counts even when bound defaults would otherwise
                            // be ignored.
                            if (matCol.ColumnSource.Formater.Options.IgnoreBoundDefaults == false || matCol.ColumnSource.Formater.Options.IgnoreOptions == true)
                            {
                                if (sqlDefault.Body.Body.Trim().Length > 0)
                                    return true;//guarantees that objects db1 or db2 contains non empty default                            
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Says whether columns can be altered in place when destination computed columns may
        /// depend on them. The result is computed once per direction and cached through the setter.
        /// </summary>
        private bool CanAlterIfHasComputedColumns
        {
            get
            {
                // Picks the cache slot for the current comparison direction, so switching
                // Master2Target does not reuse the other direction's result.
                var val = CurrentProject.Master2Target ? canAlterIfHasComputedColumns2 : canAlterIfHasComputedColumns1;

                if (val == null)
                {
                    Dictionary<string, Dictionary<string, SqlColumn>> dic = GetComputedColumnsMap(TableDestination);

                    foreach (MatchedColumns matCol in MatchedColumns.Values)
                    {
                        // Only columns whose flags equal exactly Alter are inspected; a column
                        // with Alter combined with other flags is skipped here.
                        if (TypeOfChange.Alter == matCol.TypeOfChanging)
                        {
                            foreach (KeyValuePair<string, Dictionary<string, SqlColumn>> keyPair in dic)
                            {
                                // The map is built from the destination table, so lookups use
                                // destination column names.
                                if (keyPair.Value.ContainsKey(matCol.ColumnDestination.Name))
                                {
                                    // Finds the match entry whose destination column is the
                                    // computed column that references the altered one, using an
                                    // ordinal, case-sensitive name comparison.
                                    MatchedColumns cc = null;
                                    foreach (MatchedColumns c in MatchedColumns.Values)
                                    {
                                        if (c.InDestination && String.Compare(keyPair.Key, c.ColumnDestination.Name, StringComparison.Ordinal) == 0)
                                        {
                                            cc = c;
                                            break;
                                        }
                                    }

                                    //depended computed column is dropped
                                    if (cc != null)
                                    {
                                        // A computed column that is being dropped does not block
                                        // the alter, so checking moves on to the next computed
                                        // column.
                                        if ((cc.TypeOfChanging & TypeOfChange.Drop) == TypeOfChange.Drop)
                                            continue;
                                        else
                                            return CanAlterIfHasComputedColumns = false;
                                    }

                                    // Reached only when no match entry has this computed column on
                                    // the destination side; the assignment goes through the
                                    // setter, so false is cached as well as returned.
                                    return CanAlterIfHasComputedColumns = false;
                                }
                            }
                        }
                    }

                    // No altered column is referenced by a surviving computed column, so true is
                    // cached and returned.
                    val = CanAlterIfHasComputedColumns = true;
                }

                return val.Value;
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
        /// Maps each computed column name to the set of other columns its expression references.
        /// Example: Total computed as Price * Qty gives {"Total": {Price, Qty}}. Names are compared
        /// ordinally, so case matters.
        /// </summary>
        private static Dictionary<string, Dictionary<string, SqlColumn>> GetComputedColumnsMap(SqlTable table)
        {
            Dictionary<string, Dictionary<string, SqlColumn>> ret = new Dictionary<string, Dictionary<string, SqlColumn>>(StringComparer.Ordinal);

            foreach (SqlColumn sqlColumn in table.Columns)
            {
                if (!sqlColumn.IsComputed) continue;

                Dictionary<string, SqlColumn> dic = new Dictionary<string, SqlColumn>(StringComparer.Ordinal);
                // The key is added before parsing, so a computed column always appears in the map,
                // even when its dependency set ends up empty.
                ret.Add(sqlColumn.Name, dic);

                ExpressionNode node = null;
                try
                {
                    // A parse failure is swallowed and leaves node null. FindDependedColumns then
                    // adds nothing, so that column blocks no alter in
                    // CanAlterIfHasComputedColumns.
                    node = ServerParser.ScriptTools.GetExpressionTree(sqlColumn.ComputedText);
                }
                catch (Exception) { }
                FindDependedColumns(sqlColumn, node, table.Columns, dic);
            }

            return ret;
        }

        /// <summary>
        /// Walks the expression tree depth first and adds every table column named by an identifier
        /// node. It skips the computed column itself, and names already present are not added
        /// again.
        /// </summary>
        private static void FindDependedColumns(SqlColumn cc, ExpressionNode node, ColumnsCollection col, Dictionary<string, SqlColumn> dic)
        {
            if (node != null)
            {
                IdentifierNode idNode = node as IdentifierNode;
                if (idNode != null)
                {
                    foreach (SqlColumn c in col)
                    {
                        // The column reference is matched ordinally against each table column;
                        // identifiers that name no table column are ignored.
                        if (cc != c && String.Compare(c.Name, idNode.ColumnName, StringComparison.Ordinal) == 0 && !dic.ContainsKey(c.Name))
                        {
                            dic.Add(c.Name, c);
                        }
                    }
                }

                foreach (ExpressionNode c in node.Childs)
                {
                    FindDependedColumns(cc, c, col, dic);
                }
            }
        }

        /// <summary>
        /// True when filegroups are ignored by the options. Otherwise it is true when the tables
        /// differ only in the data filegroup statement while the image filegroup statement matches.
        /// </summary>
        private bool DiffJustInFileGroupStatement
        {
            get
            {
                IScriptFormatProvider formatter = Table1.Formater;

                if (formatter.Options.IgnoreFileGroups)
                    return true;

                Sql2008Table obj1FS = obj1 as Sql2008Table;
                Sql2008Table obj2FS = obj2 as Sql2008Table;

                if ((int)formatter.Options.ScriptCompatibility >= (int)ScriptCompatibilityLevel.Sql2008)
                {
                    if (obj1FS != null && obj2FS != null)
                    {
                        // At Sql2008 level and above, a filestream group present on one side only,
                        // or with a different name, means the difference goes beyond the filegroup
                        // statement.
                        if ((obj1FS.FileStreamGroup != null && obj2FS.FileStreamGroup == null)
                                ||
                                (obj1FS.FileStreamGroup == null && obj2FS.FileStreamGroup != null))
                            return false;

                        if (obj1FS.FileStreamGroup != null && obj2FS.FileStreamGroup != null)
                            if (formatter.CompareStrings(obj1FS.FileStreamGroup.Name, obj2FS.FileStreamGroup.Name,
                                   formatter.Options.IgnoreCaseInNames) != 0)
                                return false;
                    }
                }

                // Example: statements "PRIMARY" and "FG2" with equal image statements give true;
                // if the image statements also differ, or the data statements are equal, the
                // result is false.
                return ((formatter.CompareStrings(Table1.FileGroupStatement, Table2.FileGroupStatement,
                                  formatter.Options.IgnoreCaseInNames) != 0)
                        && formatter.CompareStrings(Table1.FileGroupImageStatement, Table2.FileGroupImageStatement,
                                  formatter.Options.IgnoreCaseInNames) == 0);
            }
        }

        /// <summary>
        /// Tests run in a fixed order and the first true condition wins. A table present on one
        /// side only is always recreated.
        /// </summary>
        public bool NeedFullRecreate
        {
            get
            {
                if (!InBoth)
                    return true;

                // A filegroup difference is tolerated only when it lies solely in the filegroup
                // statement and the source has a primary key the destination lacks.
                if (DiffFilegroups && !(DiffJustInFileGroupStatement && (TableSource.PrimaryKey != null) && (TableDestination.PrimaryKey == null)))
                    return true;


                if (DiffAnsi)
                    return true;


                // A table left with no stored data columns after drops cannot be altered, so it is
                // rebuilt.
                if (DataColumnCount < 1)
                    return true;

                if (HasColumnsToRecreate)
                    return true;

                if (DiffIdentities && Table1.IdentityColumn != null)
                    return true;

                if (!CurrentProject.Options.IgnoreColumnOrders && ColumnOrderChanged && DiffColumns)
                    return true;

                // Checked only when both tables have computed columns and the columns differ; the
                // cached dependency analysis decides.
                if (DiffColumns && Different && TableSource.HasComputedColumns && TableDestination.HasComputedColumns && !CanAlterIfHasComputedColumns)
                    return true;

                if (DiffXmlSchemasInColumns)
                    return true;

                if (DiffXmlColumnSet)
                    return true;

                if (AddedNotNullWithoutDefault && CurrentProject.Options.ProcessDatasourcesAsNotEmpty)
                    return true;

                if (NeedRecreateFilestreamColumns)
                    return true;

                if (BoundDefaultNotNullColumnIsAdded())
                    return true;

                if (DiffMemoryOptimizedTable)
                    return true;

                // Primary key differences force a rebuild only under SqlAzure script
                // compatibility.
                if (DiffPrimaryKeys)
                    if ((int)TableSource.Formater.Options.ScriptCompatibility == (int)ScriptCompatibilityLevel.SqlAzure)
                        return true;

                if (CurrentProject.Options.UseDropCreateInsteadOfAlterTables)
                    return true;

                if (DiffExternalTable)
                    return true;

                // A memory-optimized destination is always rebuilt, whatever the diff flags say.
                Sql2014Table destination2014Table = TableDestination as Sql2014Table;

                if (destination2014Table != null && destination2014Table.IsMemoryOptimized)
                    return true;

                // At Sql2016 level and above, a table marked external on either side is always
                // rebuilt.
                if (TableSource.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2016)
                {
                    Sql2016Table source2016Table = Table1 as Sql2016Table;
                    Sql2016Table destination2016Table = Table2 as Sql2016Table;

                    if (source2016Table != null && source2016Table.IsExternal || destination2016Table != null && destination2016Table.IsExternal)
                        return true;
                }

                return false;
            }
        }
               
        /// <summary>
        /// Each Diff property reads a single flag from the base class's Diff set.
        /// </summary>
        private bool DiffFilegroups
        {
            get
            {
                return Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.DataSpace);
            }
        }

        private bool DiffMemoryOptimizedTable
        {
            get
            {
                return Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.MemoryOptimizedTable);
            }
        }

        private bool DiffExternalTable
        {
            get
            {
                return Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.ExternalTable);
            }
        }

        /// <summary>
        /// Records the reason a full rebuild may affect data, in priority order. New NOT NULL
        /// columns without a value source are reported first and stop the method.
        /// </summary>
        private void ProduceWarningForFullRecreating()
        {
            bool addCol = false;
            foreach (MatchedColumns mC in MatchedColumns.Values)
            {
                // Covers columns new on the source side and columns that allowed null in the
                // destination, meaning the source column is becoming NOT NULL.
                if (mC.InSourceOnly || (mC.InBoth && mC.ColumnDestination.IsNullable))
                {
                    if (mC.ColumnSource.IsIdentity == false && mC.ColumnSource.IsComputed == false && mC.ColumnSource.IsNullable == false && mC.ColumnSource.DefaultConstraint == null && mC.ColumnSource.DefaultId <= 0)
                    {
                        CurrentProject.Warnings.Add(WarningType.AddNotNullColumnWithoutDefault, mC.ColumnSource.Name, QualifiedNameSource, TableSource);
                        addCol = true;
                    }
                }
            }

            // Once a NOT NULL warning is added, no other rebuild warning is produced.
            if (addCol)
                return;

            // Only the first matching reason is reported: filegroups, then ANSI settings, then
            // identities. The identity warning names the destination identity column if there is
            // one, otherwise the source's.
            if (DiffFilegroups)
                CurrentProject.Warnings.Add(WarningType.AlteringFilegroup, TableDestination.QualifiedName, Table1);
            else if (DiffAnsi)
                CurrentProject.Warnings.Add(WarningType.TableDataLoss, Table1.Name, Table1);
            else if (DiffIdentities)
                CurrentProject.Warnings.Add(WarningType.AlteringIdentity, TableDestination.IdentityColumn != null ? TableDestination.IdentityColumn.Name : TableSource.IdentityColumn.Name, TableDestination.QualifiedName, TableDestination);
            else
            {
                // XML schema warnings are added for each affected column, but the method then goes
                // on, so further warnings may follow them.
                if (DiffXmlSchemasInColumns)
                {
                    foreach (MatchedColumns cc in MatchedColumns.Values)
                    {
                        if (cc.InBoth)
                        {
                            Sql2005Column columnSource = cc.ColumnSource as Sql2005Column;
                            Sql2005Column columnDestination = cc.ColumnDestination as Sql2005Column;

                            if (columnSource != null && columnDestination != null && columnSource.XmlCollectionName != columnDestination.XmlCollectionName)
                                CurrentProject.Warnings.Add(WarningType.CannotAlterColumnWithXmlSchema, SqlHelper.SquareQuoted(columnDestination.Name), columnDestination.Parent.QualifiedName, columnDestination.Parent as SqlObject);
                        }
                    }
                }

                // Lists each column that must be dropped and created, then stops, so no column
                // order or generic data-loss warning is added.
                if (HasColumnsToRecreate)
                {
                    foreach (MatchedColumns mC in MatchedColumns.Values)
                    {
                        if (SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Drop) && SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Create) && !SqlHelper.CheckBit(mC.TypeOfChanging, TypeOfChange.Computed))
                            CurrentProject.Warnings.Add(WarningType.ColumnDataLoss, mC.ColumnDestination.Parent.QualifiedName, SqlHelper.SquareQuoted(mC.ColumnDestination.Name), mC.ColumnDestination.Parent as SqlObject);
                    }
                    return;
                }

                // When column orders are not ignored, a changed order or new computed columns
                // produce a column-order warning instead of the generic table data-loss warning
                // added last.
                if (!CurrentProject.Options.IgnoreColumnOrders)
                {
                    if (ColumnOrderChanged && DiffColumns || HasComputedColumnsToCreate)
                    {
                        CurrentProject.Warnings.Add(WarningType.ColumnOrderChanged, TableDestination.QualifiedName, TableDestination);
                        return;
                    }
                }

                CurrentProject.Warnings.Add(WarningType.TableDataLoss, Table1.Name, Table1);
            }
        }
        private bool DiffIdentities
        {
            get
            {
                return Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.Identities);
            }
        }
        #endregion

    #region progress reporter
        /// <summary>
        /// The list instances are fixed for the object's lifetime because the fields are readonly;
        /// only their contents change.
        /// </summary>
        internal readonly List<SqlSubObject> createdSqlConstraints = new List<SqlSubObject>();

        internal readonly List<SqlSubObject> droppedSqlConstraints = new List<SqlSubObject>();
     #endregion

        /// <summary>
        /// Produces this table's synchronization script and writes it to the stream; the foreign
        /// key part is handed back to the caller through fkPart instead of being written here.
        /// </summary>
        public void SyncScriptTable(StreamWriter scriptStream, out string fkPart)
        {
            string first, second;

            // The out arguments bind in Synchronize's parameter order, and the text bound to
            // second is written before the text bound to first; swapping the writes would change
            // the order of statements in the script.
            Synchronize(out second, out first, out fkPart);

            scriptStream.Write(second);
            scriptStream.Write(first);

            scriptStream.Flush();
        }
    }
}
