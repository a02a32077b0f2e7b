/*
 * Represents one server-level event row: when it started, which server reported it, a numeric
 * event type and free text. The type is stored as EventTypeId and read back as AuditEventType
 * through a cast. The full property list adds RowTime to the four values in the short list.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Audit event captured from a server, stored in SelsaRen.SystemEvent. Its properties are plain
    /// auto-properties, so unlike most entities here, setting them never marks IsDirty.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class SystemEventEntity : BaseEntity<Guid>
    {
        #region Constants

        public const string TABLE_NAME = "SelsaRen.SystemEvent";

		#endregion

		#region Properties

        /// <summary>
        /// DateTimeOffset keeps the offset the time was recorded in, which a plain DateTime would
        /// not.
        /// </summary>
        public DateTimeOffset StartTime { get; set; }
        public int EventTypeId { get; set; }
	    /// <summary>
	    /// A direct cast, so any int converts, including one that matches no named AuditEventType
	    /// member. There is no setter, so assign EventTypeId to change it.
	    /// </summary>
	    public AuditEventType EventType { get { return (AuditEventType)EventTypeId; } }
        public string ServerName { get; set; }
        public string TextData { get; set; }

		#endregion

        #region BaseEntity overrides
        public override string TableName { get { return TABLE_NAME; } }
        /// <summary>
        /// Persists EventTypeId, not EventType, so the stored column holds the number.
        /// </summary>
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>()
            {
                new Security.ComplyValue("RowTime", RowTime),
                new Security.ComplyValue("ServerName", ServerName),
                new Security.ComplyValue("StartTime", StartTime),
                new Security.ComplyValue("EventTypeId", EventTypeId),
                new Security.ComplyValue("TextData", TextData)
            };
        }

        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>()
            {
                new Security.ComplyValue("ServerName", ServerName),
                new Security.ComplyValue("StartTime", StartTime),
                new Security.ComplyValue("EventTypeId", EventTypeId),
                new Security.ComplyValue("TextData", TextData)
            };
        }
		#endregion
    }
}
