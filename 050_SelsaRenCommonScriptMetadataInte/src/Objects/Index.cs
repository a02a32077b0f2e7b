/*
 * Models an index on a table or view, adding key-column handling on top of IndexConstraint. The
 * parent name lives in one field, reachable through both Table and ParentName. The numeric parent
 * id is shared with the base class through TableId. When ResolveLinks runs with generation on, the
 * index first gets its id. It then stamps that id and the table id onto each distinct IndexColumn
 * and registers the column with the store, so the columns can later resolve their own links
 * against the same ids.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Loaders;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class Index : IndexConstraint, ITableViewChild, IParentedNameObject
    {
        #region Fields
        private ObjectName m_parentName;
        private readonly List<IndexColumn> m_indexColumns = new List<IndexColumn>();
        #endregion Fields

        public Index(DataObjectsStore dataObjectsStore) : base(dataObjectsStore)
        { }

        #region IParentedNameObject Members

        public ObjectName ParentName
        {
            get => Table;
            // Unlike the Table setter, which stores the value directly, this path first passes the
            // name through ProcessObjectNameField with table-or-view as the expected kind.
            set => Table = ProcessObjectNameField(SqlTypes.Table | SqlTypes.View, Table, value);
        }

        #endregion IParentedNameObject Members

        #region Properties

        internal List<IndexColumn> IndexColumns => m_indexColumns;

        #endregion Properties

        #region SqlObject members

        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            var ok = base.ResolveLinks(generate, dependentObjects);

            if (!generate) {return ok;}

            // Columns cannot be keyed without a parent table id, so with id 0 nothing is
            // registered and only the base result is returned.
            if (ParentTableId != 0)
            {
                // Must run before the loop: it assigns IndexId when that is still 0, and every
                // registered column copies IndexId.
                DefineId();
                var hasPartColumn = false;
                var columns = new List<string>();

                foreach (var column in m_indexColumns)
                {
                    // Duplicate names are skipped by exact string match, so the list [A, B, A]
                    // registers only A and B; the skipped entry never receives ids and is never
                    // added to the store.
                    if (columns.IndexOf(column.ColumnName) >= 0) {continue;}
                    column.ParentTableId = ParentTableId;
                    column.IndexId = IndexId;

                    if (PartitionColumn != null &&
                        DataObjectsStore.MetadataSource.EqualsString(column.ColumnName, PartitionColumn.ColumnName))
                    {
                        column.PartitionOrdinal = 1;
                        hasPartColumn = true;
                    }

                    DataObjectsStore.AddDataObject(column);
                    columns.Add(column.ColumnName);
                }

                // A partition column that is missing from the key list is appended as an extra
                // registered column with ordinal 1, so key [A] with partition column P sends both
                // A and P to the store.
                if (PartitionColumn != null && !hasPartColumn)
                {
                    var column = new IndexColumn(DataObjectsStore, PartitionColumn.ColumnName);
                    column.ParentTableId = ParentTableId;
                    column.IndexId = IndexId;
                    column.PartitionOrdinal = 1;
                    DataObjectsStore.AddDataObject(column);
                }
            }

            return ok;
        }

        #endregion SqlObject members

        public ObjectName Table
        {
            get => m_parentName;
            set => m_parentName = value;
        }

        public int TableId
        {
            get => ParentId;
            set => ParentId = value;
        }

        /// <summary>
        /// True exactly when the index is spatial.
        /// </summary>
        public bool HasOnlyTable => IsSpatialIndex;
    }
}
