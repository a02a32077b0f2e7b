/*
 * Holds one column pair of a foreign key: the owning key id, the referencing table and column, and
 * the referenced table and column, all set by ForeignKey.ResolveLinks. It produces a row only for
 * the foreign-key-columns save kind and returns false for every other kind.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;
	using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;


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
			get => this.foreign_key_id;
			set => this.foreign_key_id = value;
		}

		internal int ParentObjectId
		{
			get => this.parent_object_id;
			set => this.parent_object_id = value;
		}

		internal int ParentColumnId
		{
			get => this.parent_column_id;
			set => this.parent_column_id = value;
		}

		internal int ReferencedObjectId
		{
			get => this.referenced_object_id;
			set => this.referenced_object_id = value;
		}

		internal int ReferencedColumnId
		{
			get => this.referenced_column_id;
			set => this.referenced_column_id = value;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum != SaveDataEnum.foreignKeysColumns)
			{
				return false;
			}
			// Row layout: key id, column ordinal, referencing table, referencing column,
			// referenced table, referenced column.
			values[0] = this.foreign_key_id;
			values[1] = this.Id;
			values[2] = this.parent_object_id;
			values[3] = this.parent_column_id;
			values[4] = this.referenced_object_id;
			values[5] = this.referenced_column_id;
			return true;
		}

		#region ISub2Object Members

		/// <summary>
		/// Exposes the referencing table and column as the two parent ids; OwnId returns the same
		/// referencing column id as ParentId2.
		/// </summary>
		public int ParentId1 => this.parent_object_id;

		public int ParentId2 => this.parent_column_id;

		public int OwnId => this.parent_column_id;

		#endregion ISub2Object Members
	}
}
