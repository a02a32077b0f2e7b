/*
 * Builds the SQL synchronization script for one compared table, and provides the checks that
 * decide whether a table's subobjects depend on changed columns or a dropped primary key.
 * Synchronize first scripts any history table, then processes queued dependent actions. Unless
 * only those actions are needed, it scripts the table itself as a light alter, a full recreate, a
 * drop or a create. It then merges the history-table parts and system-versioning statements, and
 * finally assembles the before, after and foreign-key outputs. While it runs it temporarily
 * rewrites the destination object's owner, schema and name, and project option flags, and restores
 * them before returning. Trigger recreation is forced separately through CheckTriggersForUpdate
 * for tables that need a full recreate.
 */
using SelsaRen.Diff;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using Dependency = SelsaRen.Common.Dependency;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Engine.Comments;


namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    ///  Wrapper over SQL Table
    /// </summary>
    public sealed partial class CatalogTable: CatalogObject
    {
        /// <summary>
        /// Produces three script parts and returns true on every path. before holds what runs
        /// first: dependent-object handling, schema/rename pre-processing, drops, history disabling
        /// and the table's own drop or alter. after holds creates, the table's create and history
        /// enabling. fkPart receives the foreign-key part from the table or history scripting.
        /// dropFK and createFK are shared lists into which this method and its helpers queue
        /// foreign-key, check and extended-property actions.
        /// </summary>
        public bool Synchronize(out string before, out string after, out string fkPart, 
            ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            before = "";
            after = "";
            fkPart = "";
            // The history table's parts are kept apart so they can be spliced around this table's
            // parts at mergeParts, rather than mixed into them.
            string afterHistoryTable = "";
            string beforeHistoryTable = "";
            string fkPartHistoryTable = "";
            // preProcess collects the alter-schema and rename scripts. It reaches the output only
            // when CheckDifferencesInNameOwner is on, where it is placed in front of dropPart.
            string preProcess = "";
            string renameScript = "";
            // schemaOwner, matchOwner and objectName back up the destination object's owner,
            // mapped owner and name before they are overwritten. restoreDestination puts them
            // back.
            string schemaOwner = "";
            string matchOwner = "";
            string objectName = "";
            // Filled by UnbindSchemaBindingObject for changed dependent objects. It goes in front
            // of every other part of before.
            string beforeFixDependedObjects = "";
            bool sourceTableIsSystemVersioned = false;
            bool destinationTableIsSystemVersioned = false;

            // The as-cast yields null for tables that are not Sql2016Table, so the
            // system-versioned flag stays false for them. The flags are read only after the table
            // scripting, in the history-table block.
            Sql2016Table sourceTable = InSource ? TableSource as Sql2016Table : null;
            if (sourceTable != null && sourceTable.IsSystemVersioned)
            {
                sourceTableIsSystemVersioned = true;
            }

            Sql2016Table destinationTable = InDestination ? TableDestination as Sql2016Table : null;
            if (destinationTable != null && destinationTable.IsSystemVersioned)
            {
                destinationTableIsSystemVersioned = true;
            }

            // The history table is synchronized first with the same dropFK and createFK lists, so
            // its queued key actions come before this table's.
            if (HistoryTable != null && InBoth)
                HistoryTable.Synchronize(out beforeHistoryTable, out afterHistoryTable, out fkPartHistoryTable, dropFK, createFK);

            // The rename scripts are generated from the untouched source and destination objects
            // first. The destination then takes the source's schema or owner and name, so later
            // scripting addresses the table by its new name. Example: dest old.T1 and source
            // new.T2 give an alter-schema script and a rename script, and the destination then
            // reads as new.T2.
            if (CurrentProject.Options.CheckDifferencesInNameOwner && InBoth)
            {
                //backup for restore of Destination Addition properties( script provesider could change them, 
                SqlObjectSource.Order = SqlObjectSource.Order > 0 ? SqlObjectSource.Order : SqlObjectDestination.Order;
                schemaOwner = SqlObjectDestination.Owner;
                matchOwner = SqlObjectDestination.MappedOwner;
                objectName = SqlObjectDestination.Name;
                renameScript = GenerateAlterSchemaScriptForTable(SqlObjectSource, SqlObjectDestination);
                if (!string.IsNullOrEmpty(renameScript))
                    preProcess += renameScript;
                renameScript = GenerateRenameScriptForTable(SqlObjectSource, SqlObjectDestination);
                if (!string.IsNullOrEmpty(renameScript))
                    preProcess += renameScript;
                // For two Sql2005Table objects the destination's schema object is replaced. For
                // other types, the chained assignment gives both the destination Owner and the
                // source MappedOwner the source Owner.
                if (SqlObjectDestination is Sql2005Table && SqlObjectSource is Sql2005Table)
                {
                    (SqlObjectDestination as Sql2005Table).Schema = (SqlObjectSource as Sql2005Table).Schema;
                    //manually change mapped owner so that GetFullName works correct when object name is changed too
                    (SqlObjectSource as Sql2005Table).MappedOwner = (SqlObjectSource as Sql2005Table).SchemaName;
                    (SqlObjectDestination as Sql2005Table).MappedOwner = (SqlObjectSource as Sql2005Table).SchemaName;
                }
                else
                    SqlObjectSource.MappedOwner = SqlObjectDestination.Owner = SqlObjectSource.Owner;
                // The destination name now equals the source name until restoreDestination sets it
                // back.
                SqlObjectDestination.Name = SqlObjectSource.Name;
            }

            // A warning is raised when owners are managed with exclusion, and the object's owner
            // is neither dbo nor the destination database's current user.
            if (CurrentProject.Options.StructureSynchronizationOwners.ManageOwners && CurrentProject.Options.StructureSynchronizationOwners.OwnersIncludingType != ExcludeObjectOwners.None)
            {
                SqlObject syncObj = null;
                // A destination-only table is checked against its destination object. Any table
                // present in the source is checked against its source object.
                if (InDestinationOnly)
                    syncObj = SqlObjectDestination;
                else if (InSource)
                    syncObj = SqlObjectSource;

                if (syncObj.Owner != "dbo" && syncObj.Owner != CurrentProject.DestinationDatabase.CurrentUser)
                    CurrentProject.Warnings.Add(WarningType.ExcludeOwnersMayFail, syncObj.QualifiedName, syncObj);
            }

            // Scripts from dependent actions accumulate here. dropPart is later placed before
            // before, and createPart before after.
            string dropPart = String.Empty;
            string createPart = String.Empty;


            // The condition is equivalent to "not (Different and NeedFullRecreate)". Dependent
            // actions are applied piecemeal only when the table is not rebuilt as a whole.
            if (DependentActions.List.Count > 0)
            {
                if ((Different && !NeedFullRecreate) || !Different)
                {
                    // genSyncScript tells whether the table's own synchronization must still run
                    // after the dependent actions. Some action branches clear it.
                    bool genSyncScript = true;
                    foreach (ScriptAction action in DependentActions.List.Values)
                    {
                        switch (action.ActionType)
                        {
                            case ScriptActionType.Change:
                                // A changed bound object (bound default or rule) is always
                                // dropped. It is recreated only when the table is Equal or
                                // Different and the object is still matched after MatchMembers has
                                // refreshed the matching.
                                if (action.SubObject as SqlBoundObject != null)
                                {
                                    SqlBoundObject objSubOject = action.SubObject as SqlBoundObject;
                                    MatchMembers();

                                    string drop;
                                    objSubOject.ScriptDrop(out drop);
                                    dropPart += drop;

                                    if (Equal || Different)
                                    {
                                        if (objSubOject.Matched)
                                        {
                                            // The drop variable is reused here to receive the
                                            // create script.
                                            objSubOject.ScriptCreate(out drop);
                                            createPart += drop;
                                        }
                                    }

                                    genSyncScript = false;
                                }
                                else
                                {
                                    //unbind Bound here
                                    UnbindSchemaBindingObject(action, ref beforeFixDependedObjects, ref after, ref genSyncScript);
                                }
                                break;

                            case ScriptActionType.Create:
                                // A column added to a table is scripted through
                                // ColumnsAlterHelper. Any other subobject is scripted as a
                                // constraint.
                                if (action.SubObject != null)
                                {
                                    string script = String.Empty;
                                    SqlColumn col = action.SubObject as SqlColumn;
                                    SqlTable table = action.SqlScriptObject as SqlTable;
                                    if (table != null && col != null)
                                    {
                                        script = ColumnsAlterHelper.SyncScriptAdd(table, col, this);
                                    }
                                    else
                                    {
                                        script = ScriptCreateConstraint(action.SubObject);
                                    }
                                    createPart += script;
                                }
                                else
                                {
                                    // With no subobject, the whole script object is created.
                                    string script;
                                    action.SqlScriptObject.ScriptCreate(out script);
                                    createPart += script;
                                }
                                break;

                            case ScriptActionType.Drop:
                                if (action.SubObject != null)
                                {
                                    string script = string.Empty;
                                    SqlColumn col = action.SubObject as SqlColumn;
                                    SqlTable table = action.SqlScriptObject as SqlTable;
                                    CatalogTable catTable = action.ScriptObject as CatalogTable;
                                    // A column drop is skipped when this table's matched columns
                                    // already mark a destination column of the same name with the
                                    // Drop bit, so the drop is not scripted twice. Example: column
                                    // Price with Drop|Create gives dropItem true, and script stays
                                    // empty.
                                    if (table != null && col != null)
                                    {
                                        // if there is a column dropping in the tble,
                                        // this has to be in the different scope of changed columns
                                        // everything above is correct - drop and return when needed
                                        // but look in this mapped columns for same column with drop flag
                                        // there should not be generated it

                                        bool dropItem = false;
                                        if (action.ActionType == ScriptActionType.Drop)
                                        {
                                            // get all columns and look in destination altered ones
                                            foreach (MatchedColumns matchCol in catTable.MatchedColumns.Values)
                                            {
                                                // The name comparison ignores case.
                                                if (matchCol.InDestination && 
                                                    string.Compare(matchCol.ColumnDestination.Name, col.Name, StringComparison.OrdinalIgnoreCase) == 0 && 
                                                    (matchCol.TypeOfChanging & TypeOfChange.Drop) == TypeOfChange.Drop)
                                                {
                                                    dropItem = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (!dropItem)
                                        {
                                            script = ColumnsAlterHelper.SyncScriptDrop(table, col);
                                        }
                                    }
                                    else
                                    {
                                        // Non-column subobjects are dropped as constraints.
                                        script = ScriptDropConstraint(action.SubObject);
                                    }
                                    dropPart += script;
                                }
                                else
                                {
                                    string script;
                                    action.SqlScriptObject.ScriptDrop(out script);
                                    dropPart += script;
                                }
                                break;


                            case ScriptActionType.Modify:
                                // Modify actions are skipped for destination-only tables.
                                if (action.SubObject != null && !InDestinationOnly)
                                {
                                    string drop = "";
                                    string create = "";
                                    SqlColumn col = action.SubObject as SqlColumn;
                                    SqlTable table = action.SqlScriptObject as SqlTable;
                                    if (table != null && col != null)
                                    {

                                        // add warning for modify of columns if they are not implicitily castable
                                        SqlColumn originalColumn = null;
                                        // The source counterpart is searched only when the table
                                        // is Different. The match is by reference to this
                                        // destination column.
                                        if (Different)
                                            foreach (MatchedColumns cols in MatchedColumns.Values)
                                            {
                                                // in this case just check the destination object, 
                                                // the source object will be inserted later in the script
                                                if (cols.InDestination && 
                                                    cols.ColumnDestination == col && cols.InSource)
                                                {
                                                    originalColumn = cols.ColumnSource;
                                                    break;
                                                }
                                            }
                                        // No source counterpart means no cast warning. Otherwise
                                        // the warning is raised when the two native type ids are
                                        // not castable.
                                        if (originalColumn != null &&
                                            !CastableDataTypes.AreCastableDataTypes((SqlDataTypes)col.NativeTypeId, (SqlDataTypes)originalColumn.NativeTypeId))
                                        {
                                            CurrentProject.Warnings.Add(WarningType.AlteringColumnMayFail, col.Name, table.QualifiedName, table);
                                            
                                        }

                                        MatchMembers();

                                        // script ops
                                        using (MemoryStream stream = new MemoryStream())
                                        {
                                            StreamWriter dataStream = new StreamWriter(stream);
                                            // The drop script is built in memory. Bound defaults
                                            // and then bound rules attached to the column are
                                            // written (each subject to its ignore option), then
                                            // the stream is flushed and rewound so
                                            // MemoryStreamToString reads from its start.
                                            DropTablesMember(CurrentProject.Options.IgnoreBoundDefaults, col, MatchedBoundDefaults, dataStream);
                                            DropTablesMember(CurrentProject.Options.IgnoreBoundRules, col, MatchedBoundRules, dataStream);
                                            dataStream.Flush();
                                            stream.Seek(0, SeekOrigin.Begin);
                                            ScriptFormatProvider.MemoryStreamToString(stream, out drop);
                                            dataStream.Close();

                                            // holdForeignKeySetting keeps the formatter's
                                            // IgnoreUserDefinedDataTypes value. The value is
                                            // changed for the alter scripts and set back from this
                                            // copy afterwards.
                                            bool holdForeignKeySetting = col.Formater.Options.IgnoreUserDefinedDataTypes;

                                            // ActionSignModifier is -1 only while this drop-side
                                            // alter is scripted. The finally block sets it to 1
                                            // even if scripting throws.
                                            CurrentProject.Summaries.ActionSignModifier = -1;
                                            try
                                            {
                                                // The ALTER COLUMN is added to the drop side only
                                                // when the column's change lacks the Alter bit. It
                                                // is scripted with user-defined data types ignored
                                                // by the formatter.
                                                if (!SqlHelper.CheckBit(GetColumnTypeOfChange(col.Name), TypeOfChange.Alter))
                                                {
                                                    col.Formater.Options.IgnoreUserDefinedDataTypes = true;
                                                    drop += Engine.Helper.ColumnsAlterHelper.SyncScriptAlterColumn(this, table, col, null);
                                                }
                                            }
                                            finally
                                            {
                                                CurrentProject.Summaries.ActionSignModifier = 1;
                                            }
                                        

                                            // added script for create ALTER COLUMN when UDDT changed(maybe objects are unmatched so ALTER COLUMN for new type will be generated now)
                                            if (this.Equal || this.Different)
                                            {
                                                // A second ALTER COLUMN using the user type goes to
                                                // the create side only when UDTs were not ignored
                                                // originally. The UDT named by col.UserTypeName is
                                                // looked up in the source (true) and destination
                                                // (false) catalogs. The alter is scripted if the
                                                // source UDT is in the sync script or the
                                                // destination UDT is excluded.
                                                if (!holdForeignKeySetting)
                                                {
                                                    col.Formater.Options.IgnoreUserDefinedDataTypes = false;
                                                    CatalogObject udt = GetCatalogObjectByName(col.UserTypeName, CurrentProject.Structure.CollectionByType(SqlObjClass.SqlUserDefinedDataType), true);
                                                    CatalogObject udtDest = GetCatalogObjectByName(col.UserTypeName, CurrentProject.Structure.CollectionByType(SqlObjClass.SqlUserDefinedDataType), false);
                                                    if ((udt != null && udt.IncludeInSyncScript) || (udtDest != null && !udtDest.IncludeInSyncScript))
                                                    {
                                                        create = Engine.Helper.ColumnsAlterHelper.SyncScriptAlterColumn(this, table, col, null);
                                                    }
                                                }
                                            }

                                            col.Formater.Options.IgnoreUserDefinedDataTypes = holdForeignKeySetting;

                                            // begin CREATE script
                                            using (MemoryStream stream2 = new MemoryStream())
                                            {
                                                StreamWriter dataStream2 = new StreamWriter(stream2);
                                                // The create side uses the column's matched
                                                // counterpart. Bound defaults and rules are
                                                // recreated from the source column, and nothing is
                                                // written when no source counterpart exists.
                                                MatchedColumns matchedCol = GetMatchedColumnBySqlSubObject(col, action.InSource);
                                                if (matchedCol != null && matchedCol.InSource)
                                                {
                                                    SqlColumn sourceCol = matchedCol.SubObjSource as SqlColumn;
                                                    CreateTablesMember(CurrentProject.Options.IgnoreBoundDefaults, sourceCol, MatchedBoundDefaults, dataStream2);
                                                    CreateTablesMember(CurrentProject.Options.IgnoreBoundRules, sourceCol, MatchedBoundRules, dataStream2);
                                                }
                                                dataStream2.Flush();

                                                stream2.Seek(0, SeekOrigin.Begin);

                                                string create2 = string.Empty;
                                                ScriptFormatProvider.MemoryStreamToString(stream2, out create2);
                                                dataStream2.Close();

                                                create += create2;
                                            }
                                            // end CREATE script
                                        }
                                    }
                                    // The pieces are accumulated. For a table that is not
                                    // Different, the modify covers everything and the table's own
                                    // script is skipped.
                                    dropPart += drop;
                                    createPart += create;
                                    if (!Different)
                                        genSyncScript = false;
                                }
                                break;
                        }
                    }
                    // When only dependent actions were needed, the warning detection and the
                    // table's own scripting are skipped. History-table handling and the owner/name
                    // restore below still run on this path.
                    if (!genSyncScript)
                    {
                        goto mergeParts;
                    }
                }

            }


            // warning detection
            GenerateWarningsForTable2000();
            // Version-specific warning generators run before the general WarningDetector. They run
            // for every table that reaches this point.
            GenerateWarningsForTable2008();
            GenerateWarningsForTable2011();
            GenerateWarningsForTableAzure();
            GenerateWarningsForTable2014();

            WarningDetector.DetectWarnings(this);
            // For a source FileTable on a 2012 or 2014 destination, the collected drop, create,
            // pre-processing and dependent parts are cleared. The jump skips table scripting and
            // history handling, but the owner and name restore still runs.
            if (CurrentProject.DestinationDatabase.DbVersion == (int)SqlDbVersion.Sql2012 ||
                CurrentProject.DestinationDatabase.DbVersion == (int)SqlDbVersion.Sql2014)
            {
                if (InSource && TableSource is Sql2012Table && (TableSource as Sql2012Table).IsFileTable)
                {
                    preProcess = dropPart = createPart = beforeFixDependedObjects = "";
                    goto restoreDestination;
                }
            }

            // A changed table that is not forced is either fully recreated or altered in place.
            // UseMappedOwners is on only for this scripting, and finally sets it to false.
            // AdditionalTableProcessing, when set, gets the table and project before scripting.
            if (Different && !EnforceDrop && !EnforceCreate)
            {
                CurrentProject.Options.UseMappedOwners = true;
                if (AdditionalTableProcessing != null)
                {
                    AdditionalTableProcessing(this, CurrentProject);
                }
                try
                {
                    if (NeedFullRecreate)
                    {
                        // CanUseRename is passed to FullRecreateTable, unlike the forced path,
                        // which always passes false.
                        FullRecreateTable(out before, out after, out fkPart, CanUseRename, dropFK, createFK);
                    }
                    else
                    {
                        MatchMembers();//needed for light and full create, but not after table creation
                        SyncLightCase(out before, out after, out fkPart, dropFK, createFK);
                    }
                }
                finally
                {
                    CurrentProject.Options.UseMappedOwners = false;
                }
            }
            else if (InDestinationOnly)
            {
                // A table only in the destination is dropped with a data-loss warning. Its
                // extended properties and the foreign keys that depend on it are queued into
                // dropFK first.
                CurrentProject.Warnings.Add(WarningType.TableDataLoss, TableDestination.Name, TableDestination);

                DropExProperties(dropFK);
                DropDependentForeignKeys(dropFK);

                //ignore child script options for DROP script
                //that could not be dropped if table does not exist
                bool origIgnoreForeignKeys = TableDestination.Formater.Options.IgnoreForeignKeys;
                // Each child-object option is saved and set to ignore, so ScriptDrop emits only
                // the table drop. Each option is set back right after.
                TableDestination.Formater.Options.IgnoreForeignKeys = true;
                bool origIgnoreProperties = TableDestination.Formater.Options.IgnoreExtendedProperties;
                TableDestination.Formater.Options.IgnoreExtendedProperties = true;
                bool origIgnoreChecks = TableDestination.Formater.Options.IgnoreChecks;
                TableDestination.Formater.Options.IgnoreChecks = true;
                bool origIgnoreDefaults = TableDestination.Formater.Options.IgnoreDefaults;
                TableDestination.Formater.Options.IgnoreDefaults = true;
                bool origIgnoreUniques = TableDestination.Formater.Options.IgnoreUniques;
                TableDestination.Formater.Options.IgnoreUniques = true;
                bool origIgnorePKs = TableDestination.Formater.Options.IgnorePrimaryKeys;
                TableDestination.Formater.Options.IgnorePrimaryKeys = true;
                ScriptDrop(TableDestination, out before);
                TableDestination.Formater.Options.IgnoreForeignKeys = origIgnoreForeignKeys;
                TableDestination.Formater.Options.IgnoreExtendedProperties = origIgnoreProperties;
                TableDestination.Formater.Options.IgnoreChecks = origIgnoreChecks;
                TableDestination.Formater.Options.IgnoreDefaults = origIgnoreDefaults;
                TableDestination.Formater.Options.IgnoreUniques = origIgnoreUniques;
                TableDestination.Formater.Options.IgnorePrimaryKeys = origIgnorePKs;

                //now drop triggers because table will be dropped and trigger info will be lost
                UpdateTriggerObjectsActionForDropTable();
            }
            else if (InSourceOnly)
            {
                // A table only in the source is created with foreign keys, checks and extended
                // properties left out of the main script. These are then queued into createFK, and
                // a FileTable gets no foreign-key step.
                bool origIgnoreForeignKeys = TableSource.Formater.Options.IgnoreForeignKeys;
                TableSource.Formater.Options.IgnoreForeignKeys = true;
                bool origIgnoreChecks = TableSource.Formater.Options.IgnoreChecks;
                TableSource.Formater.Options.IgnoreChecks = true;
                bool origIgnoreExtendedProperties = TableSource.Formater.Options.IgnoreExtendedProperties;
                TableSource.Formater.Options.IgnoreExtendedProperties = true;
                TableSource.ScriptCreate(out after, out fkPart);
                TableSource.Formater.Options.IgnoreForeignKeys = origIgnoreForeignKeys;
                TableSource.Formater.Options.IgnoreChecks = origIgnoreChecks;
                TableSource.Formater.Options.IgnoreExtendedProperties = origIgnoreExtendedProperties;

                //file table
                if (TableSource is Sql2012Table && (TableSource as Sql2012Table).IsFileTable)
                {
                    this.CreateChecks(createFK);
                    this.CreateExProperties(createFK);
                }
                else
                {
                    this.CreateForeignKeys(createFK);
                    this.CreateChecks(createFK);   
                    this.CreateExProperties(createFK);
                }
            }
            else if (EnforceDrop && EnforceCreate)
            {
                // Forced drop and create means a full recreate without rename, with mapped owners
                // on during the call.
                if (EnforceCreate)
                {
                    CurrentProject.Options.UseMappedOwners = true;
                }
                try
                {
                    FullRecreateTable(out before, out after, out fkPart, false, dropFK, createFK);
                }
                finally
                {
                    CurrentProject.Options.UseMappedOwners = false;
                }
            }

            // The history table's before is appended after this table's, while its after and
            // fkPart go in front. Example: table before A with history H gives AH, and table after
            // B with history after G gives GB.
            mergeParts:
            before = before + beforeHistoryTable;
            after = afterHistoryTable + after;
            fkPart = fkPartHistoryTable + fkPart;
            
            // When both tables exist, versioning on the destination is disabled at the very start
            // of before. It is re-enabled at the end of after when the source is versioned and no
            // full recreate happened.
            if (HistoryTable != null && InBoth)
            {
                if (destinationTableIsSystemVersioned)
                {
                    using (MemoryStream disableHistoryStream = new MemoryStream())
                    {
                        StreamWriter scriptStream = new StreamWriter(disableHistoryStream);
                        DisableHistory(scriptStream, TableDestination);
                        scriptStream.Flush();

                        disableHistoryStream.Seek(0, SeekOrigin.Begin);

                        string disableHistoryScript = string.Empty;
                        ScriptFormatProvider.MemoryStreamToString(disableHistoryStream, out disableHistoryScript);
                        scriptStream.Close();

                        before = disableHistoryScript + before;
                    }
                }

                if (sourceTableIsSystemVersioned && sourceTable != null && !NeedFullRecreate)
                {
                    using (MemoryStream enableHistoryStream = new MemoryStream())
                    {
                        StreamWriter scriptStream = new StreamWriter(enableHistoryStream);
                        EnableHistory(scriptStream, sourceTable, TableDestination);
                        scriptStream.Flush();

                        enableHistoryStream.Seek(0, SeekOrigin.Begin);

                        string enableHistoryScript = string.Empty;
                        ScriptFormatProvider.MemoryStreamToString(enableHistoryStream, out enableHistoryScript);
                        scriptStream.Close();

                        after = after + enableHistoryScript;
                    }
                }
            }
                             
            // The destination owner, mapped owner and name are put back. Above compatibility level
            // 80, the Sql2005Table schema is looked up again by the saved owner. RebuildKey runs
            // after these changes.
            restoreDestination:
            if (CurrentProject.Options.CheckDifferencesInNameOwner)
            {
                if (InBoth)
                {
                    //overwrite dest parameters (used to restore name)
                    SqlObjectDestination.MappedOwner = matchOwner;
                    SqlObjectDestination.Owner = schemaOwner;
                    SqlObjectDestination.Name = objectName;
                    if ((int)CurrentProject.SynchronizeCompatibilityLevel > 80)
                    {
                        Sql2005Schema schemaForObject = CurrentProject.DestinationDatabase.Catalog.GetObject(SqlObjClass.Schema, schemaOwner, CurrentProject.Options.IgnoreCaseInNames) as Sql2005Schema;
                        Sql2005Table sql2005Table = SqlObjectDestination as Sql2005Table;
                        if (schemaForObject != null && sql2005Table != null)
                            sql2005Table.Schema = schemaForObject as ISql2005Schema;
                    }
                    SqlObjectDestination.RebuildKey();
                }
                dropPart = preProcess + dropPart;
            }
            // Final order of before: beforeFixDependedObjects, preProcess (when enabled),
            // dropPart, history disable, table before, history before. Final order of after:
            // createPart, history after, table after, history enable.
            before = beforeFixDependedObjects + dropPart + before;
            after = createPart + after;
            return true;
        }

        /// <summary>
        /// Generate Script for Synchronize Table.
        /// </summary>
        /// <param name="scriptStream"></param>
        public void SyncScriptTable(StreamWriter scriptStream, out string fkPart)
        {
            // Calls the three-argument Synchronize overload and writes before, then after, to the
            // stream and flushes. fkPart is returned to the caller and not written.
            string beforeScript;
            string afterScript;
            Synchronize(out beforeScript, out afterScript, out fkPart);

            scriptStream.Write(beforeScript);
            scriptStream.Write(afterScript);
            scriptStream.Flush();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal bool CheckBoundObject(SqlSubObject obj)
        {
            // True only for a bound object whose column IsColumnForChange reports as changing.
            // Anything else gives false.
            SqlBoundObject sqlObj = obj as SqlBoundObject;
            if (sqlObj != null)
            {
                if (IsColumnForChange(sqlObj.ColumnName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal bool CheckColumnConstraint(SqlSubObject obj)
        {
            // A constraint with a named column checks that column. Without one, the body is parsed
            // into an expression tree and the table columns it references are collected, and any
            // changing column gives true. A parse failure is logged and gives false.
            SqlColumnConstraint sqlObj = obj as SqlColumnConstraint;
            if (sqlObj != null)
            {
                if (String.IsNullOrEmpty(sqlObj.ColumnName))
                {
                    // get columns from expression
                    try
                    {
                        SqlTable sqlTable = sqlObj.Parent as SqlTable;
                        if (sqlTable != null)
                        {
                            
                            Dependency.ExpressionNode expr = Dependency.ServerParser.ScriptTools.GetExpressionTree(sqlObj.Body);
                            // check columns in expression
                            Dictionary<string, SqlColumn> columns = new Dictionary<string, SqlColumn>();
                            FindAllColumnsInTree(expr, sqlTable.Columns, columns);                            
                            foreach (string col in columns.Keys)
                            {
                                if (IsColumnForChange(col))
                                    return true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);   
                    }
                    
                }
                else if (IsColumnForChange(sqlObj.ColumnName))
                    return true;
                    
            }
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal bool CheckDefaultConstraint(SqlSubObject obj)
        {
            // Reserved default constraints never count as dependent.
            SqlDefaultConstraint sqlObj = obj as SqlDefaultConstraint;
            if (sqlObj != null && !sqlObj.IsReserved)
            {
                if (IsColumnForChange(sqlObj.ColumnName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Check if ExtendedProperty is dependend on other actions
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal bool CheckExtendedProperty(SqlSubObject obj)
        {
            // For a column-level property, it is true when the same-named destination column has
            // both the Drop and Create bits, meaning it is recreated. For an index or constraint
            // property, it is true when a source subobject of that name is source-only or
            // Different, and constraint names are searched in both checks and defaults. Example: a
            // property on column Qty with Drop|Create gives true.
            SqlExProperty exprop = obj as SqlExProperty;
            if (exprop.Level2Type != null && exprop.Level2Name != null)
            {
                if (String.Equals(exprop.Level2Type.ToString(), "column", StringComparison.OrdinalIgnoreCase))
                {
                    // reference to the drop and same create for columns
                    foreach (MatchedColumns matchCol in this.MatchedColumns.Values)
                    {
                        if (matchCol.InDestination &&
                            String.Equals(exprop.Level2Name.ToString(),
                                          matchCol.ColumnDestination.Name,
                                          StringComparison.OrdinalIgnoreCase))
                        {
                            if (SqlHelper.CheckBit(matchCol.TypeOfChanging, TypeOfChange.Drop) &&
                                SqlHelper.CheckBit(matchCol.TypeOfChanging, TypeOfChange.Create))
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (String.Equals(exprop.Level2Type.ToString(), "index", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (MatchedTablesSubobjects matchSubObj in MatchedIndexes.Values)
                    {
                        if (matchSubObj.InSource)
                        {
                            if (matchSubObj.SubObjSource != null &&
                                String.Equals(exprop.Level2Name.ToString(), matchSubObj.SubObjSource.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                if (matchSubObj.InSourceOnly || matchSubObj.Different)
                                    return true;
                            }
                        }
                    }
                }
                else if (String.Equals(exprop.Level2Type.ToString(), "constraint", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (MatchedTablesSubobjects matchSubObj in MatchedChecks.Values)
                    {
                        if (matchSubObj.InSource)
                        {
                            if (matchSubObj.SubObjSource != null &&
                                String.Equals(exprop.Level2Name.ToString(), matchSubObj.SubObjSource.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                if (matchSubObj.InSourceOnly || matchSubObj.Different)
                                    return true;
                            }
                        }
                    }
                    foreach (MatchedTablesSubobjects matchSubObj in MatchedDefaults.Values)
                    {
                        if (matchSubObj.InSource)
                        {
                            if (matchSubObj.SubObjSource != null &&
                                String.Equals(exprop.Level2Name.ToString(), matchSubObj.SubObjSource.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                if (matchSubObj.InSourceOnly || matchSubObj.Different)
                                    return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal bool CheckIndexedConstraint(SqlSubObject obj)
        {
            // True when a changed, non-renamed column is among the key columns or the included
            // columns. XML and spatial indexes also depend on whether the primary key is dropped.
            SqlIndexedConstraint sqlObj = obj as SqlIndexedConstraint;            
            if (sqlObj != null)
            {
                if (HasChangedNotRenamedColumn(sqlObj.Columns))
                    return true;
            }
            ISql2005IndexedConstraint sql2005Obj = obj as ISql2005IndexedConstraint;
            if (sql2005Obj != null)
            {
                if (HasChangedNotRenamedColumn(sql2005Obj.IncludedColumns))
                    return true;
            }

            if (obj is Sql2005XmlIndex)
            {
                if (IsPrimaryKeyDropped(TableSource, TableDestination))
                    return true; //XML Index requires table primary key
            }

            Sql2008Index sql2008Obj = obj as Sql2008Index;
            if (sql2008Obj != null && sql2008Obj.IsSpatialIndex)
            {
                if (IsPrimaryKeyDropped(TableSource, TableDestination))
                    return true; //spatial Index requires table primary key
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal bool CheckReference(SqlSubObject obj)
        {
            // Foreign keys and references are dependent when a changed, non-renamed column appears
            // on either the referencing or the referenced side.
            SqlForeignKey fk = obj as SqlForeignKey;
            if (fk != null)
            {
                if (HasChangedNotRenamedColumn(fk.FKColumns) || HasChangedNotRenamedColumn(fk.RefColumns))
                    return true;
            }

            SqlReference reference = obj as SqlReference;
            if (reference != null)
            {
                if (HasChangedNotRenamedColumn(reference.FKColumns) || HasChangedNotRenamedColumn(reference.RefColumns))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// create need for update - if table is old enforce drop and create for triggers
        /// </summary>
        internal void CheckTriggersForUpdate()
        {            
            // Runs only for Different tables that need a full recreate. Source triggers are forced
            // to be created and destination triggers to be dropped. CheckedForSynchronize is the
            // negation of TreatSyncListAsExclude; example: false gives checked true.
            if (!Different)
                return;
            if (!NeedFullRecreate)
                return;

            if (InSource)
                foreach (SqlTrigger trigger in TableSource.Triggers)
                {
                    CatalogObject catTrigSour = GetObjectBySqlObject(trigger, true);
                    if (catTrigSour != null)
                    {                        
                        catTrigSour.EnforceCreate = true;                        
                        catTrigSour.CheckedForSynchronize = !CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                    }
                }
            if (InDestination)
                foreach (SqlTrigger trigger in TableDestination.Triggers)
                {
                    CatalogObject catTrigDest = GetObjectBySqlObject(trigger, false);
                    if (catTrigDest != null)
                    {
                        catTrigDest.EnforceDrop = true;
                        catTrigDest.CheckedForSynchronize = !CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                    }
                }
        }
    }
}
