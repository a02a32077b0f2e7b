using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Synonym object, written as one row of the objects list and one of the synonyms list.
	/// </summary>
	internal class Synonym : SqlObject
	{
		public Synonym(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Synonym)
		{
			object_type = "SN";
		}

		public ObjectName BaseObjectName { get; set; }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum != SaveDataEnum.synonyms)
				return base.SaveData(values, saveDataEnum);

			values[0] = Id;
			values[1] = Name;
			values[2] = PrincipalId;
			values[3] = SchemaId;
			values[4] = BaseObjectName?.ToString() ?? string.Empty;
			values[5] = CreateDate;
			values[6] = string.Empty;
			values[7] = SchemaName;
			return true;
		}
	}
}
