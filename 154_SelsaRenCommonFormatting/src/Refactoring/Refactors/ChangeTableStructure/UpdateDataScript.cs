/*
 * Holds the per-table state of a table-structure change: the modify-data script items, an optional
 * data source token, a surrogate column name, and three column-name lists for dropped, saved and
 * foreign saved columns. Every lookup goes through IndexOfSavedColumn, which compares names with
 * MetadataHelper.EqualsString. As a result, the Add methods never store two names that compare
 * equal. ScriptItem pairs script text with a Summary.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.AddColumn;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class ScriptItem
    {
        /// <summary>
        /// A plain summary string is wrapped as a Custom action with no third argument.
        /// </summary>
        internal ScriptItem(string script, string summary)
        {
            Script = script;
            Summary = new Summary(summary, ScriptActionType.Custom, null);
        }

        internal ScriptItem(string script, Summary summary)
        {
            Script = script;
            Summary = summary;
        }

        internal string Script { get; }

        internal Summary Summary { get; }
    }

    internal class UpdateDataScript
    {
        /// <summary>
        /// This list also acts as a guard, so the scripts tied to a column name are added only the
        /// first time that name is seen.
        /// </summary>
        private readonly List<string> droppedColumns = new List<string>();
        private readonly List<string> foreignSavedColumns = new List<string>();
        private readonly List<string> savedColumns = new List<string>();

        /// <summary>
        /// The list can be appended to directly, as the storage does with AddRange, and that
        /// bypasses the droppedColumns guard.
        /// </summary>
        internal List<ScriptItem> ModifyDataScriptItems { get; set; } = new List<ScriptItem>();

        /// <summary>
        /// ObjectName is derived from the table and initialized here, so name-based lookups in the
        /// storage can compare against it.
        /// </summary>
        internal UpdateDataScript(SqlTable sqlObject, MetadataHelper metadataHelper)
        {
            SqlObject = sqlObject;
            ObjectName = ObjectName.GetObjectName(sqlObject);
            RefactorHelper.InitializeObjectName(ObjectName, metadataHelper);
        }

        internal NonterminalToken DataSourceScriptToken { get; set; }

        internal ObjectName ObjectName { get; }

        internal SqlTable SqlObject { get; }

        internal string SurrogateColumnName { get; set; }

        internal void AddForeignSavedColumns(string column, MetadataHelper metadata)
        {
            int index = IndexOfSavedColumn(foreignSavedColumns, column, metadata);
            if (index < 0)
            {
                foreignSavedColumns.Add(column);
            }
        }

        internal void AddSavedColumn(string column, MetadataHelper metadata)
        {
            int index = IndexOfSavedColumn(savedColumns, column, metadata);
            if (index < 0)
            {
                savedColumns.Add(column);
            }
        }

        /// <summary>
        /// A null columnName appends every pair unconditionally. Otherwise the pairs are added only
        /// if the column is not yet dropped. Example: calling AddScript("A", ...) twice adds
        /// scripts only on the first call, and the second call is ignored entirely.
        /// </summary>
        internal void AddScript(string columnName, IEnumerable<KeyValuePair<string, string>> scriptAndSummaries, MetadataHelper metadataHelper)
        {
            if (columnName == null)
            {
                foreach (KeyValuePair<string, string> scriptAndSummary in scriptAndSummaries)
                {
                    ModifyDataScriptItems.Add(new ScriptItem(scriptAndSummary.Key, scriptAndSummary.Value));
                }
                return;
            }

            int index = IndexOfSavedColumn(droppedColumns, columnName, metadataHelper);
            if (index < 0)
            {
                droppedColumns.Add(columnName);

                foreach (KeyValuePair<string, string> scriptAndSummary in scriptAndSummaries)
                {
                    ModifyDataScriptItems.Add(new ScriptItem(scriptAndSummary.Key, scriptAndSummary.Value));
                }
                
            }
        }

        /// <summary>
        /// Same rule as the overload above, but for a single script and summary.
        /// </summary>
        internal void AddScript(string columnName, string dropColumnsScript, string summary, MetadataHelper metadataHelper)
        {
            if (columnName == null)
            {
                ModifyDataScriptItems.Add(new ScriptItem(dropColumnsScript, summary));
                return;
            }

            int index = IndexOfSavedColumn(droppedColumns, columnName, metadataHelper);
            if (index < 0)
            {
                droppedColumns.Add(columnName);

                ModifyDataScriptItems.Add(new ScriptItem(dropColumnsScript, summary));
            }
        }

        /// <summary>
        /// Returns true if the column is in either the saved list or the foreign saved list;
        /// dropped columns are not checked.
        /// </summary>
        internal bool IsAnySavedColumn(string column, MetadataHelper metadata)
        {
            int index = IndexOfSavedColumn(savedColumns, column, metadata);
            if (index >= 0)
            {
                return true;
            }

            index = IndexOfSavedColumn(foreignSavedColumns, column, metadata);
            if (index >= 0)
            {
                return true;
            }

            return false;
        }

        internal bool IsDroppedColumn(string column, MetadataHelper metadata)
        {
            int index = IndexOfSavedColumn(droppedColumns, column, metadata);
            if (index >= 0)
            {
                return true;
            }

            return false;
        }

        internal bool IsForeinSavedColumn(string column, MetadataHelper metadata)
        {
            int index = IndexOfSavedColumn(foreignSavedColumns, column, metadata);
            if (index >= 0)
            {
                return true;
            }

            return false;
        }

        internal bool IsSavedColumn(string column, MetadataHelper metadata)
        {
            int index = IndexOfSavedColumn(savedColumns, column, metadata);
            if (index >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes only the first match, which is the only one when the list was filled through
        /// AddForeignSavedColumns.
        /// </summary>
        internal void RemoveForeignSavedColumn(string column, MetadataHelper metadata)
        {
            int index = IndexOfSavedColumn(foreignSavedColumns, column, metadata);
            if (index >= 0)
            {
                foreignSavedColumns.RemoveAt(index);
            }
        }

        internal void RemoveSavedColumn(string column, MetadataHelper metadata)
        {
            int index = IndexOfSavedColumn(savedColumns, column, metadata);
            if (index >= 0)
            {
                savedColumns.RemoveAt(index);
            }
        }

        /// <summary>
        /// Does a linear scan and returns the position of the first entry equal to column under
        /// EqualsString, or -1. Example: ["Id", "Name"] with "Name" gives 1.
        /// </summary>
        private static int IndexOfSavedColumn(IEnumerable<string> colList, string column, MetadataHelper metadata)
        {
            int index = 0;

            foreach (string col in colList)
            {
                if (metadata.EqualsString(col, column))
                {
                    return index;
                }
                index++;
            }

            return -1;
        }
    }
}
