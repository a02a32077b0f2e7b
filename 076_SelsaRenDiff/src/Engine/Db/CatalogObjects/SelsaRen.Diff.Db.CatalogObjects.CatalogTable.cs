/*
 * Builds the incremental synchronization script for one compared table, turning its matched source
 * and destination sub-objects into three text parts: statements that run before column changes,
 * statements that run after them, and a foreign-key part. SyncLightCase drives the work. It
 * handles permissions first, then takes either the file-table path or the full path of drops,
 * column sync, table options, change tracking, partition compression and recreation. The
 * DropTablesMember and CreateTablesMember overloads filter a matched collection by an option flag,
 * its match state and an optional extra check, then either write DDL straight to a stream in key
 * order or queue actions in a ScriptActionsList. ProduceWarningsForAlteringColumn records
 * data-loss warnings for one altered column pair.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;

using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;

using System.Collections.Generic;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Compares table between two database catalogs
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Handles tables that are file tables on both sides and returns true when it did;
        /// otherwise it returns false and the caller takes the regular path. A table present on
        /// only one side is created or dropped as a whole, while a table present on both sides only
        /// gets ALTER statements for the file-table settings whose diff flags are set.
        /// </summary>
        private bool SyncFileTableLightCase(StreamWriter scriptAfter, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            Sql2012Table SourceFileTable = TableSource as Sql2012Table;
            Sql2012Table DestFileTable = TableDestination as Sql2012Table;

            // Both casts must succeed and both sides must report IsFileTable, so a file table on
            // one side only, or a table object that is not a Sql2012Table, falls through with
            // nothing written.
            if (SourceFileTable == null || DestFileTable == null || !SourceFileTable.IsFileTable || !DestFileTable.IsFileTable)
            {
                return false;
            }

            // With only one side present, the whole table is scripted together with its extended
            // properties.
            if (InSourceOnly)
            {
                TableSource.ScriptCreate(scriptAfter);
                CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            else if (InTargetOnly)
            {
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                TableSource.ScriptDrop(scriptAfter);
            }
            else
            {
                // Each of the three settings is checked on its own, so any mix of changed settings
                // yields one ALTER per changed setting, each ended by the formatter's delimiter;
                // values always come from the source table.
                if (Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.FileTableNameSpace))
                {
                    // Anything other than IsFiletableEnabled being true produces DISABLE.
                    scriptAfter.Write("ALTER TABLE {0} {1} FILETABLE_NAMESPACE", SourceFileTable.QualifiedName, (SourceFileTable.IsFiletableEnabled == true ? "ENABLE" : "DISABLE"));
                    scriptAfter.Write(SourceFileTable.Formater.Delimiter);
                }

                if (Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.FileTableDirectory))
                {
                    scriptAfter.Write("ALTER TABLE {0} SET (FILETABLE_DIRECTORY = '{1}')", SourceFileTable.QualifiedName, SourceFileTable.FiletableDirectory);
                    scriptAfter.Write(SourceFileTable.Formater.Delimiter);
                }

                if (Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.FileTableCollation))
                {
                    scriptAfter.Write("ALTER TABLE {0} SET (FILETABLE_COLLATE_FILENAME = '{1}')", SourceFileTable.QualifiedName, SourceFileTable.FiletableCollation);
                    scriptAfter.Write(SourceFileTable.Formater.Delimiter);
                }
            }

            return true;
        }

        /// <summary>
        /// Produces the before, after and foreign-key scripts for the table, and also queues
        /// foreign-key and extended-property actions into dropFK and createFK for the caller. Each
        /// writer targets its own MemoryStream, and each is flushed and rewound before its text is
        /// read, because StreamWriter buffers its output.
        /// </summary>
        private void SyncLightCase(out String before, out String after, out String fkPart, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            // The out parameters start empty; fkPart is later appended to rather than replaced.
            before = "";
            after = "";
            fkPart = "";

            MemoryStream msb = new MemoryStream();
            var scriptBefore = new StreamWriter(msb);

            MemoryStream msa = new MemoryStream();
            var scriptAfter = new StreamWriter(msa);

            MemoryStream msfk = new MemoryStream();
            var scriptFK = new StreamWriter(msfk);

            // Permission differences are scripted only when permissions are not ignored and
            // differences were found, with drops going to the before script and creates to the
            // after script.
            if (!CurrentProject.Options.IgnorePermissions && DiffPermissions)
            {
                SynchronizePermissions(scriptBefore, scriptAfter);
            }

            scriptBefore.Flush();
            scriptAfter.Flush();

            // Check-constraint drops are queued here instead of being written directly, so
            // constraints that differ only in enabled state can be skipped; the queue is written
            // into the before script right after.
            ScriptActionsList warningsBefore = new ScriptActionsList();

            // For file tables, only extended-property drops and creates are queued after the
            // file-table statements; no column, index or constraint work is done.
            if(SyncFileTableLightCase(scriptAfter, dropFK, createFK))
            {
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            else
            {
                ScriptReferences(dropFK, createFK);

                // Destination extended properties are queued for drop under the real option value,
                // before the option is forced on for the remaining sub-object work.
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                var forExProperties = CurrentProject.Options.IgnoreExtendedProperties;
                // While IgnoreExtendedProperties is forced to true, any code reading this shared
                // project option during the sub-object passes sees it as true; the saved value is
                // restored before the final extended-property pass.
                CurrentProject.Options.IgnoreExtendedProperties = true;

                // XML indexes are dropped first, ahead of the other indexes and the primary key,
                // which SQL Server will not drop while XML indexes depend on it.
                DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes, scriptBefore);

                // Changed foreign keys go to the foreign-key drop list, kept apart from the before
                // script.
                DropTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, dropFK);

                DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, warningsBefore);
                warningsBefore.Script(scriptBefore);

                // Defaults, checks and bound objects are dropped before ScriptSyncColumns, since
                // SQL Server rejects altering a column that such an object depends on.
                DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults, scriptBefore);

                DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptBefore);
                DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults, scriptBefore);
                DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptBefore);
                DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics, scriptBefore);
                DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptBefore);
                // The flag records whether the primary key is being altered, and it gates the
                // destination partition compression check further down.
                bool HasAlterPK = DropPrimaryKey(scriptBefore);

                // Column changes sit between the drop phase and the create phase and can write to
                // both scripts.
                ScriptSyncColumns(scriptBefore, scriptAfter);

                scriptAfter.Write(CurrentProject.UpdateTableData(TableSource, false));

                // Ownership is scripted only when the source is a Sql2005Table or a type derived
                // from it.
                Sql2005Table tabS = TableSource as Sql2005Table;
                if (tabS != null)
                {
                    tabS.AlterAuthorization(TableDestination, scriptAfter);
                }

                // bDataCompression starts true and turns false as soon as one source partition of
                // a partitioned clustered primary key uses any compression other than "none"
                // (compared case-insensitively). bDest_HasDataCompression turns true when a
                // destination partition does; the two together decide the rebuild below.
                bool bDataCompression = true;
                bool bDest_HasDataCompression = false;

                Sql2008Table tabSrc = TableSource as Sql2008Table;

                // Lock escalation, change tracking and the partition checks all require a
                // Sql2008Table source and a script compatibility of at least Sql2008R2.
                if (tabSrc != null && tabSrc.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2)
                {
                    // LOCK_ESCALATION is written only when it is flagged different and the source
                    // value is non-empty.
                    if (Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.LockEscalation) && !string.IsNullOrEmpty(tabSrc.LockEscalation))
                    {
                        scriptAfter.Write("ALTER TABLE {0} SET (LOCK_ESCALATION = {1})", tabSrc.QualifiedName, tabSrc.LockEscalation);
                        scriptAfter.Write(tabSrc.Formater.Delimiter);
                    }

                    if (tabSrc.PrimaryKey != null && tabSrc.PrimaryKey.IsClustered)
                    {
                        Sql2008PrimaryKey pk_src = tabSrc.PrimaryKey as Sql2008PrimaryKey;
                        // A clustered primary key without a partition column leaves
                        // bDataCompression true.
                        if (pk_src != null && pk_src.PartitionColumn != null)
                        {
                            foreach (Sql2008Partition src_part in pk_src.PhysicalPartitions)
                            {
                                if (!string.Equals(src_part.DataCompression, "none", StringComparison.OrdinalIgnoreCase))
                                {
                                    bDataCompression = false;
                                    break;
                                }
                            }
                        }
                    }
                }

                Sql2008Table tabDest = TableDestination as Sql2008Table;

                if (tabDest != null && tabSrc != null && tabSrc.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2)
                {
                    // Each change-tracking statement is guarded by an existence test on
                    // sys.change_tracking_tables, so it only runs when tracking is not already in
                    // the wanted state.
                    if (Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.ChangeTracking) && !CurrentProject.Options.IgnoreChangeTracking)
                    {
                        if (!tabSrc.ChangeTrackingEnabled)
                        {
                            // Single quotes are doubled because the name sits inside the string
                            // literal passed to OBJECT_ID; for example, dbo.[a'b] becomes
                            // dbo.[a''b].
                            scriptAfter.Write("if (EXISTS(select * from sys.change_tracking_tables where object_id=OBJECT_ID('{0}'))){1}", tabDest.QualifiedName.Replace("'", "''"), tabDest.Formater.Cr);
                            scriptAfter.Write("{0}ALTER TABLE {1} DISABLE CHANGE_TRACKING", tabDest.Formater.Tab, tabDest.QualifiedName);
                            scriptAfter.Write(tabDest.Formater.Delimiter);
                            // Each change-tracking statement is also added to the project
                            // summaries as an Alter on the destination table.
                            CurrentProject.Summaries.Add(
                                string.Format(
                                CultureInfo.InvariantCulture,
                                GuiStrings.SummaryDisableChangeTrackingFor,
                                tabDest.QualifiedName),
                                ScriptActionType.Alter, tabDest);
                        }
                        else
                        {
                            scriptAfter.Write("if (NOT EXISTS(select * from sys.change_tracking_tables where object_id=OBJECT_ID('{0}'))){1}", tabDest.QualifiedName.Replace("'", "''"), tabDest.Formater.Cr);
                            // TRACK_COLUMNS_UPDATED is ON only when the source flag equals true,
                            // and OFF otherwise.
                            scriptAfter.Write("{0}ALTER TABLE {1} ENABLE CHANGE_TRACKING WITH (TRACK_COLUMNS_UPDATED = {2})", tabDest.Formater.Tab, tabDest.QualifiedName, tabSrc.TrackColumnsUpdatedEnabled == true ? "ON" : "OFF");
                            scriptAfter.Write(tabDest.Formater.Delimiter);
                            CurrentProject.Summaries.Add(
                                string.Format(CultureInfo.InvariantCulture,
                                GuiStrings.SummaryEnableChangeTrackingFor,
                                tabDest.QualifiedName),
                                ScriptActionType.Alter, tabDest);
                            CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotEnabled, tabDest.QualifiedName, tabDest);
                        }
                    }

                    // Destination partitions are examined only when the primary key is being
                    // altered and the destination table has one.
                    if (HasAlterPK && tabDest.PrimaryKey != null)
                    {
                        Sql2008PrimaryKey pk_dest = tabDest.PrimaryKey as Sql2008PrimaryKey;
                        if (pk_dest != null && pk_dest.PartitionColumn != null)
                        {
                            foreach (Sql2008Partition dest_part in pk_dest.PhysicalPartitions)
                            {
                                if (!string.Equals(dest_part.DataCompression, "none", StringComparison.OrdinalIgnoreCase))
                                {
                                    bDest_HasDataCompression = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // A rebuild to DATA_COMPRESSION = NONE is written only when a destination
                // partition is compressed and no source partition was found compressed. For
                // example, source partitions all "NONE" with one destination partition "PAGE"
                // yield the rebuild, but a source partition using "ROW" prevents it.
                if (bDest_HasDataCompression && bDataCompression && tabDest != null)
                {
                    string rebuildPartition = string.Format(
                        CultureInfo.InvariantCulture,
                        GuiStrings.SummaryRebuildPartitionsFor,
                        tabDest.QualifiedName);
                    // The formatter turns the summary text into a script comment and a print
                    // statement, and either of them may come back empty.
                    string rebuildPartitionComments = tabDest.Formater.GetComment(rebuildPartition);
                    string rebuildPartitionPrints = tabDest.Formater.GetPrint(rebuildPartition);

                    if (!string.IsNullOrEmpty(rebuildPartitionComments) || !string.IsNullOrEmpty(rebuildPartitionPrints))
                    {
                        // Trailing CR and LF characters are trimmed from the combined text, then a
                        // batch separator is appended if a print was produced, or a plain line
                        // break otherwise.
                        string rebuildPart = string.Format(CultureInfo.InvariantCulture, "{0}{1}", rebuildPartitionComments, rebuildPartitionPrints);
                        scriptAfter.Write(string.Format(CultureInfo.InvariantCulture,
                            "{0}{1}",
                            rebuildPart.TrimEnd("\r\n".ToCharArray()),
                            !string.IsNullOrEmpty(rebuildPartitionPrints)
                                ? tabDest.Formater.Go
                                : tabDest.Formater.Cr));
                    }

                    // The table name is taken from TableDestination, while the delimiter comes
                    // from the source formatter.
                    scriptAfter.Write("ALTER TABLE {0} REBUILD PARTITION = ALL WITH (DATA_COMPRESSION = NONE){1}",
                        TableDestination.QualifiedName, tabSrc.Formater.Delimiter);
                    CurrentProject.Summaries.Add(rebuildPartition, ScriptActionType.Alter, tabDest);
                }

                //create
                CreatePrimaryKey(scriptAfter);
                // Creation runs roughly in reverse of the drops: primary key and unique
                // constraints first, then foreign keys, checks, defaults, indexes, bound objects,
                // XML indexes after the other indexes, and statistics last.
                CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptAfter);

                //foreign keys
                CreateTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, createFK);

                ScriptActionsList warningsAfter = new ScriptActionsList();
                // Checks are queued so that one differing only in enabled state gets a
                // ChangeDisabledState action instead of a create; the queue is written into the
                // after script at this point.
                CreateTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, warningsAfter);
                warningsAfter.Script(scriptAfter);

                CreateTablesMember(checkDefaultConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults, scriptAfter);

                CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptAfter);
                CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults, scriptAfter);
                CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptAfter);
                CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes, scriptAfter);
                CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics, scriptAfter);
                // The option is restored before the extended-property pass, which therefore runs
                // under the project's real setting.
                CurrentProject.Options.IgnoreExtendedProperties = forExProperties;

                CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }

            scriptBefore.Flush();
            msb.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(msb, out before);
            scriptBefore.Close();

            scriptAfter.Flush();
            msa.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(msa, out after);
            scriptAfter.Close();

            string fkScript;
            scriptFK.Flush();
            msfk.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(msfk, out fkScript);
            scriptFK.Close();

            fkPart = fkPart + fkScript;
        }

        private void SynchronizePermissions(StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            DropDifferentPermission(scriptBefore);
            CreateDifferentPermission(scriptAfter);
        }

        /// <summary>
        /// Writes DROP statements for destination sub-objects that are destination-only, marked
        /// different or flagged by the optional extra check, skipping any already dropped. A true
        /// option flag skips the whole collection.
        /// </summary>
        private static void  DropTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, StreamWriter script)
        {
            if (OptedFilterVal)
            {
                return;
            }

            // The SortedList fixes the drop order. Indexes are keyed by their negated id, so ids
            // 3, 1 and 2 become keys -3, -2 and -1 and drop as 3, 2, 1; other objects are keyed by
            // their collection key. SortedList throws on a duplicate key and needs keys that can
            // be compared with one another.
            SortedList sLIndexes = new SortedList(Collection.Count);

            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InDestination && !objMatched.Droped)
                {
                    SqlSubObject s = objMatched.SubObjDestination;
                    SqlIndex sqlIndex = s as SqlIndex;

                    if (objMatched.InDestinationOnly || objMatched.Different || (additionalDiffCheck!=null && additionalDiffCheck(s) ))
                    {
                        if (sqlIndex != null)
                            sLIndexes.Add(-1 * sqlIndex.Id, s);
                        else
                        {
                            sLIndexes.Add(objMatched.CollectionKey, s);
                        }
                    }
                }
            }

            foreach (object obj in sLIndexes.Keys)
            {
                SqlSubObject sqlObj = sLIndexes[obj] as SqlSubObject;
                if (sqlObj != null)
                {
                    sqlObj.ScriptDrop(script);
                }
            }
        }

        /// <summary>
        /// Picks destination sub-objects that are equal on both sides and are the bound rule or
        /// bound default attached to forObject, matched by key, and writes their DROP statements in
        /// the same key order as the other drop overload.
        /// </summary>
        private void DropTablesMember(bool OptedFilterVal, SqlColumn forObject, Hashtable Collection, StreamWriter script)
        {
            if (OptedFilterVal)
            {
                return;
            }

            SortedList sLIndexes = new SortedList(Collection.Count);

            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InDestination && !objMatched.Droped)
                {
                    SqlBoundDefault SqlDefaultComp = null;
                    // Any exception from the lookup, including forObject being null, leaves the
                    // value null, so only the other comparison can match.
                    try
                    {
                        SqlDefaultComp = TableDestination.BoundDefaultsById[forObject.DefaultId] as SqlBoundDefault;
                    }
                    catch
                    {
                    }

                    SqlBoundRule SqlRuleComp = null;
                    try
                    {
                        SqlRuleComp = TableDestination.BoundRulesById[forObject.RuleId] as SqlBoundRule;
                    }
                    catch
                    {
                    }

                    if (objMatched.Equal)
                    {
                        if ((SqlRuleComp != null && SqlRuleComp.Key == objMatched.SubObjDestination.Key) ||
                            (SqlDefaultComp != null && SqlDefaultComp.Key == objMatched.SubObjDestination.Key))
                        {
                            SqlSubObject s = objMatched.SubObjDestination;
                            SqlIndex sqlIndex = s as SqlIndex;

                            if (sqlIndex != null)
                                sLIndexes.Add(-1 * sqlIndex.Id, s);
                            else
                            {
                                sLIndexes.Add(objMatched.CollectionKey, s);
                            }
                        }
                    }
                }
            }

            foreach (object obj in sLIndexes.Keys)
            {
                SqlSubObject sqlObj = sLIndexes[obj] as SqlSubObject;
                if (sqlObj != null)
                {
                    sqlObj.ScriptDrop(script);
                }
            }
        }

        /// <summary>
        /// Source-side counterpart of the previous overload: it recreates equal bound rules or
        /// defaults attached to forObject, skips objects reporting Reserved, and runs index warning
        /// detection on each index it adds.
        /// </summary>
        private void CreateTablesMember(bool OptedFilterVal, SqlColumn forObject, Hashtable Collection, StreamWriter script)
        {
            if (OptedFilterVal)
            {
                return;
            }

            SortedList sLIndexes = new SortedList(Collection.Count);

            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InSource && (!objMatched.Created))
                {
                    SqlBoundDefault SqlDefaultComp = null;
                    try
                    {
                        SqlDefaultComp = TableSource.BoundDefaultsById[forObject.DefaultId] as SqlBoundDefault;
                    }
                    catch
                    {
                    }

                    SqlBoundRule SqlRuleComp = null;
                    try
                    {
                        SqlRuleComp = TableSource.BoundRulesById[forObject.RuleId] as SqlBoundRule;
                    }
                    catch
                    {
                    }

                    SqlSubObject s = objMatched.SubObjSource;
                    IReserved iReserved = s as IReserved;

                    if (objMatched.Equal)
                    {
                        if ((SqlRuleComp != null && SqlRuleComp.Key == s.Key) ||
                            (SqlDefaultComp != null && SqlDefaultComp.Key == s.Key))
                        {
                            if (iReserved == null || !iReserved.Reserved)
                            {
                                SqlIndex sqlIndex = s as SqlIndex;
                                // Indexes are keyed by negated id here as well, so recreation runs
                                // from the highest id to the lowest.
                                if (sqlIndex != null)
                                    sLIndexes.Add(-1 * sqlIndex.Id, s);
                                else
                                {
                                    sLIndexes.Add(objMatched.CollectionKey, s);
                                }
                            
                                if (s is SqlIndex)
                                    WarningDetector.DetectWarningsIndex(s as SqlIndex, null, this);
                            }
                        }
                    }
                }
            }

            foreach(object obj in sLIndexes.Keys)
            {
                SqlSubObject sqlObj =  sLIndexes[obj] as SqlSubObject;
                if (sqlObj != null)
                {
                    sqlObj.ScriptCreate(script);
                }
            }
        }

        /// <summary>
        /// Writes CREATE statements for source sub-objects that are source-only, different or
        /// flagged by the extra check, skipping those already created or marked Reserved. Indexes
        /// are keyed by their positive id, so they are created in ascending id order, the reverse
        /// of the drop order.
        /// </summary>
        private void CreateTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, StreamWriter script)
        {
            if (OptedFilterVal)
            {
                return;
            }

            SortedList sLIndexes = new SortedList(Collection.Count);

            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InSource && !objMatched.Created)
                {
                    SqlSubObject s = objMatched.SubObjSource;
                    IReserved iReserved = s as IReserved;

                    if (objMatched.InSourceOnly || objMatched.Different || (additionalDiffCheck != null && additionalDiffCheck(s)))
                    {
                        if (iReserved == null || !iReserved.Reserved)
                        {
                            SqlIndex sqlIndex = s as SqlIndex;
                            if (sqlIndex != null)
                            {
                                sLIndexes.Add(sqlIndex.Id, s);
                            }
                            else
                            {
                                sLIndexes.Add(objMatched.CollectionKey, s);
                            }

                            // Each index added to the create list is also passed to the warning
                            // detector with no destination counterpart.
                            if (s is SqlIndex)
                                WarningDetector.DetectWarningsIndex(s as SqlIndex, null, this);
                            }
                    }
                }
            }

            foreach(object obj in sLIndexes.Keys)
            {
                SqlSubObject sqlObj =  sLIndexes[obj] as SqlSubObject;
                if (sqlObj != null)
                {
                    sqlObj.ScriptCreate(script);
                }
            }
        }

        /// <summary>
        /// Queue-based drop pass: it adds Drop actions to the list instead of writing DDL, and
        /// leaves out objects whose only difference is their enabled state, so those constraints
        /// are not dropped.
        /// </summary>
        private void DropTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, ScriptActionsList before)
        {
            if (OptedFilterVal)
            {
                return;
            }

            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InDestination && !objMatched.Droped)
                {
                    SqlSubObject s = objMatched.SubObjDestination;

                    if(DiffsOnlyInDisabledState(objMatched))
                        continue;

                    if (objMatched.InDestinationOnly || objMatched.Different || (additionalDiffCheck != null && additionalDiffCheck(s)))
                    {
                        before.AddScriptAction(this, s.Parent as SqlObject, s, ScriptActionType.Drop, false);
                    }
                }
            }
        }

        /// <summary>
        /// Queue-based create pass. A constraint that differs only in enabled state gets a
        /// ChangeDisabledState action and skips the Reserved test; every other selected object gets
        /// a Create action unless it is Reserved.
        /// </summary>
        private void CreateTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, ScriptActionsList after)
        {
            if (OptedFilterVal)
            {
                return;
            }

            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InSource && !objMatched.Created)
                {
                    SqlSubObject s = objMatched.SubObjSource;
                    IReserved iReserved = s as IReserved;

                    if (objMatched.InSourceOnly || objMatched.Different || (additionalDiffCheck != null && additionalDiffCheck(s)))
                    {
                        if (DiffsOnlyInDisabledState(objMatched))
                        {
                            after.AddScriptAction(this, s.Parent as SqlObject, s, ScriptActionType.ChangeDisabledState, true);
                            continue;
                        }

                        if (iReserved == null || !iReserved.Reserved)
                        {
                            after.AddScriptAction(this, s.Parent as SqlObject, s, ScriptActionType.Create, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For check and foreign key constraints, determines if all diffs are in disabled state property
        /// </summary>
        private bool DiffsOnlyInDisabledState(MatchedTablesSubobjects objMatched)
        {
            // When the project ignores enabled state, no pair is treated as differing only in
            // state.
            if(CurrentProject.Options.IgnoreEnabledState)
                return false;

            // Only pairs present on both sides and marked different qualify, and among them only
            // those whose class name is check constraint or foreign key.
            if(objMatched.InBoth && objMatched.Different)
            {
                if (objMatched.SubObjSource.ObjectClassName != "Check Constraint" &&
                    objMatched.SubObjSource.ObjectClassName != "Foreign Key")
                    return false;

                // Equal is read twice: once under the current option, and once with
                // IgnoreEnabledState forced on the source formatter's options, which are then put
                // back. A check enabled in source and disabled in destination gives true then
                // false, so the result is true; if its expression also differs, both reads report
                // a difference and the result is false.
                bool hasDiffs = !objMatched.Equal;
                bool currentValue = objMatched.SubObjSource.Formater.Options.IgnoreEnabledState;
                objMatched.SubObjSource.Formater.Options.IgnoreEnabledState = true;
                bool hasDiffsInOtherStates = !objMatched.Equal;
                objMatched.SubObjSource.Formater.Options.IgnoreEnabledState = currentValue;

                if (hasDiffs && !hasDiffsInOtherStates)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Adds warnings for an altered column pair only when both sides exist, comparing the
        /// source definition with the destination column.
        /// </summary>
        private void ProduceWarningsForAlteringColumn(MatchedColumns mcl)
        {
            if (mcl.ColumnSource == null || mcl.ColumnDestination == null)
                return;

            // Changing a nullable destination column to NOT NULL raises ChangingToNotNull.
            if (mcl.ColumnSource.IsNullable == false && mcl.ColumnDestination.IsNullable == true)
            {
                CurrentProject.Warnings.Add(WarningType.ChangingToNotNull, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);
            }

            bool PrecisionChanged = false;
            // A precision change on a numeric type warns ChangingPrecision. On a character type
            // only a shrink warns: destination 50 with source 20 gives ColumnTruncating, while 20
            // becoming 50 gives nothing.
            if (mcl.ColumnSource.Precision != mcl.ColumnDestination.Precision)
            {
                if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.Numeric)
                {
                    CurrentProject.Warnings.Add(WarningType.ChangingPrecision, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);
                    PrecisionChanged = true;
                }
                else
                    if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.Char && mcl.ColumnDestination.Precision > mcl.ColumnSource.Precision)
                    {
                        CurrentProject.Warnings.Add(WarningType.ColumnTruncating, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);
                    }
            }

            // A scale change on a numeric type warns only if precision has not already warned, so
            // decimal(10,2) becoming decimal(12,4) yields one ChangingPrecision warning, not two.
            if (mcl.ColumnSource.Scale != mcl.ColumnDestination.Scale)
            {
                if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.Numeric && PrecisionChanged == false)
                {
                    CurrentProject.Warnings.Add(WarningType.ChangingPrecision, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);
                    PrecisionChanged = true;
                }
            }

            // A switch between a user type and a built-in type, in either direction, yields one of
            // two warnings, each named after the direction of the change.
            if (mcl.ColumnSource.HasUserType == false && mcl.ColumnDestination.HasUserType == true)
            {
                CurrentProject.Warnings.Add(WarningType.AlteringUserTypeToBuiltIn, mcl.ColumnDestination.Name, TableDestination.Name, TableDestination);
            }

            if (mcl.ColumnSource.HasUserType == true && mcl.ColumnDestination.HasUserType == false)
            {
                CurrentProject.Warnings.Add(WarningType.AlteringBuiltInTypeToUser, mcl.ColumnDestination.Name, TableDestination.Name, TableDestination);
            }
        }
    }
}
