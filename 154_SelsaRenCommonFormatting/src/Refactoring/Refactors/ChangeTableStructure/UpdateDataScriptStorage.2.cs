/*
 * Keeps one UpdateDataScript per SqlTable in creation order and hands the same MetadataHelper to
 * every entry and every name comparison. Add, AddSurrogateColumnName and AddScript create an entry
 * on demand. The saved-column methods do nothing for a table that has no entry. Lookups by table
 * use ==. Lookups by name clone and initialize the name, optionally with a default schema, and
 * then compare through the helper. When no entry exists, the getters return an empty list,
 * string.Empty or null.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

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

        internal void Add(
            SqlTable sqlTable,
            List<ScriptItem> scripts,
            NonterminalToken dataSourceScript)
        {
            UpdateDataScript item = Find(sqlTable);

            if (item == null)
            {
                item = new UpdateDataScript(sqlTable, metadataHelper);
                items.Add(item);
            }

            // A null list leaves the scripts unchanged. A non-null list is appended to the
            // existing items rather than replacing them, and duplicates are not filtered.
            if (scripts != null)
            {
                item.ModifyDataScriptItems.AddRange(scripts);
            }

            // A null token never clears one already stored, so the last non-null token wins.
            if (dataSourceScript != null)
            {
                item.DataSourceScriptToken = dataSourceScript;
            }
        }

        internal void AddSurrogateColumnName(SqlTable table, string columnName)
        {
            UpdateDataScript item = Find(table);

            if (item == null)
            {
                item = new UpdateDataScript(table, metadataHelper);
                items.Add(item);
            }

            // Overwrites any earlier name, including with null.
            item.SurrogateColumnName = columnName;
        }

        internal void AddScript(SqlTable table, string dropColumnsScript, string summary)
        {
            UpdateDataScript item = Find(table);

            if (item == null)
            {
                item = new UpdateDataScript(table, metadataHelper);
                items.Add(item);
            }

            // Passing a null column name bypasses the dropped-column check, so this script is
            // always appended.
            item.AddScript(null, dropColumnsScript, summary, metadataHelper);
        }

        internal UpdateDataScript Find(SqlTable sqlTable)
        {
            foreach (UpdateDataScript updateDataScript in items)
            {
                if (updateDataScript.SqlObject == sqlTable)
                {
                    return updateDataScript;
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
            // Works on a clone so that initializing the name does not change the caller's
            // instance.
            ObjectName localObjectName = objectName.Clone();

            // A null or empty default schema uses the plain initialization. Otherwise the name is
            // initialized as a table within the given schema.
            if (string.IsNullOrEmpty(defaultSchemaName))
            {
                RefactorHelper.InitializeObjectName(localObjectName, metadataHelper);
            }
            else
            {
                RefactorHelper.InitializeObjectName(localObjectName, metadataHelper, SqlTypes.Table,
                    defaultSchemaName);
            }

            // Returns the first entry, in creation order, whose name the helper considers equal.
            foreach (UpdateDataScript updateDataScript in items)
            {
                if (localObjectName.Equals(updateDataScript.ObjectName, metadataHelper))
                {
                    return updateDataScript;
                }
            }

            return null;
        }

        internal List<ScriptItem> GetModifyDataScript(ObjectName name)
        {
            UpdateDataScript item = Find(name);

            // A missing entry yields a new empty list, and additions to it are not stored. A found
            // entry returns its live list, so changes made by the caller affect that entry.
            return item != null ? item.ModifyDataScriptItems : new List<ScriptItem>();
        }

        internal void AddSavedColumns(SqlTable sqlTable, ICollection<string> columns)
        {
            // An unknown table is silently ignored. When an entry exists, columns must be
            // non-null, because foreach on a null collection throws.
            UpdateDataScript item = Find(sqlTable);

            if (item != null)
            {
                foreach (string column in columns)
                {
                    item.AddSavedColumn(column, metadataHelper);
                }
            }
        }

        internal void AddForeignSavedColumns(SqlTable sqlTable, ICollection<string> columns)
        {
            UpdateDataScript item = Find(sqlTable);

            if (item != null)
            {
                foreach (string column in columns)
                {
                    item.AddForeignSavedColumns(column, metadataHelper);
                }
            }
        }

        internal void RemoveSavedColumns(SqlTable sqlTable, List<string> columns)
        {
            UpdateDataScript item = Find(sqlTable);

            if (item != null)
            {
                foreach (string column in columns)
                {
                    item.RemoveSavedColumn(column, metadataHelper);
                }
            }
        }

        internal string GetSurrogateColumnName(SqlTable sqlTable)
        {
            UpdateDataScript item = Find(sqlTable);

            // Returns string.Empty only when no entry exists; an entry whose surrogate name was
            // never set still returns null.
            return item != null ? item.SurrogateColumnName : string.Empty;
        }

        internal NonterminalToken GetDataSourceScript(ObjectName objectName, string defaultSchemaName)
        {
            UpdateDataScript item = Find(objectName, defaultSchemaName);

            return item == null ? null : item.DataSourceScriptToken;
        }

        /// <summary>
        /// Returns a new list on each call, so callers can modify it without touching the storage's
        /// entries.
        /// </summary>
        internal List<SqlObject> GetTables()
        {
            List<SqlObject> result = new List<SqlObject>();
            result.AddRange(items.Select(updateDataScript => updateDataScript.SqlObject));

            return result;
        }
    }
}
