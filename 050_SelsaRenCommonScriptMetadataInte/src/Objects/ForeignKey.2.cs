/*
 * Models a foreign key on a referencing table. The base link pass resolves its referenced table
 * through ITableViewChild, so TableId holds that table's id. Once the pass succeeds in generate
 * mode, the key adopts the first unique index of the referenced table as its referenced key. It
 * also turns its paired column lists into ForeignKeyColumn objects in the store. SaveData writes
 * it either as a sub-object of the referencing table or as a row of the references set.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class ForeignKey : SqlObject, ISubObject, ITableViewChild, ICheckConstraint
    {
        private int referencing_table_id;
        private int referenced_table_id;
        private int referenced_key_id;

        private bool is_not_for_replication;
        private bool is_not_trusted;
        private byte delete_referential_action;
        private byte update_referential_action;
        private bool is_disabled;
        private bool is_system_named = true;

        /// <summary>
        /// Parallel lists: entry i pairs a referencing column id with a referenced column name, so
        /// ResolveLinks reads both at the same index.
        /// </summary>
        private List<int> referencingColumns = new List<int>();
        private List<string> referencedColumns = new List<string>();
        
        /// <summary>
        /// Assigned only through Table, which registers its usage; the base link pass uses it to
        /// find the referenced table.
        /// </summary>
        private ObjectName referencedTable;

        public ForeignKey(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.ForeignKey)
        {
            object_type = "F";
        }

        internal int ReferencingTableId
        {
            get { return referencing_table_id; }
            set { referencing_table_id = value;
                // The referencing table is the parent for sub-object rows.
                ParentId = value;
            }
        }
        internal int ReferencedKeyId
        {
            get { return referenced_key_id; }
            set { referenced_key_id = value; }
        }

        internal bool IsNotForReplication
        {
            get { return is_not_for_replication; }
            set { is_not_for_replication = value; }
        }

        public bool IsNotTrusted
        {
            get { return is_not_trusted; }
            set { is_not_trusted = value; }
        }

        internal byte DeleteReferentialAction
        {
            get { return delete_referential_action; }
            set { delete_referential_action = value; }
        }

        internal byte UpdateReferentialAction
        {
            get { return update_referential_action; }
            set { update_referential_action = value; }
        }

        public bool IsDisabled
        {
            get { return is_disabled; }
            set { is_disabled = value; }
        }
        internal bool IsSystemNamed
        {
            get { return this.is_system_named; }
            set { this.is_system_named = value; }
        }
        internal List<string> ReferencedColumns
        {
            get { return referencedColumns; } 
            set { referencedColumns = value; }
        }
        internal List<int> ReferencingColumns
        {
            get { return referencingColumns; }
            set { referencingColumns = value; }
        }

        internal override bool SaveData(Object[] values, SaveDataEnum saveDataEnum)
        {
            //subobject is OBJECT
            if (saveDataEnum == SaveDataEnum.subobjects)
            {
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
            else if (saveDataEnum == SaveDataEnum.references)
            {
                values[0] = Id;
                values[1] = Name;
                values[2] = referencing_table_id;
                values[3] = referenced_table_id;
                values[4] = referenced_key_id;
                values[5] = is_not_for_replication;
                values[6] = is_not_trusted;
                values[7] = delete_referential_action;
                values[8] = update_referential_action;
                values[9] = is_disabled;
                values[10] = is_system_named;
                return true;
            }
            return base.SaveData(values, saveDataEnum);
        }

        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            // A missing schema, owner or referenced table stops the work here. Collect mode needs
            // nothing beyond the base pass.
            if (!base.ResolveLinks(generate, dependentObjects))
                 return false;

            if (!generate)
                return true;

            bool result = true;
            
            //find unique key of referenced table
            foreach (var s in DataObjectsStore.FindAllSubObjects(SqlTypes.Index, referenced_table_id))
            {
                IndexConstraint ind = s as IndexConstraint;
                if (ind != null && ind.IsUnique)
                {
                    this.referenced_key_id = ind.IndexId;
                    break;
                }
            }
            if (this.referenced_key_id == 0)
            {
                DataObjectsStore.SaveError(Resources.IgnoreObjectPKTableNotFound, this.ObjectClass, this, this.referencedTable.Name);
                result = false;
            }

            Dictionary<int, string> allCols = new Dictionary<int,string>();

            for (int i = 0; i< referencingColumns.Count; i++)
            {
                string obj;
                // A pair repeated with the same referenced column is skipped, so listing column 3
                // against a twice creates one column row.
                if (allCols.TryGetValue(referencingColumns[i], out obj) && obj.Equals(referencedColumns[i]))
                    continue;

                ForeignKeyColumn fc = new ForeignKeyColumn(DataObjectsStore);
                // Ids are list positions plus one, so a skipped duplicate leaves a gap: with three
                // pairs where the second repeats the first, the rows get ids 1 and 3.
                fc.Id = i + 1;  //must be uniqe per fk
                fc.ForeignKeyId = Id;
                fc.ParentObjectId = referencing_table_id;
                fc.ParentColumnId = referencingColumns[i];
                fc.ReferencedObjectId = referenced_table_id;
                // The referenced column is looked up by name among the referenced table's columns.
                // When it is missing, the row is still added with ReferencedColumnId 0, and the
                // result becomes false.
                TableColumn refcol = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, fc.ReferencedObjectId, referencedColumns[i]) as TableColumn;
                if (refcol != null)
                {
                    fc.ReferencedColumnId = refcol.Id;
                }
                else
                {
                    DataObjectsStore.SaveError(Resources.IgnoreIndexColumnTableColumnNotFound, this, referencedColumns[i],
                        Table);
                    result = false;
                }
                DataObjectsStore.AddDataObject(fc);
                allCols.Add(referencingColumns[i], referencedColumns[i]);
            }
            return result;
        }

        public ObjectName Table
        {
            get { return this.referencedTable; }
            // ProcessObjectNameField completes a missing schema and updates usage counts before
            // the name is kept.
            set { this.referencedTable = ProcessObjectNameField(SqlTypes.Table, this.referencedTable, value); }
        }
        
        public int TableId
        {
            get { return this.referenced_table_id; }
            set { this.referenced_table_id = value; }
        }
        
        /// <summary>
        /// Foreign keys reference tables only, so the base lookup skips views.
        /// </summary>
        public bool HasOnlyTable
        {
            get { return true; }
        }
        
    }
}
