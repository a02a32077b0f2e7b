/*
 * Partial members of CatalogTable that turn one compared table pair (source and destination) into
 * synchronization scripts, compatibility warnings and summary entries. Synchronize is the entry
 * point: it runs the warning detector first, then picks an incremental sync, a full recreate, a
 * plain drop or a plain create from the table's presence and difference flags. Every path writes
 * into shared project state: CurrentProject.Warnings, CurrentProject.Summaries and the
 * CurrentProject.Options.UseMappedOwners switch, which is turned on only around script generation
 * and always reset in a finally block. The rename, schema-transfer and constraint helpers produce
 * script fragments and mark matched sub-objects so later steps can tell what was already scripted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// When a table present on both sides is recreated, its destination triggers are dropped
        /// along with it, so any trigger that was compared and differs must be forced to drop and
        /// create again.
        /// </summary>
        private void UpdateTriggerObjectsActionForRecreateTable()
        {
            // A table on only one side has no recreate path, so the triggers are left alone.
            if (InBoth)
            {
                foreach (SqlTrigger sqlTrigger in TableDestination.Triggers)
                {
                    // The catalog key is built from object class, owner and name, so a trigger is
                    // looked up the same way the catalog stored it; the cast yields null when the
                    // entry is not a CatalogObject.
                    CatalogObject dbTriggerObject =  CurrentProject.Catalog.Objects[MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Trigger, sqlTrigger.Owner, sqlTrigger.Name)] as CatalogObject;

                    // Triggers that are identical or were not compared keep their own action; only
                    // differing ones are forced.
                    if (dbTriggerObject != null && dbTriggerObject.Compared && dbTriggerObject.InBoth && dbTriggerObject.Different)
                    {
                        // Setting both flags makes the trigger take the drop-and-create branch of
                        // its own synchronization rather than an alter.
                        dbTriggerObject.EnforceCreate = true;
                        dbTriggerObject.EnforceDrop = true;
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of the recreate variant, used when the table exists only in the destination
        /// and is about to be dropped.
        /// </summary>
        private void UpdateTriggerObjectsActionForDropTable()
        {
            if (InDestinationOnly)
            {
                foreach (SqlTrigger sqlTrigger in TableDestination.Triggers)
                {
                    // Same catalog key scheme as the recreate variant: class, owner and name.
                    CatalogObject dbTriggerObject =  CurrentProject.Catalog.Objects[MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Trigger, sqlTrigger.Owner, sqlTrigger.Name)] as CatalogObject;

                    if (dbTriggerObject != null && dbTriggerObject.Compared && dbTriggerObject.InBoth && dbTriggerObject.Different)
                    {
                        dbTriggerObject.EnforceCreate = true;
                        dbTriggerObject.EnforceDrop = true;
                    }
                }
            }
        }


        /// <summary>
        /// Synchronizes the destination table with a source one in its both direct- or sub-objects.
        /// Does it using full re-create, for example by dropping and creating back the table or structured partially with supplementary moving data in temporary table.
        /// </summary>
        /// <param name="before">Generated script depends on before.</param>
        /// <param name="after">Generated script depends on after.</param>
        /// <param name="fkPart">Foreign keys that are split out from the main script and will be commented.</param>
        /// <returns>True if synchronization succeeded, otherwise exception raised.</returns>
        public bool Synchronize(out string before, out string after, out string fkPart)
        {
            // The out values start empty, so a branch that is not taken (for example an identical
            // table with no enforce flags) returns three empty scripts and still reports true.
            before = "";
            after = "";
            fkPart = "";

            // Warnings are collected before any branch runs, so they are recorded even when no
            // script is produced.
            WarningDetector.DetectWarnings(this);

            // An incremental sync applies only to a differing table that is not forced to drop or
            // create; forced tables fall through to the last branch.
            if (this.Different && !EnforceDrop && !EnforceCreate)
            {
                // Mapped owners are enabled only while scripting the changed table; the finally
                // block restores false even if script generation throws.
                CurrentProject.Options.UseMappedOwners = true;

                try
                {
                    if (NeedFullRecreate)
                    {
                        // The final argument is true here and false in the forced branch below, so
                        // FullRecreateTable is told which of the two paths called it.
                        FullRecreateTable(out before, out after, out fkPart, true);
                    }
                    else
                    {
                        // Members must be matched before the light sync, which works from the
                        // matched column and sub-object collections.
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
                // Dropping a destination-only table loses its rows, so a data-loss warning is
                // added before the drop script is produced.
                CurrentProject.Warnings.Add(WarningType.TableDataLoss, TableDestination.Name, TableDestination);
                TableDestination.ScriptDrop(out before);
            }
            else if (InSourceOnly)
            {
                // A source-only table needs just a create script; foreign keys come back
                // separately in fkPart.
                TableSource.ScriptCreate(out after, out fkPart);
            }
            else if (this.EnforceDrop && this.EnforceCreate)
            {
                // Forced drop and create rebuilds the destination table, which is also recorded as
                // possible data loss.
                CurrentProject.Warnings.Add(WarningType.TableDataLoss, TableDestination.Name, TableDestination);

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

            // Failures surface as exceptions, so every path that returns reports true.
            return true;
        }

    	/// <summary>
    	/// Warns about SQL Server 2008-era source features that cannot be scripted at the selected
    	/// compatibility level; tables present only in the destination have nothing to script and
    	/// are skipped.
    	/// </summary>
    	private void GenerateWarningsForTable2008()
        {
            if (InDestinationOnly)
                return;

            var table2008 = TableSource as Sql2008Table;

            if (table2008 == null)
                return;

            // Applies only below Sql2008R2; the Azure level is excluded even when it compares
            // lower, and is handled by GenerateWarningsForTableAzure.
            if (table2008.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2008R2 && table2008.Formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure)
            {
                //Warning generated for data compression
                if (!CurrentProject.Options.IgnoreFileGroups)
                {
                    // Compression is only checked when filegroups are not ignored; the first
                    // partition with compression other than NONE (case-insensitive) adds one
                    // warning and the loop stops, so a table gets at most one such warning.
                    foreach (Sql2008Partition partition in table2008.PhysicalPartitions)
                    {
                        if (String.Compare(partition.DataCompression, "NONE", StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            CurrentProject.Warnings.Add(WarningType.DataCompressionIsNotSupportedIn2005, TableSource.QualifiedName,
                                                        TableSource);
                            break;
                        }
                    }
                }
                //Warning generated for change tracking
                if (table2008.ChangeTrackingEnabled)
                    CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotSupportedIn2005, TableSource.QualifiedName,
                                                TableSource);
                //Iterate all created or altered columns in the base table
                if (Different)
                {
                    // For a differing table only created or altered columns are checked; unchanged
                    // columns already exist in the destination and need no warning.
                    foreach (MatchedColumns mc in this.MatchedColumns.Values)
                    {
                        // TypeOfChanging is a bit set, so a column can be flagged both Create and
                        // Alter; either bit is enough.
                        if (SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Create) ||
                            SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Alter))
                        {
                            //Generate warning for Sparse and column set property
                            if (mc.SubObjSource as Sql2008Column != null)
                            {
                                // Each column property is tested on its own, so one column can add
                                // several warnings, while the two native type id checks are
                                // exclusive through else-if.
                                if (((Sql2008Column)mc.SubObjSource).IsSparse)
                                    CurrentProject.Warnings.Add(WarningType.SparsePropertyIsNotSupportedIn2005,
                                                                mc.ColumnSource.Name, TableSource.QualifiedName,
                                                                TableSource);
                                if (((Sql2008Column)mc.SubObjSource).IsColumnSet)
                                    CurrentProject.Warnings.Add(WarningType.ColumnSetPropertyIsNotSupportedIn2005,
                                                                mc.ColumnSource.Name, TableSource.QualifiedName,
                                                                TableSource);
                                if (((Sql2008Column)mc.SubObjSource).NativeTypeId == 42)
                                    CurrentProject.Warnings.Add(WarningType.DateTime2TypeIsNotSupportedIn2005,
                                                                mc.ColumnSource.Name, TableSource.QualifiedName,
                                                                TableSource);
                                else if (((Sql2008Column)mc.SubObjSource).NativeTypeId == 43)
                                    CurrentProject.Warnings.Add(WarningType.DateTimeOffsetTypeIsNotSupportedIn2005,
                                                                mc.ColumnSource.Name, TableSource.QualifiedName,
                                                                TableSource);
                            }
                        }
                    }
                }
                else
                {
                    // An identical or new table is checked column by column over the full source
                    // definition, plus its indexes, since the whole table may be scripted.
                    if (InSource)
                    {
                        foreach (SqlColumn column in TableSource.Columns)
                        {
                            var col = column as Sql2008Column;
                            if (col != null)
                            {
                                if (col.IsSparse)
                                    CurrentProject.Warnings.Add(WarningType.SparsePropertyIsNotSupportedIn2005,
                                                                column.Name, TableSource.QualifiedName, TableSource);
                                if (col.IsColumnSet)
                                    CurrentProject.Warnings.Add(WarningType.ColumnSetPropertyIsNotSupportedIn2005,
                                                                column.Name, TableSource.QualifiedName, TableSource);
                                if (col.IsFilestream)
                                    CurrentProject.Warnings.Add(
                                        WarningType.FileStreamPropertyIsNotSupportedIn2005, column.Name,
                                        TableSource.QualifiedName, TableSource);
                                // This warning needs both conditions: the native type id must
                                // match and the user type id must be one of the three listed
                                // values.
                                if (col.NativeTypeId == 240)
                                    if (col.UserTypeId == 128 || col.UserTypeId == 129 || col.UserTypeId == 130)
                                        CurrentProject.Warnings.Add(
                                            WarningType.GeographyGeometryHierarchyIdTypesAreNotSupportedIn2005,
                                            column.Name, TableSource.QualifiedName, TableSource);
                                if (col.NativeTypeId == 42)
                                    CurrentProject.Warnings.Add(WarningType.DateTime2TypeIsNotSupportedIn2005,
                                                                column.Name, TableSource.QualifiedName, TableSource);
                                if (col.NativeTypeId == 43)
                                    CurrentProject.Warnings.Add(WarningType.DateTimeOffsetTypeIsNotSupportedIn2005,
                                                                column.Name, TableSource.QualifiedName, TableSource);
                            	if (col.NativeTypeId == 40)
                            		CurrentProject.Warnings.Add(WarningType.DateTypeIsNotSupportedIn2005,
                            		                            column.Name, TableSource.QualifiedName, TableSource);
                                if (col.NativeTypeId == 41)
                                    CurrentProject.Warnings.Add(WarningType.TimeTypeIsNotSupportedIn2005,
                                                                column.Name, TableSource.QualifiedName, TableSource);
                            }
                        }
                        // Only indexes typed as Sql2008Index can report a spatial flag; every
                        // spatial index adds its own warning.
                        foreach (SqlIndex index in table2008.Indexes)
                        {
                            var ind = index as Sql2008Index;
                            if (ind != null && ind.IsSpatialIndex)
                                CurrentProject.Warnings.Add(WarningType.SpatialIndexIsNotSupportedIn2005,
                                                            ind.Name, TableSource.QualifiedName,
                                                            TableSource);
                        }
                    }
                }
            }
    	}

        /// <summary>
        /// Warns when a memory-optimized source table would be scripted at a compatibility level
        /// below Sql2014.
        /// </summary>
        private void GenerateWarningsForTable2014()
        {
            if (InDestinationOnly)
                return;

            var table2014 = TableSource as Sql2014Table;

            if (table2014 != null && table2014.IsMemoryOptimized && table2014.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2014)
            {
                CurrentProject.Warnings.Add(WarningType.MemoryOptimizedTableIsNotSupported, table2014.QualifiedName, table2014);
            }
        }
        
        /// <summary>
        /// Warnings about FileTable conversion apply only to tables on both sides, because a
        /// conversion needs an existing destination table.
        /// </summary>
        private void GenerateWarningsForTable2011()
        {
            if (!InBoth)
                return;

            var sourceTable2012 = TableSource as Sql2012Table;
            var destinationTable2012 = TableDestination as Sql2012Table;

            // Both flags default to false when the table is not a Sql2012Table, so older table
            // types count as ordinary tables.
            bool isSourceFileTable = sourceTable2012 != null && sourceTable2012.IsFileTable;
            bool isDestinationFileTable = destinationTable2012 != null && destinationTable2012.IsFileTable;

            // If neither side is a FileTable there is no conversion to warn about.
            if (!isSourceFileTable && !isDestinationFileTable)
                return;

            // Below Sql2012 the two mismatches each get their own warning; when both sides are
            // FileTables nothing is added.
            if (TableSource.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2012)
            {
                if (isSourceFileTable && !isDestinationFileTable)
                    CurrentProject.Warnings.Add(WarningType.FileTableIsNotSupportedIn2008, TableSource.QualifiedName,
                                                TableSource);
                if (!isSourceFileTable && isDestinationFileTable)
                    CurrentProject.Warnings.Add(WarningType.NotFileTableCannotBeConvertedToFileTable, TableSource.QualifiedName,
                                                TableSource);
            }
        }

        /// <summary>
        /// Reports whether a table uses any filegroup other than primary, for example FileGroupName
        /// "FG_DATA" gives true while "PRIMARY" does not, as the comparison ignores case.
        /// </summary>
        internal static Boolean HasFilegroup(SqlTable table)
        {
            // A null or empty name means no explicit filegroup and is not counted.
            if (!string.IsNullOrEmpty(table.FileGroupName) && String.Compare(table.FileGroupName, "primary", true) != 0)
                return true;

            var table2012 = table as Sql2012Table;
            if (table2012 == null || !table2012.IsFileTable)
            {
                // The image filegroup is only considered for tables that are not FileTables.
                if (!string.IsNullOrEmpty(table.FileGroupImageName) && String.Compare(table.FileGroupImageName, "primary", true) != 0)
                    return true;
            }
            return false;
        }

    	/// <summary>
    	/// Collects warnings for features a table uses that the destination cannot accept when that
    	/// destination is an Azure database.
    	/// </summary>
    	private void GenerateWarningsForTableAzure()
    	{
            // The check is driven by the destination database version, not by the script
            // compatibility option used in the other warning methods.
            if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
            {
                if (InSource)
                {
                    //Warning generated for data compression and change tracking
                    var table2008 = TableSource as Sql2008Table;
                    if (table2008 != null)
                    {
                        if (!CurrentProject.Options.IgnoreFileGroups)
                        {
                            // As in the 2008 check, only the first compressed partition raises a
                            // warning, and only when filegroups are not ignored.
                            foreach (Sql2008Partition partition in table2008.PhysicalPartitions)
                            {
                                if (String.Compare(partition.DataCompression, "NONE", StringComparison.OrdinalIgnoreCase) != 0)
                                {
                                    CurrentProject.Warnings.Add(WarningType.DataCompressionIsNotSupportedInAzure,
                                                                TableSource.QualifiedName, TableSource);
                                    break;
                                }
                            }
                        }
                        if (table2008.ChangeTrackingEnabled)
                            CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotSupportedInAzure, TableSource.QualifiedName, TableSource);
                    }
                }
                //Warning generated for file-groups
				if (InSourceOnly || (Different && (DiffFilegroups || EnforceCreate || EnforceDrop || NeedFullRecreate)))
                {
                    // Reached only for a source-only table or a differing table whose filegroup
                    // changed or which is forced or fully recreated, because only then would a
                    // filegroup clause be scripted.
                    if (HasFilegroup(TableSource))
                    {
						CurrentProject.Warnings.Add(WarningType.CannotSyncFileGroupsToAzure, TableSource.QualifiedName, TableSource);
                    }
                }
                if (InSource)
                {
                    //Warning generated for FileTable property
                    var table2012 = TableSource as Sql2012Table;
                    // A FileTable gets a single table-level warning; its columns are not checked
                    // for FILESTREAM, which is done only for ordinary tables.
                    if (table2012 != null && table2012.IsFileTable)
                        CurrentProject.Warnings.Add(WarningType.FileTableIsNotSupportedInAzure, TableSource.QualifiedName,
                                                    TableSource);
                    else  //Warning generated for FileStream property
                        foreach (SqlColumn column in TableSource.Columns)
                        {
                            var col = column as Sql2008Column;
                            if (col != null)
                            {
                                if (col.IsFilestream)
                                    CurrentProject.Warnings.Add(WarningType.FileStreamPropertyIsNotSupportedInAzure, column.Name, TableSource.QualifiedName, TableSource);
                            }
                        }
                }
            }
	    }

        /// <summary>
        /// Warnings for scripting toward SQL Server 2000 and back from it; destination-only tables
        /// and a missing source table are skipped.
        /// </summary>
        private void GenerateWarningsForTable2000()
        {
            if (InDestinationOnly)
                return;

            SqlTable tableSource = TableSource;

            if (tableSource == null)
                return;

            // At any level above Sql2000, extended properties on statistics cannot be scripted;
            // the first statistics object that has any adds one warning and the loop stops.
            if (tableSource.Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.Sql2000)
            {
                foreach (SqlStatistics statistics in tableSource.Statistics)
                {
                    if (statistics.ExProperties != null && statistics.ExProperties.Count > 0)
                    {
                        CurrentProject.Warnings.Add(WarningType.ExtendedPropertiesForStatisticsAreNotSupportedInNot2000,
                                                    statistics.Name, tableSource.QualifiedName, tableSource);
                        break;
                    }
                }
            }
            // The column checks apply only below Sql2005 and exclude both Azure levels.
            if (tableSource.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && tableSource.Formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure && (tableSource.Formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzureV12) )

            {
                if (Different)
                {
                    //Iterate all created or altered columns in the base table
                    foreach (MatchedColumns mc in this.MatchedColumns.Values)
                    {
                        if (SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Create) || SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Alter))
                        {
                            //Generate warning for max datatype
                            if (mc.SubObjSource as Sql2005Column != null)
                            {
                                // A Binary or String class column with Length -1 is the max-length
                                // form; a fixed length such as 50 does not warn.
                                if ((((Sql2005Column)mc.SubObjSource).ClassOfThisNativeType == ClassOfNativeType.Binary || ((Sql2005Column)mc.SubObjSource).ClassOfThisNativeType == ClassOfNativeType.String) && ((Sql2005Column)mc.SubObjSource).Length == -1)
                                    CurrentProject.Warnings.Add(WarningType.DataTypeWithMaxLengthIsNotSupportedIn2000, mc.ColumnSource.Name, tableSource.QualifiedName, tableSource);

                                //Generate warning for XML type
                                if (((Sql2005Column)mc.SubObjSource).NativeTypeId == 241)
                                    CurrentProject.Warnings.Add(WarningType.XmlTypeIsNotSupportedIn2000, mc.ColumnSource.Name, tableSource.QualifiedName, tableSource);
                            }
                        }
                    }
                }
                else
                {
                    if (InSource)
                    {
                        //Iterate all new columns in the base table
                        foreach (SqlColumn column in tableSource.Columns)
                        {
                            // Only columns typed as Sql2005Column carry the class, length and
                            // native type id used by these checks; others are passed over.
                            if (column as Sql2005Column != null)
                            {
                                //Generate warning for max datatype
                                if ((((Sql2005Column)column).ClassOfThisNativeType == ClassOfNativeType.Binary || ((Sql2005Column)column).ClassOfThisNativeType == ClassOfNativeType.String) && ((Sql2005Column)column).Length == -1)
                                    CurrentProject.Warnings.Add(WarningType.DataTypeWithMaxLengthIsNotSupportedIn2000, column.Name, tableSource.QualifiedName, tableSource);

                                //Generate warning for XML type
                                if (((Sql2005Column)column).NativeTypeId == 241)
                                    CurrentProject.Warnings.Add(WarningType.XmlTypeIsNotSupportedIn2000, column.Name, tableSource.QualifiedName, tableSource);
                            }
                        }
                    }                    
                }
            }            
        }

    	/// <summary>
    	/// Decides whether a rename can be scripted in place of recreating the table.
    	/// </summary>
    	private bool CanUseRename
    	{
			get
			{
				// Any dependent drop of a column forces a recreate, so rename is refused.
				if (this.DependentActions.List.Count > 0)
				{
					foreach (ScriptAction action in this.DependentActions.List.Values)
					{
						// The class name is compared as the exact string "Column".
						if (action.ActionType == ScriptActionType.Drop && action.SubObject.ObjectClassName == "Column")
							return false;
					}
				}

                //to check if table needs filestream columns recreation
                if (NeedRecreateFilestreamColumns)
                {
                    return false;
                }

                // A memory-optimized destination table also rules out renaming.
                if (InDestination)
                {
                    var memOptTable = DestinationObject as Sql2014Table;
                    if (memOptTable != null && memOptTable.IsMemoryOptimized)
                    {
                        return false;
                    }
                }
                
                return true;
    		}
    	}

        /// <summary>
        /// Builds an sp_rename call and a matching summary entry only when both objects are tables
        /// whose names differ by ordinal comparison; otherwise it returns an empty string and adds
        /// nothing.
        /// </summary>
        private string GenerateRenameScriptForTable(ISqlObject obj1, ISqlObject obj2)
        {
            string script = string.Empty;

            if (obj1 != null && obj2 != null && obj1.ObjectClass == SqlObjClass.Table &&
                obj2.ObjectClass == SqlObjClass.Table && String.Compare(obj1.Name, obj2.Name, StringComparison.Ordinal) != 0)
            {
                // With owner dbo, obj2 name Old and obj1 name New, the call renames dbo.Old to
                // New; single quotes are doubled because every value is placed inside an N''
                // string literal, and the formatter's delimiter closes the statement.
                script = string.Format(CultureInfo.InvariantCulture, "EXEC sp_rename N'{0}.{1}', N'{2}'{3}",
                                       SqlHelper.SquareQuoted(obj1.Owner).Replace("'", "''"),
                                       SqlHelper.SquareQuoted(obj2.Name).Replace("'", "''"),
                                       obj1.Name.Replace("'", "''"), obj1.Formater.Delimiter);

            	// The summary is added to the table group so the rename is shown together with the
            	// other table actions.
            	Summary summary = new Summary(string.Format(CultureInfo.InvariantCulture,
                                                            GuiStrings.SummaryRenameTableTo,
															CatalogObject.GetQualifiedName(obj1.Owner, obj2.Name),
															obj1.Name), GuiStrings.SummaryRename, TableSource, null);

                summary.UpdateSubOrder();
                CurrentProject.Summaries.Add(summary, (int)SqlObjClass.Table);
            }

            return script;
        }

        /// <summary>
        /// Moves the destination table to the source's schema or owner; returns an empty string
        /// when the objects are not both tables or nothing differs.
        /// </summary>
        private string GenerateAlterSchemaScriptForTable(ISqlObject obj1, ISqlObject obj2)
        {
            string script = string.Empty;
            var srcTable = obj1 as Sql2005Table;
            var dstTable = obj2 as Sql2005Table;

            if (obj1 != null && obj2 != null && obj1.ObjectClass == SqlObjClass.Table && obj2.ObjectClass == SqlObjClass.Table)
            {
                // Above Sql2000 with both sides typed as Sql2005Table, schemas are compared;
                // otherwise the owner names are compared and sp_changeobjectowner is used.
                if (CurrentProject.SynchronizeCompatibilityLevel > ScriptCompatibilityLevel.Sql2000 && srcTable != null && dstTable != null)
                {
                    if (String.Compare(srcTable.SchemaName, dstTable.SchemaName, StringComparison.Ordinal) != 0)
                    {
                        // With source schema sales and destination dbo.Orders, this emits ALTER
                        // SCHEMA [sales] TRANSFER followed by the destination's qualified name and
                        // the delimiter.
                        script =
                            string.Format(CultureInfo.InvariantCulture, "ALTER SCHEMA [{0}] TRANSFER {1}{2}",
                                          srcTable.SchemaName, dstTable.QualifiedName, dstTable.Formater.Delimiter);

                        Summary summary = new Summary(
                             string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryAlterSchemaForTo, "table",
                                           CatalogObject.GetQualifiedName(dstTable.Owner, dstTable.Name), srcTable.SchemaName),
                             GuiStrings.SummaryAlterSchema, TableSource, null);

                        summary.UpdateSubOrder();
                        CurrentProject.Summaries.Add(summary, (int)SqlObjClass.Table);
                    }
                }
                else if (String.Compare(obj1.Owner, obj2.Owner, StringComparison.Ordinal) != 0)
                {
                    // This path adds no summary entry, unlike the schema transfer above.
                    script = string.Format(CultureInfo.InvariantCulture, "EXEC sp_changeobjectowner N'{0}', N'{1}'{2}",
                                           obj2.QualifiedName, obj1.Owner, obj2.Formater.Delimiter);
                }
            }

            return script;
        }

        /// <summary>
        /// Looks up a destination column by name, ignoring case, and returns the change flags of
        /// the first match, or None if no matched destination column has that name.
        /// </summary>
        private TypeOfChange GetColumnTypeOfChange(string columnName)
        {
            foreach (MatchedColumns mc in this.MatchedColumns.Values)
            {
                if (mc.InDestination && String.Compare(mc.ColumnDestination.Name, columnName, StringComparison.OrdinalIgnoreCase) == 0)
                    return mc.TypeOfChanging;
            }

            return TypeOfChange.None;
        }


        #region ALTER TABLE ADD/DROP CONSTRAINT support
        /// <summary>
        /// Scripts one constraint's create and marks its matched check or default entry as created,
        /// so later steps do not script it again.
        /// </summary>
        internal string ScriptCreateConstraint(SqlSubObject c)
        {
            // Matching runs first so MatchedChecks and MatchedDefaults hold entries for the lookup
            // below.
            MatchMembers();
            string script;
            c.ScriptCreate(out script);

            // Only check and default constraints are tracked; other sub-objects are scripted
            // without being marked.
            if (c is SqlCheckConstraint)
            {
                MatchedTablesSubobjects mts = GetMatchedSubObjectBySqlSubObject(c, MatchedChecks, true);
                if (mts != null)
                    mts.Created = true;
            }
            else if (c is SqlDefaultConstraint)
            {
                MatchedTablesSubobjects mts = GetMatchedSubObjectBySqlSubObject(c, MatchedDefaults, true);
                if (mts != null)
                    mts.Created = true;
            }

            return script;
        }

        /// <summary>
        /// Mirror of ScriptCreateConstraint: scripts the drop and flags the matched check or
        /// default entry as dropped.
        /// </summary>
        internal string ScriptDropConstraint(SqlSubObject c)
        {
            MatchMembers();
            string script;
            c.ScriptDrop(out script);

            // A constraint with no matching entry is still scripted; only the flag update is
            // skipped.
            if (c is SqlCheckConstraint)
            {
                MatchedTablesSubobjects mts = GetMatchedSubObjectBySqlSubObject(c, MatchedChecks, true);
                if (mts != null)
                    mts.Droped = true;
            }
            else if (c is SqlDefaultConstraint)
            {
                MatchedTablesSubobjects mts = GetMatchedSubObjectBySqlSubObject(c, MatchedDefaults, true);
                if (mts != null)
                    mts.Droped = true;
            }

            return script;
        }
        #endregion

    }
}
