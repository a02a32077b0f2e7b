using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// A contract that a service uses; it shares the Id of its service.
	/// </summary>
	internal class ServiceContractUsage : DataObject
	{
		public ServiceContractUsage(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.ServiceContractsUsage)
		{
		}

		public string ContractName { get; set; }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.servicesContractUsages)
			{
				DataObject contract = DataObjectsStore.FindObject(SqlTypes.Contract, ContractName);
				values[0] = Id;
				values[1] = contract?.Id ?? 0;
				values[2] = ContractName;
				return true;
			}
			return false;
		}
	}
}
