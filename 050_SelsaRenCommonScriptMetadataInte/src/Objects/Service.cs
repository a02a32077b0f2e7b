using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Service broker service on a queue, written as one row of the services list.
	/// </summary>
	internal class Service :
		DataObject, IOwnerObject
	{
		private int principal_id = 1;
		private string principal_name = string.Empty;
		private ObjectName queue_name = new ObjectName();

		public Service(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Service)
		{
		}

		public string SchemaName
		{
			get { return queue_name.SchemaName; }
			set { queue_name = ProcessObjectNameField(SqlTypes.Queue, queue_name, new ObjectName { SchemaName = value, Name = queue_name.Name }); }
		}

		public string ServiceQueueName
		{
			get { return queue_name.Name; }
			set { queue_name = ProcessObjectNameField(SqlTypes.Queue, queue_name, new ObjectName { SchemaName = queue_name.SchemaName, Name = value }); }
		}

		public int ServiceQueueId { get; set; }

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
			if (saveDataEnum == SaveDataEnum.services)
			{
				DataObject queue = DataObjectsStore.FindObject(SqlTypes.Queue, queue_name.SchemaName, queue_name.Name);
				values[0] = Id;
				values[1] = Name;
				values[2] = PrincipalId;
				values[3] = queue?.Id ?? ServiceQueueId;
				values[4] = PrincipalName;
				values[5] = queue_name.SchemaName;
				values[6] = queue_name.Name;
				return true;
			}
			return false;
		}
	}
}
