/*
 * Holds the values of one SQL Server trace record, with one property per selected trace column.
 * Most properties are nullable, so a column with no value in a given record can stay null.
 */
using System;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;

namespace SelsaRen.Audit.Processor.Distributed.Trace
{
    public class TraceEvent
    {
        public string ApplicationName { get; set; }
        public int? ColumnPermissions { get; set; }
        public int? DatabaseId { get; set; }
        public string DatabaseName { get; set; }
        public int? Duration { get; set; }
        public int? Error { get; set; }
        public TraceEventId? EventClass { get; set; }
        /// <summary>
        /// EventSubClass and ObjectType are not nullable, so when unset they keep 0 and the enum's
        /// default member.
        /// </summary>
        public int EventSubClass { get; set; }
        public string HostName { get; set; }
        public string LoginName { get; set; }
        public int? ObjectId { get; set; }
        public string ObjectName { get; set; }
        public SqlObjectType ObjectType { get; set; }
        public string OwnerName { get; set; }
        public string ParentName { get; set; }
        public long? Permissions { get; set; }
        public string ServerName { get; set; }
        public string SessionLoginName { get; set; }
        public DateTimeOffset? StartTime { get; set; }
        public int? Success { get; set; }
        public string TextData { get; set; }
        public long? TransactionId { get; set; }
    }
}
