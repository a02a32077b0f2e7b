using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// T-SQL DDL trigger on the database, written as one row of the ddlTriggers list besides its body rows.
	/// </summary>
	internal class DDLTrigger : BodyObject
	{
		public DDLTrigger(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.DdlTrigger)
		{
			object_type = "TR";
		}

		public bool IsDisabled { get; set; }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum != SaveDataEnum.ddlTriggers)
				return base.SaveData(values, saveDataEnum);

			values[0] = Id;
			values[1] = Name;
			values[2] = IsDisabled;
			values[3] = object_type;
			values[4] = Definition;
			values[5] = IsAnsiNulls;
			values[6] = IsQuotedIdentifiers;
			values[7] = IsSystemObject;
			return true;
		}
	}
}
