/*
 * Holds one audit event's type, text and start time and writes or reads it in binary. Unpack must
 * read fields in the order Pack writes them: the event type as Int32, the start time, then the
 * nullable text.
 */
using System;
using System.IO;

namespace SelsaRen.Comply.Shared.Event
{
    public class SystemEventData
    {
        public AuditEventType EventType { get; set; }
        public string TextData { get; set; }
        public DateTimeOffset StartTime { get; set; }

        public SystemEventData()
        {
            // Unpack replaces this default with the stored time.
            StartTime = DateTimeOffset.Now;
        }

        public void Pack(BinaryWriter writer)
        {
            writer.Write((Int32)EventType);
            writer.Write(StartTime);
            writer.WriteNullableString(TextData);
        }

        public static SystemEventData Unpack(BinaryReader reader)
        {
            return new SystemEventData
            {
                EventType = (AuditEventType)reader.ReadInt32(),
                StartTime = reader.ReadDateTimeOffset(),
                TextData = reader.ReadNullableString(),
            };
        }
    }
}
