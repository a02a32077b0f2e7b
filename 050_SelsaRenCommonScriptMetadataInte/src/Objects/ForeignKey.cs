/*
 * Models a foreign key constraint that links a referencing table to a referenced table, and writes
 * its data into row arrays. ResolveLinks resolves the referenced unique key and the referenced
 * column ids, and creates one ForeignKeyColumn per distinct column pair. It relies on the
 * referenced table's index and column sub-objects already being in the store, because it looks
 * them up by TableId. SaveData fills either a references row or a sub-object row, and falls back
 * to the base class for any other row kind.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;
	using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
	using System;
	using System.Collections.Generic;


	internal class ForeignKey : SqlObject, ISubObject, ITableViewChild, ICheckConstraint
	{
		/// <summary>
		/// Referenced table name, normalised through ProcessObjectNameField in the Table setter.
		/// </summary>
		private ObjectName referencedTable;
		/// <summary>
		/// Backing field for ReferencingTableId; SaveData writes it as the referencing table id and
		/// copies it into each column's ParentObjectId.
		/// </summary>
		private int referencing_table_id;

		public ForeignKey(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.ForeignKey)
		{
			this.object_type = "F";
		}

		internal byte DeleteReferentialAction { get; set; }

		internal bool IsNotForReplication { get; set; }

		internal bool IsSystemNamed { get; set; } = true;

		/// <summary>
		/// Stays 0 until ResolveLinks finds a unique index on the referenced table; 0 after that
		/// means no key was found and the foreign key is reported invalid.
		/// </summary>
		internal int ReferencedKeyId { get; set; }

		/// <summary>
		/// Paired by position with ReferencingColumns: entry i names the referenced column for
		/// referencing column id i, so it needs at least as many entries.
		/// </summary>
		internal List<string> ReferencedColumns { get; set; } = new List<string>();

		internal List<int> ReferencingColumns { get; set; } = new List<int>();

		internal int ReferencingTableId
		{
			get => this.referencing_table_id;
			set
			{
				this.referencing_table_id = value;
				// Also sets ParentId, so the key is treated as a sub-object of the referencing
				// table; SaveData's sub-object row is only produced while this is non-zero.
				this.ParentId = value;
			}
		}

		internal byte UpdateReferentialAction { get; set; }

		#region ICheckConstraint Members

		public bool IsDisabled { get; set; }

		public bool IsNotTrusted { get; set; }

		#endregion ICheckConstraint Members

		#region ITableViewChild Members

		public bool HasOnlyTable => true;

		public ObjectName Table
		{
			get => this.referencedTable;
			set => this.referencedTable = this.ProcessObjectNameField(SqlTypes.Table, this.referencedTable, value);
		}

		/// <summary>
		/// Id of the referenced table, used to look up its indexes and columns.
		/// </summary>
		public int TableId { get; set; }

		#endregion ITableViewChild Members

		/// <summary>
		/// Column rows are only created when generate is true; a false base result returns false,
		/// and generate == false returns true, without touching columns.
		/// </summary>
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			if (!base.ResolveLinks(generate, dependentObjects))
			{
				return false;
			}
			if (!generate)
			{
				return true;
			}
			bool isValid = true;
			// Takes the first unique index constraint of the referenced table as the referenced
			// key, so the order returned by FindAllSubObjects decides which one wins when several
			// are unique.
			foreach (DataObject dataObject in this.DataObjectsStore.FindAllSubObjects(SqlTypes.Index, this.TableId))
			{
				if ((dataObject is IndexConstraint constraint) && constraint.IsUnique)
				{
					this.ReferencedKeyId = constraint.IndexId;
					break;
				}
			}
			if (this.ReferencedKeyId == 0)
			{
				this.DataObjectsStore.SaveError($"{this.ObjectClass} {this} ignored. Primary key of table {this.referencedTable.Name} not found.");
				isValid = false;
			}
			// Maps referencing column id to referenced column name, so a repeated identical pair
			// creates only one column row.
			Dictionary<int, string> dictionary = new Dictionary<int, string>();
			for (int i = 0; i < this.ReferencingColumns.Count; i++)
			{
				if (!dictionary.TryGetValue(this.ReferencingColumns[i], out string ReferencedColumns) || (!ReferencedColumns.Equals(this.ReferencedColumns[i])))
				{
					// The column ordinal is the 1-based position in the lists: the third pair gets
					// Id 3 even if an earlier duplicate pair was skipped.
					ForeignKeyColumn column = new ForeignKeyColumn(this.DataObjectsStore)
					{
						Id = i + 1,
						ForeignKeyId = this.Id,
					};
					column.ParentObjectId = this.referencing_table_id;
					column.ParentColumnId = this.ReferencingColumns[i];
					column.ReferencedObjectId = this.TableId;
					// Resolves the referenced column by name within the referenced table; a miss
					// still adds the column row with ReferencedColumnId left at 0, but marks the
					// key invalid.
					if (this.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, column.ReferencedObjectId, this.ReferencedColumns[i]) is TableColumn column2)
					{
						column.ReferencedColumnId = column2.Id;
					}
					else
					{
						this.DataObjectsStore.SaveError($"Ignored index column of index {this}. Table column {this.ReferencedColumns[i]} of table with id = {this.Table} not found.");
						isValid = false;
					}
					this.DataObjectsStore.AddDataObject(column);
					dictionary.Add(this.ReferencingColumns[i], this.ReferencedColumns[i]);
				}
			}
			return isValid;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			switch (saveDataEnum)
			{
				case SaveDataEnum.references:
				{
					values[0] = this.Id;
					values[1] = this.Name;
					values[2] = this.referencing_table_id;
					values[3] = this.TableId;
					values[4] = this.ReferencedKeyId;
					values[5] = this.IsNotForReplication;
					values[6] = this.IsNotTrusted;
					values[7] = this.DeleteReferentialAction;
					values[8] = this.UpdateReferentialAction;
					values[9] = this.IsDisabled;
					values[10] = this.IsSystemNamed;
					return true;
				}
				case SaveDataEnum.subobjects:
				{
					// Without a referencing table there is no parent to report, so no sub-object
					// row is produced.
					if (this.ParentId == 0)
					{
						return false;
					}
					values[0] = this.Id;
					values[1] = this.Name;
					values[2] = this.ObjectType;
					values[3] = this.ParentId;
					values[4] = this.DataObjectsStore.FindObjectNameById(this.ParentId);
					values[5] = this.DataObjectsStore.FindObjectSchemaNameById(this.ParentId);
					return true;
				}
			}

			return base.SaveData(values, saveDataEnum);
		}
	}
}
