using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Representation system event entity
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class SystemEventEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Name of table
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.SystemEvent";

        /// <summary>
        /// Gets or sets start time
        /// </summary>
        public DateTimeOffset StartTime { get; set; }

        /// <summary>
        /// Gets or sets event type ID
        /// </summary>
        public int EventTypeId { get; set; }

        /// <summary>
        /// Gets event type value
        /// </summary>
        public AuditEventType EventType 
        { 
            // The cast does not check the value, so an EventTypeId with no matching AuditEventType
            // member comes back as that raw number rather than failing.
            get { return (AuditEventType) EventTypeId; } 
        }

        /// <summary>
        /// Gets or sets server name
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets text data
        /// </summary>
        public string TextData { get; set; }

        /// <summary>
        /// Gets table name
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Gets properties in database format
        /// </summary>
        /// <returns>Properties values</returns>
        public override List<ComplyValue> GetProperties()
        {
            // These are plain auto-properties, so changing them never sets IsDirty. Unlike the
            // event table, Id is not among the saved columns here.
            List<ComplyValue> result = new List<ComplyValue>
            {
                new ComplyValue("RowTime", RowTime),
                new ComplyValue("ServerName", ServerName),
                new ComplyValue("StartTime", StartTime),
                new ComplyValue("EventTypeId", EventTypeId),
                new ComplyValue("TextData", TextData)
            };

            return result;
        }

        /// <summary>
        /// Gets definition for short list views
        /// </summary>
        /// <returns>List of short list properties</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            // Same columns as the saved set, minus RowTime.
            return new List<ComplyValue>
                {
                    new ComplyValue("ServerName", ServerName),
                    new ComplyValue("StartTime", StartTime),
                    new ComplyValue("EventTypeId", EventTypeId),
                    new ComplyValue("TextData", TextData)
                };
        }
    }
}
