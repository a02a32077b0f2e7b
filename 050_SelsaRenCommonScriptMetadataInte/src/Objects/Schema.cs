/*
 * Holds a schema and its owner, which defaults to id 1 and the name "dbo". For the schemas table,
 * it writes the id, name, owner id and owner name into a row.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class Schema :
		DataObject, IOwnerObject
	{
		private int principal_id = 1;
		private string principal_name = "dbo";

		public Schema(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Schema)
		{
		}

		public int PrincipalId
		{
			get { return principal_id; }
			set { principal_id = value; }
		}

		public string PrincipalName
		{
			get { return principal_name; }
			set { principal_name = ProcessStringField(SqlTypes.Principal, principal_name, value); }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.schemas)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = PrincipalId;
				values[3] = PrincipalName;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the owner id directly, the same way the PrincipalId setter does.
		/// </summary>
		internal void SetPrincipalId(int id)
		{
			principal_id = id;
		}
	}
}
