/*
 * Builds a structure synchronization SQL script into the caller's stream for the catalog's matched
 * objects. It returns true, or false when an ECancelException stops generation; any other
 * exception propagates. Several project options are switched for the run (script compatibility,
 * IgnoreOptions, IncludeError, UseMappedOwners) and the first three are restored in the finally
 * block. Output follows a fixed sequence: header, optional backup, USE, early drops for fulltext
 * objects, an error-handled main section built from SortedLists keyed by object order, then
 * trailing DDL trigger, XML index, stoplist and restore statements. Alongside the text, each
 * Summary gets a TopOrder value so the summary list follows the script order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.Logging;


namespace SelsaRen.Diff.Engine.Db
{
    public partial class StructureCatalog : IStructureCatalog
    {
        /// <summary>
        /// Writes the script with the given encoding. isRollback makes USE name the source database
        /// instead of the destination, changes the object list passed to the header, and skips
        /// console progress setup.
        /// </summary>
        public bool Synchronize(Stream stream, Encoding encoding, bool isRollback = false)
        {
            // Counters are reset before the early return, so a call with nothing to synchronize
            // still leaves them at zero.
            Warning.ClearCounter();
            Summary.ClearCounter();

            // With nothing to synchronize, true is returned at once: no writer is created and
            // nothing is written to the stream.
            if (!HasObjectsToSynchronize)
            {
                return true;
            }

            // Per-object flags are reset on every run, so a FulltextIndexAdded warning suppressed
            // in an earlier run (such as a rollback pass) can be raised again; the flag then
            // limits that warning to one per object per run.
            foreach (CatalogObject obj in this.Objects)
            {
                obj.isUnbinded = false;
                obj.WarningForSplitTransactionWasGenerated = false;

                // For objects on both sides, both MappedOwner values are set to the destination
                // owner, so statements scripted from either side address the destination's owner.
                // UseMappedOwners is switched off here and is switched on again only around table
                // and alist2 scripting.
                if (obj.InBoth)
                {
                    this.currentProject.Options.UseMappedOwners = false;
                    obj.SqlObjectSource.MappedOwner = obj.SqlObjectDestination.Owner;
                    obj.SqlObjectDestination.MappedOwner = obj.SqlObjectDestination.Owner;
                }
            }

            // Shared counter for the loops below; in each loop a cancel check runs when i++ % 100
            // == 0, that is at items 0, 100, 200 and so on.
            int i = 0;

            // The caller's compatibility level is saved and the project's synchronization level is
            // used while scripting; the finally block puts the saved level back.
            ScriptCompatibilityLevel cl = currentProject.Options.ScriptCompatibility;
            currentProject.Options.ScriptCompatibility = currentProject.SynchronizeCompatibilityLevel;

            // IgnoreOptions is forced off for generation and restored in finally, even after a
            // cancellation.
            bool ignore_options = currentProject.Options.IgnoreOptions;
            currentProject.Options.IgnoreOptions = false;

            bool isSynchronized = true;

            // The writer is flushed but never disposed, so the caller's stream stays open after
            // the method returns.
            StreamWriter sw = new StreamWriter(stream, encoding);
            // The caller's IncludeError value is kept for three jobs: it decides whether fulltext
            // index creation is probed in the early phase, it is restored before the error header,
            // and it is restored again in finally.
            bool include_error = currentProject.Options.IncludeError;
            
            try
            {
                // Dependency investigation runs only when HasPushed is false, and it comes before
                // any scripting, so whatever it sets is in place before the first
                // SynchronizeCollection call.
                if (!this.HasPushed)
                {
                    this.InvestigateOrderAndDependencies();
                }

                AppLog.Info(strings.GeneratingSyncScript);
                this.CheckDependentTriggers();

                // Clear warnings and summaries because this method uses also for rollback functionality.
                currentProject.Warnings.Clear();
                // The summaries must hold only this run's entries, because every TopOrder step
                // below counts the entries added since a recorded Summaries count.
                currentProject.Summaries.Clear();

                // These warnings are generated after the clear above, so they appear in the final
                // warning list.
                this.GenerateWarningsForNotLoadedObjects ();
                this.GenerateWarningsForInvalidObjectsInProcs();

                // The progress total is the number of checked objects plus one. GUI mode uses
                // SyncMessage. Console mode prints a blank line and a heading only when not
                // rolling back, so a console rollback gets no progress setup here. StageStart
                // always runs.
                if (CoreProject.IsGuiMode)
                {
                    currentProject.InitTotalProgress(this.SyncMessage, 0, this.Objects.CountCheckedForSynchronize + 1);
                }
                else if (! isRollback)
                {
                    currentProject.WriteLine(" ");
                    currentProject.InitTotalProgress("Generating the synchronization script:", 0, this.Objects.CountCheckedForSynchronize + 1);
                }
                

                currentProject.StageStart(ProgressStage.GenerationSyncScript, this.Objects.CountCheckedForSynchronize + 1);

                if (currentProject.Options.ScriptHeader.UseHeader)
                {
                    // The header's object list depends on isRollback.
                    sw.Write(SqlHelper.TSQLScriptHeader (currentProject, this.SynchronizationObjectList (isRollback)));
                }

                // Both strings start empty rather than null, so the Length checks further down
                // work even when no backup is scripted.
                String backup = "";
                String restore = "";

                // A backup is scripted only for a destination that is not source control or a
                // script folder, and not a database whose DbVersion is SqlAzure or SqlAzureV12 or
                // that is on Amazon RDS. Example: an Azure V12 destination database leaves backup
                // empty, so UseComplexErrorHandlingBlock is set to false below.
                if (CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl &&
                    CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder)
                {
                    if (!(currentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database && (currentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || currentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12 || currentProject.DestinationDatabase.IsAmazonRds == true)))
                    {
                        currentProject.Backup.BackupScript (out backup, out restore);
                    }
                }

                // UseComplexErrorHandlingBlock follows whether backup text was written: true only
                // when it was.
                if ( backup.Length > 0)
                {
                    sw.Write(backup);
                    currentProject.Options.UseComplexErrorHandlingBlock = true;
                }
                else
                {
                    currentProject.Options.UseComplexErrorHandlingBlock = false;
                }

                // Script fragments are keyed by drop or create order. SortedList.Values enumerates
                // in ascending key order, and Add throws on a duplicate key, which is why table
                // results are checked with Contains before they are added.
                SortedList dropDynamic = new SortedList();
                SortedList createDynamic = new SortedList();
                SortedList finalScript = new SortedList();

                if (currentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl &&
                    currentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder)
                {
                    // USE uses the same source-type test as the backup step, except that Amazon
                    // RDS is not excluded here, so an RDS destination gets a USE line but no
                    // backup.
                    if (!(currentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database && (currentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || currentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)))
                    {
                        string useDatabase = (isRollback == false) ? currentProject.DestinationDatabase.DatabaseInfo.DatabaseName : currentProject.SourceDatabase.DatabaseInfo.DatabaseName;
                        // A snapshot has no database name to use.
                        if (currentProject.Options.StructureSynchronization.ScriptUseForDatabase && !String.IsNullOrEmpty(useDatabase))
                        {
                            // The database name is square-quoted and followed by a GO batch
                            // separator.
                            sw.Write("USE {0}\r\n{1}",
                                SqlHelper.SquareQuoted(useDatabase),
                                "GO\r\n");
                        }
                    }
                }

                // Flushing here pushes the header, backup and USE text into the stream before
                // object scripting begins.
                sw.Flush();

                // IncludeError is off for the early drops below, so they are scripted without
                // error-handling wrapping. The caller's value comes back just before the error
                // header is written.
                currentProject.Options.IncludeError = false;

                // When DDL triggers are to be disabled, the disable script from the destination
                // catalog opens the script; the matching enable script is written after the DDL
                // triggers are synchronized in the trailing phase.
                if (currentProject.Options.StructureSynchronization.DisableDdlTriggers)
                {
                    sw.Write(currentProject.DestinationDatabase.Catalog.GetDisableDDLTriggersScript());
                    sw.Flush();
                }

                // Scripts for XML indexes on XML columns are collected into this keyed list for
                // class Unknown. The false flag is used for this early pass and true for the
                // trailing pass.
                SortedList<long, String> scriptsForXmlIndexInXmlColumn = new SortedList<long, string>();
                SynchronizeCollection(this[SqlObjClass.Unknown], scriptsForXmlIndexInXmlColumn, false);
                // Add scripts for creating XML indexes in Xml columns.
                SynchronizeCollection(this[SqlObjClass.Unknown], scriptsForXmlIndexInXmlColumn, false);

                // Summaries produced so far are copied into a list so they can be sorted with
                // CompareByTopOrderUserAddRolesForCreate without reordering the project
                // collection.
                List<Summary> sortedSummarys = new List<Summary>();

                foreach (Summary summary in currentProject.Summaries)
                {
                    sortedSummarys.Add(summary);
                }

                sortedSummarys.Sort(this.CompareByTopOrderUserAddRolesForCreate);

                // Sorted summaries get consecutive TopOrder values from Int64.MinValue + 1 upward,
                // which places them below every later value. Example: three summaries get
                // MinValue+1, MinValue+2 and MinValue+3, and topOrder ends at MinValue+4 for the
                // next group.
                long topOrder = Int64.MinValue + 1;

                foreach (Summary summary in sortedSummarys)
                {
                    summary.TopOrder = topOrder;
                    topOrder++;
                }

                // Only the temporary list is dropped; the summaries keep their new TopOrder
                // values.
                sortedSummarys.Clear();
                sortedSummarys = null;

                // Collected XML index scripts are written in key order, flushed one by one, and
                // the list is cleared so the trailing pass starts empty.
                if (scriptsForXmlIndexInXmlColumn.Count > 0)
                {
                    i = 0;

                    foreach (String value in scriptsForXmlIndexInXmlColumn.Values)
                    {
                        if (i++ % 100 == 0)
                        {
                            this.CurrentProject.CheckCancel();
                        }

                        sw.Write(value);
                        sw.Flush();
                    }

                    scriptsForXmlIndexInXmlColumn.Clear();
                }

                // The summaries added by the fulltext catalog call are found by counting before
                // and after; the last delta entries by index get the next TopOrder values.
                // Example: count 5 before and 8 after gives delta 3, so indexes 5, 6 and 7 get
                // topOrder, topOrder+1 and topOrder+2.
                int count = currentProject.Summaries.Summaries.Count;

                // Fulltext catalog scripts go into the dynamic lists, which are written further
                // on, before IncludeError is restored.
                SynchronizeCollection(this[SqlObjClass.FulltextCatalog], dropDynamic, createDynamic);

                count = currentProject.Summaries.Summaries.Count - count;

                if (count > 0)
                {
                    for (int j = 0; j < count; j++)
                    {
                        (currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - count + j) as Summary).TopOrder = topOrder;
                        topOrder++;
                    }
                }

                i = 0;

                count = currentProject.Summaries.Summaries.Count;

                // Stoplists are handled in three passes. Source-only stoplists are created here.
                // Stoplists whose owner differs are dropped here and recreated from the source in
                // the trailing phase. Other differences are altered inside the error-handled
                // section.
                foreach (CatalogObject obj in this[SqlObjClass.FulltextStopList])
                {
                    if (obj.IncludeInSyncScript)
                    {
                        if (obj.InSourceOnly)
                        {
                            // Below Sql2008 compatibility a source-only stoplist is not scripted;
                            // a FulltextStoplistIsNotSupported warning is added instead.
                            if (this.CurrentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2008)
                            {
                                this.CurrentProject.Warnings.Add(Engine.Comments.WarningType.FulltextStoplistIsNotSupported, obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                            }
                            else
                            {
                                obj.SqlObjectSource.ScriptCreate(sw);
                            }
                        }
                        else if (obj.Different)
                        {
                            if (obj.Diff.Get(DiffCode.Owner))
                            {
                                obj.SqlObjectDestination.ScriptDrop(sw);
                            }
                        }

                        // After each object, any summaries it added get consecutive TopOrder
                        // values, and the baseline count moves forward so the next object's
                        // entries are counted separately.
                        if (currentProject.Summaries.Summaries.Count > count)
                        {
                            int newCount = currentProject.Summaries.Summaries.Count - count;

                            for (int j = 0; j < newCount; j++)
                            {
                                (currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - newCount + j) as Summary).TopOrder = topOrder;
                                topOrder++;
                            }

                            count = currentProject.Summaries.Summaries.Count;
                        }
                    }
                }

                count = currentProject.Summaries.Summaries.Count;

                {
                    // Search property lists follow the same three-pass pattern as stoplists, but
                    // with a null check on the collection, a cancel check on every object, and
                    // Sql2012 as the lowest supported compatibility level.
                    IMatchedObjectsCollection collection = this[SqlObjClass.SearchPropertyList];

                    if (collection != null)
                    {
                        foreach (CatalogObject obj in collection)
                        {
                            this.CurrentProject.CheckCancel();
                            if (obj.IncludeInSyncScript)
                            {
                                if (obj.InSourceOnly)
                                {
                                    if (this.CurrentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2012)
                                    {
                                        this.CurrentProject.Warnings.Add(Engine.Comments.WarningType.SearchPropertyListIsNotSupported, obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                                    }
                                    else
                                    {
                                        obj.SqlObjectSource.ScriptCreate(sw);
                                    }
                                }
                                else if (obj.Different)
                                {
                                    if (obj.Diff.Get(DiffCode.Owner))
                                    {
                                        obj.SqlObjectDestination.ScriptDrop(sw);
                                    }
                                }

                                if (currentProject.Summaries.Summaries.Count > count)
                                {
                                    int newCount = currentProject.Summaries.Summaries.Count - count;

                                    for (int j = 0; j < newCount; j++)
                                    {
                                        (currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - newCount + j) as Summary).TopOrder = topOrder;
                                        topOrder++;
                                    }

                                    count = currentProject.Summaries.Summaries.Count;
                                }
                            }
                        }
                    }
                }

                // During the fulltext drop phase for tables, UseMappedOwners is forced on and then
                // reset to its saved value after the loop.
                if (Tables.Count > 0)
                {
                     // This option is used only when creating scripts for synchronize tables. 
                     // This option is needed to allow scripting statistics on the same table.
                     // In order to do that, CREATE TABLE, CREATE INDEX on MappedOwner are scripted.
                    bool oldUseMappedOwners = this.CurrentProject.Options.UseMappedOwners;
                    this.CurrentProject.Options.UseMappedOwners = true;

                    i = 0;
                    foreach (CatalogTable theTable in Tables)
                    {
                        if (i++ % 100 == 0)
                        {
                            this.CurrentProject.CheckCancel();
                        }

                        // Constraint tracking lists are cleared for every table, including tables
                        // left out of the script, before any table is scripted in this run.
                        theTable.createdSqlConstraints.Clear();
                        theTable.droppedSqlConstraints.Clear();

                        if (theTable.IncludeInSyncScript)
                        {
                            string dropResult;
                            bool createFulltextCatalog = false;
                            // createFulltextCatalog is true only when the destination table has a
                            // fulltext index whose catalog is itself a matched object included in
                            // the script; a source-only table never sets it.
                            Sql2005Table theTableInDestination = theTable.InDestination ? theTable.TableDestination as Sql2005Table : null;
                            if ((theTableInDestination != null)
                                && ((theTableInDestination).FulltextIndex != null)
                                && (theTableInDestination).FulltextIndex.FulltextCatalog != null)
                            {
                                CatalogObject fulltextCatalogDestination = this.GetCatalogObject(SqlObjClass.FulltextCatalog, String.Empty, theTableInDestination.FulltextIndex.FulltextCatalog.Name);
                                if (fulltextCatalogDestination != null
                                    && fulltextCatalogDestination.IncludeInSyncScript)
                                {
                                    createFulltextCatalog = true;
                                }
                            }

                            // Fulltext index drops are written straight to the stream, ahead of
                            // the dynamic drop and create lists.
                            theTable.DropFulltextIndexes(out dropResult, createFulltextCatalog);

                            if (!String.IsNullOrEmpty(dropResult))
                            {
                                sw.Write(dropResult);
                            }

                            // When the caller's IncludeError is on, creation text is built here
                            // only to decide whether to warn. It is not written; fulltext indexes
                            // are created later, during table synchronization.
                            if (include_error)
                            {
                                string createResult;
                                theTable.CreateFulltextIndexes(out createResult, createFulltextCatalog);

                                if (!String.IsNullOrEmpty(createResult))
                                {
                                    // The warning names the destination object when the table
                                    // exists there and the source object otherwise, and it is
                                    // raised at most once per table per run.
                                    if (theTable.InDestination)
                                    {
                                        if (!theTable.WarningForSplitTransactionWasGenerated)
                                        {
                                            currentProject.Warnings.Add(Engine.Comments.WarningType.FulltextIndexAdded, theTable.QualifiedNameDestination, theTable.SqlObjectDestination);
                                            theTable.WarningForSplitTransactionWasGenerated = true;
                                        }
                                    }
                                    else if ((theTable.InSource && !theTable.WarningForSplitTransactionWasGenerated))
                                    {
                                        currentProject.Warnings.Add(Engine.Comments.WarningType.FulltextIndexAdded, theTable.QualifiedNameSource, theTable.SqlObjectSource);
                                        theTable.WarningForSplitTransactionWasGenerated = true;
                                    }
                                }
                            }
                        }
                    }

                    CurrentProject.Options.UseMappedOwners = oldUseMappedOwners;
                }

                if (Views.Count > 0)
                {
                    i = 0;

                    foreach (CatalogObject obj in Views)
                    {
                        if (i++ % 100 == 0)
                        {
                            this.CurrentProject.CheckCancel();
                        }

                        if (obj.IncludeInSyncScript)
                        {
                            string dropResult;
                            bool createFulltextCatalog = false;
                            
                            // Views follow the table pattern but use the static CatalogObject
                            // fulltext helpers. The catalog lookup also checks that the found
                            // object's class is FulltextCatalog, and uses FulltextCatalogName
                            // instead of a catalog object.
                            Sql2005View view = obj.InDestination ? obj.SqlObjectDestination as Sql2005View : null;
                            if ((view != null) 
                                && view.FulltextIndex != null)
                            {
                                CatalogObject fulltextCatalogDestination = this.GetCatalogObject(SqlObjClass.FulltextCatalog, String.Empty, view.FulltextIndex.FulltextCatalogName);
                                if (fulltextCatalogDestination != null
                                    && fulltextCatalogDestination.ObjectClass == SqlObjClass.FulltextCatalog
                                    && fulltextCatalogDestination.IncludeInSyncScript)
                                {
                                    createFulltextCatalog = true;
                                }
                            }
                            
                            CatalogObject.DropFulltextIndexes(out dropResult, createFulltextCatalog, obj);

                            if (!String.IsNullOrEmpty(dropResult))
                            {
                                sw.Write(dropResult);
                            }

                            if (include_error)
                            {
                                string createResult;
                                CatalogObject.CreateFulltextIndexes(out createResult, createFulltextCatalog, obj);

                                if (!String.IsNullOrEmpty(createResult))
                                {
                                    if (obj.InDestination)
                                    {
                                        if (!obj.WarningForSplitTransactionWasGenerated)
                                        {
                                            currentProject.Warnings.Add(Engine.Comments.WarningType.FulltextIndexAdded, obj.QualifiedNameDestination, obj.SqlObjectDestination);
                                            obj.WarningForSplitTransactionWasGenerated = true;
                                        }
                                    }
                                    else if ((obj.InSource && !obj.WarningForSplitTransactionWasGenerated))
                                    {
                                        currentProject.Warnings.Add(Engine.Comments.WarningType.FulltextIndexAdded, obj.QualifiedNameSource, obj.SqlObjectSource);
                                        obj.WarningForSplitTransactionWasGenerated = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // The dynamic drop and create text gathered so far, from fulltext catalogs, is
                // written in ascending key order. Both lists are then cleared because they are
                // refilled for the main section.
                if (dropDynamic.Count > 0)
                {
                    i = 0;

                    foreach (String value in dropDynamic.Values)
                    {
                        if (i++ % 100 == 0)
                        {
                            this.CurrentProject.CheckCancel();
                        }
                        sw.Write(value);
                        sw.Flush();
                    }

                    dropDynamic.Clear();
                }

                if (createDynamic.Count > 0)
                {
                    i = 0;

                    foreach (String value in createDynamic.Values)
                    {
                        if (i++ % 100 == 0)
                        {
                            this.CurrentProject.CheckCancel();
                        }
                        sw.Write(value);
                        sw.Flush();
                    }

                    createDynamic.Clear();
                }

                // The caller's IncludeError is back in effect here, so the error header opens the
                // error-handled section that the error footer closes later.
                currentProject.Options.IncludeError = include_error;
                if (currentProject.Options.IncludeError)
                {
                    sw.Write (SqlHelper.ErrorHeader);
                }

                // The optional start callback's text is placed right after the error header,
                // before any object in the main section.
                if (addModificationScriptOnStart != null)
                {
                    sw.Write (addModificationScriptOnStart());
                }

                count = currentProject.Summaries.Summaries.Count;

                // Only stoplists that differ in something other than owner are altered here; owner
                // changes were dropped earlier and are recreated from the source in the trailing
                // phase. The same writer is passed twice to ScriptAlter.
                foreach (CatalogObject obj in this[SqlObjClass.FulltextStopList])
                {
                    this.CurrentProject.CheckCancel();
                    if (obj.IncludeInSyncScript)
                    {
                        if (obj.Different)
                        {
                            if (!obj.Diff.Get(DiffCode.Owner))
                            {
                                obj.ScriptAlter(sw, sw);
                            }
                        }

                        if (currentProject.Summaries.Summaries.Count > count)
                        {
                            int newCount = currentProject.Summaries.Summaries.Count - count;

                            for (int j = 0; j < newCount; j++)
                            {
                                (currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - newCount + j) as Summary).TopOrder = topOrder;
                                topOrder++;
                            }

                            count = currentProject.Summaries.Summaries.Count;
                        }
                    }
                }

                count = currentProject.Summaries.Summaries.Count;

                {
                    IMatchedObjectsCollection collection = this[SqlObjClass.SearchPropertyList];

                    if (collection != null)
                    {
                        foreach (CatalogObject obj in collection)
                        {
                            this.CurrentProject.CheckCancel();

                            if (obj.IncludeInSyncScript)
                            {
                                if (obj.Different)
                                {
                                    if (!obj.Diff.Get(DiffCode.Owner))
                                    {
                                        obj.ScriptAlter(sw, sw);
                                    }
                                }

                                if (currentProject.Summaries.Summaries.Count > count)
                                {
                                    int newCount = currentProject.Summaries.Summaries.Count - count;

                                    for (int j = 0; j < newCount; j++)
                                    {
                                        (currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - newCount + j) as Summary).TopOrder = topOrder;
                                        topOrder++;
                                    }

                                    count = currentProject.Summaries.Summaries.Count;
                                }
                            }
                        }
                    }
                }

                // DDL triggers go through the dynamic lists only when they are not being disabled.
                // Otherwise they are synchronized straight to the stream after the error footer.
                if (! currentProject.Options.StructureSynchronization.DisableDdlTriggers)
                {
                    this.SynchronizeCollection(this[SqlObjClass.DDLTrigger], dropDynamic, createDynamic);
                }

                GenerateWarningsForCredentials2008();

                // Text these calls put into dropDynamic and createDynamic is written later in key
                // order, so the position of a call in this sequence does not by itself fix where
                // those statements appear.
                this.SynchronizeCollection(this[SqlObjClass.Unknown], dropDynamic, createDynamic);

                this.SynchronizeCollection(this[SqlObjClass.Rule], dropDynamic, createDynamic);

                this.SynchronizeCollection(this[SqlObjClass.Default], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.Procedure], dropDynamic, createDynamic);

                // Schema creation for 80-level databases is written straight to the stream, ahead
                // of any queued drop or create text.
                CreateSchemasFor80Db(sw);

                //StoredProcedures
                this.SynchronizeCollection(this[SqlObjClass.Procedure], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.Function], dropDynamic, createDynamic);

                //Partition functions
                this.SynchronizeCollection(this[SqlObjClass.PartitionFunction], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.PartitionScheme], dropDynamic, createDynamic);

                this.SynchronizeCollection(this[SqlObjClass.Synonym], dropDynamic, createDynamic);

                this.SynchronizeCollection(this[SqlObjClass.User], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.Role], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.AppRole], dropDynamic, createDynamic);

                this.SynchronizeCollection(this[SqlObjClass.Assembly], dropDynamic, createDynamic);

                this.SynchronizeCollection(this[SqlObjClass.XmlSchemaCollection], dropDynamic, createDynamic);

                this.SynchronizeCollection(this[SqlObjClass.Certificate], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.AsymmetricKey], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.SymmetricKey], dropDynamic, createDynamic);

                // topOrder is passed by value, so any use of it inside ProcessUnbindingObjects
                // does not move the local counter.
                this.ProcessUnbindingObjects(dropDynamic, createDynamic, topOrder);

                this.SynchronizeCollection(this[SqlObjClass.Schema], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.FileGroup], dropDynamic, createDynamic);

                SynchronizeTypes(this[SqlObjClass.DataType], dropDynamic, createDynamic);

                this.SynchronizeCollection(this[SqlObjClass.View], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.Sequence], dropDynamic, createDynamic);
                this.SynchronizeCollection(this[SqlObjClass.Queue], dropDynamic, createDynamic);

                ArrayList tableStatisticOrIndexListToScriptTogether = new ArrayList();

                {
                    // Table synchronization fills two action lists. alist actions are scripted
                    // before the queued drops and creates, and alist2 actions after them.
                    ScriptActionsList alist = new ScriptActionsList();
                    ScriptActionsList alist2 = new ScriptActionsList();

                    // maxCreateOrder tracks the largest CreateOrder over all tables, including
                    // tables left out of the script.
                    Int64 maxCreateOrder = Int64.MinValue;

                    if (Tables.Count > 0)
                    {
                        i = 0;
                        foreach (CatalogTable theTable in Tables)
                        {
                            if (maxCreateOrder < theTable.CreateOrder)
                            {
                                maxCreateOrder = theTable.CreateOrder;
                            }

                            if (i++ % 100 == 0)
                            {
                                this.CurrentProject.CheckCancel();
                            }

                            // Only included tables that pass AllowSync count toward progress and
                            // produce script text.
                            if ((theTable.IncludeInSyncScript)
                            && (AllowSync(theTable)))
                            {
                                currentProject.UpdateTotalProgress();

                                if (CoreProject.IsGuiMode)
                                {
                                    // The progress message names the source table, or the
                                    // destination table when there is no source name.
                                    currentProject.UpdateProgress
                                        (
                                        String.Format((System.IFormatProvider)System.Globalization.CultureInfo.CurrentCulture,
                                            strings.Synchronizing, theTable.QualifiedNameSource != null ? theTable.QualifiedNameSource : theTable.QualifiedNameDestination));
                                }

                                string dropResult;
                                string createFulltextCatalogResult;
                                string createResult;

                                theTable.Synchronize(out dropResult, out createResult, out createFulltextCatalogResult, alist, alist2);

                                string createFulltextIndexResult;
                                // Fulltext index creation text is built with IncludeError off, so
                                // it carries no error-handling wrapper, and the option is restored
                                // right after.
                                bool createFulltextCatalog = false; // in this step only fulltext indexes are going to be created
                                bool oldIncludeError = currentProject.Options.IncludeError;
                                currentProject.Options.IncludeError = false;
                                theTable.CreateFulltextIndexes(out createFulltextIndexResult, createFulltextCatalog);
                                currentProject.Options.IncludeError = oldIncludeError;

                                if (!String.IsNullOrEmpty(createFulltextIndexResult))
                                {
                                    if (theTable.InDestination)
                                    {
                                        if (!theTable.WarningForSplitTransactionWasGenerated)
                                        {
                                            currentProject.Warnings.Add(Engine.Comments.WarningType.FulltextIndexAdded, theTable.QualifiedNameDestination, theTable.SqlObjectDestination);
                                            theTable.WarningForSplitTransactionWasGenerated = true;
                                        }
                                    }
                                    else if ((theTable.InSource && !theTable.WarningForSplitTransactionWasGenerated))
                                    {
                                        currentProject.Warnings.Add(Engine.Comments.WarningType.FulltextIndexAdded, theTable.QualifiedNameSource, theTable.SqlObjectSource);
                                        theTable.WarningForSplitTransactionWasGenerated = true;
                                    }

                                    // With error handling on, the table's create text ends with a
                                    // COMMIT of any open transaction and GO. The fulltext index
                                    // statements come next, and ErrorHeader reopens the
                                    // error-handled block, so the index statements run after that
                                    // transaction is committed.
                                    if (currentProject.Options.IncludeError)
                                    {
                                        createResult += "IF @@TRANCOUNT>0\r\nCOMMIT\r\nGO\r\n\r\n";
                                    }

                                    createResult += createFulltextIndexResult;

                                    if (currentProject.Options.IncludeError)
                                    {
                                        createResult += SqlHelper.ErrorHeader;
                                    }
                                }

                                // Keys must be unique in a SortedList. If a table's DropOrder or
                                // CreateOrder is already a key, its drop or create text is not
                                // added at all.
                                if (!String.IsNullOrEmpty(dropResult)
                                    && !dropDynamic.Contains(theTable.DropOrder))
                                {
                                    dropDynamic.Add(theTable.DropOrder, dropResult);
                                }

                                if (!String.IsNullOrEmpty(createResult)
                                 && !createDynamic.Contains(theTable.CreateOrder))
                                {
                                    createDynamic.Add(theTable.CreateOrder, createResult);
                                }
                            }
                        }
                    }

                    // Trigger and service scripts join the same lists as the tables, ordered by
                    // their keys among the table statements.
                    SynchronizeCollection(this[SqlObjClass.Trigger], dropDynamic, createDynamic);
                    this.SynchronizeCollection(this[SqlObjClass.Service], dropDynamic, createDynamic);

                    // maxCreateOrder is incremented unless it is already Int64.MaxValue. When
                    // there are no tables it becomes MinValue + 1, whose negation is MaxValue, so
                    // the negation below stays in range. Example: a largest CreateOrder of 40
                    // gives 41; extended properties are scripted with -41 and foreign keys with
                    // 41.
                    if (maxCreateOrder < Int64.MaxValue)
                    {
                        maxCreateOrder++;       //We need this value for :
                    }                           //IndexListToScriptTogether loop because
                    //it gives us iterator order value for
                    foreach (ScriptAction action in alist)  //Use for (i = 0..n) would be faster, but
                    {                                       //Collection modification is not allowed in Foreach!
                        // Extended properties in alist are scripted first, with the negated order
                        // value.
                        if (action.SubObject is SqlExProperty)
                        {
                            action.Script(sw, maxCreateOrder * -1);
                        }
                    }

                    foreach (ScriptAction action in alist)  //Use for (i = 0..n) would be faster, but                            
                    {                                      //Collection modification is not allowed in Foreach!                            
                        // After each foreign key or reference is scripted, a negative SubOrder on
                        // the summary at the last index is made positive. Example: SubOrder -3
                        // becomes 3. Only that last entry is checked.
                        if (action.SubObject is SqlForeignKey || action.SubObject is SqlReference)
                        {
                            action.Script(sw, maxCreateOrder);

                            if (this.CurrentProject.Summaries.Summaries.Count > 0)
                            {
                                Summary summary = this.CurrentProject.Summaries.Summaries.GetByIndex(this.CurrentProject.Summaries.Summaries.Count - 1) as Summary;
                                if (summary != null)
                                {
                                    if (summary.SubOrder < 0)
                                    {
                                        summary.SubOrder = -1 * summary.SubOrder;
                                    }
                                }
                            }
                        }
                    }

                    // alist is cleared only after both passes over it, because it cannot be
                    // changed while a foreach is running over it.
                    alist.List.Clear();

                    i = 0;

                    // The queued drops are written before the queued creates, each group in
                    // ascending key order, and both lists are cleared afterward.
                    foreach (String value in dropDynamic.Values)
                    {
                        if (i++ % 100 == 0)
                        {
                            this.CurrentProject.CheckCancel();
                        }
                        sw.Write(value);
                        sw.Flush();
                    }

                    dropDynamic.Clear();

                    i = 0;

                    foreach (String value in createDynamic.Values)
                    {
                        if (i++ % 100 == 0)
                        {
                            this.CurrentProject.CheckCancel();
                        }
                        sw.Write(value);
                        sw.Flush();
                    }

                    createDynamic.Clear();

                    // alist2 actions are scripted with UseMappedOwners on; it is then set to
                    // false, not back to its earlier value.
                    this.CurrentProject.Options.UseMappedOwners = true;


                    // Foreign keys, references and check constraints in alist2 are scripted with
                    // extended properties ignored. Their extended properties follow in a separate
                    // pass under the caller's setting.
                    bool oldIgnoreExProperties = currentProject.Options.IgnoreExtendedProperties;
                    currentProject.Options.IgnoreExtendedProperties = true;
                    foreach (ScriptAction action in alist2)  //Use for (i = 0..n) would be faster, but                            
                    {
                        if (action.SubObject is SqlForeignKey || action.SubObject is SqlReference || action.SubObject is SqlCheckConstraint)
                        {
                            action.Script(sw, maxCreateOrder);
                        }
                    }

                    currentProject.Options.IgnoreExtendedProperties = oldIgnoreExProperties;

                    foreach (ScriptAction action in alist2)  //Use for (i = 0..n) would be faster, but
                    {                        //Collection modification is not allowed in Foreach!       
                        if (action.SubObject is SqlExProperty)
                        {
                            action.Script(sw, maxCreateOrder);
                        }
                    }

                    this.CurrentProject.Options.UseMappedOwners = false;

                    alist2.List.Clear();

                    i = 0;

                    foreach (string value in tableStatisticOrIndexListToScriptTogether)
                    {
                        if (i++ % 100 == 0)
                        {
                            this.CurrentProject.CheckCancel();
                        }
                        sw.Write(value);
                        sw.Flush();
                    }

                    tableStatisticOrIndexListToScriptTogether.Clear();

                    //TOP ORDER QUERY!!!

                    System.Collections.ArrayList topOrderSummaries =
                        new System.Collections.ArrayList(currentProject.Summaries.Count);

                    // maxTop starts at 0 and so never ends below 0. minTop treats 0 as unset, so
                    // the first summary sets it. Example: TopOrders -5, 3 and 7 give minTop -5 and
                    // maxTop 7.
                    long maxTop = 0;
                    long minTop = 0;
                    foreach (Summary summary in currentProject.Summaries)
                    {
                        if (summary.TopOrder > maxTop)
                        {
                            maxTop = summary.TopOrder;
                        }

                        if (summary.TopOrder < minTop || minTop == 0)
                        {
                            minTop = summary.TopOrder;
                        }

                        // Entries kept here are summaries for extended properties or foreign keys
                        // of tables that are not table types; only these get the shifts below.
                        if (summary.SubObject != null
                            && summary.TopObject != null
                            && summary.TopObject.ObjectClass == SqlObjClass.Table
                            && !(summary.TopObject is Sql2008TableTypeObject)
                            && ((summary.SubObject is SqlExProperty) || (summary.SubObject is SqlForeignKey)))
                        {
                            topOrderSummaries.Add(summary);
                        }
                    }

                    long maxTopOrder = 0;

                    // A positive entry is moved past every other value by adding maxTop, and
                    // maxTopOrder records the largest result. Every entry already meets the
                    // repeated condition, so an entry at 0 or below gets minTop added. Example:
                    // with maxTop 7 and minTop -5, 3 becomes 10 and -2 becomes -7.
                    foreach (Summary summary in topOrderSummaries)
                    {
                        if (summary.TopOrder > 0)
                        {
                            summary.TopOrder += maxTop;
                            if (summary.TopOrder > maxTopOrder)
                            {
                                maxTopOrder = summary.TopOrder;
                            }
                        }
                        else if (summary.SubObject != null
                            && summary.TopObject != null
                            && summary.TopObject.ObjectClass == SqlObjClass.Table
                            && !(summary.TopObject is Sql2008TableTypeObject)
                            && ((summary.SubObject is SqlExProperty) || (summary.SubObject is SqlForeignKey)))
                        {
                            summary.TopOrder += minTop;
                        }

                        // Alter entries here also have minTop subtracted. With a negative minTop
                        // this cancels the shift that all Alter summaries receive in the next
                        // loop.
                        if (summary.ActionType == ScriptActionType.Alter)
                        {
                            summary.TopOrder -= minTop;
                        }
                    }

                    // Every Alter summary except those for fulltext stoplists moves down by the
                    // size of minTop: minTop is added when negative and subtracted otherwise.
                    // Example: TopOrder 4 becomes -1 when minTop is -5, and 1 when minTop is 3.
                    foreach (Summary summary in currentProject.Summaries)
                    {
                        if (summary.ActionType == ScriptActionType.Alter)
                        {
                            if (summary.TopObject == null || (summary.TopObject).ObjectClass != SqlObjClass.FulltextStopList)
                            {
                                if (minTop < 0)
                                {
                                    summary.TopOrder = summary.TopOrder + minTop;
                                }
                                else
                                {
                                    summary.TopOrder = summary.TopOrder - minTop;
                                }  	// the end of TOP ORDER QUERY
                            }
                        }
                    }

                    // The optional end callback's text goes inside the error-handled section, just
                    // before the footer.
                    if (addModificationScript != null)
                    {
                        sw.Write (addModificationScript());
                    }

                    // The footer closes the error-handled section, and IncludeError stays off for
                    // the trailing statements.
                    if (currentProject.Options.IncludeError)
                    {
                        sw.Write (SqlHelper.ErrorFooter);
                    }

                    currentProject.Options.IncludeError = false;

                    // DDL triggers held back by the disable option are synchronized straight to
                    // the stream here. Their positive TopOrders are shifted by maxTopOrder so they
                    // sort after the shifted foreign key and extended property entries, and then
                    // the enable script is written.
                    if (currentProject.Options.StructureSynchronization.DisableDdlTriggers)
                    {
                        this.SynchronizeCollection(this[SqlObjClass.DDLTrigger], sw);

                        foreach (Summary summary in currentProject.Summaries)
                        {
                            if (summary.TopObject != null && summary.TopObject.ObjectClass == SqlObjClass.DDLTrigger)
                            {
                                if (summary.TopOrder > 0)
                                {
                                    summary.TopOrder += maxTopOrder;
                                }
                            }
                        }

                        sw.Write(currentProject.DestinationDatabase.Catalog.GetEnableDDLTriggersScript());
                        sw.Flush();
                    }

                    if (finalScript.Count > 0)
                    {
                        foreach (String value in finalScript.Values)
                        {
                            this.CurrentProject.CheckCancel();
                            sw.Write(value);
                            sw.Flush();
                        }

                        finalScript.Clear();
                    }

                    // maxTop is recomputed after the shifts above so the trailing entries can be
                    // numbered after it.
                    maxTop = 0;
                    foreach (Summary summary in currentProject.Summaries)
                    {
                        if (summary.TopOrder > maxTop)
                        {
                            maxTop = summary.TopOrder;
                        }
                    }

                    // The trailing Unknown pass collects XML index scripts. Every drop summary of
                    // class Unknown is made positive and offset by maxTop, and
                    // maxTopOrderStatsStep records the new highest value. Example: maxTop 50 turns
                    // a drop summary of -3 into 53.
                    long maxTopOrderStatsStep = maxTop;
                    SynchronizeCollection(this[SqlObjClass.Unknown], scriptsForXmlIndexInXmlColumn, true);
                    foreach (Summary summary in currentProject.Summaries)
                    {
                        if (summary.TopObject != null
                            && summary.TopObject.ObjectClass == SqlObjClass.Unknown
                            && summary.ActionType == ScriptActionType.Drop)
                        {
                            if (summary.TopOrder < 0)
                            {
                                summary.TopOrder = -summary.TopOrder;
                            }

                            summary.TopOrder = summary.TopOrder + maxTop;
                            if (summary.TopOrder > maxTopOrderStatsStep)
                            {
                                maxTopOrderStatsStep = summary.TopOrder;
                            }
                        }
                    }

                    this.SynchronizeCollection(this[SqlObjClass.Unknown], scriptsForXmlIndexInXmlColumn, true);

                    // The collected XML index scripts are written after the DDL trigger enable
                    // script, with a cancel check before each one.
                    if (scriptsForXmlIndexInXmlColumn.Count > 0)
                    {
                        foreach (String value in scriptsForXmlIndexInXmlColumn.Values)
                        {
                            this.CurrentProject.CheckCancel();
                            sw.Write(value);
                            sw.Flush();
                        }

                        scriptsForXmlIndexInXmlColumn.Clear();
                    }

                    // The Unknown drop summaries are offset again, this time by
                    // maxTopOrderStatsStep, and maxTop ends at the highest value reached. Example:
                    // with maxTopOrderStatsStep 53, an entry at 53 becomes 106.
                    maxTop = maxTopOrderStatsStep;

                    foreach (Summary summary in currentProject.Summaries)
                    {
                        if (summary.TopObject != null
                            && summary.TopObject.ObjectClass == SqlObjClass.Unknown
                            && summary.ActionType == ScriptActionType.Drop)
                        {
                            if (summary.TopOrder < 0)
                            {
                                summary.TopOrder = -summary.TopOrder;
                            }

                            summary.TopOrder = summary.TopOrder + maxTopOrderStatsStep;
                            if (summary.TopOrder > maxTop)
                            {
                                maxTop = summary.TopOrder;
                            }
                        }
                    }

                    // maxTop now holds the first free TopOrder after every value assigned so far,
                    // for the trailing stoplist and search property list entries.
                    maxTop++;

                    count = currentProject.Summaries.Summaries.Count;

                    // Trailing stoplist pass: destination-only stoplists are dropped, and
                    // stoplists whose owner differs are recreated from the source after the
                    // earlier drop. When an object adds summaries, only the entry at the last
                    // index gets maxTop.
                    foreach (CatalogObject obj in this[SqlObjClass.FulltextStopList])
                    {
                        if (obj.IncludeInSyncScript)
                        {
                            this.CurrentProject.CheckCancel();

                            if (obj.InDestinationOnly)
                            {
                                obj.SqlObjectDestination.ScriptDrop(sw);
                            }
                            else if (obj.InBoth)
                            {
                                if (obj.Different)
                                {
                                    if (obj.Diff.Get(DiffCode.Owner))
                                    {
                                        obj.SqlObjectSource.ScriptCreate(sw);
                                    }
                                }
                            }

                            if (currentProject.Summaries.Summaries.Count > count)
                            {
                                (currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - 1) as Summary).TopOrder = maxTop;
                                maxTop++;
                                count = currentProject.Summaries.Summaries.Count;
                            }

                        }
                    }

                    count = currentProject.Summaries.Summaries.Count;

                    {
                        // Search property lists get the same trailing drop and recreate treatment
                        // as stoplists, with a null check on the collection.
                        IMatchedObjectsCollection collection = this[SqlObjClass.SearchPropertyList];

                        if (collection != null)
                        {
                            foreach (CatalogObject obj in collection)
                            {
                                if (obj.IncludeInSyncScript)
                                {
                                    this.CurrentProject.CheckCancel();

                                    if (obj.InDestinationOnly)
                                    {
                                        obj.SqlObjectDestination.ScriptDrop(sw);
                                    }
                                    else if (obj.InBoth)
                                    {
                                        if (obj.Different)
                                        {
                                            if (obj.Diff.Get(DiffCode.Owner))
                                            {
                                                obj.SqlObjectSource.ScriptCreate(sw);
                                            }
                                        }
                                    }

                                    if (currentProject.Summaries.Summaries.Count > count)
                                    {
                                        (currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - 1) as Summary).TopOrder = maxTop;
                                        maxTop++;
                                        count = currentProject.Summaries.Summaries.Count;
                                    }
                                }
                            }
                        }
                    }
                    
                    // IncludeError is restored here so the option is back in place before the
                    // restore text; finally sets it again for the cancellation path.
                    currentProject.Options.IncludeError = include_error;

                    // Restore text closes the script whenever a backup was produced, and a
                    // medium-priority warning on the object named Database goes with it.
                    if (restore.Length > 0)
                    {
                        Warning w = new Warning(GuiStrings.WarningRestoreMayFailIfOpenConnections);
                        w.ObjectName = "Database";
                        w.Priority = Engine.Comments.WarningPriority.Medium;
                        currentProject.Warnings.Add(w);
                        sw.Write(restore);
                    }

                    AppLog.Info("Structure synchronization script generated");
                }

        }
            catch (ECancelException ex)
            {
                // Cancellation is handed to the project and false is returned; the writer and
                // stream are then not flushed, so text still buffered in the writer is not
                // written.
                this.CurrentProject.HandleCancel(ex);
                isSynchronized = false;
            }
            finally
            {
                // On success the writer is flushed first and then the underlying stream.
                if (isSynchronized == true)
                {
                    sw.Flush();
                    stream.Flush(); //BUGS in STREAM requires this!
                }

                // PopChecked runs on every exit path, including cancellation and any other
                // exception.
                this.PopChecked();

                // The saved compatibility level, IgnoreOptions and IncludeError are put back
                // whether generation finished, was cancelled or threw.
                currentProject.Options.ScriptCompatibility = cl;
                currentProject.Options.IgnoreOptions = ignore_options;
                currentProject.Options.IncludeError = include_error;
            }

            return isSynchronized;
        }
    }
}
