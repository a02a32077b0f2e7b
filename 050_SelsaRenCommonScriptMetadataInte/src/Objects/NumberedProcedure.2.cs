/*
 * Represents one numbered body of a procedure, with its parent id, number and definition text,
 * written as a three-value row for numberedProcedures.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class NumberedProcedure : DataObject, ISubObject, IBodyContent
	{
		int parent_id;
		int number;
		string definition;

		public NumberedProcedure(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.NumberedProcedure)
		{
			// Every instance gets this fixed name, which does not appear in the saved row.
			this.Name = "Numbered Procedure";
		}

		public int ParentId { get { return parent_id; } }
		internal int Number { get { return number; } set { number = value; } }
		public string Definition { get { return definition; } set { definition = value; } }

		internal void SetParentId(int parentId)
		{
			parent_id = parentId;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.numberedProcedures)
			{
				values[0] = parent_id;
				// The number is narrowed to short, so the boxed value in the row is a short.
				values[1] = (short)number;
				values[2] = definition;
				return true;
			}
			return false;
		}
	}
}
