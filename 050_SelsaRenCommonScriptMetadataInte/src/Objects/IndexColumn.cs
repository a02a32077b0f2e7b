/*
 * Holds one row describing a column of an index, keyed by the parent table id and the index id,
 * which the owning index stamps before registering it. Identity comes from the column name given
 * at construction. The numeric column id and the partition ordinal are filled in only when
 * ResolveLinks runs with generation on. It looks the name up among the table's columns and
 * compares it with the partition column of the table or index that owns the data space. SaveData
 * then emits the row for the index-keys set.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using IColumn = SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces.IColumn;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class IndexColumn : DataObject, ISub2Object, IColumn
    {
        #region Fields

        private int parent_table_id;
        private int index_id;
        private int column_id;
        private int key_ordinal;
        private int included_column_id;
        private bool is_descending_key;
        private byte partition_ordinal;
        private bool is_included_column;
        private string columnName;

        #endregion Fields

        public IndexColumn(DataObjectsStore dataObjectsStore, string columnName) :
            base(dataObjectsStore, SqlTypes.IndexColumn)
        {
            // Name is left empty; lookups use ColumnName instead.
            Name = string.Empty;
            this.columnName = columnName;
        }

        #region Properties

        internal int ParentTableId
        {
            get => parent_table_id;
            set => parent_table_id = value;
        }

        internal int IndexId
        {
            get => index_id;
            set => index_id = value;
        }

        public int ColumnId
        {
            get => column_id;
            set => column_id = value;
        }

        internal int KeyOrdinal
        {
            get => key_ordinal;
            set => key_ordinal = value;
        }

        internal int IncludedColumnId
        {
            get => included_column_id;
            set => included_column_id = value;
        }

        internal bool IsDescendingKey
        {
            get => is_descending_key;
            set => is_descending_key = value;
        }

        internal byte PartitionOrdinal
        {
            get => partition_ordinal;
            set => partition_ordinal = value;
        }

        internal bool IsIncludedColumn
        {
            get => is_included_column;
            set => is_included_column = value;
        }

        internal string ColumnName
        {
            get => columnName;
            set => columnName = value;
        }

        #endregion Properties

        #region DataObject members

        /// <summary>
        /// Only the index-keys set is written; any other set returns false and leaves values
        /// untouched.
        /// </summary>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.indexesKeys)
            {
                values[0] = ParentTableId;
                values[1] = IndexId;
                values[2] = ColumnId;
                // The key ordinal is written as a byte, so the value must lie in 0–255 to appear
                // as given.
                values[3] = (byte) KeyOrdinal;
                values[4] = IsDescendingKey;
                values[5] = PartitionOrdinal;
                values[6] = IsIncludedColumn;
                values[7] = IncludedColumnId;
                return true;
            }

            return false;
        }

        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            var ok = base.ResolveLinks(generate, dependentObjects);

            if (!generate) {return ok;}

            // Without a column name there is nothing to look up, so the ids stay as set and ok
            // keeps the base result.
            if (columnName != null)
            {
                var column = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, parent_table_id, columnName);

                if (column != null) {column_id = column.Id;}
                else
                {
                    // A missing table column is logged and reported as false, but the partition
                    // check below still runs and column_id keeps its previous value.
                    DataObjectsStore.SaveError(
                        $"Ignored index column of index {this}. Table column {columnName} of table with id = {parent_table_id} not found.");
                    ok = false;
                }

                IDataSpaceObject obj = null;

                // Index ids 0 and 1 take the partition column from the table or view itself;
                // higher ids search the table's indexes for the one with the same IndexId.
                if (index_id <= 1)
                {
                    obj = DataObjectsStore.FindTableOrViewById(ParentTableId) as IDataSpaceObject;
                }
                else if (index_id >= 2)
                {
                    foreach (IndexConstraint index in DataObjectsStore.FindAllSubObjects(SqlTypes.Index, ParentTableId))
                    {
                        if (index.IndexId == index_id)
                        {
                            obj = index;
                            break;
                        }
                    }
                }

                if (obj != null && obj.PartitionColumn != null &&
                    DataObjectsStore.MetadataSource.EqualsString(obj.PartitionColumn.ColumnName, columnName))
                {
                    // This replaces any ordinal set earlier, for example the 1 that Index assigns,
                    // with the ordinal stored on the owner's partition column.
                    partition_ordinal = obj.PartitionColumn.PartitionOrdinal;
                }
            }

            return ok;
        }

        #endregion DataObject members

        #region ISub2Object Members

        /// <summary>
        /// Together with ParentId2 these form the two-level key: parent table id, then index id.
        /// </summary>
        public int ParentId1 => parent_table_id;

        public int ParentId2 => index_id;

        #endregion ISub2Object Members
    }
}
