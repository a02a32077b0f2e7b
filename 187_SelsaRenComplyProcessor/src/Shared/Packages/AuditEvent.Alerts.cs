extern alias shared;

using SelsaRen.Comply.Shared.Event;
using SharedAuditEvent = shared::SelsaRen.Comply.Shared.Packages.AuditEvent;

namespace SelsaRen.Comply.Shared.Packages
{
    public partial class AuditEvent
    {
        /// <summary>
        /// The data alert monitors of Comply.Shared test its later AuditEvent: a trace event is
        /// handed to them as one.
        /// </summary>
        public static implicit operator SharedAuditEvent(AuditEvent auditEvent)
        {
            if (auditEvent == null)
            {
                return null;
            }
            return new SharedAuditEvent
            {
                Id = auditEvent.Id,
                ServerName = auditEvent.ServerName,
                EventClass = (TraceEventId?)auditEvent.EventClass,
                EventSubClass = auditEvent.EventSubClass,
                StartTime = auditEvent.StartTime,
                Duration = auditEvent.Duration,
                ApplicationName = auditEvent.ApplicationName,
                ClientHostName = auditEvent.ClientHostName,
                ClientProcessId = auditEvent.ClientProcessId,
                LoginName = auditEvent.LoginName,
                DatabaseName = auditEvent.DatabaseName,
                DatabaseId = auditEvent.DatabaseId,
                Success = auditEvent.Success,
                ObjectId = auditEvent.ObjectId,
                SchemaName = auditEvent.SchemaName,
                ObjectName = auditEvent.ObjectName,
                TransactionId = auditEvent.TransactionId,
                TextData = auditEvent.TextData,
                Error = auditEvent.Error,
                TraceObjectType = auditEvent.ObjectType,
                Operation = (OperationType)(auditEvent.Operation ?? 0)
            };
        }
    }
}
