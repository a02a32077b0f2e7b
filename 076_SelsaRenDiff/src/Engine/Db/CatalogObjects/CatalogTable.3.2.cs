namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using SelsaRen.Diff.Properties;
    using SelsaRen.Diff.Engine.Configs;
    using SelsaRen.Diff.Engine.Helper;
    using SelsaRen.Common.Shared.MsSQL;
    using SelsaRen.Diff.Engine.Comments;
    using SelsaRen.Diff.Engine.Filters;
    using SelsaRen.Common.Dependency;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Diff.Engine.ArgumentTypes;
    using SelsaRen.Common.Dependency.Parser;
    using SelsaRen.Diff.Engine.Core.CommonObjects;

    public sealed partial class CatalogTable : CatalogObject
    {
        private static void DropTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal,
            Hashtable Collection, StreamWriter script)
        {
            // When the filter option is set, nothing is dropped for this collection.
            if (OptedFilterVal) return;
            SortedList sl = new SortedList(Collection.Count);
            foreach (MatchedTablesSubobjects var in Collection.Values)
            {
                if (var.InDestination && !var.Droped)
                {
                    var obj = var.SubObjDestination;
                    if (var.InDestinationOnly || var.Different || (additionalDiffCheck?.Invoke(obj) ?? false))
                    {
                        if (obj is SqlIndex indx)
                        {
                            // Indexes are keyed by their negated Id so that, in the SortedList's
                            // ascending order, higher Ids are dropped first; all other members
                            // sort by their collection key. A negated Id and a collection key must
                            // never compare or collide, because SortedList.Add throws on a
                            // duplicate key or on keys of types it cannot compare.
                            sl.Add(-1 * indx.Id, obj);
                        }
                        else
                        {
                            sl.Add(var.CollectionKey, obj);
                        }
                    }
                }
            }

            // SortedList enumerates keys in ascending order, so this drops the members in the
            // order set by the keys above.
            foreach (object key in sl.Keys)
            {
                if (sl[key] is SqlSubObject sqlSubObject)
                {
                    sqlSubObject.ScriptDrop(script);
                }
            }
        }

        private void DropTablesMember(bool OptedFilterVal, SqlColumn forObject,
            Hashtable Collection, StreamWriter script)
        {
            if (OptedFilterVal) return;
            SortedList sl = new SortedList(Collection.Count);
            foreach (MatchedTablesSubobjects var in Collection.Values)
            {
                if (var.InDestination && !var.Droped)
                {
                    SqlBoundDefault destinationDefault = null;
                    try
                    {
                        // A lookup miss or a missing default id leaves this null and the exception
                        // is swallowed, so a column with no bound default just skips this half of
                        // the match.
                        destinationDefault = TableDestination.BoundDefaultsById[forObject.DefaultId] as SqlBoundDefault;
                    }
                    catch
                    {
                    }

                    SqlBoundRule destinationRule = null;
                    try
                    {
                        // As with the default, any failure to resolve the bound rule leaves it
                        // null instead of stopping the script.
                        destinationRule = TableDestination.BoundRulesById[forObject.RuleId] as SqlBoundRule;
                    }
                    catch
                    {
                    }


                    // This picks only members that are otherwise equal but are the rule or default
                    // bound to forObject, so they can be dropped before the column changes and
                    // scripted again afterwards.
                    if (var.Equal && ((destinationRule != null && destinationRule.Key == var.SubObjDestination.Key) ||
                        (destinationDefault != null && destinationDefault.Key == var.SubObjDestination.Key)))
                    {
                        SqlSubObject obj = var.SubObjDestination;
                        if (obj is SqlIndex indx)
                        {
                            // As in the other overload, negated index Ids make higher Ids come
                            // first in the drop order.
                            sl.Add(-1 * indx.Id, obj);
                        }
                        else
                        {
                            sl.Add(var.CollectionKey, obj);
                        }
                    }
                }
            }

            foreach (object key in sl.Keys)
            {
                if (sl[key] is SqlSubObject sqlSubObject)
                {
                    sqlSubObject.ScriptDrop(script);
                }
            }
        }

        private void DropTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal,
            Hashtable Collection, ScriptActionsList before)
        {
            if (OptedFilterVal) return;
            foreach (MatchedTablesSubobjects var in Collection.Values)
            {
                if (var.InDestination && !var.Droped)
                {
                    var obj = var.SubObjDestination;
                    // Members that differ only in their enabled or disabled state are skipped here
                    // and produce no drop action.
                    if ((DiffsOnlyInDisabledState(var)) == false)
                    {
                        if (var.InDestinationOnly || var.Different || (additionalDiffCheck?.Invoke(obj) ?? false))
                        {
                            // this object is in destination only or have a different definition
                            before.AddScriptAction(this, obj.Parent as SqlObject, obj,
                                ScriptActionType.IN_DESTINATION_ONLY);
                        }
                    }
                }
            }
        }

        private void EnableChangeTracking(StreamWriter scriptAfter, Sql2008Table tSource2008, Sql2008Table tDest2008)
        {
            // Single quotes are doubled because the qualified name sits inside a T-SQL string
            // literal; the ALTER statement uses it unquoted as an identifier.
            scriptAfter.Write("if (NOT EXISTS(select * from sys.change_tracking_tables where object_id=OBJECT_ID('{0}'))){1}",
                tDest2008.QualifiedName.Replace("'", "''"), tDest2008.Formater.Cr);
            scriptAfter.Write("{0}ALTER TABLE {1} ENABLE CHANGE_TRACKING WITH (TRACK_COLUMNS_UPDATED = {2})",
                tDest2008.Formater.Tab, tDest2008.QualifiedName,
                tSource2008.TrackColumnsUpdatedEnabled ? "ON" : "OFF");
            scriptAfter.Write(tDest2008.Formater.Delimiter);
            CurrentProject.Summaries.Add(
                string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryEnableChangeTrackingFor,
                    tDest2008.QualifiedName),
                ScriptActionType.CREATE, tDest2008);
        }
        private void EnableHistory(StreamWriter script, Sql2016Table tSource2016, SqlTable tDest)
        {
            // Compatibility 130 is the lowest level at which this emits PERIOD FOR SYSTEM_TIME and
            // SYSTEM_VERSIONING.
            if (tSource2016 != null && tDest != null && (int)tSource2016.Formater.Options.ScriptCompatibility >= 130)
            {
                Dictionary<Sql2016Column, byte> columns = new Dictionary<Sql2016Column, byte>();
                foreach (object obj in TableSource.Columns)
                {
                    if (obj is SqlColumn source && source is Sql2016Column col &&
                        col.GeneratedAlwaysType != 0)
                    {
                        // GeneratedAlwaysType 1 marks the period start column and 2 the period
                        // end; any other non-zero value is collected but never used.
                        columns.Add(col, col.GeneratedAlwaysType);
                    }
                }

                string periodStart = string.Empty;
                string periodEnd = string.Empty;
                foreach (Sql2016Column col in columns.Keys)
                {
                    if (columns[col] == 1)
                    {
                        periodStart = col.Name;
                    }
                    else if (columns[col] == 2)
                    {
                        periodEnd = col.Name;
                    }
                }

                // The period clause is written only when both a start and an end column were
                // found; versioning is still switched on below either way.
                if (string.IsNullOrEmpty(periodStart) == false && string.IsNullOrEmpty(periodEnd) == false)
                {
                    script.Write("ALTER TABLE {0} ADD PERIOD FOR SYSTEM_TIME({1}, {2})", tDest.QualifiedName,
                        periodStart, periodEnd);
                    script.Write(tSource2016.Formater.Delimiter);
                }
                if (tSource2016.HistoryTable == null)
                {
                    script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON)", tDest.QualifiedName);
                    script.Write(tSource2016.Formater.Delimiter);
                }
                else
                {
                    // ManageOwners is turned off only while the history table name is built, and
                    // then restored so the shared formatter options are unchanged.
                    bool optMgOwn = tSource2016.HistoryTable.Formater.Options.ManageOwners;
                    tSource2016.HistoryTable.Formater.Options.ManageOwners = false;
                    string historyTable = string.Format(CultureInfo.InvariantCulture, " (HISTORY_TABLE={0})", tSource2016.HistoryTable.QualifiedName);
                    tSource2016.HistoryTable.Formater.Options.ManageOwners = optMgOwn;
                    script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON{1})",
                        tDest.QualifiedName, historyTable);
                    script.Write(tSource2016.Formater.Delimiter);
                }

                CurrentProject.Summaries.Add(
                    string.Format(CultureInfo.InvariantCulture, GuiStrings.SummarySetSystemVersioningFor,
                        tSource2016.QualifiedName),
                    ScriptActionType.CREATE, tSource2016);
            }
        }

        private static void FindAllColumnsInTree(ExpressionNode node, ColumnsCollection col, Dictionary<string, SqlColumn> dic)
        {
            if (node != null)
            {
                if (node is IdentifierNode id)
                {
                    if (string.IsNullOrEmpty(id.ColumnName) == false)
                    {
                        foreach (SqlColumn scol in col)
                        {
                            // Names are compared ordinally, so case matters, and the dictionary
                            // keeps only the first column found per name.
                            if (string.Compare(scol.Name, id.ColumnName, StringComparison.Ordinal) == 0 && !dic.ContainsKey(scol.Name))
                            dic.Add(scol.Name, scol);
                        }
                    }
                }

                foreach (ExpressionNode child in node.Childs)
                {
                    FindAllColumnsInTree(child, col, dic);
                }
            }
        }

        private static void FindDependedColumns(SqlColumn cc, ExpressionNode node, ColumnsCollection col,
            Dictionary<string, SqlColumn> dic)
        {
            if (node != null)
            {
                if (node is IdentifierNode id)
                {
                    foreach (SqlColumn colconstraint in col)
                    {
                        // The column cc itself is excluded, so only the other columns its
                        // expression refers to are returned.
                        if (cc != colconstraint && string.Compare(colconstraint.Name, id.ColumnName, StringComparison.Ordinal) == 0 && !dic.ContainsKey(colconstraint.Name))
                        {
                            dic.Add(colconstraint.Name, colconstraint);
                        }
                    }
                }

                foreach (ExpressionNode child in node.Childs)
                {
                    FindDependedColumns(cc, child, col, dic);
                }
            }
        }

        private void FreeMatchedColumns()
        {
            // Clears both the match list and every column's Matched flag, so the next matching
            // pass starts fresh on both sides.
            MatchedColumns.Clear();
            if (InMaster)
            {
                foreach (SqlColumn column in Table1.Columns)
                {
                    column.Matched = false;
                }
            }

            if (InTarget)
            {
                foreach (SqlColumn column in Table2.Columns)
                {
                    column.Matched = false;
                }
            }
        }

        private bool FullRecreateFileTable(StreamWriter scriptBefore, StreamWriter scriptAfter, 
            ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            Sql2012Table src2012 = TableSource as Sql2012Table;
            Sql2012Table dest2012 = TableDestination as Sql2012Table;

            // Returns false unless both sides are SQL Server 2012 tables and both are FileTables;
            // then the caller has to handle the change.
            if (src2012 is null || dest2012 is null || src2012.IsFileTable == false || dest2012.IsFileTable == false)
            {
                return false;
            }
            // A FileTable is rebuilt by dropping and recreating it from the source definition, and
            // its data is not kept.
            scriptAfter.Write("DROP TABLE {0}{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
            TableSource.ScriptCreate(scriptAfter);
            return true;
        }
        private void FullRecreateTable(out string before, out string after, out string fkPart, bool useRename)
        {
            fkPart = "";
            before = "";
            after = "";
            MemoryStream sb = new MemoryStream();
            StreamWriter sw = new StreamWriter(sb);
            MemoryStream sa = new MemoryStream();
            StreamWriter aw = new StreamWriter(sa);
            UpdateTriggerObjectsActionForRecreateTable();
            ProduceWarningForFullRecreating();
            // set names

            string temporaryTableName = string.Format(CultureInfo.InvariantCulture, "temp{0}", TableDestination.Id);
            string temporaryOwnTableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                TableDestination.Formater.SquareQuoted(TableDestination.Owner), temporaryTableName);
            string mainTableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                TableDestination.Formater.SquareQuoted(TableDestination.Owner),
                TableDestination.Formater.SquareQuoted(TableDestination.Name));

            Comments.Summary information = null;
            // Without rename, the data is first copied with SELECT INTO and the original table is
            // dropped afterwards.
            if (!useRename)
            {
                // backup
                string summary = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryPreserveDataEx, mainTableName,
                    temporaryOwnTableName);
                information = new Comments.Summary(summary, GuiStrings.SummaryPreserveData, TableDestination, null);

                // Order -1 puts the preserve-data summary ahead of the other summaries.
                CurrentProject.Summaries.Add(information, -1);
                information.SubOrder = -1;

                sw.Write(CommentsHelper.GetComment(CurrentProject.Options, summary));
                sw.Write("SELECT * INTO {0} FROM {1}{2}", temporaryOwnTableName, mainTableName, "\r\nGO\r\n\r\n");
            }

            // drop references
            TableDestination.ScriptDropReferences(sw);

            if (!useRename)
            {
                ScriptDrop(TableDestination, sw);
            }

            TableDestination.DropExProperties(sw);
            // XML indexes exist only at compatibility 90 and above; the cast assumes a
            // Sql2005Table at those levels.
            if ((int)CurrentProject.Options.ScriptCompatibility >= 90)
            {
                (TableDestination as Sql2005Table).ScriptDropXmlIndexes(sw);
            }

            // Foreign keys, checks, defaults, indexes and the primary key are dropped in this
            // fixed sequence before the table is rebuilt.
            TableDestination.ScriptDropForeignKeys(sw);
            TableDestination.ScriptDropChecks(sw);
            TableDestination.ScriptDropDefaults(sw);
            TableDestination.ScriptDropIndexes(sw);
            TableDestination.ScriptDropBoundDefaults(sw);
            TableDestination.ScriptDropBoundRules(sw);
            TableDestination.ScriptDropStatistics(sw);
            TableDestination.ScriptDropUniques(sw);
            TableDestination.ScriptDropPrimaryKey(sw);

            if (useRename)
            {
                // rename
                string summary = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryPreserveDataEx, mainTableName,
                    temporaryTableName);
                information = new Comments.Summary(summary, GuiStrings.SummaryPreserveData, TableDestination, null);
                CurrentProject.Summaries.Add(information, -1);
                information.SubOrder = -1;

                aw.Write(CommentsHelper.GetComment(CurrentProject.Options, summary));
                // In rename mode the original table becomes the temporary copy after its
                // dependents are dropped, so no data is copied twice.
                aw.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}",
                    SqlHelper.SqlQuoted(mainTableName), SqlHelper.SqlQuoted(temporaryTableName), "\r\nGO\r\n\r\n");
            }

            {
                // script table
                string pk = "";
                TableSource.ScriptCreate(aw, out fkPart, out pk);
                aw.Write(pk);

                // merge data
                string columns;
                string parameters;
                // If no columns match between the two sides, no data is restored and a warning is
                // logged.
                int columnsNumber = SyncColumnSets(true, out columns, out parameters, true, true);
                if (columnsNumber > 0)
                {
                    // Constraints are turned off during the restore so the copied rows are not
                    // checked as they are inserted, then checked again afterwards.
                    aw.Write(CommentsHelper.GetComment(CurrentProject.Options, "Disable constraints"));
                    aw.Write("ALTER TABLE {0} NOCHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");

                    StringBuilder sbr = new StringBuilder("\r\n");
                    bool needIdentityInsert = NeedIdentityInsert;

                    // IDENTITY_INSERT is needed so the copied identity values are kept.
                    if (needIdentityInsert)
                    {
                        sbr.AppendFormat("SET IDENTITY_INSERT {0} ON{1}", TableSource.QualifiedName, "\r\n");
                    }

                    sbr.AppendFormat("INSERT INTO {0} ({1}){2}",
                        TableSource.QualifiedName, columns, "\r\n");
                    sbr.AppendFormat("   SELECT {0} FROM {1}{2}", parameters, temporaryOwnTableName, "\r\n");

                    if (needIdentityInsert)
                    {
                        sbr.AppendFormat("SET IDENTITY_INSERT {0} OFF{1}", TableSource.QualifiedName, "\r\n");
                    }

                    aw.Write(CommentsHelper.GetComment(CurrentProject.Options, "Restore data"));
                    // The restore runs only while the copy exists: in rename mode it is the
                    // renamed original, in backup mode the SELECT INTO copy. The check uses the
                    // bare name, while the INSERT reads from the owner-qualified name.
                    aw.Write("IF OBJECT_ID('{0}') IS NOT NULL{1}", temporaryTableName, "\r\n");
                    // The INSERT goes through sp_executesql so the batch compiles only after the
                    // existence check passes; a direct INSERT would fail to compile if the copy
                    // were absent.
                    aw.Write("EXEC sp_executesql N{0}{1}", SqlHelper.SqlQuoted(sbr.ToString()),
                        TableSource.Formater.Delimiter);

                    aw.Write(CommentsHelper.GetComment(CurrentProject.Options, "Enable backward constraints"));
                    aw.Write("ALTER TABLE {0} CHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
                }
                else
                {
                    aw.Write(CommentsHelper.GetPrint(CurrentProject.Options,
                        string.Format(GuiStrings.TableDoesnotHaveMatchedColumns, TableSource.QualifiedName)) +
                             "GO\r\n");
                    CurrentProject.Warnings.Add(WarningType.TableHaveNoMatchedColumns, TableSource.QualifiedName,
                        TableSource);
                }
            }

            {
                // drop temporary table
                string summary = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDropTemporaryTable,
                    temporaryTableName);
                Comments.Summary info = new Comments.Summary(summary, GuiStrings.SummaryDropTemporary, TableSource, null);
                info.SubOrder = 2;
                CurrentProject.Summaries.Add(info, 1);
                // The drop-temporary summary is forced to a non-negative TopOrder so it sorts
                // after the preserve-data summary.
                info.TopOrder = info.TopOrder < 0 ? info.TopOrder * (-1) : info.TopOrder;

                aw.Write(CommentsHelper.GetComment(CurrentProject.Options, summary));
                aw.Write("IF OBJECT_ID('{0}') IS NOT NULL DROP TABLE {0}{1}", temporaryOwnTableName, "\r\nGO\r\n\r\n");
            }

            {
                MemoryStream ms = new MemoryStream();
                StreamWriter astream = new StreamWriter(ms);
                TableDestination.ScriptCreateReferences(astream);
                // The StreamWriter is never flushed before rewinding, so whatever it buffered may
                // not have reached the MemoryStream when the reader runs; only bytes already
                // written to ms are appended to fkPart.
                ms.Seek(0, SeekOrigin.Begin);
                StreamReader rreader = new StreamReader(ms);
                fkPart += rreader.ReadToEnd();
            }


            // Each writer is flushed and its stream rewound before reading, or buffered text would
            // be lost from before or after.
            sw.Flush();
            sb.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(sb, out before);
            sw.Close();

            aw.Flush();
            sa.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(sa, out after);
            aw.Close();
        }
    }
}
