/*
 * Records the planned data-update work for one SqlTable. It holds the table's initialized object
 * name, an ordered list of script items, an optional surrogate column name, an optional
 * data-source token, and three column-name lists: saved, foreign-saved and dropped. Every lookup
 * in those lists goes through MetadataHelper.EqualsString, and the add methods skip names already
 * present, so each list holds no two names that the helper considers equal. Scripts tied to a
 * column name are appended only the first time that column is recorded as dropped.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class UpdateDataScript
    {
        private readonly ObjectName objectName;
        private readonly SqlTable sqlObject;
        /// <summary>
        /// Not readonly: the setter swaps the whole list, and the storage's Add appends to
        /// whichever list is current.
        /// </summary>
        private List<ScriptItem> updateDataScripts = new List<ScriptItem>();
        private readonly List<string> savedColumns = new List<string>();
        private readonly List<string> foreignSavedColumns = new List<string>();
        private readonly List<string> droppedColumns = new List<string>();
        private string surrogateColumnName;
        private NonterminalToken dataSourceScriptToken;

        /// <summary>
        /// The object name is derived once from the table and initialized with the metadata helper,
        /// so name-based lookups in the storage compare against this initialized form.
        /// </summary>
        internal UpdateDataScript(SqlTable sqlObject, MetadataHelper metadataHelper)
        {
            this.sqlObject = sqlObject;
            objectName = ObjectName.GetObjectName(sqlObject);
            RefactorHelper.InitializeObjectName(objectName, metadataHelper);
        }

        internal ObjectName ObjectName => objectName;

        internal SqlTable SqlObject => sqlObject;

        internal List<ScriptItem> ModifyDataScriptItems
        {
            get => updateDataScripts;
            set => updateDataScripts = value;
        }

        internal string SurrogateColumnName
        {
            get => surrogateColumnName;
            set => surrogateColumnName = value;
        }

        internal NonterminalToken DataSourceScriptToken
        {
            get => dataSourceScriptToken;
            set => dataSourceScriptToken = value;
        }

        /// <summary>
        /// With a null column name, every pair is appended, using Key as the script and Value as
        /// the summary. With a column name, the pairs are appended only if that column is not yet
        /// in the dropped list. For example, a first call with "A" and two pairs adds two items and
        /// records "A"; a second call with "A" adds nothing and never enumerates its pairs.
        /// </summary>
        internal void AddScript(
            string columnName,
            IEnumerable<KeyValuePair<string, string>> scriptAndSummaries,
            MetadataHelper metadataHelper)
        {
            if (columnName == null)
            {
                foreach (KeyValuePair<string, string> pair in scriptAndSummaries)
                {
                    updateDataScripts.Add(new ScriptItem(pair.Key, pair.Value));
                }
            }
            else
            {
                if (IndexOfSavedColumn(droppedColumns, columnName, metadataHelper) < 0)
                {
                    droppedColumns.Add(columnName);
                    foreach (KeyValuePair<string, string> pair in scriptAndSummaries)
                    {
                        updateDataScripts.Add(new ScriptItem(pair.Key, pair.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Single-script form of the rule above: a null column name always appends, and a column
        /// name appends only on its first drop.
        /// </summary>
        internal void AddScript(
            string columnName,
            string dropColumnsScript,
            string summary,
            MetadataHelper metadataHelper)
        {
            if (columnName == null)
            {
                updateDataScripts.Add(new ScriptItem(dropColumnsScript, summary));
            }
            else
            {
                if (IndexOfSavedColumn(droppedColumns, columnName, metadataHelper) < 0)
                {
                    droppedColumns.Add(columnName);
                    updateDataScripts.Add(new ScriptItem(dropColumnsScript, summary));
                }
            }
        }

        /// <summary>
        /// Adds the column only when EqualsString matches no existing entry, which keeps the list
        /// free of duplicates.
        /// </summary>
        internal void AddSavedColumn(string column, MetadataHelper metadata)
        {
            if (IndexOfSavedColumn(savedColumns, column, metadata) < 0)
            {
                savedColumns.Add(column);
            }
        }

        internal void AddForeignSavedColumns(string column, MetadataHelper metadata)
        {
            if (IndexOfSavedColumn(foreignSavedColumns, column, metadata) < 0)
            {
                foreignSavedColumns.Add(column);
            }
        }

        /// <summary>
        /// Removes only the first match, which is the only match because additions skip duplicates;
        /// an unknown column is ignored.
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

        internal bool IsForeinSavedColumn(string column, MetadataHelper metadata)
        {
            return IndexOfSavedColumn(foreignSavedColumns, column, metadata) >= 0;
        }

        internal bool IsSavedColumn(string column, MetadataHelper metadata)
        {
            return IndexOfSavedColumn(savedColumns, column, metadata) >= 0;
        }

        internal bool IsDroppedColumn(string column, MetadataHelper metadata)
        {
            return IndexOfSavedColumn(droppedColumns, column, metadata) >= 0;
        }

        /// <summary>
        /// True when the column is in either the saved list or the foreign-saved list; the dropped
        /// list is not consulted.
        /// </summary>
        internal bool IsAnySavedColumn(string column, MetadataHelper metadata)
        {
            return IndexOfSavedColumn(savedColumns, column, metadata) >= 0
                   || IndexOfSavedColumn(foreignSavedColumns, column, metadata) >= 0;
        }

        /// <summary>
        /// Walks the list in order and returns the position of the first entry that EqualsString
        /// reports equal, passing the list entry first. It returns -1 for no match or an empty
        /// list. For example, with ["Id", "Name"] and "Name" the result is 1.
        /// </summary>
        private static int IndexOfSavedColumn(IEnumerable<string> colList, string column, MetadataHelper metadata)
        {
            int index = 0;
            foreach (string columnName in colList)
            {
                if (metadata.EqualsString(columnName, column))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }
    }
}
