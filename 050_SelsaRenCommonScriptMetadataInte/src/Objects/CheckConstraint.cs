using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// A CHECK constraint on a table or on a single column, reported both as a sub-object and as a
	/// checkConstraints row.
	/// </summary>
	class CheckConstraint : SqlObject, ICheckConstraint, ISubObject
	{
		int parent_table_id;
		int parent_column_id;//0 in case of table(not column) constraint
		string definition;
		bool is_disabled;
		bool is_not_for_replication;
		bool is_not_trusted;
		//0 = Dependent on database collation. 1 = Not dependent on database collation.Any string comparison inside the expression will use the column collation.
		bool uses_database_collation = true;
		//Is the name the sistem name or not. 0 = User-supplied name. 1 = System-supplied name.
		bool is_system_named;

		public CheckConstraint(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.CheckConstraint)
		{
			// "C" is the object type code used for check constraints.
			object_type = "C";
		}

		/// <summary>
		/// Parent tabel of check constraint
		/// </summary>
		public int ParentTableId
		{
			get
			{
				return parent_table_id;
			}
			set
			{
				parent_table_id = value;
				// Keeps ParentId, which sub-object lookups use, in step with the table id.
				ParentId = value;
			}
		}

		/// <summary>
		/// Parent column of check constraint. If 0 - table constraint
		/// </summary>
		public int ParentColumnId
		{
			get
			{
				return parent_column_id;
			}
			set
			{
				parent_column_id = value;
			}
		}

		/// <summary>
		/// Expression
		/// </summary>
		public string Definition
		{
			get
			{
				return definition;
			}
			set
			{
				definition = value;
			}
		}

		/// <summary>
		/// Is constraint(clause) disabled
		/// </summary>
		public bool IsDisabled
		{
			get
			{
				return is_disabled;
			}
			set
			{
				is_disabled = value;
			}
		}

		/// <summary>
		/// Is constraint(clause) not for replication
		/// </summary>
		public bool IsNotForReplication
		{
			get
			{
				return is_not_for_replication;
			}
			set
			{
				is_not_for_replication = value;
			}
		}

		/// <summary>
		/// Is constraint(clause) not trusted
		/// </summary>
		public bool IsNotTrusted
		{
			get
			{
				return is_not_trusted;
			}
			set
			{
				is_not_trusted = value;
			}
		}

		/// <summary>
		/// Is defenitin uses database collation
		/// </summary>
		public bool UsesDatabaseCollation
		{
			get
			{
				return uses_database_collation;
			}
			set
			{
				uses_database_collation = value;
			}
		}

		/// <summary>
		/// Is name spacified
		/// </summary>
		public bool IsSystemNamed
		{
			get
			{
				return is_system_named;
			}
			set
			{
				is_system_named = value;
			}
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			switch (saveDataEnum)
			{
				case SaveDataEnum.subobjects:
					// Rows with no parent table are skipped, because the name and schema lookups
					// need a parent.
					if (ParentId != 0)
					{
						values[0] = Id;
						values[1] = Name;
						values[2] = ObjectType;
						values[3] = ParentId;
						values[4] = DataObjectsStore.FindObjectNameById(ParentId);
						values[5] = DataObjectsStore.FindObjectSchemaNameById(ParentId);
						return true;
					}
					return false;

				case SaveDataEnum.checkConstraints:
					values[0] = Id;
					values[1] = Name;
					values[2] = parent_table_id;
					values[3] = parent_column_id;
					values[4] = definition;
					values[5] = is_disabled;
					values[6] = is_not_for_replication;
					values[7] = is_not_trusted;
					values[8] = uses_database_collation;
					values[9] = is_system_named;
					return true;

				default:
					return base.SaveData(values, saveDataEnum);
			}
		}
	}
}
