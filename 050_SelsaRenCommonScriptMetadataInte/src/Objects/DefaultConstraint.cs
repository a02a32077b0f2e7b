/*
 * Holds a default constraint bound to a parent table and column. It writes itself into two row
 * sets: the sub-object rows, together with its parent's name and schema, and the
 * default-constraint rows with its own fields. Setting ParentTableId also sets ParentId, and that
 * value decides which row sets the constraint appears in.
 */
using System;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{

    internal class DefaultConstraint : SqlObject, ISubObject
    {
        private int parent_table_id;
        private int parent_column_id;
        private string definition;
        private bool is_system_named;

        public DefaultConstraint(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.DefaultConstraint)
        {
            object_type = "D";
        }

        public int ParentTableId
        {
            get { return parent_table_id; }
            set
            {
                parent_table_id = value;
                // Kept in step because SaveData and ISubObject lookups read ParentId, not
                // parent_table_id.
                this.ParentId = value;
            }
        }

        public int ParentColumnId
        {
            get { return parent_column_id; }
            set { parent_column_id = value; }
        }

        public string Definition
        {
            get { return definition; }
            set { definition = value; }
        }

        public bool IsSystemNamed
        {
            get { return is_system_named;}
            set { is_system_named = value; }
        }

        internal override bool SaveData(Object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.subobjects)
            {
                // A constraint with no parent is left out of the sub-object rows.
                if (ParentId != 0)
                {
                    values[0] = Id;
                    values[1] = Name;
                    values[2] = ObjectType;
                    values[3] = ParentId;
                    values[4] = this.DataObjectsStore.FindObjectNameById(ParentId);
                    values[5] = this.DataObjectsStore.FindObjectSchemaNameById(ParentId);
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else if (saveDataEnum == SaveDataEnum.defaultConstraints)
            {
                //object_id
                values[0] = Id;
                values[1] = Name;
                values[2] = parent_table_id;
                values[3] = parent_column_id;
                values[4] = definition;
                values[5] = is_system_named;
                return true;
            }
            // Any other row set takes the base class output only for constraints without a parent,
            // so a bound constraint appears in no other set.
            return ParentId == 0 && base.SaveData(values, saveDataEnum);
        }
    }

}
