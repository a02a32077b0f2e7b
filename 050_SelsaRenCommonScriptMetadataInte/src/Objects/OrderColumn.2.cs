/*
 * Records one ordering column of a function: its name, direction and parent id. It is written as a
 * four-value row only for functionOrderColumns; any other request returns false and leaves values
 * untouched.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class OrderColumn : DataObject, ISubObject
	{
		bool descending;
		int parent_id;

		public OrderColumn(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.OrderColumn)
		{
		}

		public bool Descending { get { return descending; } set { descending = value; } }
		public int ParentId { get { return parent_id; } set { parent_id = value; } }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.functionOrderColumns)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = descending;
				values[3] = parent_id;
				return true;
			}
			return false;
		}
	}
}
