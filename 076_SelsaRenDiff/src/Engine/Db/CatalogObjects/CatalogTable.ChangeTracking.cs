/*
 * Generates the T-SQL that turns on change tracking and system versioning for a destination table,
 * using settings read from the source table, and finds the columns referenced in an expression
 * tree. The two script methods write statements to a caller-supplied writer, end each statement
 * with the formatter's delimiter, and record a summary entry in the current project.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using SelsaRen.Diff.Properties;
    using SelsaRen.Diff.Engine.Helper;
    using SelsaRen.Diff.Engine.Comments;
    using SelsaRen.Common.Dependency;
    using SelsaRen.Common.Scripting;

    public sealed partial class CatalogTable : CatalogObject
    {

        private void EnableChangeTracking(StreamWriter scriptAfter, Sql2008Table tSource2008, Sql2008Table tDest2008)
        {
            // The guard makes the script safe to rerun. The name sits inside the OBJECT_ID string
            // literal, so its single quotes are doubled there but not in the ALTER statement.
            scriptAfter.Write("if (NOT EXISTS(select * from sys.change_tracking_tables where object_id=OBJECT_ID('{0}'))){1}",
                tDest2008.QualifiedName.Replace("'", "''"), tDest2008.Formater.Cr);
            // The destination table's name is combined with the source table's
            // TRACK_COLUMNS_UPDATED setting, so the destination copies the source's column-level
            // tracking choice.
            scriptAfter.Write("{0}ALTER TABLE {1} ENABLE CHANGE_TRACKING WITH (TRACK_COLUMNS_UPDATED = {2})",
                tDest2008.Formater.Tab, tDest2008.QualifiedName,
                tSource2008.TrackColumnsUpdatedEnabled ? "ON" : "OFF");
            scriptAfter.Write(tDest2008.Formater.Delimiter);
            CurrentProject.Summaries.Add(
                string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryEnableChangeTrackingFor,
                    tDest2008.QualifiedName),
                ScriptActionType.Create, tDest2008);
        }
        private void EnableHistory(StreamWriter script, Sql2016Table tSource2016, SqlTable tDest)
        {
            // Nothing is written unless both tables exist and the script targets SQL Server 2016
            // or later.
            if (tSource2016 != null && tDest != null && (int)tSource2016.Formater.Options.ScriptCompatibility >= (int)ScriptCompatibilityLevel.Sql2016)
            {
                Dictionary<Sql2016Column, byte> columns = new Dictionary<Sql2016Column, byte>();
                // Only columns with a nonzero GeneratedAlwaysType are kept. These come from
                // TableSource, not from tSource2016.
                foreach (object obj in TableSource.Columns)
                {
                    if (obj is SqlColumn source && source is Sql2016Column col &&
                        col.GeneratedAlwaysType != 0)
                    {
                        columns.Add(col, col.GeneratedAlwaysType);
                    }
                }

                string periodStart = string.Empty;
                string periodEnd = string.Empty;
                foreach (Sql2016Column col in columns.Keys)
                {
                    // A type of 1 marks the period start column and 2 marks the period end column.
                    // If several columns share a type, the last one enumerated wins.
                    if (columns[col] == 1)
                    {
                        periodStart = col.Name;
                    }
                    else if (columns[col] == 2)
                    {
                        periodEnd = col.Name;
                    }
                }

                // The PERIOD clause is added only when both columns were found. Otherwise the
                // script goes straight to enabling versioning.
                if (string.IsNullOrEmpty(periodStart) == false && string.IsNullOrEmpty(periodEnd) == false)
                {
                    script.Write("ALTER TABLE {0} ADD PERIOD FOR SYSTEM_TIME({1}, {2})", tDest.QualifiedName,
                        periodStart, periodEnd);
                    script.Write(tSource2016.Formater.Delimiter);
                }
                // Without a history table, versioning is enabled with no HISTORY_TABLE option.
                if (tSource2016.HistoryTable == null)
                {
                    script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON)", tDest.QualifiedName);
                    script.Write(tSource2016.Formater.Delimiter);
                }
                else
                {
                    // The history table's QualifiedName is read while ManageOwners is off. The
                    // earlier setting is then restored, so later scripting with that formatter is
                    // unchanged.
                    bool optMgOwn = tSource2016.HistoryTable.Formater.Options.ManageOwners;
                    tSource2016.HistoryTable.Formater.Options.ManageOwners = false;
                    string historyTable = string.Format(CultureInfo.InvariantCulture, " (HISTORY_TABLE={0})", tSource2016.HistoryTable.QualifiedName);
                    tSource2016.HistoryTable.Formater.Options.ManageOwners = optMgOwn;
                    script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON{1})",
                        tDest.QualifiedName, historyTable);
                    script.Write(tSource2016.Formater.Delimiter);
                }

                // The summary names the source table, while the statements above use the
                // destination name.
                CurrentProject.Summaries.Add(
                    string.Format(CultureInfo.InvariantCulture, GuiStrings.SummarySetSystemVersioningFor,
                        tSource2016.QualifiedName),
                    ScriptActionType.Create, tSource2016);
            }
        }

        /// <summary>
        /// Walks the tree depth-first and adds each column of col whose name exactly matches an
        /// identifier's ColumnName, using an ordinal, case-sensitive comparison. For example, a + b
        /// * a yields a and b once each, because dic is keyed by name.
        /// </summary>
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
                            if (string.Compare(scol.Name, id.ColumnName, StringComparison.Ordinal) == 0 && !dic.ContainsKey(scol.Name))
                            dic.Add(scol.Name, scol);
                        }
                    }
                }

                // Children are visited for every node, identifier nodes included. A null child
                // simply ends that branch.
                foreach (ExpressionNode child in node.Childs)
                {
                    FindAllColumnsInTree(child, col, dic);
                }
            }
        }
    }
}
