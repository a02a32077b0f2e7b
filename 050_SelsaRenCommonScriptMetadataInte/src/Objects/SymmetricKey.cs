using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Symmetric key, written as one row of the symmetricKeys list.
	/// </summary>
	internal class SymmetricKey :
		DataObject, IOwnerObject
	{
		private int principal_id = 1;
		private string principal_name = string.Empty;

		public SymmetricKey(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.SymmetricKey)
		{
		}

		public string ProviderName { get; set; }

		public string Algorithm { get; set; } = string.Empty;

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
			if (saveDataEnum == SaveDataEnum.symmetricKeys)
			{
				values[0] = Name;
				values[1] = PrincipalId;
				values[2] = Id;
				values[3] = 0;
				values[4] = Algorithm;
				values[5] = Algorithm;
				values[6] = System.DateTime.Now;
				values[7] = System.DateTime.Now;
				values[8] = System.Guid.Empty;
				values[9] = ProviderName;
				values[10] = PrincipalName;
				return true;
			}
			return false;
		}
	}
}
