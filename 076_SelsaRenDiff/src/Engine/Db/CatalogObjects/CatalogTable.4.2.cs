/*
 * Builds the SQL scripts that rebuild a table whose changes cannot be made in place, plus single
 * statements that move a table to another schema or owner or rename it. FullRecreateTable writes
 * into two in-memory buffers: a "before" script that saves data into a temp table and drops the
 * old table or its dependents, and an "after" script that creates the table from the source model,
 * copies data back, restores system versioning and drops the temp table. Both buffers are then
 * turned into strings. Throughout, flags on the shared formatter options and on source model
 * objects are saved, changed and put back around scripting calls. Summaries describing each step
 * are added to CurrentProject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>A catalog object table</summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>Full recreate table</summary>
        /// <param name="before">   [out] The before</param>
        /// <param name="after">    [out] The after</param>
        /// <param name="fkPart">   [out] The fk part</param>
        /// <param name="useRename">true to use rename and false to use drop</param>
        /// <param name="dropFK">   The drop FK</param>
        /// <param name="createFK"> The create FK</param>
        private void FullRecreateTable(out string before, out string after, out string fkPart, bool useRename, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            // Out parameters must be set on every path; fkPart keeps this empty value unless
            // TableSource.ScriptCreate overwrites it in the temp-table branch.
            fkPart = "";
            before = "";
            after = "";

            // Statements that must run first (data save, drops) go to the "before" buffer, while
            // rebuild and restore statements go to the "after" buffer; both are read back into
            // strings at the end.
            MemoryStream msFKBefore = new MemoryStream();
            StreamWriter swFKBefore = new StreamWriter(msFKBefore);

            MemoryStream msFKAfter = new MemoryStream();
            StreamWriter swFKAfter = new StreamWriter(msFKAfter);

            // Set only when drop mode copies the data into the temp table here; later its negation
            // is passed to SyncColumnSets when the copy-back lists are built.
            bool needPreserveData = false;

            // When FullRecreateFileTable returns true it has written the rebuild itself, so only
            // table members are queued through the FK action lists and none of the temp-table
            // logic below runs.
            if (FullRecreateFileTable(swFKBefore, swFKAfter, dropFK, createFK))
            {
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            else
            {
                // Temp-table path: triggers are updated and the warning is raised before any
                // script text is written.
                UpdateTriggerObjectsActionForRecreateTable();
                ProduceWarningForFullRecreating();

                // The temp name comes from the destination table Id, e.g. Id 1234 gives temp1234,
                // qualified with the quoted owner; the temp name itself is left unquoted.
                string tempTable = string.Format(CultureInfo.InvariantCulture, "temp{0}", TableDestination.Id);
                string qualifiedTempTable = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), tempTable);

                string qualifiedOrigTable = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), TableDestination.Formater.SquareQuoted(TableDestination.Name));

                Engine.Comments.Summary s = null;

                // In drop mode the original table is about to be dropped, so its rows are copied
                // into a new temp table first; in rename mode the original is itself renamed to
                // the temp name at 224, so no copy is needed.
                if (useRename == false && IsDestinationTableExternal == false)
                {
                    string columnList = "";
                    string columnPreserveDataList = "";
                    string columnListSource = "";
                    string columnPreserveDataListSource = "";

                    // The first call (first argument false) gives the INSERT target list in
                    // columnList; the second (true) gives the SELECT list read from the original
                    // table; the source-side outputs are not used here.
                    SyncColumnSets(false, out columnListSource, out columnList, false, true);
                    SyncColumnSets(true, out columnPreserveDataListSource, out columnPreserveDataList, false, true);

                    needPreserveData = true;

                    string str = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryPreserveDataEx, qualifiedOrigTable, qualifiedTempTable);
                    s = new Summary(str, GuiStrings.SummaryPreserveData, TableDestination, null);
                    // This summary is added with -1 and its SubOrder forced to -1, unlike the
                    // later summaries, which are added with 1.
                    CurrentProject.Summaries.Add(s, -1);
                    s.SubOrder = -1;
                    swFKBefore.Write(Engine.Comments.CommentsHelper.GetComment(CurrentProject.Options, str));


                    // When the destination needs explicit identity values, IDENTITY_INSERT is
                    // switched on for the temp table around the copy, and ON and OFF are always
                    // written as a pair.
                    bool preserveIdentity = NeedIdentityInsertForDestination;

                    // The temp table has to be created before the INSERT ... SELECT that fills it.
                    GenerateTemporaryTableCreationScript(swFKBefore, qualifiedTempTable, SqlObjectDestination);

                    if (preserveIdentity)
                    {
                        swFKBefore.Write("SET IDENTITY_INSERT {0} ON{1}", qualifiedTempTable, "\r\n");
                    }

                    swFKBefore.Write("INSERT INTO {0} ({1}){2}", qualifiedTempTable, columnList, "\r\n");
                    swFKBefore.Write("   SELECT {0} FROM {1}{2}", columnPreserveDataList, qualifiedOrigTable, "\r\n");

                    if (preserveIdentity)
                    {
                        swFKBefore.Write("SET IDENTITY_INSERT {0} OFF{1}", qualifiedTempTable, "\r\n");
                    }
                    // GO closes the batch so the copy finishes before the drop statements that
                    // follow.
                    swFKBefore.Write("\r\nGO\r\n\r\n");
                }

                // References are dropped ahead of the table in both modes.
                DropReferences(dropFK);

                // Drop mode: the original table is removed outright, because its data already sits
                // in the temp table.
                if (useRename == false)
                {
                    DropExProperties(dropFK);
                    DropAllForeignKeys(dropFK);

                    // When filestream columns must be recreated, a plain DROP with its own
                    // existence check is written directly instead of going through ScriptDrop.
                    if (NeedRecreateFilestreamColumns)
                    {
                        swFKBefore.Write(TableDestination.Formater.ProcessSummary(ScriptActionType.Drop, TableDestination));
                        TableDestination.ScriptCheckBeforeDrop(swFKBefore);
                        swFKBefore.Write("DROP {0} {1}", TableDestination.ObjectClassName.ToUpper(), TableDestination.QualifiedName);
                        swFKBefore.Write(TableDestination.Formater.Delimiter);
                        swFKBefore.Flush();
                    }
                    else
                    {
                        // Otherwise each check constraint present in the destination, except those
                        // already in droppedSqlConstraints (matched by reference), is written with
                        // ScriptCreate into the before script ahead of the drop.
                        foreach (MatchedTablesSubobjects matchedConstraints in MatchedChecks.Values)
                        {
                            bool skip = false;
                            foreach (SqlSubObject subDest in droppedSqlConstraints)
                            {
                                if (matchedConstraints.InDestination && matchedConstraints.SubObjDestination == subDest)
                                {
                                    skip = true;
                                    break;
                                }
                            }
                            if (skip == false && matchedConstraints.InDestination)
                            {
                                matchedConstraints.SubObjDestination.ScriptCreate(swFKBefore);
                            }
                        }
                        // ScriptDrop runs with foreign keys, checks and defaults ignored on the
                        // shared formatter options; the finally block restores all three flags
                        // even if ScriptDrop throws, so later scripting sees the original
                        // settings.
                        bool savedIgnoreForeignKeys = TableDestination.Formater.Options.IgnoreForeignKeys;
                        TableDestination.Formater.Options.IgnoreForeignKeys = true;

                        bool savedIgnoreChecks = TableDestination.Formater.Options.IgnoreChecks;
                        TableDestination.Formater.Options.IgnoreChecks = true;

                        bool savedIgnoreDefaults = TableDestination.Formater.Options.IgnoreDefaults;
                        TableDestination.Formater.Options.IgnoreDefaults = true;

                        try
                        {
                            ScriptDrop(TableDestination, swFKBefore);
                        }
                        finally
                        {
                            TableDestination.Formater.Options.IgnoreForeignKeys = savedIgnoreForeignKeys;
                            TableDestination.Formater.Options.IgnoreChecks = savedIgnoreChecks;
                            TableDestination.Formater.Options.IgnoreDefaults = savedIgnoreDefaults;
                        }
                    }
                }

                // For an external destination, the rename, copy-back and temp-table cleanup blocks
                // below are skipped.
                bool showMessages = !IsDestinationTableExternal;
                // Memory-optimized comes from a 2014 destination and remote data archive from a
                // 2016 source; either one skips the constraint and key drops here and the foreign
                // key and check recreation at 320.
                bool isMemoryOptimized = false;
                
                if (TableDestination is Sql2014Table tableDestination)
                {
                    isMemoryOptimized = tableDestination.IsMemoryOptimized;
                }

                bool isRemoteDataArchiveEnabled = false;

                if (TableSource is Sql2016Table tableSource)
                {
                    isRemoteDataArchiveEnabled = tableSource.IsRemoteDataArchiveEnabled;
                }

                // Rename mode: dependent objects are dropped, then the table is renamed to the
                // temp name so its rows survive until the copy-back.
                if (useRename)
                {
                    DropExProperties(dropFK);

                    if (CurrentProject.Options.ScriptCompatibility >= ScriptCompatibilityOption.Sql2005OrHigher)
                    {
                        (TableDestination as Sql2005Table).ScriptDropXmlIndexes(swFKBefore);
                    }

                    Sql2008Table destinationTable = TableDestination as Sql2008Table;
                    Sql2008Table sourceTable = TableDestination as Sql2008Table;

                    if (isMemoryOptimized == false && isRemoteDataArchiveEnabled == false)
                    {
                        DropAllForeignKeys(dropFK);
                        DropAllChecks(dropFK);

                        TableDestination.ScriptDropDefaults(swFKBefore);
                        TableDestination.ScriptDropIndexes(swFKBefore);
                        TableDestination.ScriptDropBoundDefaults(swFKBefore);
                        TableDestination.ScriptDropBoundRules(swFKBefore);
                        TableDestination.ScriptDropStatistics(swFKBefore);

                        // Uniques are dropped only when there is no filestream group; with one,
                        // the non-external path renames them at 215 instead.
                        if (TableDestination.FileStreamGroupId == 0)
                        {
                            TableDestination.ScriptDropUniques(swFKBefore);
                        }

                        if (destinationTable != null && sourceTable.Formater.Options.ScriptCompatibility >= ScriptCompatibilityOption.Sql2008OrHigher &&
                            destinationTable.ChangeTrackingEnabled == true && destinationTable.Formater.Options.IgnoreChangeTracking == false)
                        {
                            DisableChangeTracking(swFKBefore, destinationTable);
                        }
                        // The primary key is dropped unless the source targets AzureDatabase; in
                        // that case it is renamed with ScriptRenamePrimaryKey at 219.
                        if (TableSource.Formater.Options.ScriptCompatibility != ScriptCompatibilityOption.AzureDatabase)
                        {
                            TableDestination.ScriptDropPrimaryKey(swFKBefore);
                        }
                    }

                    if (showMessages)
                    {
                        // The optional existence test queries dbo.sysobjects below the 2005
                        // compatibility level and sys.objects from 2005 on, with type 'U' for user
                        // tables.
                        if (CurrentProject.Options.CheckForExistence)
                        {
                            if (CurrentProject.SynchronizeCompatibilityLevel < DbCompatibilityLevel.Version2005)
                            {
                                swFKAfter.Write("IF (EXISTS(SELECT * FROM dbo.sysobjects WHERE [id] = OBJECT_ID(N{0}) AND [type]='U')){1}", SqlHelper.SqlQuoted(qualifiedOrigTable), "\r\n");
                            }
                            else
                            {
                                swFKAfter.Write("IF (EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}) AND [type]='U')){1}", SqlHelper.SqlQuoted(qualifiedOrigTable), "\r\n");
                            }
                        }
                        if (TableDestination.FileStreamGroupId != 0)
                        {
                            ScriptRenameUniques(swFKAfter, tempTable);
                        }   
                        if (TableSource.Formater.Options.ScriptCompatibility == ScriptCompatibilityOption.AzureDatabase)
                        {
                            ScriptRenamePrimaryKey(swFKAfter, tempTable);
                        }

                        // The new name is the unqualified temp name, so the table keeps its
                        // schema; both names go through SqlQuoted so they can follow N as string
                        // literals.
                        swFKAfter.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}", SqlHelper.SqlQuoted(qualifiedOrigTable), SqlHelper.SqlQuoted(tempTable), "\r\nGO\r\n\r\n");
                    }
                    else
                    {
                        // An external destination is dropped if it exists, not renamed. Its
                        // summary's SubOrder is negated after UpdateSubOrder, e.g. 5 becomes -5.
                        string strDrop = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDropTable, qualifiedOrigTable);
                        Summary sDrop = new Summary(strDrop, GuiStrings.SummaryDrop, TableSource, null);
                        sDrop.UpdateSubOrder();
                        sDrop.SubOrder = -1 * sDrop.SubOrder;
                        CurrentProject.Summaries.Add(sDrop);

                        swFKAfter.Write(Engine.Comments.CommentsHelper.GetComment(CurrentProject.Options, strDrop));
                        swFKAfter.Write("IF OBJECT_ID({1}) IS NOT NULL DROP TABLE {0}{2}", qualifiedOrigTable, SqlHelper.SqlQuoted(qualifiedOrigTable), "\r\nGO\r\n\r\n");
                    }
                }

                string strDefsSource = "";

                // The source is scripted as a bare CREATE TABLE with extended properties,
                // defaults, checks, indexes, bound rules and defaults, statistics, full-text
                // indexes and permissions forced off. Uniques are forced off only below Sql2005
                // compatibility, and the primary key flag is saved but not changed. Every saved
                // value is restored after the create.
                bool savedIgnoreExtProps = TableSource.Formater.Options.IgnoreExtendedProperties;
                TableSource.Formater.Options.IgnoreExtendedProperties = true;

                bool savedIgnoreDefaults2 = TableSource.Formater.Options.IgnoreDefaults;
                TableSource.Formater.Options.IgnoreDefaults = true;

                bool savedIgnorePrimaryKeys = TableSource.Formater.Options.IgnorePrimaryKeys;
                bool savedIgnoreUniqueKeys = TableSource.Formater.Options.IgnoreUniques;
               if (TableSource.Formater.Options.ScriptCompatibility < ScriptCompatibilityOption.Sql2005OrHigher)
                {
                    TableSource.Formater.Options.IgnoreUniques = true;
                }
                bool savedIgnoreChecks2 = TableSource.Formater.Options.IgnoreChecks;
                TableSource.Formater.Options.IgnoreChecks = true;

                bool savedIgnoreIndexes = TableSource.Formater.Options.IgnoreIndexes;
                TableSource.Formater.Options.IgnoreIndexes = true;

                bool savedIgnoreBoundRules = TableSource.Formater.Options.IgnoreBoundRules;
                TableSource.Formater.Options.IgnoreBoundRules = true;

                bool savedIgnoreBoundDefaults = TableSource.Formater.Options.IgnoreBoundDefaults;
                TableSource.Formater.Options.IgnoreBoundDefaults = true;

                bool savedIgnoreStatistics = TableSource.Formater.Options.IgnoreStatistics;
                TableSource.Formater.Options.IgnoreStatistics = true;

                bool savedIgnoreFullTextIndexes = TableSource.Formater.Options.IgnoreFullTextIndexes;
                TableSource.Formater.Options.IgnoreFullTextIndexes = true;

                bool savedPermissions = TableSource.Formater.Options.IgnorePermissions;
                TableSource.Formater.Options.IgnorePermissions = true;

                // On a 2016 source the temporal type is cleared, so the CREATE is written without
                // system versioning; versioning is added back at 393, after the data copy.
                int tempTemporalType = 0;
                Sql2016Table tableSourceSql2016 = TableSource as Sql2016Table;
                if (tableSourceSql2016 != null)
                {
                    tempTemporalType = tableSourceSql2016.TemporalType;
                    tableSourceSql2016.TemporalType = (byte)TemporalType.NonTemporarl;
                }

                // SQL Server rejects explicit values for GENERATED ALWAYS columns, so each such
                // column is reset to not generated while the CREATE is scripted. The dictionary
                // keeps its original type for the restore at 294 and for finding the period
                // columns at 396.
                Dictionary<Sql2016Column, byte> temporaryColumns = new Dictionary<Sql2016Column, byte>();
                foreach (SqlColumn column in TableSource.Columns)
                {
                    if (column is Sql2016Column columnSql2016 && columnSql2016.GeneratedAlwaysType != (byte)GeneratedAlways.NotGeneratedAlways)
                    {
                        temporaryColumns.Add(columnSql2016, columnSql2016.GeneratedAlwaysType);
                        columnSql2016.GeneratedAlwaysType = (byte)GeneratedAlways.NotGeneratedAlways;
                    }
                }

                // Writes the CREATE TABLE into the after script; fkPart receives the foreign key
                // part for the caller, and strDefsSource is not used further.
                TableSource.ScriptCreate(swFKAfter, out fkPart, out strDefsSource);

                // These are the shared source model objects, so their generated-always type and
                // temporal type must be put back once the script text exists.
                foreach (Sql2016Column column in temporaryColumns.Keys)
                {
                    column.GeneratedAlwaysType = temporaryColumns[column];
                }

                if (tableSourceSql2016 != null)
                {
                    tableSourceSql2016.TemporalType = (byte)tempTemporalType;
                }

                // The defaults flag is restored first, so ScriptCreateDefaults writes defaults as
                // separate statements right after the CREATE.
                TableSource.Formater.Options.IgnoreDefaults = savedIgnoreDefaults2;
                TableSource.ScriptCreateDefaults(swFKAfter);

                TableSource.Formater.Options.IgnoreExtendedProperties = savedIgnoreExtProps;

                TableSource.Formater.Options.IgnorePrimaryKeys = savedIgnorePrimaryKeys;
                TableSource.Formater.Options.IgnoreUniques = savedIgnoreUniqueKeys;
                TableSource.Formater.Options.IgnoreChecks = savedIgnoreChecks2;
                TableSource.Formater.Options.IgnoreIndexes = savedIgnoreIndexes;
                TableSource.Formater.Options.IgnoreBoundRules = savedIgnoreBoundRules;
                TableSource.Formater.Options.IgnoreBoundDefaults = savedIgnoreBoundDefaults;
                TableSource.Formater.Options.IgnoreStatistics = savedIgnoreStatistics;
                TableSource.Formater.Options.IgnoreFullTextIndexes = savedIgnoreFullTextIndexes;

                TableSource.Formater.Options.IgnorePermissions = savedPermissions;

                // Foreign keys and checks are queued through createFK only when they were also
                // dropped, i.e. neither memory-optimized nor remote data archive.
                if (isMemoryOptimized == false && isRemoteDataArchiveEnabled == false)
                {
                    CreateForeignKeys(createFK);
                    CreateChecks(createFK);
                }

                CreateExProperties(createFK);

                // Extended properties are already queued by CreateExProperties, so the flag is
                // forced on around ScriptCreateAdditional and put back after.
                savedIgnoreExtProps = TableSource.Formater.Options.IgnoreExtendedProperties;
                TableSource.Formater.Options.IgnoreExtendedProperties = true;

                ScriptCreateAdditional(TableSource, this, swFKAfter, isMemoryOptimized || isRemoteDataArchiveEnabled);

                TableSource.Formater.Options.IgnoreExtendedProperties = savedIgnoreExtProps;

                string colListSource = "";
                string colListDest = "";

                if (showMessages)
                {
                    // SyncColumnSets returns the number of matched columns. At 0 there is nothing
                    // to copy, so a PRINT and a warning are written instead. The last argument is
                    // true only when no copy was made at 55, i.e. the temp table is the renamed
                    // original.
                    if (SyncColumnSets(true, out colListDest, out colListSource, true, needPreserveData == false) > 0)
                    {
                        if (isMemoryOptimized == false && isRemoteDataArchiveEnabled == false)
                        {
                            // Constraints on the new table are disabled before the copy-back and
                            // re-enabled after it, again only when neither memory-optimized nor
                            // remote archive applies.
                            swFKAfter.Write(Engine.Comments.CommentsHelper.GetComment(CurrentProject.Options, "Disable constraints"));
                            TableSource.ScriptCheckBeforeDrop(swFKAfter);
                            swFKAfter.Write("ALTER TABLE {0} NOCHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
                        }
                        string str = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryCopyDataFromIntoTable, tempTable, qualifiedOrigTable);
                        Summary sChange = new Summary(str, GuiStrings.SummaryCopyDataFrom, TableSource, null);
                        sChange.UpdateSubOrder();
                        // TopOrder is forced non-negative after adding, e.g. -3 becomes 3.
                        CurrentProject.Summaries.Add(sChange, 1);
                        if (sChange != null)
                        {
                            sChange.TopOrder = sChange.TopOrder < 0 ? sChange.TopOrder * -1 : sChange.TopOrder;
                        }
                        swFKAfter.Write(Engine.Comments.CommentsHelper.GetComment(CurrentProject.Options, str));

                        // The copy statements are built as one string and run through
                        // sp_executesql, so a single IF can guard them: the temp table must exist
                        // and TableSource.ExistsStatement must hold.
                        StringBuilder sb = new StringBuilder("\r\n");

                        // This uses the source-side NeedIdentityInsert, while the earlier copy
                        // into the temp table used NeedIdentityInsertForDestination.
                        bool preserveIdentity = NeedIdentityInsert;
                        if (preserveIdentity == true)
                        {
                            sb.AppendFormat("SET IDENTITY_INSERT {0} ON{1}", TableSource.QualifiedName, "\r\n");
                        }

                        sb.AppendFormat("INSERT INTO {0} ({1}){2}", TableSource.QualifiedName, colListDest, "\r\n");
                        sb.AppendFormat("   SELECT {0} FROM {1}{2}", colListSource, qualifiedTempTable, "\r\n");

                        if (preserveIdentity == true)
                        {
                            sb.AppendFormat("SET IDENTITY_INSERT {0} OFF{1}", TableSource.QualifiedName, "\r\n");
                        }

                        swFKAfter.Write(Engine.Comments.CommentsHelper.GetComment(CurrentProject.Options, "Restore data"));
                        swFKAfter.Write("IF OBJECT_ID({0}) IS NOT NULL AND {2}{1}", SqlHelper.SqlQuoted(qualifiedTempTable), "\r\n", TableSource.ExistsStatement);
                        swFKAfter.Write("EXEC sp_executesql N{0}{1}", SqlHelper.SqlQuoted(sb.ToString()), TableSource.Formater.Delimiter);
                        // Text from CurrentProject.UpdateTableData for the source table is
                        // appended right after the copy-back.
                        swFKAfter.Write(CurrentProject.UpdateTableData(TableSource, true));
                        
                        if (isMemoryOptimized == false && isRemoteDataArchiveEnabled == false)
                        {
                            swFKAfter.Write(Engine.Comments.CommentsHelper.GetComment(CurrentProject.Options, "Enable backward constraints"));
                            TableSource.ScriptCheckBeforeDrop(swFKAfter);
                            swFKAfter.Write("ALTER TABLE {0} CHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
                        }
                    }
                    else
                    {
                        swFKAfter.Write(Engine.Comments.CommentsHelper.GetPrint(CurrentProject.Options, string.Format(GuiStrings.TableDoesnotHaveMatchedColumns, TableSource.QualifiedName)) + "GO\r\n");
                        CurrentProject.Warnings.Add(WarningType.TableHaveNoMatchedColumns, TableSource.QualifiedName, TableSource);
                    }
                }

                // For a system-versioned source, the period and versioning are restored after the
                // data is in place. The start and end names come from the recorded
                // generated-always types, and PERIOD is added only when both are found.
                if (tableSourceSql2016 != null && tableSourceSql2016.IsSystemVersioned)
                {
                    string startColumn = null, endColumn = null;
                    foreach (Sql2016Column column in temporaryColumns.Keys)
                    {
                        if (temporaryColumns[column] == (byte)GeneratedAlways.RowStart)
                        {
                            startColumn = column.Name;
                        }
                        else if (temporaryColumns[column] == (byte)GeneratedAlways.RowEnd)
                        {
                            endColumn = column.Name;
                        }
                    }

                    if (string.IsNullOrEmpty(startColumn) == false && string.IsNullOrEmpty(endColumn) == false)
                    {
                        swFKAfter.Write("ALTER TABLE {0} ADD PERIOD FOR SYSTEM_TIME({1}, {2})", tableSourceSql2016.QualifiedName, startColumn, endColumn);
                        swFKAfter.Write(tableSourceSql2016.Formater.Delimiter);
                    }

                    // With no history table, versioning is simply switched on. Otherwise the
                    // history table is named, with ManageOwners turned off only while its
                    // QualifiedName is read.
                    if (tableSourceSql2016.HistoryTable == null)
                    {
                        swFKAfter.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON)", tableSourceSql2016.QualifiedName);
                        swFKAfter.Write(tableSourceSql2016.Formater.Delimiter);
                    }
                    else
                    {
                        bool saveOwners = tableSourceSql2016.HistoryTable.Formater.Options.ManageOwners;
                        tableSourceSql2016.HistoryTable.Formater.Options.ManageOwners = false;
                        string historyTableScript = string.Format(CultureInfo.InvariantCulture, " (HISTORY_TABLE={0})", tableSourceSql2016.HistoryTable.QualifiedName);
                        tableSourceSql2016.HistoryTable.Formater.Options.ManageOwners = saveOwners;
                        swFKAfter.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON{1})", tableSourceSql2016.QualifiedName, historyTableScript);
                        swFKAfter.Write(TableSource.Formater.Delimiter);
                    }
                }

                // The temp table is dropped last, guarded by OBJECT_ID, and only for a
                // non-external destination.
                if (showMessages)
                {
                    string strCleanup = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDropTemporaryTable, tempTable);
                    Summary sCleanup = new Summary(strCleanup, GuiStrings.SummaryDropTemporary, TableSource, null);
                    sCleanup.UpdateSubOrder();
                    CurrentProject.Summaries.Add(sCleanup, 1);
                    if (sCleanup != null)
                    {
                        sCleanup.TopOrder = sCleanup.TopOrder < 0 ? sCleanup.TopOrder * -1 : sCleanup.TopOrder;
                    }

                    swFKAfter.Write(Engine.Comments.CommentsHelper.GetComment(CurrentProject.Options, strCleanup));
                    
                    swFKAfter.Write("IF OBJECT_ID({1}) IS NOT NULL DROP TABLE {0}{2}", qualifiedTempTable, SqlHelper.SqlQuoted(qualifiedTempTable), "\r\nGO\r\n\r\n");
                }
                // References are recreated once the new table exists, in both modes.
                CreateReferences(createFK);
            }

            // Flush moves buffered writer text into the MemoryStream before it is rewound and read
            // from position 0; Close then releases the writer and its stream.
            swFKBefore.Flush();
            msFKBefore.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(msFKBefore, out before);
            swFKBefore.Close();

            swFKAfter.Flush();
            msFKAfter.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(msFKAfter, out after);
            swFKAfter.Close();
        }

        /// <summary>Generates an alter schema script for table</summary>
        /// <param name="obj1"> The first object</param>
        /// <param name="obj2"> The second object</param>
        /// <returns>An alter schema script for table</returns>
        private string GenerateAlterSchemaScriptForTable(ISqlObject obj1, ISqlObject obj2)
        {
            // Returns an empty string when either object is null or not a table, or when schema or
            // owner already match. The result moves obj2 into obj1's schema, or gives it obj1's
            // owner.
            string script = string.Empty;

            Sql2005Table t1 = obj1 as Sql2005Table;
            Sql2005Table t2 = obj2 as Sql2005Table;

            if (obj1 != null && obj2 != null && obj1.ObjectClass == SqlObjClass.Table && obj2.ObjectClass == SqlObjClass.Table)
            {
                // The ALTER SCHEMA branch needs a level above 2000 and both objects as
                // Sql2005Table; failing either condition falls to the owner comparison. Example:
                // t1 schema "sales" and t2 in dbo give ALTER SCHEMA with the quoted "sales", then
                // TRANSFER, t2's QualifiedName and the delimiter.
                if (CurrentProject.SynchronizeCompatibilityLevel > DbCompatibilityLevel.Version2000 && t1 != null && t2 != null)
                {
                    if (string.Compare(t1.SchemaName, t2.SchemaName, StringComparison.Ordinal) != 0)
                    {
                        script = string.Format(CultureInfo.InvariantCulture, "ALTER SCHEMA {0} TRANSFER {1}{2}", SqlHelper.SquareQuoted(t1.SchemaName), t2.QualifiedName, t2.Formater.Delimiter);

                        Summary sAlter = new Summary(string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryAlterSchemaForTo, "table", GetQualifiedName(t2.Owner, t2.Name), t1.SchemaName), GuiStrings.SummaryAlterSchema, TableSource, null);
                        sAlter.UpdateSubOrder();
                        CurrentProject.Summaries.Add(sAlter, 1);
                    }
                }
                else if (string.Compare(obj1.Owner, obj2.Owner, StringComparison.Ordinal) != 0)
                {
                    // Single quotes are doubled because the values sit inside N'...' literals,
                    // e.g. a'b becomes a''b.
                    script = string.Format(CultureInfo.InvariantCulture, "EXEC sp_changeobjectowner N'{0}', N'{1}'{2}", obj2.QualifiedName.Replace("'", "''"), obj1.Owner.Replace("'", "''"), obj2.Formater.Delimiter);
                }
            }
            return script;
        }

        /// <summary>Generate rename script for table</summary>
        /// <param name="obj1"> The first object</param>
        /// <param name="obj2"> The second object</param>
        /// <returns>The alter sp_rename script for table.</returns>
        private string GenerateRenameScriptForTable(ISqlObject obj1, ISqlObject obj2)
        {
            string script = string.Empty;

            // Names are compared ordinally, so a case-only difference also produces a rename.
            if (obj1 != null && obj2 != null && obj1.ObjectClass == SqlObjClass.Table && obj2.ObjectClass == SqlObjClass.Table)
            {
                if (string.Compare(obj1.Name, obj2.Name, StringComparison.Ordinal) != 0)
                {
                    // The old name is built from obj1's owner and obj2's name, each square-quoted,
                    // and the new name is obj1.Name. Quotes are doubled after quoting so the text
                    // stays valid inside N'...'.
                    script = string.Format(CultureInfo.InvariantCulture, "EXEC sp_rename N'{0}.{1}', N'{2}'{3}",
                        SqlHelper.SquareQuoted(obj1.Owner).Replace("'", "''"),
                        SqlHelper.SquareQuoted(obj2.Name).Replace("'", "''"),
                        obj1.Name.Replace("'", "''"), obj1.Formater.Delimiter
                        );

                    // The summary shows the qualified old name, built from obj1's owner and obj2's
                    // name, along with the new name.
                    Summary sRenaming = new Summary(string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryRenameTableTo, GetQualifiedName(obj1.Owner, obj2.Name), obj1.Name), GuiStrings.SummaryRename, TableSource, null);
                    sRenaming.UpdateSubOrder();
                    CurrentProject.Summaries.Add(sRenaming, 1);
                }
            }
            return script;
        }
    }
}
