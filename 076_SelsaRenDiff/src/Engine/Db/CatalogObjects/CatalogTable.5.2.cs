/*
 * Produces compatibility warnings for a compared table pair, plus helpers used while scripting
 * table synchronization. Each GenerateWarningsFor… method reads the table's presence flags and a
 * version setting, then adds entries to CurrentProject.Warnings for features that version cannot
 * hold. Four of them read the source table's script compatibility; the Azure one reads the
 * destination database version. GenerateTemporaryTableCreationScript changes the table's formatter
 * options and its column set for one scripting call, then puts both back. The remaining helpers
 * scan MatchedColumns or project collections in order and return the first match, or a neutral
 * value when nothing matches.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using SelsaRen.Common.Dependency;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Diff.Engine.Comments;
    using SelsaRen.Diff.Engine.Helper;

    /// <summary>
    /// Catalog table.
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Writes the body script of SqlObjectDestination to scriptBefore under
        /// tempTableQualifiedName. Computed columns and columns whose match is not in both sides
        /// are left out. Does nothing when the object is not an SqlTable.
        /// </summary>
        private void GenerateTemporaryTableCreationScript(
            TextWriter scriptBefore, string tempTableQualifiedName, SqlObject SqlObjectDestination)
        {
            if (!(SqlObjectDestination is SqlTable table))
            {
                return;
            }

            // The five options belong to the table's formatter, so other scripting through the
            // same formatter would see the overrides below. Their current values are saved here
            // and written back at the end.
            var ignoreUdt = table.Formater.Options.IgnoreUserDefinedDataTypes;
            var ignoreConstraint = table.Formater.Options.IgnoreConstraintNames;
            var ignoreOptions = table.Formater.Options.IgnoreOptions;
            var ignoreXmlSchema = table.Formater.Options.IgnoreXmlSchemaCollection;
            var enforceNames = table.Formater.Options.EnforceSyncingSubobjectsNames;

            // For the temporary copy, user-defined types, constraint names and XML schema
            // collections are ignored, table options are kept, and subobject names are not forced
            // to match.
            table.Formater.Options.IgnoreUserDefinedDataTypes = true;
            table.Formater.Options.IgnoreConstraintNames = true;
            table.Formater.Options.IgnoreOptions = false;
            table.Formater.Options.IgnoreXmlSchemaCollection = true;
            table.Formater.Options.EnforceSyncingSubobjectsNames = false;

            // Columns are collected first and removed in a second pass, so the column collection
            // is not changed while it is being enumerated.
            var removedColumns = new List<SqlColumn>();

            // remove columns which are computed or going to be dropped
            foreach (SqlColumn column in table.Columns)
            {
                // Example: a column with a match that is not InBoth is left out. A non-computed
                // column with no match (ret null) is kept.
                var ret = GetMatchedColumnBySqlSubObject(column, false);

                if (column.IsComputed || (ret != null && !ret.InBoth))
                {
                    removedColumns.Add(column);
                }
            }

            foreach (SqlColumn changedColumn in removedColumns)
            {
                table.RemoveColumn(changedColumn);
            }

            // The script is taken while the columns are detached, so it covers only the kept
            // columns.
            scriptBefore.Write(table.ScriptTableBody(tempTableQualifiedName));

            // The removed columns are added back so the table object has its full column set again
            // after scripting.
            foreach (SqlColumn changedColumn in removedColumns)
            {
                table.AddColumn(changedColumn);
            }

            table.Formater.Options.IgnoreUserDefinedDataTypes = ignoreUdt;
            table.Formater.Options.IgnoreXmlSchemaCollection = ignoreXmlSchema;
            table.Formater.Options.IgnoreConstraintNames = ignoreConstraint;
            table.Formater.Options.IgnoreOptions = ignoreOptions;
            table.Formater.Options.EnforceSyncingSubobjectsNames = enforceNames;
        }
        /// <summary>
        /// Warns about source-table features at older compatibility levels: extended properties on
        /// statistics above Sql08, and column type warnings below Sql09. Tables only in the
        /// destination, or with no source table, add nothing.
        /// </summary>
        private void GenerateWarningsForTable2000()
        {
            if (InDestinationOnly)
            {
                return;
            }

            var sourceTable = TableSource;

            if (sourceTable is null)
            {
                return;
            }

            if (sourceTable.Formater.Options.ScriptCompatibility > SqlDbVersion.Sql08)
            {
                foreach (SqlStatistics statistics in sourceTable.Statistics)
                {
                    // At most one statistics warning is added per table, because the loop stops at
                    // the first statistics object with any extended property.
                    if (!(statistics.ExProperties is null) && statistics.ExProperties.Count > 0)
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.ExtendedPropertiesForStatisticsAreNotSupportedInNot2000,
                            statistics.Name,
                            sourceTable.QualifiedName,
                            sourceTable);

                        break;
                    }
                }
            }

            // AzureV12 and AzureV12Db are excluded explicitly, so they get none of these column
            // warnings, however they compare with Sql09.
            if (
                sourceTable.Formater.Options.ScriptCompatibility < SqlDbVersion.Sql09 &&
                sourceTable.Formater.Options.ScriptCompatibility != SqlDbVersion.AzureV12 &&
                sourceTable.Formater.Options.ScriptCompatibility != SqlDbVersion.AzureV12Db)
            {
                // For a differing table, only matched columns being created or altered are
                // checked. Otherwise, if the table is in the source, every source column is
                // checked. When neither holds, nothing is reported.
                if (Different)
                {
                    // generate warnings for source columns.
                    foreach (MatchedColumns mc in MatchedColumns.Values)
                    {
                        if (!(
                            SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Create) ||
                            SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Alter)))
                        {
                            continue;
                        }

                        // Only Sql2005Column instances expose the native class, length and type id
                        // read below; other columns are skipped.
                        if (!(mc.SubObjSource is Sql2005Column column2005))
                        {
                            continue;
                        }

                        // Both conditions must hold. A Vardata or Nvardata class with any length
                        // other than -1 does not warn.
                        if ((
                            column2005.ClassOfThisNativeType == ClassOfNativeType.Vardata ||
                            column2005.ClassOfThisNativeType == ClassOfNativeType.Nvardata) &&
                            column2005.Length == -1)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.DataTypeWithMaxLengthIsNotSupportedIn2000,
                                mc.ColumnSource.Name,
                                TableSource.QualifiedName,
                                TableSource);
                        }

                        // These checks are not exclusive, so one column can add both warnings.
                        if (column2005.NativeTypeId == 241)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.XmlTypeIsNotSupportedIn2000,
                                mc.ColumnSource.Name,
                                TableSource.QualifiedName,
                                TableSource);
                        }
                    }
                }
                else
                {
                    if (InSource)
                    {
                        foreach (SqlColumn c in TableSource.Columns)
                        {
                            if (!(c is Sql2005Column column2005))
                            {
                                continue;
                            }

                            if ((column2005.ClassOfThisNativeType == ClassOfNativeType.Vardata ||
                                 column2005.ClassOfThisNativeType == ClassOfNativeType.Nvardata) &&
                                column2005.Length == -1)
                            {
                                CurrentProject.Warnings.Add(
                                        WarningType.DataTypeWithMaxLengthIsNotSupportedIn2000,
                                        column2005.Name,
                                        TableSource.QualifiedName,
                                        TableSource);
                            }

                            if (column2005.NativeTypeId == 241)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.XmlTypeIsNotSupportedIn2000,
                                    column2005.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Warns when a source table of the Sql2008Table type is scripted below Sql10R2, with the
        /// Azure levels excluded. It covers data compression, change tracking, and the column and
        /// index features checked below.
        /// </summary>
        private void GenerateWarningsForTable2008()
        {
            if (InDestinationOnly)
            {
                return;
            }

            // Source tables of older types carry none of these properties, so nothing is reported
            // for them.
            if (!(TableSource is Sql2008Table sourceTable))
            {
                return;
            }

            if (
                sourceTable.Formater.Options.ScriptCompatibility < SqlDbVersion.Sql10R2 &&
                sourceTable.Formater.Options.ScriptCompatibility != SqlDbVersion.AzureV12 &&
                sourceTable.Formater.Options.ScriptCompatibility != SqlDbVersion.AzureV12Db)
            {
                // 2008 ->2005
                if (!CurrentProject.Options.IgnoreFileGroups)
                {
                    // Partitions are inspected only when filegroups are not ignored. The first
                    // partition whose DataCompression differs from "NONE", ignoring case, adds one
                    // warning and ends the loop. A null DataCompression also compares unequal and
                    // warns.
                    foreach (Sql2008Partition p in sourceTable.PhysicalPartitions)
                    {
                        if (
                            string.Compare(p.DataCompression, "NONE", StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.DataCompressionIsNotSupportedIn2005,
                                TableSource.QualifiedName,
                                TableSource);

                            break;
                        }
                    }
                }
                if (sourceTable.ChangeTrackingEnabled)
                {
                    CurrentProject.Warnings.Add(
                        WarningType.ChangeTrackingIsNotSupportedIn2005,
                        TableSource.QualifiedName,
                        TableSource);
                }

                // The differing-table path checks created or altered columns for sparse, column
                // set and type ids 42 and 43. The other path, for a table in the source that is
                // not different, also checks filestream, the id 240 user types, ids 40 and 41, and
                // spatial indexes.
                if (Different)
                {
                    // generate warnings for source columns.
                    foreach (MatchedColumns mc in MatchedColumns.Values)
                    {
                        if (!(
                            SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Create) ||
                            SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Alter)))
                        {
                            continue;
                        }

                        // Only Sql2008Column instances are inspected; other matched source columns
                        // add no warnings.
                        if (!(mc.SubObjSource is Sql2008Column column2008))
                        {
                            continue;
                        }

                        if (column2008.IsSparse)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.SparsePropertyIsNotSupportedIn2005,
                                mc.ColumnSource.Name,
                                TableSource.QualifiedName,
                                TableSource);
                        }

                        if (column2008.IsColumnSet)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.ColumnSetPropertyIsNotSupportedIn2005,
                                mc.ColumnSource.Name,
                                TableSource.QualifiedName,
                                TableSource);
                        }

                        if (column2008.NativeTypeId == 42)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.DateTime2TypeIsNotSupportedIn2005,
                                mc.ColumnSource.Name,
                                TableSource.QualifiedName,
                                TableSource);
                        }

                        if (column2008.NativeTypeId == 43)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.DateTimeOffsetTypeIsNotSupportedIn2005,
                                mc.ColumnSource.Name,
                                TableSource.QualifiedName,
                                TableSource);
                        }
                    }
                }
                else
                {
                    if (InSource)
                    {
                        foreach (SqlColumn c in TableSource.Columns)
                        {
                            if (!(c is Sql2008Column column2008))
                            {
                                continue;
                            }

                            if (column2008.IsSparse)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.SparsePropertyIsNotSupportedIn2005,
                                    c.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }

                            if (column2008.IsColumnSet)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.ColumnSetPropertyIsNotSupportedIn2005,
                                    c.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }

                            if (column2008.IsFilestream)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.FileStreamPropertyIsNotSupportedIn2005,
                                    c.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }

                            // Type id 240 warns only together with UserTypeId 128, 129 or 130. Any
                            // other user type id under 240 adds nothing.
                            if (column2008.NativeTypeId == 240)
                            {
                                if (column2008.UserTypeId == 128 ||
                                    column2008.UserTypeId == 129 ||
                                    column2008.UserTypeId == 130)
                                {
                                    CurrentProject.Warnings.Add(
                                        WarningType.GeographyGeometryHierarchyIdTypesAreNotSupportedIn2005,
                                        c.Name,
                                        TableSource.QualifiedName,
                                        TableSource);
                                }
                            }

                            if (column2008.NativeTypeId == 42)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.DateTime2TypeIsNotSupportedIn2005,
                                    c.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }

                            if (column2008.NativeTypeId == 43)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.DateTimeOffsetTypeIsNotSupportedIn2005,
                                    c.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }

                            if (column2008.NativeTypeId == 40)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.DateTypeIsNotSupportedIn2005,
                                    c.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }

                            if (column2008.NativeTypeId == 41)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.TimeTypeIsNotSupportedIn2005,
                                    c.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }
                        }

                        // Indexes are checked only on this path. Each Sql2008Index flagged as
                        // spatial adds its own warning.
                        foreach (SqlIndex obj in sourceTable.Indexes)
                        {
                            if (!(obj is Sql2008Index index2008))
                            {
                                continue;
                            }

                            if (index2008.IsSpatialIndex)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.SpatialIndexIsNotSupportedIn2005,
                                    index2008.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Warns about a file-table mismatch between the two sides when script compatibility is
        /// below Sql11. Tables not in both sides, or where neither side is a file table, are
        /// skipped.
        /// </summary>
        private void GenerateWarningsForTable2011()
        {
            if (!InBoth)
            {
                return;
            }

            // The as casts yield null for older table types, and the null checks below treat that
            // as not a file table.
            var sourceTable = TableSource as Sql2012Table;
            var originTable = TableDestination as Sql2012Table;

            var isFileTableInSource = !(sourceTable is null) && sourceTable.IsFileTable;
            var isFileTableInDestination = !(originTable is null) && originTable.IsFileTable;

            if (!isFileTableInSource && !isFileTableInDestination)
            {
                return;
            }

            // TableSource is read here because the source may be an older table type when only
            // the destination is a file table.
            if (TableSource.Formater.Options.ScriptCompatibility < SqlDbVersion.Sql11)
            {
                // Example: a source file table with an ordinary destination table adds
                // FileTableIsNotSupportedIn2008. The reverse adds
                // NotFileTableCannotBeConvertedToFileTable. When both are file tables, neither
                // warning is added.
                if (isFileTableInSource && !isFileTableInDestination)
                {
                    CurrentProject.Warnings.Add(
                        WarningType.FileTableIsNotSupportedIn2008,
                        TableSource.QualifiedName,
                        TableSource);
                }

                if (!isFileTableInSource && isFileTableInDestination)
                {
                    CurrentProject.Warnings.Add(
                        WarningType.NotFileTableCannotBeConvertedToFileTable,
                        TableSource.QualifiedName,
                        TableSource);
                }
            }
        }

        /// <summary>
        /// Warns once when the source table is memory optimized and compatibility is below Sql12.
        /// Destination-only tables and source tables not of the Sql2014Table type are ignored.
        /// </summary>
        private void GenerateWarningsForTable2014()
        {
            if (InDestinationOnly)
            {
                return;
            }

            if (TableSource is Sql2014Table sourceTable)
            {
                // the source table is memory optimized and the script targets a version older than 2014
                if (sourceTable.IsMemoryOptimized &&
                    sourceTable.Formater.Options.ScriptCompatibility < SqlDbVersion.Sql12)
                {
                    CurrentProject.Warnings.Add(
                        WarningType.MemoryOptimizedTableIsNotSupported,
                        sourceTable.QualifiedName,
                        sourceTable);
                }
            }
        }

        /// <summary>
        /// Warns about source features that an Azure destination cannot take. Unlike the other
        /// warning methods, this one tests the destination database version rather than script
        /// compatibility. Any other destination version adds nothing.
        /// </summary>
        private void GenerateWarningsForTableAzure()
        {
            if (
                CurrentProject.DestinationDatabase.DbVersion == SqlDbVersion.AzureV12 ||
                CurrentProject.DestinationDatabase.DbVersion == SqlDbVersion.AzureV12Db)
            {
                if (InSource)
                {
                    // The compression and change-tracking checks need the Sql2008Table type; older
                    // source table types skip them.
                    if (TableSource is Sql2008Table sourceTable2008)
                    {
                        if (!CurrentProject.Options.IgnoreFileGroups)
                        {
                            foreach (Sql2008Partition p in sourceTable2008.PhysicalPartitions)
                            {
                                if (
                                    string.Compare(p.DataCompression, "NONE", StringComparison.OrdinalIgnoreCase) != 0)
                                {
                                    CurrentProject.Warnings.Add(
                                        WarningType.DataCompressionIsNotSupportedInAzure,
                                        TableSource.QualifiedName,
                                        TableSource);

                                    break;
                                }
                            }
                        }

                        if (sourceTable2008.ChangeTrackingEnabled)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.ChangeTrackingIsNotSupportedInAzure,
                                TableSource.QualifiedName,
                                TableSource);
                        }
                    }
                }

                // A table that differs without a filegroup difference, forced create or drop, or
                // full recreate does not raise the filegroup warning. A table only in the source
                // always reaches the HasFilegroup test.
                if (
                    InSourceOnly ||
                    (Different &&
                     (DiffFilegroups || EnforceCreate || EnforceDrop || NeedFullRecreate)))
                {
                    if (HasFilegroup(TableSource))
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.CannotSyncFileGroupsToAzure,
                            TableSource.QualifiedName,
                            TableSource);
                    }
                }

                if (InSource)
                {
                    // A file table adds one table-level warning, and its columns are not checked
                    // for filestream. Any other source table adds one warning per filestream
                    // column.
                    if (TableSource is Sql2012Table sourceTable2012 && sourceTable2012.IsFileTable)
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.FileTableIsNotSupportedInAzure,
                            TableSource.QualifiedName,
                            TableSource);
                    }
                    else
                    {
                        foreach (SqlColumn c in TableSource.Columns)
                        {
                            if (c is Sql2008Column column2008 && column2008.IsFilestream)
                            {
                                CurrentProject.Warnings.Add(
                                    WarningType.FileStreamPropertyIsNotSupportedInAzure,
                                    c.Name,
                                    TableSource.QualifiedName,
                                    TableSource);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first object in collection whose object on the chosen side has a
        /// QualifiedName equal to name, or null. The comparison is ordinal and case-sensitive, and
        /// objects absent on that side are skipped.
        /// </summary>
        private static CatalogObject GetCatalogObjectByName(
            string name, IMatchedObjectsCollection collection, bool inSource)
        {
            foreach (CatalogObject obj in collection)
            {
                var o = inSource ? (obj.InSource ? obj.SqlObjectSource : null) :
                    (obj.InDestination ? obj.SqlObjectDestination : null);

                if (!(o is null) && o.QualifiedName == name)
                {
                    return obj;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the change type of the first matched column whose destination name equals
        /// columnName, ignoring case. Returns TypeOfChange.None when nothing matches, so columns
        /// not in the destination are never found here.
        /// </summary>
        private TypeOfChange GetColumnTypeOfChange(string columnName)
        {
            foreach (MatchedColumns o in MatchedColumns.Values)
            {
                if (o.InDestination && string.Compare(o.ColumnDestination.Name, columnName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return o.TypeOfChanging;
                }
            }

            return TypeOfChange.None;
        }

        /// <summary>
        /// Maps each computed column's name to a dictionary of the columns its expression uses,
        /// filled by FindDependedColumns. Two computed columns with the same name under ordinal
        /// comparison make map.Add throw ArgumentException.
        /// </summary>
        private static Dictionary<string, Dictionary<string, SqlColumn>> GetComputedColumnsMap(SqlTable table)
        {
            var map = new Dictionary<string, Dictionary<string, SqlColumn>>(StringComparer.Ordinal);

            foreach (SqlColumn sc in table.Columns)
            {
                if (sc.IsComputed)
                {
                    var prereqs = new Dictionary<string, SqlColumn>(StringComparer.Ordinal);
                    map.Add(sc.Name, prereqs);

                    ExpressionNode expressionTree = null;

                    // A parse failure leaves expressionTree null, and that null is still passed
                    // on. The column keeps its entry in the map even when its expression could not
                    // be read.
                    try
                    {
                        expressionTree = ServerParser.ScriptTools.GetExpressionTree(sc.ComputedText);
                    }
                    catch (Exception)
                    {
                        // unable to parse expression. ignore
                    }

                    FindDependedColumns(sc, expressionTree, table.Columns, prereqs);
                }
            }

            return map;
        }

        /// <summary>
        /// Searches only the project collection for objToFind's ObjectClass and matches on Key
        /// rather than name. Returns null when no object on the chosen side has that key.
        /// </summary>
        private CatalogObject GetObjectBySqlObject(SqlObject objToFind, bool inSource)
        {
            foreach (CatalogObject obj in CurrentProject.Structure.CollectionByType(objToFind.ObjectClass))
            {
                var o = inSource ? (obj.InSource ? obj.SqlObjectSource : null) :
                    (obj.InDestination ? obj.SqlObjectDestination : null);

                if (!(o is null) && o.Key == objToFind.Key)
                {
                    return obj;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true when a matched column whose change type is neither None nor Rename (per
        /// SqlHelper.CheckBit) has its source or destination name in columns. Example: a column
        /// marked Alter whose name is in columns returns true; a column that is only renamed does
        /// not.
        /// </summary>
        private bool HasChangedNotRenamedColumn(ColumnsCollection columns)
        {
            foreach (MatchedColumns o in MatchedColumns.Values)
            {
                if (
                    !(
                        SqlHelper.CheckBit(o.TypeOfChanging, TypeOfChange.None) ||
                        SqlHelper.CheckBit(o.TypeOfChanging, TypeOfChange.Rename) ||
                        SqlHelper.CheckBit(o.TypeOfChanging, TypeOfChange.Rename)))
                {
                    SqlColumn col = null;

                    if (o.InSource)
                    {
                        col = o.ColumnSource;
                        if (!(col is null) && columns.Contains(col.Name))
                        {
                            return true;
                        }
                    }

                    if (o.InDestination)
                    {
                        col = o.ColumnDestination;
                        if (!(col is null) && columns.Contains(col.Name))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same change filter as HasChangedNotRenamedColumn but tests one name with ==.
        /// The match is ordinal and case-sensitive, unlike GetColumnTypeOfChange.
        /// </summary>
        private bool IsColumnForChange(string columnName)
        {
            foreach (MatchedColumns o in MatchedColumns.Values)
            {
                if (
                    !(
                        SqlHelper.CheckBit(o.TypeOfChanging, TypeOfChange.None) ||
                        SqlHelper.CheckBit(o.TypeOfChanging, TypeOfChange.Rename)))
                {
                    SqlColumn col = null;

                    if (o.InSource)
                    {
                        col = o.ColumnSource;

                        if (!(col is null) && col.Name == columnName)
                        {
                            return true;
                        }
                    }

                    if (o.InDestination)
                    {
                        col = o.ColumnDestination;

                        if (!(col is null) && col.Name == columnName)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when any key column, matched by source or destination name, has a change
        /// type other than None. Unlike IsColumnForChange, renamed key columns also count here.
        /// </summary>
        private bool IsPrimaryKeyDifferentEnough(SqlPrimaryKey primaryKey)
        {
            foreach (MatchedColumns o in MatchedColumns.Values)
            {
                if (SqlHelper.CheckBit(o.TypeOfChanging, TypeOfChange.None))
                {
                    continue;
                }

                SqlColumn col = null;

                // The source name is checked first, and a miss falls through to the destination
                // name.
                if (o.InSource)
                {
                    col = o.ColumnSource;
                    if (!(col is null) && primaryKey.Columns.Contains(col.Name))
                    {
                        return true;
                    }
                }

                if (!o.InDestination)
                {
                    continue;
                }

                col = o.ColumnDestination;

                if (col is null || !primaryKey.Columns.Contains(col.Name))
                {
                    continue;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the destination table has a primary key and one of three things
        /// holds: the source table exists without a key, DiffPrimaryKeys is set, or
        /// checkIndexedConstraint reports on the destination key. Example: with ts null and the
        /// other two false, the result is false; with a ts that has no key, it is true.
        /// </summary>
        private bool IsPrimaryKeyDropped(SqlTable ts, SqlTable td)
        {
            if (!(td is null || td.PrimaryKey is null))
            {
                if (
                    (!(ts is null) && ts.PrimaryKey is null) ||
                    DiffPrimaryKeys ||
                    checkIndexedConstraint(td.PrimaryKey))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
