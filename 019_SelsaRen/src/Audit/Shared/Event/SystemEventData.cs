/*
 * Timestamped audit system event with a binary form. Pack writes the type as an Int32, then the
 * start time, then a nullable text, and Unpack must read the same three fields in that order.
 */
using System;
using System.IO;

namespace SelsaRen.Audit.Shared.Event
{
	public class SystemEventData
	{
		public SystemEventData()
		{
			// Defaults to the creation time; Unpack overwrites it with the stored value.
			StartTime = DateTimeOffset.Now;
		}

		public AuditEventType EventType { get; set; }
		public DateTimeOffset StartTime { get; set; }
		public string TextData { get; set; }


		public static SystemEventData Unpack(BinaryReader reader)
		{
			return new SystemEventData()
			{
				EventType = (AuditEventType)reader.ReadInt32(),
				StartTime = reader.ReadDateTimeOffset(),
				TextData = reader.ReadNullableString()
			};
		}

		public void Pack(BinaryWriter writer)
		{
			writer.Write((Int32) EventType);
			writer.Write(StartTime);
			writer.WriteNullableString(TextData);
		}
	}
}
