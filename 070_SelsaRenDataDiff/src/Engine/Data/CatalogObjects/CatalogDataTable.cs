using System.IO;
using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.Data.CatalogObjects
{
    /// <summary>
    /// Data-compare object for a table pair.
    /// </summary>
    public class CatalogDataTable : CatalogDataObject
    {
        internal CatalogDataTable(ITabledObject masterObject, ITabledObject targetObject, ICoreProject currentProject, bool isRestored)
            : base(masterObject, targetObject, currentProject, isRestored)
        {
            CompareAll = CurrentProject.Data.Tables.CompareAll;
            ObjectClass = SqlObjClass.Table;
            CollectionKey = BuildCollectionKey(masterObject.Owner, masterObject.Name, targetObject.Owner, targetObject.Name);
            CheckedForComparison = !Key.IsCustom || Key.ComparisonKeyColumns.Length > 0;
        }

        /// <summary>
        /// Writes an INSERT for every row of the source table, as a data script of a script folder
        /// holds them; withDelete first empties the table.
        /// </summary>
        internal void ScriptInsertsForScriptFolder(StreamWriter sw, bool withDelete)
        {
            CatalogDataColumn[] columns = GetColumns();
            string table = SqlHelper.BuildQualifiedName(OwnerSource, NameSource);
            if (withDelete)
                sw.Write("DELETE FROM " + table + "\r\n");
            Store.BeginRead();
            WriteInserts(sw, table, columns, Store.SourceOnlyRowsStore, 0);
            WriteInserts(sw, table, columns, Store.EqualRowsStore, 0);
            WriteInserts(sw, table, columns, Store.DifferentRowsStore, CurrentProject.Master2Target ? 0 : columns.Length);
            Store.EndRead();
        }

        private void WriteInserts(StreamWriter sw, string table, CatalogDataColumn[] columns, DataStores.DataStoreTable store, int offset)
        {
            CatalogDataColumn[] keyColumns = Key.ComparisonKeyColumns;
            CatalogDataColumn[] dataColumns = GetCompareColumns(true);
            CatalogDataColumn[] all = new CatalogDataColumn[keyColumns.Length + dataColumns.Length];
            keyColumns.CopyTo(all, 0);
            dataColumns.CopyTo(all, keyColumns.Length);
            for (int batch = 0; batch < store.BatchCount; batch++)
            {
                System.Data.DataTable rows = store.DirectBatch(batch);
                foreach (System.Data.DataRow row in rows.Rows)
                {
                    System.Text.StringBuilder names = new System.Text.StringBuilder();
                    System.Text.StringBuilder values = new System.Text.StringBuilder();
                    for (int i = 0; i < all.Length; i++)
                    {
                        if (i > 0)
                        {
                            names.Append(", ");
                            values.Append(", ");
                        }
                        names.Append(SqlHelper.SquareQuoted(all[i].SourceColumn.Name));
                        values.Append(FormatSetValue(all[i], row[1 + offset + i]));
                    }
                    sw.Write("INSERT INTO " + table + " (" + names + ") VALUES (" + values + ")\r\n");
                }
            }
        }
    }
}
