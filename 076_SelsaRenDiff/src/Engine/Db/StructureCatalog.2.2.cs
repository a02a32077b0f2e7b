/*
 * Writes a structure synchronization script for the current project into the given stream and
 * returns false only when generation is cancelled. For its length it temporarily changes project
 * options: script compatibility, IgnoreOptions, IncludeError, UseMappedOwners and
 * IgnoreExtendedProperties. The finally block restores the compatibility level, IgnoreOptions and
 * IncludeError. The script is written in a fixed order: header, optional backup, USE statement,
 * disabling of DDL triggers, fulltext objects, then the object classes, tables and constraints,
 * then triggers, and last the fulltext drops and recreations and the optional restore. Per-class
 * SynchronizeCollection calls gather drop and create texts into sorted lists keyed by order, and
 * those lists are flushed to the writer in key order. While the script is built, each Summary
 * record gets a TopOrder value so that the summaries sort in the order the script performs them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Db
{
    public partial class StructureCatalog
    {
        /// <summary>
        /// Returns true straight away when nothing needs synchronizing, and false when an
        /// ECancelException stops generation. Any other exception still runs the finally block and
        /// then reaches the caller. A true result means the writer and the stream were flushed.
        /// </summary>
        public bool Synchronize(Stream stream, Encoding encoding, bool isRollback = false)
        {
            // Set to true whenever fulltext-related script text is produced. Near the end it
            // decides whether to warn that the destination lacks fulltext search.
            bool isSynchronizationScriptTotallyEmpty = false;
            // The counters are reset before the early return, so even a run that writes nothing
            // leaves them cleared.
            Warning.ClearCounter();
            Summary.ClearCounter();

            // Returns before any option is changed and before the try block, so nothing has to be
            // restored and PopChecked is not called on this path.
            if (!HasObjectsToSynchronize)
                return true;

            // Clears the per-object flags on every catalog object so that flags set by an earlier
            // run do not carry over. WarningForSplitTransactionWasGenerated is what keeps each
            // FulltextIndexAdded warning to one per object within this run.
            foreach (CatalogObject catalogObject in Objects)
            {
                catalogObject.isUnbinded = false;
                catalogObject.WarningForSplitTransactionWasGenerated = false;
                // For an object present on both sides, the source and destination mapped owners
                // are both set to the destination owner, so scripts for either side name the owner
                // that exists in the destination.
                if (catalogObject.InBoth)
                {
                    CurrentProject.Options.UseMappedOwners = false;
                    catalogObject.SqlObjectSource.MappedOwner = catalogObject.SqlObjectDestination.Owner;
                    catalogObject.SqlObjectDestination.MappedOwner = catalogObject.SqlObjectDestination.Owner;
                }
            }

            // Saved here and put back in the finally block. The script is generated at the
            // project's synchronization compatibility level.
            ScriptCompatibilityLevel previousScriptCompatibilityLevel = CurrentProject.Options.ScriptCompatibility;
            CurrentProject.Options.ScriptCompatibility = CurrentProject.SynchronizeCompatibilityLevel;

            // IgnoreOptions is forced off for the duration of the script and restored in the
            // finally block.
            bool previousIgnoreOptions = CurrentProject.Options.IgnoreOptions;
            CurrentProject.Options.IgnoreOptions = false;
            // When file groups are ignored, data compression is ignored as well. Unlike the two
            // options above, this setting is not put back in the finally block.
            if (CurrentProject.Options.IgnoreFileGroups)
                CurrentProject.Options.IgnoreDataCompression = true;

            // Stays true unless a cancel is caught. It controls the final flush and becomes the
            // return value.
            bool canClearStream = true;
            StreamWriter writer = new StreamWriter(stream, encoding);
            // Records the user's IncludeError choice. The method switches error handling off while
            // it writes the parts that come before the transactional body, and restores this value
            // later and again in the finally block.
            bool includeErrorWasInitialyePressed = CurrentProject.Options.IncludeError;

            try
            {
                // Order and dependency analysis runs only when it has not been done already, as
                // reported by HasPushed. Its results feed the DropOrder and CreateOrder keys used
                // by the sorted collections below.
                if (!HasPushed)
                    InvestigateOrderAndDependencies();

                AppLog.Info(strings.GeneratingSyncScript);

                CheckDependentTriggers();

                // Warnings and summaries are cleared here, so the warning generators below and
                // every later step add to empty lists.
                CurrentProject.Warnings.Clear();
                CurrentProject.Summaries.Clear();

                GenerateWarningsForNotLoadedObjects();
                GenerateWarningsForInvalidObjectsInProcs();
                GenerateWarningsForMemoryOptimiziedObjects();

                if (!CoreProject.IsGuiMode && !isRollback)
                    CurrentProject.WriteLine(" ");

                // The progress stage counts one step for each object checked for synchronization
                // plus one more.
                CurrentProject.StageStart(ProgressStage.GenerationSyncScript, Objects.CountCheckedForSynchronize + 1);

                // Header
                if (CurrentProject.Options.ScriptHeader.UseHeader)
                    writer.Write(SqlHelper.TSQLScriptHeader(CurrentProject, SynchronizationObjectList(isRollback)));

                // Both strings start empty so the Length checks further down work when no backup
                // is produced.
                string backup = string.Empty, restore = string.Empty;
                // A backup and restore pair is built only when the destination is neither source
                // control nor a script folder. If it is a live database, it must also not be
                // Azure, Azure Synapse Analytics or Amazon RDS. Because && binds tighter than ||,
                // a destination of any other data source type always qualifies.
                if (CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl
                    && CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder)
                {
                    if (CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Database
                        || CurrentProject.DestinationDatabase.DbVersion != DatabaseVersion.Azure
                        && CurrentProject.DestinationDatabase.DbVersion != DatabaseVersion.AzureSynapseAnalytics
                        && !CurrentProject.DestinationDatabase.IsAmazonRds)
                    {
                        CurrentProject.Backup.BackupScript(out backup, out restore);
                    }
                }

                // Writing the backup switches on the complex error handling block. With no backup
                // the option is switched off, so a value left over from an earlier run does not
                // stay in effect.
                if (backup.Length > 0)
                {
                    writer.Write(backup);
                    CurrentProject.Options.UseComplexErrorHandlingBlock = true;
                }
                else
                    CurrentProject.Options.UseComplexErrorHandlingBlock = false;

                // Sort collections
                SortedList dropScriptCollection = new SortedList();
                // The SortedList keys are the objects' order numbers, so the Values come out in
                // ascending key order no matter which order the scripts were added in.
                SortedList createCollection = new SortedList();
                SortedList createEnableCollection = new SortedList();

                // The USE statement follows the backup rule except for the Amazon RDS check, and
                // it is written only when the option asks for it.
                if (CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl
                    && CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder)
                {
                    if (CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Database
                        || CurrentProject.DestinationDatabase.DbVersion != DatabaseVersion.Azure
                        && CurrentProject.DestinationDatabase.DbVersion != DatabaseVersion.AzureSynapseAnalytics)
                    {
                        if (CurrentProject.Options.StructureSynchronization.ScriptUseForDatabase)
                        {
                            // A rollback script targets the source database name. A normal script
                            // targets the destination database name.
                            string databaseName = isRollback ? CurrentProject.SourceDatabase.DatabaseInfo.DatabaseName :
                                CurrentProject.DestinationDatabase.DatabaseInfo.DatabaseName;
                            writer.Write("USE {0}\r\nGO\r\n", SqlHelper.SquareQuoted(databaseName));
                        }
                    }
                }
                writer.Flush();
                // Error handling stays off until the fulltext catalog, stoplist, property list and
                // fulltext index parts have been written. It is switched back on further down,
                // just before the error header.
                CurrentProject.Options.IncludeError = false;

                // When DDL triggers are to be disabled, the disable script comes before any DDL.
                // Server triggers are then left out of the main pass and handled near the end
                // together with the enable script.
                if (CurrentProject.Options.StructureSynchronization.DisableDdlTriggers)
                {
                    writer.Write(CurrentProject.DestinationDatabase.Catalog.GetDisableDDLTriggersScript());
                    writer.Flush();
                }

                // Keyed by long order. The first trigger passes below, with the flag false, fill
                // it, it is written and cleared once they finish, and it is reused by the second
                // passes near the end, which use the flag true.
                SortedList<long, string> youngerObjectsList = new SortedList<long, string>();
                SynchronizeCollection(this[SqlObjClass.DatabaseDdlTrigger], youngerObjectsList, false);
                SynchronizeCollection(this[SqlObjClass.Trigger], youngerObjectsList, false);

                // The summaries produced so far are copied, sorted with
                // CompareByTopOrderUserAddRolesForCreate, and numbered from long.MinValue + 1
                // upward, so they sort ahead of everything added later. For example, three
                // summaries get MinValue+1, MinValue+2 and MinValue+3, and maxTopOrder is left at
                // MinValue+4 for the next summary.
                List<Summary> neverSummaries = new List<Summary>();
                foreach (Summary summary in CurrentProject.Summaries)
                    neverSummaries.Add(summary);

                neverSummaries.Sort(CompareByTopOrderUserAddRolesForCreate);

                long maxTopOrder = long.MinValue + 1;
                foreach (Summary _summary in neverSummaries)
                {
                    _summary.TopOrder = maxTopOrder;
                    maxTopOrder++;
                }
                // Only the temporary copy is cleared. The summaries themselves stay in
                // CurrentProject.Summaries with their new orders.
                neverSummaries.Clear();
                
                // Writes what the first trigger passes collected, then clears the list so the
                // second passes start empty.
                if (youngerObjectsList.Count > 0)
                {
                    foreach (string str in youngerObjectsList.Values)
                    {
                        writer.Write(str);
                        writer.Flush();
                    }
                    youngerObjectsList.Clear();
                }

                // FullTextCatalog
                int count = CurrentProject.Summaries.Summaries.Count;
                // Fulltext catalog scripts go into the shared drop and create collections, which
                // are written further down, after the fulltext index drops of tables and views.
                SynchronizeCollection(this[SqlObjClass.FulltextCatalog], dropScriptCollection, createCollection);
                // count becomes the number of summaries this call added. For example, 10 before
                // and 13 after gives 3, so the entries at indices 10, 11 and 12 receive the next
                // three maxTopOrder values.
                count = CurrentProject.Summaries.Summaries.Count - count;
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        (CurrentProject.Summaries.Summaries.GetByIndex(CurrentProject.Summaries.Summaries.Count - count + i) as Summary).TopOrder = maxTopOrder;
                        maxTopOrder++;
                    }
                    // Any new summary counts as fulltext work having been scripted.
                    isSynchronizationScriptTotallyEmpty = true;
                }

                // Full Text Stoplist
                int sumCount = CurrentProject.Summaries.Summaries.Count;
                // First stoplist pass. Stoplists that exist only in the source are created, and
                // owner-changed ones are dropped from the destination. Those dropped ones are
                // recreated from the source in the last stoplist pass near the end of the script.
                foreach (CatalogObject catalogObject in this[SqlObjClass.FulltextStoplist])
                {
                    if (!catalogObject.IncludeInSyncScript)
                        continue;
                    if (catalogObject.InSourceOnly)
                    {
                        // Below SQL Server 2008 R2 compatibility only a warning is added and
                        // nothing is scripted.
                        if (CurrentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.SqlServer2008R2)
                            CurrentProject.Warnings.Add(WarningType.FulltextStoplistIsNotSupported, catalogObject.SqlObjectSource.QualifiedName, catalogObject.SqlObjectSource);
                        else
                        {
                            catalogObject.SqlObjectSource.ScriptCreate(writer);
                            isSynchronizationScriptTotallyEmpty = true;
                        }
                    }
                    else if (catalogObject.Different && catalogObject.Diff.Get(DiffCode.Owner))
                    {
                        catalogObject.SqlObjectDestination.ScriptDrop(writer);
                        isSynchronizationScriptTotallyEmpty = true;
                    }
                    // User add top order to summaries
                    if (CurrentProject.Summaries.Summaries.Count > sumCount)
                    {
                        // The same renumbering as for fulltext catalogs, done after each stoplist.
                        // sumCount is then moved forward so each summary is numbered once.
                        int newCount = CurrentProject.Summaries.Summaries.Count - sumCount;
                        for (int i = 0; i < newCount; i++)
                        {
                            (CurrentProject.Summaries.Summaries.GetByIndex(CurrentProject.Summaries.Summaries.Count - newCount + i) as Summary).TopOrder = maxTopOrder;
                            maxTopOrder++;
                        }
                        sumCount = CurrentProject.Summaries.Summaries.Count;
                    }
                }

                // full text search PROPERTY LIST
                sumCount = CurrentProject.Summaries.Summaries.Count;
                IMatchedObjectsCollection fullTextSearchPropertyList = this[SqlObjClass.FulltextPropertyList];
                if (fullTextSearchPropertyList != null)
                {
                    foreach (CatalogObject catalogObject in fullTextSearchPropertyList)
                    {
                        if (!catalogObject.IncludeInSyncScript)
                            continue;
                        if (catalogObject.InSourceOnly)
                        {
                            if (CurrentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.SqlServer2012)
                                CurrentProject.Warnings.Add(WarningType.SearchPropertyListIsNotSupported, catalogObject.SqlObjectSource.QualifiedName, catalogObject.SqlObjectSource);
                            else
                            {
                                catalogObject.SqlObjectSource.ScriptCreate(writer);
                                isSynchronizationScriptTotallyEmpty = true;
                            }
                        }
                        else if (catalogObject.Different && catalogObject.Diff.Get(DiffCode.Owner))
                        {
                            catalogObject.SqlObjectDestination.ScriptDrop(writer);
                            isSynchronizationScriptTotallyEmpty = true;
                        }
                        // User add top order to summaries
                        if (CurrentProject.Summaries.Summaries.Count > sumCount)
                        {
                            int newCount = CurrentProject.Summaries.Summaries.Count - sumCount;
                            for (int i = 0; i < newCount; i++)
                            {
                                (CurrentProject.Summaries.Summaries.GetByIndex(CurrentProject.Summaries.Summaries.Count - newCount + i) as Summary).TopOrder = maxTopOrder;
                                maxTopOrder++;
                            }
                            sumCount = CurrentProject.Summaries.Summaries.Count;
                        }
                    }
                }

                // If tables contain fulltext indexes, or views contains fulltext indexes, we have to drop them firstly
                if (Tables.Count > 0)
                {
                    // Mapped owners are switched on while the fulltext index scripts of tables are
                    // built, and the earlier value is restored after the loop.
                    bool previousUseMappedOwner = CurrentProject.Options.UseMappedOwners;
                    CurrentProject.Options.UseMappedOwners = true;
                    foreach (CatalogTable catalogTable in this.Tables)
                    {
                        // The created and dropped constraint lists of every table are cleared,
                        // including tables left out of the script, before the later table
                        // Synchronize calls fill them again.
                        catalogTable.createdSqlConstraints.Clear();
                        catalogTable.droppedSqlConstraints.Clear();
                        if (catalogTable.IncludeInSyncScript)
                        {
                            string tableDropFullTextIndexesScript;
                            // Set only when the destination table has a fulltext index whose
                            // catalog is itself included in this sync. The flag is passed to both
                            // fulltext index calls.
                            bool fullTextCatalogExistOnBothServers = false;
                            var sqlTableDestination = catalogTable.InDestination ? catalogTable.TableDestination as Sql2005Table : null;
                            var fullTextIndex = sqlTableDestination?.FulltextIndex;
                            if (fullTextIndex != null)
                            {
                                if (fullTextIndex.FulltextCatalog != null)
                                {
                                    CatalogObject fullTextCatalog = GetCatalogObject(SqlObjClass.FulltextCatalog, string.Empty, fullTextIndex.FulltextCatalog.Name);
                                    if (fullTextCatalog != null && fullTextCatalog.IncludeInSyncScript)
                                        fullTextCatalogExistOnBothServers = true;
                                }
                            }
                            // The drop script is written right away, ahead of the catalog drops
                            // and creates flushed further down.
                            catalogTable.DropFulltextIndexes(out tableDropFullTextIndexesScript, fullTextCatalogExistOnBothServers);
                            if (!string.IsNullOrEmpty(tableDropFullTextIndexesScript))
                            {
                                writer.Write(tableDropFullTextIndexesScript);
                                isSynchronizationScriptTotallyEmpty = true;
                            }
                            // The create script is requested only when the user enabled error
                            // handling. Here it only decides whether a FulltextIndexAdded warning
                            // is raised, once per table, naming the destination side if the table
                            // exists there and the source side otherwise.
                            if (includeErrorWasInitialyePressed)
                            {
                                string tableCreateFullTextIndexesScript;
                                catalogTable.CreateFulltextIndexes(out tableCreateFullTextIndexesScript, fullTextCatalogExistOnBothServers);
                                if (!string.IsNullOrEmpty(tableCreateFullTextIndexesScript))
                                {
                                    isSynchronizationScriptTotallyEmpty = true;
                                    if (catalogTable.InDestination)
                                    {
                                        if (!catalogTable.WarningForSplitTransactionWasGenerated)
                                        {
                                            CurrentProject.Warnings.Add(WarningType.FulltextIndexAdded, catalogTable.QualifiedNameDestination, catalogTable.SqlObjectDestination);
                                            catalogTable.WarningForSplitTransactionWasGenerated = true;
                                        }
                                    }
                                    else if (catalogTable.InSource)
                                    {
                                        if (!catalogTable.WarningForSplitTransactionWasGenerated)
                                        {
                                            CurrentProject.Warnings.Add(WarningType.FulltextIndexAdded, catalogTable.QualifiedNameSource, catalogTable.SqlObjectSource);
                                            catalogTable.WarningForSplitTransactionWasGenerated = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    CurrentProject.Options.UseMappedOwners = previousUseMappedOwner;
                }
                if (Views.Count > 0)
                {
                    // Views get the same drop step and warning rule as tables, through the static
                    // CatalogObject helpers. The matched catalog must also have the fulltext
                    // catalog class.
                    foreach (CatalogObject catalogView in this.Views)
                    {
                        if (catalogView.IncludeInSyncScript)
                        {
                            string viewDropFullTextIndexesScript;
                            bool fullTextCatalogExistOnBothServers = false;
                            var viewIndexDestintationView = catalogView.InDestination ? catalogView.SqlObjectDestination as Sql2005View : null;
                            if (viewIndexDestintationView != null)
                            {
                                if (viewIndexDestintationView.FulltextIndex != null)
                                {
                                    CatalogObject fullTextCatalog = GetCatalogObject(SqlObjClass.FulltextCatalog, string.Empty, viewIndexDestintationView.FulltextIndex.FulltextCatalogName);
                                    if (fullTextCatalog != null && fullTextCatalog.ObjectClass == SqlObjClass.FulltextCatalog && fullTextCatalog.IncludeInSyncScript)
                                        fullTextCatalogExistOnBothServers = true;
                                }
                            }
                            CatalogObject.DropFulltextIndexes(out viewDropFullTextIndexesScript, fullTextCatalogExistOnBothServers, catalogView);
                            if (!string.IsNullOrEmpty(viewDropFullTextIndexesScript))
                            {
                                isSynchronizationScriptTotallyEmpty = true;
                                writer.Write(viewDropFullTextIndexesScript);
                            }
                            if (includeErrorWasInitialyePressed)
                            {
                                string viewCreateFullTextIndexesScript;
                                CatalogObject.CreateFulltextIndexes(out viewCreateFullTextIndexesScript, fullTextCatalogExistOnBothServers, catalogView);
                                if (!string.IsNullOrEmpty(viewCreateFullTextIndexesScript))
                                {
                                    isSynchronizationScriptTotallyEmpty = true;
                                    if (catalogView.InDestination)
                                    {
                                        if (!catalogView.WarningForSplitTransactionWasGenerated)
                                        {
                                            CurrentProject.Warnings.Add(WarningType.FulltextIndexAdded, catalogView.QualifiedNameDestination, catalogView.SqlObjectDestination);
                                            catalogView.WarningForSplitTransactionWasGenerated = true;
                                        }
                                    }
                                    else if (catalogView.InSource)
                                    {
                                        if (!catalogView.WarningForSplitTransactionWasGenerated)
                                        {
                                            CurrentProject.Warnings.Add(WarningType.FulltextIndexAdded, catalogView.QualifiedNameSource, catalogView.SqlObjectSource);
                                            catalogView.WarningForSplitTransactionWasGenerated = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Fulltext catalog drops and then creates, in key order. Clearing both lists lets
                // the main object pass reuse them.
                if (dropScriptCollection.Count > 0)
                {
                    foreach (string str in dropScriptCollection.Values)
                    {
                        writer.Write(str);
                        writer.Flush();
                    }
                    dropScriptCollection.Clear();
                }

                if (createCollection.Count > 0)
                {
                    foreach (string str in createCollection.Values)
                    {
                        writer.Write(str);
                        writer.Flush();
                    }
                    createCollection.Clear();
                }

                // Error handling resumes here, so everything from the error header to the footer
                // forms the transactional body of the script.
                CurrentProject.Options.IncludeError = includeErrorWasInitialyePressed;

                // Add Error Handling
                if (CurrentProject.Options.IncludeError)
                    writer.Write(SqlHelper.ErrorHeader);

                // An optional hook whose text is placed right after the error header.
                if (AddModificationScriptOnStart != null)
                    writer.Write(AddModificationScriptOnStart());

                // Alter full text stoplists
                sumCount = CurrentProject.Summaries.Summaries.Count;
                // Second stoplist pass. Stoplists that differ in anything other than owner are
                // altered inside the error-handled body, with their summaries renumbered as
                // before.
                foreach (CatalogObject catalogObject in this[SqlObjClass.FulltextStoplist])
                {
                    if (!catalogObject.IncludeInSyncScript)
                        continue;
                    if (catalogObject.Different && !catalogObject.Diff.Get(DiffCode.Owner))
                        catalogObject.ScriptAlter(writer, writer);
                    // User add top order to summaries
                    if (CurrentProject.Summaries.Summaries.Count > sumCount)
                    {
                        int newCount = CurrentProject.Summaries.Summaries.Count - sumCount;
                        for (int i = 0; i < newCount; i++)
                        {
                            (CurrentProject.Summaries.Summaries.GetByIndex(CurrentProject.Summaries.Summaries.Count - newCount + i) as Summary).TopOrder = maxTopOrder;
                            maxTopOrder++;
                        }
                        sumCount = CurrentProject.Summaries.Summaries.Count;
                    }
                }

                // FULL TEXT SEARCH PROPERTY LIST
                sumCount = CurrentProject.Summaries.Summaries.Count;
                // The same alter pass for search property lists. The lookup is repeated and
                // checked for null again.
                fullTextSearchPropertyList = this[SqlObjClass.FulltextPropertyList];
                if (fullTextSearchPropertyList != null)
                {
                    foreach (CatalogObject catalogObject in fullTextSearchPropertyList)
                    {
                        if (!catalogObject.IncludeInSyncScript)
                            continue;
                        if (catalogObject.Different && !catalogObject.Diff.Get(DiffCode.Owner))
                            catalogObject.ScriptAlter(writer, writer);
                        // User add top order to summaries
                        if (CurrentProject.Summaries.Summaries.Count > sumCount)
                        {
                            int newCount = CurrentProject.Summaries.Summaries.Count - sumCount;
                            for (int i = 0; i < newCount; i++)
                            {
                                (CurrentProject.Summaries.Summaries.GetByIndex(CurrentProject.Summaries.Summaries.Count - newCount + i) as Summary).TopOrder = maxTopOrder;
                                maxTopOrder++;
                            }
                            sumCount = CurrentProject.Summaries.Summaries.Count;
                        }
                    }
                }

                // Server triggers are scripted here only when DDL triggers stay enabled. Otherwise
                // they are scripted directly to the writer next to the enable script near the end.
                if (!CurrentProject.Options.StructureSynchronization.DisableDdlTriggers)
                    SynchronizeCollection(this[SqlObjClass.ServerTrigger], dropScriptCollection, createCollection); // server triggers

                GenerateWarningsForCredentials2008();

                // These calls only add to the two sorted collections. What decides the output
                // order is each script's order key, not the order of the calls.
                SynchronizeCollection(this[SqlObjClass.Endpoint], dropScriptCollection, createCollection); // endpoints

                SynchronizeCollection(this[SqlObjClass.TimeTable], dropScriptCollection, createCollection); // time tables

                SynchronizeCollection(this[SqlObjClass.Credential], dropScriptCollection, createCollection); // credential

                // Logins, users and roles
                SynchronizeCollection(this[SqlObjClass.Login], dropScriptCollection, createCollection);
                SynchronizeCollection(this[SqlObjClass.User], dropScriptCollection, createCollection);
                SynchronizeCollection(this[SqlObjClass.Role], dropScriptCollection, createCollection);
                SynchronizeCollection(this[SqlObjClass.ApplicationRole], dropScriptCollection, createCollection);

                // Schema
                CreateSchemasFor80Db(writer);

                SynchronizeCollection(this[SqlObjClass.Schema], dropScriptCollection, createCollection);

                // Assembly
                SynchronizeCollection(this[SqlObjClass.Assembly], dropScriptCollection, createCollection);

                // Sequence
                SynchronizeCollection(this[SqlObjClass.Sequence], dropScriptCollection, createCollection);

                // Synonym
                SynchronizeCollection(this[SqlObjClass.Synonym], dropScriptCollection, createCollection);

                SynchronizeCollection(this[SqlObjClass.XmlSchemaCollection], dropScriptCollection, createCollection);

                // Partition Function
                SynchronizeCollection(this[SqlObjClass.PartitionFunction], dropScriptCollection, createCollection);

                // Partition Scheme
                SynchronizeCollection(this[SqlObjClass.PartitionScheme], dropScriptCollection, createCollection);

                SynchronizeCollection(this[SqlObjClass.Certificate], dropScriptCollection, createCollection);

                SynchronizeCollection(this[SqlObjClass.QueueMessageType], dropScriptCollection, createCollection);

                SynchronizeCollection(this[SqlObjClass.QueueContract], dropScriptCollection, createCollection);

                // Queues
                SynchronizeCollection(this[SqlObjClass.Queue], dropScriptCollection, createCollection);

                SynchronizeCollection(this[SqlObjClass.QueueService], dropScriptCollection, createCollection);

                // Event Notification
                SynchronizeCollection(this[SqlObjClass.EventNotification], dropScriptCollection, createCollection);

                // Receives the current maxTopOrder. maxTopOrder is not advanced afterwards, so
                // later summaries get their orders through the table and trigger logic instead.
                ProcessUnbindingObjects(dropScriptCollection, createCollection, maxTopOrder);

                SynchronizeCollection(this[SqlObjClass.Default], dropScriptCollection, createCollection);

                SynchronizeCollection(this[SqlObjClass.Rule], dropScriptCollection, createCollection);

                // DataTypes
                SynchronizeTypes(this[SqlObjClass.DataType], dropScriptCollection, createCollection);

                SynchronizeCollection(this[SqlObjClass.Function], dropScriptCollection, createCollection);
                SynchronizeCollection(this[SqlObjClass.Procedure], dropScriptCollection, createCollection);
                SynchronizeCollection(this[SqlObjClass.View], dropScriptCollection, createCollection);

                // FOREIGN KEYS AND REFERENCES
                var dkeysList = new ArrayList();
                // dReferencesList collects constraint and extended property actions that are
                // scripted after the drop and create sections. userAddForeignKeysAndReferencesList
                // collects actions that are scripted before those sections are written.
                var dReferencesList = new ScriptActionsList();
                var userAddForeignKeysAndReferencesList = new ScriptActionsList();

                // Becomes the largest CreateOrder over all tables, counting tables left out of the
                // script, because it is updated before the IncludeInSyncScript and AllowSync
                // check.
                long originalTopOrder = long.MinValue;

                // Tables
                if (Tables.Count > 0)
                {
                    foreach (CatalogTable catalogTable in Tables)
                    {
                        if (catalogTable.CreateOrder > originalTopOrder)
                            originalTopOrder = catalogTable.CreateOrder;
                        if (!catalogTable.IncludeInSyncScript || !AllowSync(catalogTable))
                            continue;

                        if (CoreProject.IsGuiMode)
                            CurrentProject.UpdateProgress(String.Format(CultureInfo.CurrentCulture, strings.Synchronizing, catalogTable.QualifiedNameSource ?? catalogTable.QualifiedNameDestination));

                        string dropScript, createScript, createScriptForNetTypeTables;

                        // Fills the drop and create scripts of this table and adds actions to the
                        // two lists. The third output is not used in this method.
                        catalogTable.Synchronize(out dropScript, out createScript, out createScriptForNetTypeTables,
                            userAddForeignKeysAndReferencesList, dReferencesList);
                        string createFulltextIndeScript;
                        bool deleteProp = false;
                        // IncludeError is switched off only while the fulltext index script is
                        // built, so that script carries no error handling of its own, and is then
                        // put back.
                        bool includeError = CurrentProject.Options.IncludeError;
                        CurrentProject.Options.IncludeError = false;
                        catalogTable.CreateFulltextIndexes(out createFulltextIndeScript, deleteProp);
                        CurrentProject.Options.IncludeError = includeError;
                        if (!string.IsNullOrEmpty(createFulltextIndeScript))
                        {
                            if (catalogTable.InDestination)
                            {
                                if (!catalogTable.WarningForSplitTransactionWasGenerated)
                                {
                                    CurrentProject.Warnings.Add(WarningType.FulltextIndexAdded, catalogTable.QualifiedNameDestination, catalogTable.SqlObjectDestination);
                                    catalogTable.WarningForSplitTransactionWasGenerated = true;
                                }
                            }
                            else if (catalogTable.InSource)
                            {
                                if (!catalogTable.WarningForSplitTransactionWasGenerated)
                                {
                                    CurrentProject.Warnings.Add(WarningType.FulltextIndexAdded, catalogTable.QualifiedNameSource, catalogTable.SqlObjectSource);
                                    catalogTable.WarningForSplitTransactionWasGenerated = true;
                                }
                            }

                            // With error handling on, the table's create script commits any open
                            // transaction, appends the fulltext index script outside it, and then
                            // reopens error handling with the header.
                            if (CurrentProject.Options.IncludeError)
                                createScript += $"IF @@TRANCOUNT>0\r\nCOMMIT\r\nGO\r\n\r\n";

                            createScript += createFulltextIndeScript;

                            if (CurrentProject.Options.IncludeError)
                                createScript += SqlHelper.ErrorHeader;
                        }

                        // Only the first script for a given DropOrder or CreateOrder key is kept.
                        // A later table with the same key is skipped and adds nothing to the
                        // collection.
                        if (!string.IsNullOrEmpty(dropScript) && !dropScriptCollection.Contains(catalogTable.DropOrder))
                            dropScriptCollection.Add(catalogTable.DropOrder, dropScript);
                        if (!string.IsNullOrEmpty(createScript) && !createCollection.Contains(catalogTable.CreateOrder))
                            createCollection.Add(catalogTable.CreateOrder, createScript);
                    }
                }

                // Indexes
                SynchronizeCollection(this[SqlObjClass.Index], dropScriptCollection, createCollection);

                // FullText Index
                SynchronizeCollection(this[SqlObjClass.FulltextIndex], dropScriptCollection, createCollection);

                // The order moves one past the largest table CreateOrder, unless it is already
                // long.MaxValue, where incrementing would overflow.
                if (originalTopOrder < long.MaxValue)
                    originalTopOrder++;

                // Extended properties from the user-add list are scripted first with the negated
                // order. For example, originalTopOrder 42 gives -42.
                foreach (ScriptAction sourceAction in userAddForeignKeysAndReferencesList)
                {
                    if (sourceAction.SubObject is SqlExProperty)
                        sourceAction.Script(writer, originalTopOrder * -1);
                }

                // Foreign keys and references are scripted next with the positive order. After
                // each one, the newest summary's negative SubOrder is made positive, so -5 becomes
                // 5.
                foreach (ScriptAction sourceAction in userAddForeignKeysAndReferencesList)
                {
                    if (sourceAction.SubObject is SqlForeignKey || sourceAction.SubObject is SqlReference)
                    {
                        sourceAction.Script(writer, originalTopOrder);
                        if (CurrentProject.Summaries.Summaries.Count > 0)
                        {
                            var summary = CurrentProject.Summaries.Summaries.GetByIndex(CurrentProject.Summaries.Summaries.Count - 1) as Summary;
                            if (summary != null)
                            {
                                if (summary.SubOrder < 0)
                                    summary.SubOrder = (-1) * summary.SubOrder;
                            }
                        }
                    }
                }

                userAddForeignKeysAndReferencesList.List.Clear();

                // DROP SECTION
                foreach (string str in dropScriptCollection.Values)
                {
                    writer.Write(str);
                    writer.Flush();
                }
                dropScriptCollection.Clear();
                
                // CREATE SECTION
                foreach (string str in createCollection.Values)
                {
                    writer.Write(str);
                    writer.Flush();
                }
                createCollection.Clear();

                // Mapped owners stay on for both passes over dReferencesList and are switched off
                // after them.
                CurrentProject.Options.UseMappedOwners = true;

                bool ignoreExtendedProperties = CurrentProject.Options.IgnoreExtendedProperties;
                // Extended properties are ignored while constraints are scripted, so this pass
                // emits only the constraint changes. The earlier setting is restored before the
                // extended property pass.
                CurrentProject.Options.IgnoreExtendedProperties = true;

                // The second alter table with constraints, Alter table with extended properties
                foreach (ScriptAction action in dReferencesList)
                {
                    // constraints that can be created when different table is deleted
                    if (action.SubObject is SqlForeignKey || action.SubObject is SqlReference
                        || action.SubObject is SqlCheckConstraint)
                        action.Script(writer, originalTopOrder);
                }
                CurrentProject.Options.IgnoreExtendedProperties = ignoreExtendedProperties;

                // Extended props need to be last because many object use PropertyEXTable ExProperties.Remove 
                foreach (ScriptAction action in dReferencesList)
                {
                    if (action.SubObject is SqlExProperty)
                        action.Script(writer, originalTopOrder);
                }

                CurrentProject.Options.UseMappedOwners = false;

                dReferencesList.List.Clear(); // Release memory

                foreach (string s in dkeysList)
                {
                    writer.Write(s);
                    writer.Flush();
                }
                dkeysList.Clear(); // Release memory

                // ExProperty for summaries must have biger top order
                ArrayList extendedSummaries = new ArrayList(CurrentProject.Summaries.Count);
                long topOrderMax = 0, topOrderMin = 0;
                foreach (Summary summary in CurrentProject.Summaries)
                {
                    if (summary.TopOrder > topOrderMax)
                        topOrderMax = summary.TopOrder;
                    // Zero stands for "not yet set", so the first summary always seeds the
                    // minimum. For example, orders 5 then -3 give 5 and then -3.
                    if (summary.TopOrder < topOrderMin || topOrderMin == 0)
                        topOrderMin = summary.TopOrder;
                    if (summary.SubObject != null && summary.TopObject != null && summary.TopObject.ObjectClass == SqlObjClass.Table && !(summary.TopObject is Sql2008TableTypeObject))
                        if (summary.SubObject is SqlExProperty || summary.SubObject is SqlForeignKey)
                            extendedSummaries.Add(summary);
                }

                long topOrderTemp = 0;
                foreach (Summary summary in extendedSummaries)
                {
                    // A positive order is moved above every other summary by adding the maximum.
                    // For example, with a maximum of 100, 7 becomes 107. topOrderTemp keeps the
                    // highest shifted value for the server trigger step.
                    if (summary.TopOrder > 0)
                    {
                        summary.TopOrder += topOrderMax;
                        if (summary.TopOrder > topOrderTemp)
                            topOrderTemp = summary.TopOrder;
                    }
                    else if (summary.SubObject != null && summary.TopObject != null && summary.TopObject.ObjectClass == SqlObjClass.Table && !(summary.TopObject is Sql2008TableTypeObject))
                        if (summary.SubObject is SqlExProperty || summary.SubObject is SqlForeignKey)
                            summary.TopOrder += topOrderMin;
                    // Rollback summaries in this list are lowered by the minimum here, and the
                    // loop below adjusts them once more.
                    if (summary.ActionType == ScriptActionType.Rollback)
                        summary.TopOrder -= topOrderMin;
                }

                // Every rollback summary except fulltext stoplist ones is shifted by the minimum.
                // A negative minimum is added and a positive one subtracted, so the summary moves
                // toward lower orders either way, as long as its TopObject is not a fulltext
                // stoplist.
                foreach (Summary summary in CurrentProject.Summaries)
                {
                    if (summary.ActionType == ScriptActionType.Rollback)
                    {
                        if (summary.TopObject == null || summary.TopObject.ObjectClass != SqlObjClass.FulltextStoplist)
                        {
                            if (topOrderMin < 0)
                                summary.TopOrder += topOrderMin;
                            else
                                summary.TopOrder -= topOrderMin;
                        }
                    }
                }

                // An optional hook whose text is placed at the end of the error-handled body.
                if (AddModificationScript != null)
                    writer.Write(AddModificationScript());

                // The footer closes the error-handled body, and IncludeError stays off for the
                // trigger and fulltext sections that follow.
                if (CurrentProject.Options.IncludeError)
                    writer.Write(SqlHelper.ErrorFooter);
                CurrentProject.Options.IncludeError = false;

                // Server triggers are scripted straight to the writer. Their positive summaries
                // are moved above the shifted table summaries, and then the enable DDL triggers
                // script is written.
                if (CurrentProject.Options.StructureSynchronization.DisableDdlTriggers)
                {
                    // Enable SQL Server DDL Triggers
                    SynchronizeCollection(this[SqlObjClass.ServerTrigger], writer);

                    foreach (Summary summary in CurrentProject.Summaries)
                    {
                        if (summary.TopObject != null && summary.TopObject.ObjectClass == SqlObjClass.ServerTrigger && summary.TopOrder > 0)
                            summary.TopOrder += topOrderTemp;
                    }
                    var enableDDLTriggersScript = CurrentProject.DestinationDatabase.Catalog.GetEnableDDLTriggersScript();

                    writer.Write(enableDDLTriggersScript);
                    writer.Flush();
                }

                // Written only if something has been added to createEnableCollection, which is
                // empty unless entries reach it.
                if (createEnableCollection.Count > 0)
                {
                    foreach (string str in createEnableCollection.Values)
                    {
                        writer.Write(str);
                        writer.Flush();
                    }

                    createEnableCollection.Clear();
                }

                // topOrderTemp is reset to the highest TopOrder now present, and that value
                // becomes the base for the trigger summaries.
                topOrderTemp = 0;
                foreach (Summary summary in CurrentProject.Summaries)
                {
                    if (summary.TopOrder > topOrderTemp)
                        topOrderTemp = summary.TopOrder;
                }

                long newTopOrder = topOrderTemp;

                // Triggers are created after all other objects
                SynchronizeCollection(this[SqlObjClass.Trigger], youngerObjectsList, true);
                foreach (Summary summary in CurrentProject.Summaries)
                {
                    if (summary.TopObject != null &&
                        summary.TopObject.ObjectClass == SqlObjClass.Trigger &&
                        summary.ActionType == ScriptActionType.Create)
                    {
                        if (summary.TopOrder < 0)
                            summary.TopOrder = -summary.TopOrder;

                        summary.TopOrder += topOrderTemp;
                        if (summary.TopOrder > newTopOrder)
                            newTopOrder = summary.TopOrder;
                    }
                }

                // Database DDL triggers use the same second pass. Both passes collect into
                // youngerObjectsList, which is written in key order right after this call.
                SynchronizeCollection(this[SqlObjClass.DatabaseDdlTrigger], youngerObjectsList, true);

                if (youngerObjectsList.Count > 0)
                {
                    foreach (string str in youngerObjectsList.Values)
                    {
                        writer.Write(str);
                        writer.Flush();
                    }
                    youngerObjectsList.Clear();
                }

                topOrderTemp = newTopOrder;

                // Summaries for created database DDL triggers are placed above the trigger
                // summaries in the same way, using newTopOrder as their base.
                foreach (Summary summary in CurrentProject.Summaries)
                {
                    if (summary.TopObject != null && summary.TopObject.ObjectClass == SqlObjClass.DatabaseDdlTrigger &&
                        summary.ActionType == ScriptActionType.Create)
                    {
                        if (summary.TopOrder < 0)
                            summary.TopOrder = -summary.TopOrder;

                        summary.TopOrder += newTopOrder;
                        if (summary.TopOrder > topOrderTemp)
                            topOrderTemp = summary.TopOrder;
                    }
                }

                // Moves one past the highest order so the stoplist and property list summaries
                // below start strictly above every trigger.
                topOrderTemp++;

                // Create SummaryMarker
                int marker = CurrentProject.Summaries.Summaries.Count;

                // Last stoplist pass. Stoplists that exist only in the destination are dropped,
                // and owner-changed ones, dropped in the first pass, are recreated from the
                // source. All of this happens after the error footer.
                foreach (CatalogObject catalogObject in this[SqlObjClass.FulltextStoplist])
                {
                    if (!catalogObject.IncludeInSyncScript)
                        continue;
                    if (catalogObject.InDestinationOnly)
                    {
                        catalogObject.SqlObjectDestination.ScriptDrop(writer);
                        isSynchronizationScriptTotallyEmpty = true;
                    }
                    else if (catalogObject.InBoth && catalogObject.Different
                        && catalogObject.Diff.Get(DiffCode.Owner))
                    {
                        catalogObject.SqlObjectSource.ScriptCreate(writer);
                        isSynchronizationScriptTotallyEmpty = true;
                    }

                    // update summary order
                    if (CurrentProject.Summaries.Summaries.Count > marker)
                    {
                        (CurrentProject.Summaries.Summaries.GetByIndex(CurrentProject.Summaries.Summaries.Count - 1) as Summary).TopOrder = topOrderTemp;
                        topOrderTemp++;
                        marker = CurrentProject.Summaries.Summaries.Count;
                    }
                }

                marker = CurrentProject.Summaries.Summaries.Count;

                // The same final pass for search property lists. Unlike the stoplist pass, the
                // fulltext flag is set for every included property list, even one that produces no
                // script.
                fullTextSearchPropertyList = this[SqlObjClass.FulltextPropertyList];
                if (fullTextSearchPropertyList != null)
                {
                    foreach (CatalogObject catalogObject in fullTextSearchPropertyList)
                    {
                        if (!catalogObject.IncludeInSyncScript)
                            continue;
                        isSynchronizationScriptTotallyEmpty = true;
                        if (catalogObject.InDestinationOnly)
                            catalogObject.SqlObjectDestination.ScriptDrop(writer);
                        else if (catalogObject.InBoth && catalogObject.Different
                            && catalogObject.Diff.Get(DiffCode.Owner))
                        {
                            catalogObject.SqlObjectSource.ScriptCreate(writer);
                        }

                        // update summary order
                        if (CurrentProject.Summaries.Summaries.Count > marker)
                        {
                            (CurrentProject.Summaries.Summaries.GetByIndex(CurrentProject.Summaries.Summaries.Count - 1) as Summary).TopOrder = topOrderTemp;
                            topOrderTemp++;
                            marker = CurrentProject.Summaries.Summaries.Count;
                        }
                    }
                }

                // Restores the user's IncludeError value. The finally block does the same on every
                // exit path.
                CurrentProject.Options.IncludeError = includeErrorWasInitialyePressed;

                // The restore script comes last, after everything else, and always adds a
                // medium-priority warning.
                if (restore.Length > 0)
                {
                    Warning warning = new Warning(GuiStrings.WarningRestoreMayFailIfOpenConnections) {
                        ObjectName = "Database",
                        Priority = WarningPriority.Medium
                    };
                    CurrentProject.Warnings.Add(warning);
                    writer.Write(restore);
                }

                // A high-priority warning is raised when fulltext work was scripted against a live
                // database whose catalog description says fulltext search is not available.
                if (!CurrentProject.DestinationDatabase.Catalog.Description.IsFulltextSearch && isSynchronizationScriptTotallyEmpty
                    && CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                {
                    Warning warning = new Warning(GuiStrings.WarningFulltextSearchCaption) {
                        ObjectName = "Database",
                        Priority = WarningPriority.High,
                        Description = GuiStrings.WarningFulltextSearch
                    };
                    CurrentProject.Warnings.Add(warning);
                }

                AppLog.Info("Structure synchronization script generated");
            }
            catch (ECancelException cex)
            {
                // On cancel the cancellation is handed to the project, and the flag stops the
                // final flush and makes the method return false.
                CurrentProject.HandleCancel(cex);
                canClearStream = false;
            }
            finally
            {
                // The writer is flushed into the stream and the stream itself flushed only when
                // generation was not cancelled. PopChecked and the option restores run on every
                // exit, including exceptions that are not caught here.
                if (canClearStream)
                {
                    writer.Flush();
                    stream.Flush();
                }
                PopChecked();
                CurrentProject.Options.ScriptCompatibility = previousScriptCompatibilityLevel;
                CurrentProject.Options.IgnoreOptions = previousIgnoreOptions;
                CurrentProject.Options.IncludeError = includeErrorWasInitialyePressed;
            }

            return canClearStream;
        }

    }

}
