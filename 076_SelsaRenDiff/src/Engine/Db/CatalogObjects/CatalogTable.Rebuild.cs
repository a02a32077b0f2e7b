/*
 * Builds the SQL scripts that bring a destination table in line with its source definition, split
 * into a "before" text, an "after" text and a foreign-key text. FullRecreateTable rebuilds the
 * table. It saves the old rows, either by copying them into a temporary table or by renaming the
 * old table. It then creates the source table with most subobjects switched off through the shared
 * formatter options, adds those subobjects back through ScriptCreateAdditional, copies the matched
 * columns back and drops the temporary table. GenerateTemporaryTableCreationScript writes the
 * temporary table's CREATE body from the destination model with some columns taken out for that
 * one call. SyncLightCase changes the table in place: it drops changed subobjects, syncs columns
 * and recreates the subobjects. Each method writes through StreamWriters over MemoryStreams and
 * turns them into strings only at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// The before text gets statements that take down or save the old table, and the after text
        /// gets statements that create the new one and restore data. The useRename flag picks the
        /// strategy. When it is false, the old rows are copied into a temporary table and the old
        /// table is dropped. When it is true, the old table is stripped of its subobjects and
        /// renamed to the temporary name with sp_rename. Work on foreign keys, references, checks
        /// and extended properties is queued into dropFK and createFK, not written to the streams.
        /// </summary>
        void FullRecreateTable(out string before, out string after, out string fkPart, bool useRename, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            // All three outputs start empty so every path returns defined strings; the FileTable
            // path never assigns fkPart, so it stays empty there.
            fkPart = "";
            before = "";
            after = "";

            // Nothing is read from these streams until the end, where each writer is flushed, its
            // stream rewound and its contents turned into a string.
            MemoryStream streamBefore = new MemoryStream();
            StreamWriter scriptBefore = new StreamWriter(streamBefore);

            MemoryStream streamAfter = new MemoryStream();
            StreamWriter scriptAfter = new StreamWriter(streamAfter);

            // Becomes true only when rows are copied into the temporary table in the before
            // script; it is later passed negated to SyncColumnSets for the restore step.
            var restoreData = false;
            
            // workaround for FileTables since they are full recreated always, even if same objects are different
            if (FullRecreateFileTable(scriptBefore, scriptAfter, dropFK, createFK))
            {
                // When FullRecreateFileTable has written the scripts, only the extended properties
                // are left to queue for drop and recreate.
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            else
            {
                UpdateTriggerObjectsActionForRecreateTable();
                ProduceWarningForFullRecreating();
            
                // The temporary name comes from the destination's Id. For example, Id 57 gives
                // temp57 and a qualified name of the quoted owner followed by .temp57. Only the
                // owner goes through SquareQuoted; the temporary name itself is left unquoted.
                var tempTableName = String.Format(CultureInfo.InvariantCulture, "temp{0}", TableDestination.Id);
                var tempTableQualifiedName = String.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), tempTableName);
                var tableDestinationQualifiedName = String.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), TableDestination.Formater.SquareQuoted(TableDestination.Name));

                Summary tempTableCopingSummary = null;


                // The copy into a temporary table is needed only when the old table will be
                // dropped, not renamed, and only when the destination is not external.
                if (!useRename && !IsDestinationTableExternal)
                {
                    string columnListSourceNotComputed = "";
                    string columnListSourceComputed = "";
                    string columnListDestinationNotComputed = "";
                    string columnListDestinationComputed = "";

                    // The call with false fills the destination-named lists and the call with true
                    // fills the source-named lists. Only the lists named Computed feed the INSERT
                    // below: the destination list gives the target columns and the source list
                    // gives the SELECT list.
                    SyncColumnSets(false, out columnListDestinationNotComputed, out columnListDestinationComputed, false, true);
                    SyncColumnSets(true, out columnListSourceNotComputed, out columnListSourceComputed, false, true);

                    restoreData = true;
                    var summary = string.Format(
                                            CultureInfo.InvariantCulture,
                                            GuiStrings.SummaryPreserveDataEx,
                                            tableDestinationQualifiedName,
                                            tempTableQualifiedName
                                            );
                    tempTableCopingSummary = new Summary(
                                                                summary,
                                                                GuiStrings.SummaryPreserveData,
                                                                SqlObjectDestination,
                                                                null);
                    CurrentProject.Summaries.Add(tempTableCopingSummary, -1);
                    tempTableCopingSummary.SubOrder = -1;

                    // The summary text goes into the script as a comment ahead of the copy
                    // statements it describes.
                    scriptBefore.Write(CommentsHelper.GetComment(CurrentProject.Options,
                                                                 summary));
                    // The value is read once so that the ON and OFF statements are either both
                    // written or both skipped.
                    bool needIdentityInsert = NeedIdentityInsertForDestination;
                    // The temporary table must exist before the INSERT below. Its body leaves out
                    // computed columns, which cannot take inserted values, and columns not matched
                    // on both sides.
                    GenerateTemporaryTableCreationScript(scriptBefore, 
                                                         tempTableQualifiedName, 
                                                         SqlObjectDestination);

                    if (needIdentityInsert)
                    {
                        // IDENTITY_INSERT lets the INSERT give the identity column its existing
                        // values instead of new ones generated by the temporary table.
                        scriptBefore.Write("SET IDENTITY_INSERT {0} ON{1}", 
                                                            tempTableQualifiedName, 
                                                            Environment.NewLine);
                    }

                    scriptBefore.Write("INSERT INTO {0} ({1}){2}", 
                                                            tempTableQualifiedName, 
                                                            columnListDestinationComputed, 
                                                            Environment.NewLine);
                    scriptBefore.Write("   SELECT {0} FROM {1}{2}", 
                                                            columnListSourceComputed,
                                                            tableDestinationQualifiedName, 
                                                            Environment.NewLine);

                    if (needIdentityInsert)
                    {
                        scriptBefore.Write("SET IDENTITY_INSERT {0} OFF{1}",
                                                            tempTableQualifiedName,
                                                            Environment.NewLine);
                    }

                    // The GO ends the batch, so the copy finishes before the table-dropping
                    // statements that follow.
                    scriptBefore.Write("{0}GO{0}{0}", Environment.NewLine);
                }

                // References are queued for dropping in both strategies, before either the drop or
                // the rename of the table.
                DropReferences(dropFK);

                // Without rename the old table is dropped outright, after its extended properties
                // and foreign keys have been queued for removal.
                if (!useRename)
                {
                    DropExProperties(dropFK);
                    DropAllForeignKeys(dropFK);

                    // When filestream columns must be recreated, a plain DROP statement is written
                    // with its summary comment and existence check, instead of calling ScriptDrop;
                    // the class name, upper-cased, is used as the DROP keyword.
                    if (NeedRecreateFilestreamColumns)
                    {
                        scriptBefore.Write(TableDestination.Formater.ProcessSummary(ScriptActionType.Drop, TableDestination));
                        TableDestination.ScriptCheckBeforeDrop(scriptBefore);
                        scriptBefore.Write("DROP {0} {1}",
                                           TableDestination.ObjectClassName.ToUpper(),
                                           TableDestination.QualifiedName);
                        scriptBefore.Write(TableDestination.Formater.Delimiter);
                        scriptBefore.Flush();
                    }
                    else
                    {
                        // For each check constraint present in the destination, its create script
                        // is written into the before text unless that same subobject is already in
                        // droppedSqlConstraints.
                        foreach (MatchedTablesSubobjects check in MatchedChecks.Values)
                        {
                            bool isDropped = false;
                            foreach (SqlSubObject dropedConstraint in droppedSqlConstraints)
                            {
                                if ((check.InDestination) &&
                                    (check.SubObjDestination == dropedConstraint))
                                {
                                    isDropped = true;
                                    break;
                                }
                            }

                            if (!isDropped && check.InDestination)
                            {
                                check.SubObjDestination.ScriptCreate(scriptBefore);
                            }
                        }

                        // ScriptDrop runs with foreign keys, checks and defaults switched off,
                        // because foreign keys were already queued through dropFK. The finally
                        // block puts back the three shared option values even if ScriptDrop
                        // throws.
                        bool oldIgnoreForeignKeys = TableDestination.Formater.Options.IgnoreForeignKeys;
                        TableDestination.Formater.Options.IgnoreForeignKeys = true;

                        bool oldIgnoreChecksOnDrop = TableDestination.Formater.Options.IgnoreChecks;
                        TableDestination.Formater.Options.IgnoreChecks = true;

                        bool oldIgnoreDefaultsOnDrop = TableDestination.Formater.Options.IgnoreDefaults;
                        TableDestination.Formater.Options.IgnoreDefaults = true;

                        try
                        {
                            TableDestination.ScriptDrop(scriptBefore);
                        }
                        finally
                        {
                            TableDestination.Formater.Options.IgnoreForeignKeys = oldIgnoreForeignKeys;
                            TableDestination.Formater.Options.IgnoreChecks = oldIgnoreChecksOnDrop;
                            TableDestination.Formater.Options.IgnoreDefaults = oldIgnoreDefaultsOnDrop;
                        }
                    }
                }
                // The value is false only for an external destination table. That case has no rows
                // to restore, so the rename, copy-back and temporary-table drop steps are skipped
                // for it.
                bool oldExists = !IsDestinationTableExternal;

                // Memory optimization can be detected only when the destination is a Sql2014Table;
                // for any other type the flag stays false.
                var destinationExternalTable = TableDestination as Sql2014Table;
                bool destinationIsMemoryOptimizedTable = false; 

                if (destinationExternalTable != null)
                {
                    destinationIsMemoryOptimizedTable = destinationExternalTable.IsMemoryOptimized;
                }

                // With rename, the old table loses its XML indexes, keys, constraints, defaults,
                // indexes, bound objects and statistics before it is renamed, so that only its
                // columns and rows move to the temporary name.
                if (useRename)
                {
                    DropExProperties(dropFK);
                    // XML indexes are dropped only when the project's compatibility level is at
                    // least Sql2005.
                    if (CurrentProject.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                        (TableDestination as Sql2005Table).ScriptDropXmlIndexes(scriptBefore);

                    // A memory-optimized destination keeps these subobjects; the matching creates
                    // are also skipped for it later in this method and in ScriptCreateAdditional.
                    if (!destinationIsMemoryOptimizedTable)
                    {
                        DropAllForeignKeys(dropFK);
                        DropAllChecks(dropFK);
                        TableDestination.ScriptDropDefaults(scriptBefore);
                        TableDestination.ScriptDropIndexes(scriptBefore);
                        TableDestination.ScriptDropBoundDefaults(scriptBefore);
                        TableDestination.ScriptDropBoundRules(scriptBefore);
                        TableDestination.ScriptDropStatistics(scriptBefore);

                        // Unique constraints are dropped only when there is no filestream group.
                        // With a filestream group they are renamed instead, further down, before
                        // the table rename.
                        if (TableDestination.FileStreamGroupId == 0)
                            TableDestination.ScriptDropUniques(scriptBefore);

                        // On SqlAzure the primary key is not dropped; it is renamed further down,
                        // just before the table rename.
                        if (TableSource.Formater.Options.ScriptCompatibility !=
                            ScriptCompatibilityLevel.SqlAzure)
                            TableDestination.ScriptDropPrimaryKey(scriptBefore);
                    }

                    // A regular destination table is renamed to the temporary name. An external
                    // one is dropped instead, and none of its data is kept.
                    if (oldExists)
                    {
                        // The existence test reads dbo.sysobjects below Sql2005 and sys.objects
                        // from Sql2005 on, in both cases limited to type 'U', which marks user
                        // tables.
                        if (CurrentProject.Options.CheckForExistence)
                        {
                            if (CurrentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2005)
                            {
                                scriptAfter.Write(string.Format(CultureInfo.InvariantCulture,
                                    "IF (EXISTS(SELECT * FROM dbo.sysobjects WHERE [id] = OBJECT_ID(N{0}) AND [type]='U')){1}", SqlHelper.SqlQuoted(tableDestinationQualifiedName), Environment.NewLine));
                            }
                            else
                            {
                                scriptAfter.Write(string.Format(CultureInfo.InvariantCulture,
                                    "IF (EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}) AND [type]='U')){1}", SqlHelper.SqlQuoted(tableDestinationQualifiedName), Environment.NewLine));
                            }
                        }

                        if (TableDestination.FileStreamGroupId != 0)
                            ScriptRenameUniques(scriptAfter, tempTableName);
                        if (TableSource.Formater.Options.ScriptCompatibility ==
                            ScriptCompatibilityLevel.SqlAzure)
                            ScriptRenamePrimaryKey(scriptAfter, tempTableName);

                        // sp_rename gets the qualified old name but only the bare new name. For
                        // example, the owner's Orders table becomes temp57 under the same owner,
                        // which is the name later used by the INSERT ... SELECT and the DROP.
                        scriptAfter.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}",
                                           SqlHelper.SqlQuoted(tableDestinationQualifiedName),
                                           SqlHelper.SqlQuoted(tempTableName),
                                           Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine)
                                           ;
                    }
                    else
                    {
                        // The drop summary's sub-order is negated after UpdateSubOrder; for
                        // example, a sub-order of 3 becomes -3 before the summary is added.
                        var summary = String.Format(CultureInfo.InvariantCulture,
                                                    GuiStrings.SummaryDropTable,
                                                    tableDestinationQualifiedName);
                        Summary tableDropSummary = new Summary(
                                                                        summary,
                                                                        GuiStrings.SummaryDrop,
                                                                        SqlObjectSource,
                                                                        null);
                        tableDropSummary.UpdateSubOrder();
                        tableDropSummary.SubOrder = -1*tableDropSummary.SubOrder;
                        CurrentProject.Summaries.Add(tableDropSummary);

                        scriptAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, 
                                                                    summary));
                        scriptAfter.Write("IF OBJECT_ID('{0}') IS NOT NULL DROP TABLE {0}{1}",
                                           tableDestinationQualifiedName,
                                           Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
                    }
                }

                string constraints = "";

                // The source CREATE TABLE is written as a bare table. Extended properties,
                // defaults, checks, indexes, bound rules and defaults, statistics, full-text
                // indexes and permissions are switched off. The primary key is switched off only
                // below Sql2014 and unique constraints only below Sql2005, which matches the
                // levels at which ScriptCreateAdditional adds them separately.
                bool oldIgnoreExtendedProperties = TableSource.Formater.Options.IgnoreExtendedProperties;
                TableSource.Formater.Options.IgnoreExtendedProperties = true;

                bool oldIgnoreDefaults = TableSource.Formater.Options.IgnoreDefaults;
                TableSource.Formater.Options.IgnoreDefaults = true;
                bool oldIgnorePrimaryKey = TableSource.Formater.Options.IgnorePrimaryKeys;
                if (TableSource.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2014)
                    TableSource.Formater.Options.IgnorePrimaryKeys = true;
                bool oldIgnoreUniques = TableSource.Formater.Options.IgnoreUniques;
                if (TableSource.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
                    TableSource.Formater.Options.IgnoreUniques = true;
                bool oldIgnoreChecks = TableSource.Formater.Options.IgnoreChecks;
                TableSource.Formater.Options.IgnoreChecks = true;

                bool oldIgnoreIndexes = TableSource.Formater.Options.IgnoreIndexes;
                TableSource.Formater.Options.IgnoreIndexes = true;

                bool oldIgnoreBoundRules = TableSource.Formater.Options.IgnoreBoundRules;
                TableSource.Formater.Options.IgnoreBoundRules = true;

                bool oldIgnoreBoundDefaults = TableSource.Formater.Options.IgnoreBoundDefaults;
                TableSource.Formater.Options.IgnoreBoundDefaults = true;

                bool oldIgnoreStatistics = TableSource.Formater.Options.IgnoreStatistics;
                TableSource.Formater.Options.IgnoreStatistics = true;

                bool oldIgnoreFtIndexes = TableSource.Formater.Options.IgnoreFullTextIndexes;
                TableSource.Formater.Options.IgnoreFullTextIndexes = true;

                bool oldIgnorePermissions = TableSource.Formater.Options.IgnorePermissions;
                TableSource.Formater.Options.IgnorePermissions = true;
                // ScriptCreate also fills fkPart. Defaults are switched back on right after it, so
                // ScriptCreateDefaults writes them as separate statements just after the CREATE.
                TableSource.ScriptCreate(scriptAfter, out fkPart, out constraints);
                TableSource.Formater.Options.IgnoreDefaults = oldIgnoreDefaults;
                TableSource.ScriptCreateDefaults(scriptAfter);

                // The remaining saved values are put back here, before the later calls that script
                // foreign keys, checks and other subobjects.
                TableSource.Formater.Options.IgnoreExtendedProperties = oldIgnoreExtendedProperties;
                TableSource.Formater.Options.IgnorePrimaryKeys = oldIgnorePrimaryKey;
                TableSource.Formater.Options.IgnoreUniques = oldIgnoreUniques;
                TableSource.Formater.Options.IgnoreChecks = oldIgnoreChecks;
                TableSource.Formater.Options.IgnoreIndexes = oldIgnoreIndexes;
                TableSource.Formater.Options.IgnoreBoundRules = oldIgnoreBoundRules;
                TableSource.Formater.Options.IgnoreBoundDefaults = oldIgnoreBoundDefaults;
                TableSource.Formater.Options.IgnoreStatistics = oldIgnoreStatistics;
                TableSource.Formater.Options.IgnoreFullTextIndexes = oldIgnoreFtIndexes;
                TableSource.Formater.Options.IgnorePermissions = oldIgnorePermissions;

                // Foreign keys and checks are queued into createFK only for tables that are not
                // memory-optimized.
                if (!destinationIsMemoryOptimizedTable)
                {
                    CreateForeignKeys(createFK);
                    CreateChecks(createFK);
                }
                CreateExProperties(createFK);

                // Extended properties are switched off again while ScriptCreateAdditional runs,
                // because CreateExProperties has already queued them.
                oldIgnoreExtendedProperties = TableSource.Formater.Options.IgnoreExtendedProperties;
                TableSource.Formater.Options.IgnoreExtendedProperties = true;
                ScriptCreateAdditional(TableSource, this, scriptAfter, destinationIsMemoryOptimizedTable);
                TableSource.Formater.Options.IgnoreExtendedProperties = oldIgnoreExtendedProperties;

                string columnListSourceComputed2 = "";
                string columnListDestinationComputed2 = "";

                // Data is restored only when there is a renamed or copied old table. The returned
                // count of matched columns decides whether a copy is written at all.
                if (oldExists)
                {
                    int matchedCount = SyncColumnSets(true,
                                                      out columnListSourceComputed2,
                                                      out columnListDestinationComputed2,
                                                      true,
                                                      !restoreData);
                    if (matchedCount > 0)
                    {
                        // NOCHECK CONSTRAINT ALL turns off the new table's foreign key and check
                        // constraints during the copy; the matching CHECK CONSTRAINT ALL further
                        // down turns them back on.
                        if (!destinationIsMemoryOptimizedTable)
                        {
                            scriptAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, 
                                                                        "Disable constraints"));
                            TableSource.ScriptCheckBeforeDrop(scriptAfter);
                            scriptAfter.Write("ALTER TABLE {0} NOCHECK CONSTRAINT ALL{1}",
                                               TableSource.QualifiedName,
                                               Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
                        }

                        
                        var summary = String.Format(CultureInfo.InvariantCulture,
                                                            GuiStrings.SummaryCopyDataFromIntoTable,
                                                            tempTableName,
                                                            tableDestinationQualifiedName);

                        var tableMigrationSummary = new Summary(
                                                                        summary,
                                                                        GuiStrings.SummaryCopyDataFrom,
                                                                        SqlObjectSource,
                                                                        null);
                        tableMigrationSummary.UpdateSubOrder();

                        // TopOrder is made non-negative after the summary is added; for example,
                        // -2 becomes 2 and 5 stays 5.
                        CurrentProject.Summaries.Add(tableMigrationSummary,1);
                        if (tableMigrationSummary != null)
                            tableMigrationSummary.TopOrder = tableMigrationSummary.TopOrder < 0 ? 
                                                                tableMigrationSummary.TopOrder*-1 : 
                                                                tableMigrationSummary.TopOrder;

                        scriptAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, summary));
                        // The IDENTITY_INSERT statements and the INSERT are put into one string
                        // and run through sp_executesql. That way the IF guard below covers a
                        // single EXEC statement, and all of them either run together or are all
                        // skipped.
                        StringBuilder insertSql = new StringBuilder(Environment.NewLine);
                        // This uses the source-side identity test, unlike the destination-side
                        // test used for the copy into the temporary table.
                        bool needIdentityInsert = NeedIdentityInsert;
                        if (needIdentityInsert)
                        {
                            insertSql.AppendFormat("SET IDENTITY_INSERT {0} ON{1}",
                                                   TableSource.QualifiedName,
                                                   Environment.NewLine);
                        }

                        // The direction is now the reverse of the first copy: the source-named
                        // list gives the target columns of the new table and the destination-named
                        // list selects from the temporary table.
                        insertSql.AppendFormat("INSERT INTO {0} ({1}){2}",
                                               TableSource.QualifiedName,
                                               columnListSourceComputed2,
                                               Environment.NewLine);
                        insertSql.AppendFormat("   SELECT {0} FROM {1}{2}",
                                               columnListDestinationComputed2,
                                               tempTableQualifiedName,
                                               Environment.NewLine);

                        if (needIdentityInsert)
                        {
                            insertSql.AppendFormat("SET IDENTITY_INSERT {0} OFF{1}",
                                                TableSource.QualifiedName,
                                                Environment.NewLine);
                        }

                        scriptAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, 
                                                                    "Restore data"));
                        // The restore runs only if the temporary table exists and the new table's
                        // existence test from ExistsStatement holds. The built SQL is turned into
                        // the N-prefixed literal by SqlHelper.SqlQuoted.
                        scriptAfter.Write("IF OBJECT_ID('{0}') IS NOT NULL AND {2}{1}",
                                           tempTableQualifiedName,
                                           Environment.NewLine,
                                           TableSource.ExistsStatement);
                        scriptAfter.Write("EXEC sp_executesql N{0}{1}",
                                           SqlHelper.SqlQuoted(insertSql.ToString()),
                                           TableSource.Formater.Delimiter);
                        scriptAfter.Write(CurrentProject.UpdateTableData(TableSource, true));
                        if (!destinationIsMemoryOptimizedTable)
                        {
                            scriptAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, 
                                                                        "Enable backward constraints"));
                            TableSource.ScriptCheckBeforeDrop(scriptAfter);
                            scriptAfter.Write("ALTER TABLE {0} CHECK CONSTRAINT ALL{1}",
                                               TableSource.QualifiedName,
                                               Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
                        }
                    }
                    else
                    {
                        // With no matched columns, no rows are copied: a PRINT message and a
                        // TableHaveNoMatchedColumns warning are written. The temporary table is
                        // still dropped below, because that step depends only on oldExists.
                        scriptAfter.Write(CommentsHelper.GetPrint(CurrentProject.Options,
                                                                   String.Format(GuiStrings.TableDoesnotHaveMatchedColumns,TableSource.QualifiedName, TableDestination?.QualifiedName)) + 
                                                                   "GO" + Environment.NewLine);
                        CurrentProject.Warnings.Add(WarningType.TableHaveNoMatchedColumns, TableSource.QualifiedName, TableSource);
                    }
                }

                if (oldExists)
                {
                    // The temporary-table drop gets its own summary, whose TopOrder is also made
                    // non-negative. The DROP is guarded by OBJECT_ID, so it does nothing if the
                    // temporary table is absent.
                    string summary = String.Format(CultureInfo.InvariantCulture,
                                                    GuiStrings.SummaryDropTemporaryTable,
                                                    tempTableName);
                    var temporaryTableDropSummary = new Summary(
                                                                        summary,
                                                                        GuiStrings.SummaryDropTemporary,
                                                                        SqlObjectSource,
                                                                        null);
                    temporaryTableDropSummary.UpdateSubOrder();
                    CurrentProject.Summaries.Add(temporaryTableDropSummary, 1);
                    if (temporaryTableDropSummary != null)
                        temporaryTableDropSummary.TopOrder = temporaryTableDropSummary.TopOrder < 0 ? 
                                                                temporaryTableDropSummary.TopOrder * -1 : 
                                                                temporaryTableDropSummary.TopOrder;

                    scriptAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, summary));
                    scriptAfter.Write("IF OBJECT_ID('{0}') IS NOT NULL DROP TABLE {0}{1}",
                                       tempTableQualifiedName,
                                       Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
                }

                // References are queued for creation only after every statement that creates the
                // new table has been written.
                CreateReferences(createFK);

                // This flush covers only the rebuild path; the after writer is flushed for both
                // paths just below.
                scriptBefore.Flush();
            }

            // Each stream is rewound before it is read into a string; Close then releases the
            // writer.
            streamBefore.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamBefore, out before);
            scriptBefore.Close();

            scriptAfter.Flush();
            streamAfter.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamAfter, out after);
            scriptAfter.Close();
        }

        /// <summary>
        /// Writes the subobjects that FullRecreateTable left out of the bare CREATE TABLE. The
        /// primary key is added only below Sql2014 and unique constraints only below Sql2005,
        /// because at higher levels they stay inside the CREATE. A memory-optimized destination
        /// skips keys, indexes, statistics and full-text indexes, while bound rules, bound defaults
        /// and permissions are written in every case.
        /// </summary>
        static void ScriptCreateAdditional(SqlTable t, CatalogTable tCatalog, StreamWriter script, bool destIsMemoryOptim)
        {
            if (!destIsMemoryOptim)
            {
                if (t.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2014)
                    t.ScriptCreatePrimaryKey(script);
                if (t.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
                    t.ScriptCreateUniques(script);
                t.ScriptCreateIndexes(script);

                t.ScriptCreateStatistics(script);

                t.ScriptCreateFulltextIndexes(script);
            }
            t.ScriptCreateBoundRules(script);
            t.ScriptCreateBoundDefaults(script);
            t.ScriptCreatePermissions(script);
        }

        /// <summary>
        /// Writes the temporary table's CREATE body from the destination model and does nothing if
        /// the object is not a SqlTable. Five formatter options are saved, overridden for this one
        /// call and put back afterward, along with the column list. For example, with columns Id,
        /// Name, a computed column Total and a column Legacy that exists only in the destination,
        /// the temporary table gets just Id and Name.
        /// </summary>
        void GenerateTemporaryTableCreationScript(TextWriter scriptBefore, string tempTableQualifiedName, SqlObject SqlObjectDestination)
        {
            var tableDestination = SqlObjectDestination as SqlTable;
            if (tableDestination != null)
            {
                bool ignoreUserDefinedDataTypes = tableDestination.Formater.Options.IgnoreUserDefinedDataTypes;
                bool ignoreConstraintNames = tableDestination.Formater.Options.IgnoreConstraintNames;
                bool ignoreOptions = tableDestination.Formater.Options.IgnoreOptions;
                bool ignoreXmlSchemaCollection = tableDestination.Formater.Options.IgnoreXmlSchemaCollection;
                bool enforseSyncSubobjectsNames = tableDestination.Formater.Options.EnforceSyncingSubobjectsNames;

                tableDestination.Formater.Options.IgnoreUserDefinedDataTypes = true;
                tableDestination.Formater.Options.IgnoreConstraintNames = true;
                tableDestination.Formater.Options.IgnoreOptions = false;
                tableDestination.Formater.Options.IgnoreXmlSchemaCollection = true;
                tableDestination.Formater.Options.EnforceSyncingSubobjectsNames = false;

                // A column is taken out if it is computed, or if it has a match record that is not
                // in both tables; a column with no match record at all is kept.
                List<SqlColumn> copySqlColumns = new List<SqlColumn>();
                foreach (SqlColumn column in tableDestination.Columns)
                {
                    MatchedColumns match = GetMatchedColumnBySqlSubObject(column, false);
                    if (column.IsComputed || (match != null && !match.InBoth))
                        copySqlColumns.Add(column);
                }

                // The columns are collected first and removed in a separate loop, so Columns is
                // not changed while it is being enumerated.
                foreach (SqlColumn column in copySqlColumns)
                {
                    tableDestination.RemoveColumn(column);
                }

                // ScriptTableBody is given the temporary name, so the old table's columns come out
                // under that new table name.
                scriptBefore.Write(tableDestination.ScriptTableBody(tempTableQualifiedName));

                // The removed columns are added back, so the destination model is whole again for
                // everything scripted after this call.
                foreach (SqlColumn column in copySqlColumns)
                {
                    tableDestination.AddColumn(column);
                }

                tableDestination.Formater.Options.IgnoreUserDefinedDataTypes = ignoreUserDefinedDataTypes;
                tableDestination.Formater.Options.IgnoreXmlSchemaCollection = ignoreXmlSchemaCollection;
                tableDestination.Formater.Options.IgnoreConstraintNames = ignoreConstraintNames;
                tableDestination.Formater.Options.IgnoreOptions = ignoreOptions;
                tableDestination.Formater.Options.EnforceSyncingSubobjectsNames = enforseSyncSubobjectsNames;
            }
        }

        /// <summary>
        /// Changes the table in place without recreating it. Changed subobjects are dropped into
        /// the before text, columns are synced, and the subobjects are recreated into the after
        /// text. Foreign keys and extended properties are written to a third stream and appended to
        /// fkPart. XML indexes are dropped before the primary key and recreated after it.
        /// </summary>
        void SyncLightCase(out string before, out string after, out string fkPart)
        {
            before = "";
            after = "";
            fkPart = "";
            //using MemoryStream for performance
            MemoryStream streamBefore = new MemoryStream();
            StreamWriter scriptBefore = new StreamWriter(streamBefore);

            MemoryStream streamAfter = new MemoryStream();
            StreamWriter scriptAfter = new StreamWriter(streamAfter);

            MemoryStream streamFK = new MemoryStream();
            StreamWriter scriptFK = new StreamWriter(streamFK);

            // Permissions are synced only when they are not ignored and the diff marked them as
            // changed.
            if (!CurrentProject.Options.IgnorePermissions && DiffPermissions)
            {
                //Synchronize permissions
                SynchronizePermissions(scriptBefore, scriptAfter);
            }
            scriptBefore.Flush();
            scriptAfter.Flush();
           
            // ScriptReferences writes into the before text and may extend fkPart, which is kept
            // and joined with the foreign-key stream at the end.
            ScriptReferences(scriptBefore, ref fkPart);

            // Each drop call is given the match collection for one subobject kind plus the
            // project's ignore flag for that kind. The primary key is dropped only after all of
            // them.
            DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, scriptBefore);
            DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes, scriptBefore);
            DropTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, scriptBefore);
            DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, scriptBefore);
            DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults, scriptBefore);
            DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptBefore);
            DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults, scriptBefore);
            DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptBefore);
            DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics, scriptBefore);
            DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptBefore);

            DropPrimaryKey(scriptBefore);

            // Column changes are written after every dependent subobject has been dropped, and
            // before any of them is recreated.
            ScriptSyncColumns(scriptBefore, scriptAfter);

            var sourceSql2005Table = TableSource as Sql2005Table;
            if (sourceSql2005Table != null)
            {
                sourceSql2005Table.AlterAuthorization(TableDestination, scriptAfter);
            }

            var sourceSql2008Table = TableSource as Sql2008Table;

            // LOCK_ESCALATION is set only when the source is a Sql2008Table at Sql2008
            // compatibility or higher, the LockEscalation diff flag is set, and the value is
            // non-empty.
            if(sourceSql2008Table != null &&
                sourceSql2008Table.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008
                && Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.LockEscalation) && !String.IsNullOrEmpty(sourceSql2008Table.LockEscalation))
            {
                scriptAfter.Write("ALTER TABLE {0} SET (LOCK_ESCALATION = {1})", sourceSql2008Table.QualifiedName,sourceSql2008Table.LockEscalation);
                scriptAfter.Write(sourceSql2008Table.Formater.Delimiter);
            }
           
            // The primary key is created before the unique constraints, indexes and XML indexes
            // that follow.
            CreatePrimaryKey(scriptAfter);

            CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptAfter);
            // Foreign keys go to the separate stream, not the after text, so they end up in
            // fkPart.
            CreateTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, scriptFK);
            CreateTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, scriptAfter);

            // Defaults are recreated with checkDefaultConstraint, while their drop above used
            // checkColumnConstraint.
            CreateTablesMember(checkDefaultConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults, scriptAfter);

            CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptAfter);
            CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults, scriptAfter);
            CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptAfter);
            CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes, scriptAfter);
            CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics, scriptAfter);

            // Extended properties are also written to the foreign-key stream, after the foreign
            // keys.
            CreateTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, scriptFK);

            scriptBefore.Flush();
            streamBefore.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamBefore, out before);
            scriptBefore.Close();

            scriptAfter.Flush();
            streamAfter.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamAfter, out after);
            scriptAfter.Close();

            string fkPartSubPart = "";
            scriptFK.Flush();
            streamFK.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamFK, out fkPartSubPart);
            scriptFK.Close();

            // The final fkPart is the reference text from ScriptReferences followed by the foreign
            // key and extended property statements.
            fkPart = fkPart + fkPartSubPart;
        }
    }
}
