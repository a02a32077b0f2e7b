/*
 * Keeps one UpdateDataScript per SqlTable and forwards calls to it. Lookup by table compares
 * references with ==. Lookup by ObjectName initializes a copy of the name, with an optional
 * default schema, and compares it with ObjectName.Equals under the metadata helper. Add, AddScript
 * and AddSurrogateColumnName create an entry on demand, while the column-list methods do nothing
 * for a table without one. Getters return null, an empty list or an empty string when no entry is
 * found.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class UpdateDataScriptStorage
    {
        private readonly MetadataHelper metadataHelper;
        private readonly List<UpdateDataScript> items = new List<UpdateDataScript>();

        internal UpdateDataScriptStorage(MetadataHelper metadataHelper)
        {
            this.metadataHelper = metadataHelper;
        }

        /// <summary>
        /// Scripts are appended without deduplication. A null dataSourceScript keeps any token
        /// stored earlier rather than clearing it.
        /// </summary>
        internal void Add(SqlTable sqlTable, List<ScriptItem> scripts, NonterminalToken dataSourceScript)
        {
            var item = Find(sqlTable);
            if (item == null)
            {
                item = new UpdateDataScript(sqlTable, metadataHelper);
                items.Add(item);
            }

            if (scripts != null)
            {
                item.ModifyDataScriptItems.AddRange(scripts);
            }

            if (dataSourceScript != null)
            {
                item.DataSourceScriptToken = dataSourceScript;
            }
        }

        /// <summary>
        /// Does nothing unless the table already has an entry, so an entry must be created first,
        /// for example through Add.
        /// </summary>
        internal void AddForeignSavedColumns(SqlTable sqlTable, ICollection<string> columns)
        {
            var item = Find(sqlTable);
            if (item != null)
            {
                foreach (string column in columns)
                {
                    item.AddForeignSavedColumns(column, metadataHelper);
                }
            }
        }

        internal void AddSavedColumns(SqlTable sqlTable, ICollection<string> columns)
        {
            var item = Find(sqlTable);
            if (item != null)
            {
                foreach (string column in columns)
                {
                    item.AddSavedColumn(column, metadataHelper);
                }
            }
        }

        internal void AddScript(SqlTable table, string dropColumnsScript, string summary)
        {
            UpdateDataScript item = Find(table);
            if (item == null)
            {
                item = new UpdateDataScript(table, metadataHelper);
                items.Add(item);
            }

            // The null column name makes the script be appended every time, with no dropped-column
            // check.
            item.AddScript(null, dropColumnsScript, summary, metadataHelper);
        }

        internal void AddSurrogateColumnName(SqlTable table, string columnName)
        {
            UpdateDataScript item = Find(table);
            if (item == null)
            {
                item = new UpdateDataScript(table, metadataHelper);
                items.Add(item);
            }

            item.SurrogateColumnName = columnName;
        }

        /// <summary>
        /// Matches by reference with ==, so a different SqlTable instance for the same table is not
        /// found.
        /// </summary>
        internal UpdateDataScript Find(SqlTable sqlTable)
        {
            foreach (var item in items)
            {
                if (item.SqlObject == sqlTable)
                {
                    return item;
                }
            }

            return null;
        }

        internal UpdateDataScript Find(ObjectName objectName)
        {
            return Find(objectName, null);
        }

        internal UpdateDataScript Find(ObjectName objectName, string defaultSchemaName)
        {
            // Initialization works on a clone, so the caller's ObjectName is left as it was.
            var refObj = objectName.Clone();
            if (string.IsNullOrEmpty(defaultSchemaName))
            {
                RefactorHelper.InitializeObjectName(refObj, metadataHelper);
            }
            else
            {
                // With a default schema, the name is initialized as a table in that schema before
                // it is compared.
                RefactorHelper.InitializeObjectName(refObj, metadataHelper, SqlTypes.Table, defaultSchemaName);
            }

            foreach (var item in items)
            {
                if (refObj.Equals(item.ObjectName, metadataHelper))
                {
                    return item;
                }
            }

            return null;
        }

        internal NonterminalToken GetDataSourceScript(ObjectName objectName, string defaultSchemaName)
        {
            UpdateDataScript script = Find(objectName, defaultSchemaName);
            if (script != null)
            {
                return script.DataSourceScriptToken;
            }

            return null;
        }

        /// <summary>
        /// A missing entry yields a new empty list, and anything added to that list is not stored.
        /// A found entry returns its live list.
        /// </summary>
        internal List<ScriptItem> GetModifyDataScript(ObjectName name)
        {
            var item = Find(name);
            if (item != null)
            {
                return item.ModifyDataScriptItems;
            }

            return new List<ScriptItem>();
        }

        /// <summary>
        /// Returns an empty string when there is no entry, but null when an entry exists whose
        /// surrogate name was never set.
        /// </summary>
        internal string GetSurrogateColumnName(SqlTable sqlTable)
        {
            var item = Find(sqlTable);
            if (item != null)
            {
                return item.SurrogateColumnName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Tables come back in the order their entries were first created.
        /// </summary>
        internal List<SqlObject> GetTables()
        {
            List<SqlObject> list = new List<SqlObject>();

            foreach (var item in items)
            {
                list.Add(item.SqlObject);
            }

            return list;
        }

        /// <summary>
        /// Like the add methods, this is a no-op for a table without an entry.
        /// </summary>
        internal void RemoveSavedColumns(SqlTable sqlTable, List<string> columns)
        {
            var item = Find(sqlTable);
            if (item != null)
            {
                foreach (string column in columns)
                {
                    item.RemoveSavedColumn(column, metadataHelper);
                }
            }
        }
    }
}
