/*
 * Carries one audit event (type, text and start time) and converts it to and from a compact binary
 * form.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Event
{
    [DataContract]
    public class SystemEventData
    {
        [DataMember]
        public AuditEventType EventType { get; set; }
        
        [DataMember]
        public string TextData { get; set; }
        
        [DataMember]
        public DateTimeOffset StartTime { get; set; }

        public SystemEventData()
        {
            StartTime = DateTimeOffset.Now;
        }

        /// <summary>
        /// The field order is the wire format: int event type, start time, then nullable text.
        /// Unpack must read them in exactly this order.
        /// </summary>
        public void Pack(BinaryWriter writer)
        {
            writer.Write((int)EventType);
            writer.Write(StartTime);       
            writer.WriteNullableString(TextData);
        }
        
        public static SystemEventData Unpack(BinaryReader reader)
        {
            // The current time set by the constructor is overwritten by the stored StartTime.
            SystemEventData eventData = new SystemEventData();

            eventData.EventType = (AuditEventType)reader.ReadInt32();
            eventData.StartTime = reader.ReadDateTimeOffset();
            eventData.TextData = reader.ReadNullableString();
            return eventData;
        }


    }
}
