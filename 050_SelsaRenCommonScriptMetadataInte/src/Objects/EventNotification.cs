using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Event notification on the database or on a queue, written as one row of the eventNotifications list.
	/// </summary>
	internal class EventNotification :
		DataObject, IOwnerObject
	{
		private int principal_id = 1;
		private string principal_name = string.Empty;
		private ObjectName parent_name;
		private int parent_id;

		public EventNotification(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.EventNotification)
		{
		}

		public int ParentClass { get; set; }

		public ObjectName ParentName
		{
			get { return parent_name; }
			set { parent_name = ProcessObjectNameField(SqlTypes.Queue, parent_name, value); }
		}

		public string ServiceName { get; set; } = string.Empty;

		public string BrokerInstance { get; set; } = string.Empty;

		public int IsFanIn { get; set; }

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

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool ret = base.ResolveLinks(generate, dependentObjects);

			if (ParentClass == NotificationType.Database || parent_name == null)
			{
				parent_id = 0;
				return ret;
			}

			DataObject parent = DataObjectsStore.FindObject(SqlTypes.Queue, parent_name.SchemaName, parent_name.Name);
			if (parent != null)
			{
				parent_id = parent.Id;
				return ret;
			}

			if (generate)
			{
				DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Queue {2} not found.", ObjectClass, this, parent_name));
			}
			AddDependentObject(dependentObjects, SqlTypes.Queue, parent_name);
			return false;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.eventNotifications)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = (byte)ParentClass;
				values[3] = parent_id;
				values[4] = ServiceName;
				values[5] = BrokerInstance;
				values[6] = PrincipalId;
				values[7] = System.DateTime.Now;
				values[8] = IsFanIn;
				values[9] = parent_name?.SchemaName;
				values[10] = parent_name?.Name;
				values[11] = PrincipalName;
				return true;
			}
			return false;
		}
	}
}
