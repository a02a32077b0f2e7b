/*
 * Holds one column pair of a foreign key, created by ForeignKey.ResolveLinks. It links a
 * referencing table column to a referenced table column by ids. It writes only the
 * foreign-key-column row set and declines every other set. Through ISub2Object it is keyed by its
 * parent table and column.
 */
using System;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class ForeignKeyColumn : DataObject, ISub2Object
    {
        private int foreign_key_id;
        private int parent_object_id;
        private int parent_column_id;
        private int referenced_object_id;
        private int referenced_column_id;

        public ForeignKeyColumn(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.ForeignKeyColumn)
        {
        }


        internal int ForeignKeyId
        {
            get { return foreign_key_id; }
            set { foreign_key_id = value; }
        }

        internal int ParentObjectId
        {
            get { return parent_object_id; }
            set { parent_object_id = value; }
        }

        internal int ParentColumnId
        {
            get { return parent_column_id; }
            set { parent_column_id = value; }
        }

        internal int ReferencedObjectId
        {
            get { return referenced_object_id; }
            set { referenced_object_id = value; }
        }

        internal int ReferencedColumnId
        {
            get { return referenced_column_id; }
            set { referenced_column_id = value; }
        }

        internal override bool SaveData(Object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.foreignKeysColumns)
            {
                values[0] = foreign_key_id;
                // Id is the pair's position within its foreign key, not an id unique across the
                // store.
                values[1] = Id;
                values[2] = parent_object_id;
                values[3] = parent_column_id;
                values[4] = referenced_object_id;
                values[5] = referenced_column_id;
                return true;
            }
            // Declines every other row set, so these objects never appear as standalone objects or
            // sub-objects.
            return false;
        }


        /// <summary>
        /// The two ISub2Object keys are the referencing table id and the referencing column id.
        /// </summary>
        public int ParentId1
        {
            get { return parent_object_id; }
        }

        public int ParentId2
        {
            get { return parent_column_id; }
        }

        /// <summary>
        /// Returns the referencing column id, the same value as ParentId2.
        /// </summary>
        public int OwnId
        {
            get { return parent_column_id; }
        }
    }
}
