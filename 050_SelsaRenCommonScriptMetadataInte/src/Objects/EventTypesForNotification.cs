using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// One event type of an event notification; it shares the Id of its notification. Name is set
	/// only for a known event description.
	/// </summary>
	internal class EventTypesForNotification : DataObject
	{
		private static readonly Dictionary<string, int> s_eventTypes = new Dictionary<string, int>();
		private int m_eventType;

		public EventTypesForNotification(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.EventTypesForNotification)
		{
			lock (s_eventTypes)
			{
				if (s_eventTypes.Count == 0)
					DataObjectsStore.InitializeEventNotificationEventTypes(s_eventTypes);
			}
		}

		public string EventDescription
		{
			get { return Name; }
			set
			{
				int id;
				if (value != null && s_eventTypes.TryGetValue(value, out id))
				{
					m_eventType = id;
					Name = value;
				}
			}
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.eventTypesForNotifications)
			{
				values[0] = Id;
				values[1] = m_eventType;
				values[2] = Name;
				return true;
			}
			return false;
		}
	}
}
