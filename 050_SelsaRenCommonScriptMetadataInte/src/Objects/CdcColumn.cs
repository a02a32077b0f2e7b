/*
 * Describes one column captured by change data capture. It is created by CdcTable and written as a
 * five-value cdcColumns row; every other save kind writes nothing.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class CdcColumn : DataObject, ISubObject
	{
		/// <summary>
		/// Id of the owning capture object. CdcTable sets it to its own Id, and ParentId exposes it
		/// through ISubObject.
		/// </summary>
		int object_id;
		int source_object_id;
		int column_id;
		string column_name;
		int column_ordinal;

		public CdcColumn(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.CdcColumn)
		{
		}

		internal int Object_id
		{
			get { return object_id; }
			set { object_id = value; }
		}

		internal int Source_object_id
		{
			get { return source_object_id; }
			set { source_object_id = value; }
		}

		internal int Column_id
		{
			get { return column_id; }
			set { column_id = value; }
		}

		/// <summary>
		/// Setting the column name also sets Name, so the object is named after its column.
		/// </summary>
		internal string Column_name
		{
			get { return column_name; }
			set 
			{ 
				column_name = value;
				Name = column_name;
			}
		}

		internal int Column_ordinal
		{
			get { return column_ordinal; }
			set { column_ordinal = value; }
		}

		public int ParentId { get { return object_id; } }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.cdcColumns)
			{
				values[0] = object_id;
				values[1] = source_object_id;
				values[2] = column_id;
				values[3] = column_name;
				values[4] = column_ordinal;
				return true;
			}
			return false;
		}
	}
}
