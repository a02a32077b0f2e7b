namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;
    using SelsaRen.Comply.Shared.Event;
    using SelsaRen.Comply.Shared.Packages;

    /// <summary>
    /// Represents an important facts about the audit event which triggers the monitor to create
    /// a report. 
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(OperationType))]
    public class AuditEventData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEventData"/> class.
        /// </summary>
        /// <param name="auditEvent">The audit event from which to take data.</param>
        public AuditEventData(AuditEvent auditEvent)
        {
            // Every property set here becomes a "$Name$" template placeholder through
            // AuditEventMonitor, so renaming a property breaks templates that use the old name.
            AccessList = auditEvent.GetAccessListAsXml();
            ApplicationName = auditEvent.ApplicationName;
            ClientHostName = auditEvent.ClientHostName;
            ClientProcessId = auditEvent.ClientProcessId;
            DatabaseId = auditEvent.DatabaseId;
            DatabaseName = auditEvent.DatabaseName;
            Duration = auditEvent.Duration;
            // Stored as a number, so the placeholder gets the numeric value and not the enum name.
            EventClass = (int?)auditEvent.EventClass;
            EventSubClass = auditEvent.EventSubClass;
            // EventId and EventOrdinal have private setters; EventOrdinal is never set here and
            // keeps its default of 0.
            EventId = auditEvent.Id;
            LoginName = auditEvent.LoginName;
            ObjectId = auditEvent.ObjectId;
            ObjectName = auditEvent.ObjectName;
            Operation = auditEvent.Operation;
            SchemaName = auditEvent.SchemaName;
            ServerName = auditEvent.ServerName;
            StartTime = auditEvent.StartTime;
            Success = auditEvent.Success;

            // Text longer than 200 characters is cut to 200 so that reports and stored data stay
            // short; null text stays null.
            if (auditEvent.TextData != null)
            {
                TextData = auditEvent.TextData.Length <= 200
                         ? auditEvent.TextData
                         : auditEvent.TextData.Substring(0, 200);
            }
            TransactionId = auditEvent.TransactionId;
        }

        /// <summary>
        /// Gets the the list of principals, database users, or application roles that had a successful join against the object.
        /// </summary>
        [DataMember]
        public string AccessList { get; set; }

        /// <summary>
        /// Gets application name that generated the event. This applies only when make connections using ADO.NET or ODBC. 
        /// </summary>
        [DataMember]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets the name of the client computer that originated the request.
        /// </summary>
        [DataMember]
        public string ClientHostName { get; set; }

        /// <summary>
        /// Gets the ID assigned by the client computer to the process where the SQL statement was executed.
        /// </summary>
        [DataMember]
        public int? ClientProcessId { get; set; }

        /// <summary>
        /// Gets the ID of the database context in which the event occurred.
        /// </summary>
        [DataMember]
        public int? DatabaseId { get; set; }

        /// <summary>
        /// Gets the name of the database where the user is connected.
        /// </summary>
        [DataMember]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets the Duration (in milliseconds) of the event. This contains the sum of the CPU+reads+writes columns.
        /// </summary>
        [DataMember]
        public int? Duration { get; set; }

        /// <summary>
        /// Gets the end time of the event, if known.
        /// </summary>
        [DataMember]
        public DateTimeOffset? EndTime { get; set; }

        /// <summary>
        /// Gets the error code of the event that is assigned by SQL Server.
        /// </summary>
        [DataMember]
        public int? Error { get; set; }

        /// <summary>
        /// Gets the type of event class. 
        /// </summary>
        [DataMember]
        public int? EventClass { get; set; }

        /// <summary>
        /// Gets the ordinal number in a sequence of a specific event.
        /// </summary>
        [DataMember]
        public long EventOrdinal { get; private set; }

        /// <summary>
        /// Gets the type of SQL Server event that was fired.
        /// </summary>
        [DataMember]
        public int? EventSubClass { get; set; }

        /// <summary>
        /// Gets the event id. This is optional field that is provided if 'mark as ready'
        /// option is turned on.
        /// </summary>
        [DataMember]
        public Guid EventId { get; private set; }

        /// <summary>
        /// Gets MS SQL login name of the user who generated the event.
        /// </summary>
        [DataMember]
        public string LoginName { get; set; }

        /// <summary>
        /// Gets the system ID assigned to the object by the database.
        /// </summary>
        [DataMember]
        public int? ObjectId { get; set; }

        /// <summary>
        /// Gets the object name involved in the event.
        /// </summary>
        [DataMember]
        public string ObjectName { get; set; }

        /// <summary>
        /// Gets the schema object type of the event.
        /// </summary>
        [DataMember]
        public int? ObjectType { get; set; }

        /// <summary>
        /// Gets the auditable operation in which the event occured.
        /// </summary>
        [DataMember]
        public OperationType Operation { get; set; }

        /// <summary>
        /// Gets the schema name involved in the event.
        /// </summary>
        [DataMember]
        public string SchemaName { get; set; }

        /// <summary>
        /// Gets the NetBIOS name of the local computer on which the SQL Server instance is running that sent the audit event.
        /// </summary>
        [DataMember]
        public string ServerName { get; set; }

        /// <summary>
        /// Gets the time when event started.
        /// </summary>
        [DataMember]
        public DateTimeOffset? StartTime { get; set; }

        /// <summary>
        /// Gets the success or failure of the event. 
        /// </summary>
        [DataMember]
        public bool? Success { get; set; }

        /// <summary>
        /// Gets the first 200 chars of the textual representation of the Transact-SQL statement that was executed.
        /// </summary>
        [DataMember]
        public string TextData { get; set; }

        /// <summary>
        /// Gets the system-assigned ID of the transaction.
        /// </summary>
        [DataMember]
        public long? TransactionId { get; set; }
    }
}
