/*
 * Holds the common fields of one audited database operation and moves them between instances and
 * binary streams. Most values sit in private backing fields behind virtual properties, and CopyTo,
 * Pack and Unpack work on those fields directly. Pack and Unpack must read and write the fields in
 * exactly the same order. The copy constructor hands the work to CopyTo on the source. FullName
 * and AccessedObjectsListFormatted build text from the fields, and LookupIds is a lazily created
 * side cache that neither copying nor packing carries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Packages
{
    /// <summary>
    /// Represents an audit event.
    /// </summary>
    [Serializable]
    public class AuditEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEvent"/> class.
        /// </summary>
        public AuditEvent()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEvent"/> class.
        /// </summary>
        /// <param name="auditEvent">The source audit event.</param>
        public AuditEvent(AuditEvent auditEvent)
        {
            // Copies the source's fields into this new instance; CopyTo decides what is and is not
            // carried.
            auditEvent.CopyTo(this);
        }

        /// <summary>
        /// Gets a formatted list of accessed objects.
        /// </summary>
        public string AccessedObjectsListFormatted
        {
            get
            {
                // A null or empty list yields an empty string; otherwise the full names are joined
                // with comma and space, for example "dbo.A, dbo.B".
                if (this.AccessListTyped == null || !this.AccessListTyped.Any())
                    return string.Empty;
                return string.Join(", ", AccessListTyped.Select(p => p.FullName).ToArray());
            }
        }

        /// <summary>
        /// Gets the list of all accessed databases and objects during this event.
        /// </summary>
        public virtual List<SqlObjectName> AccessListTyped { get; set; }

        /// <summary>
        /// CopyTo, Pack and Unpack use this and the other m_ fields directly, so an override of the
        /// matching virtual property does not change what is copied or serialized.
        /// </summary>
        private string m_applicationName;
        public virtual string ApplicationName { get { return m_applicationName; } set { m_applicationName = value; } }

        private string m_clientHostName;
        /// <summary>
        /// Get/Set client host name
        /// </summary>
        public virtual string ClientHostName { get { return m_clientHostName; } set { m_clientHostName = value; } }

        private int? m_clientProcessId;
        public virtual int? ClientProcessId { get { return m_clientProcessId; } set { m_clientProcessId = value; } }

        private int? m_databaseId;
        public virtual int? DatabaseId { get { return m_databaseId; } set { m_databaseId = value; } }

        private string m_databaseName;


        public virtual string DatabaseName { get { return m_databaseName; } set { m_databaseName = value; } }

        private int? m_duration;


        public virtual int? Duration { get { return m_duration; } set { m_duration = value; } }

        /// <summary>
        /// Event error
        /// </summary>
        public int? Error { get; set; }


        /// <summary>
        /// Full name of the object including schema and database, also list for selects
        /// </summary>
        public virtual string FullName
        {
            get
            {
                // For Select, only the first access-list entry is used: a first entry with schema
                // "dbo" and name "Orders" gives "dbo.Orders", and an empty list gives "". Other
                // operations join SchemaName with the virtual ObjectName, which a subclass may
                // redirect.
                if (Operation == OperationType.Select)
                {
                    var i = AccessListTyped.FirstOrDefault();
                    if (i != null)
                        return string.Format("{0}.{1}", i.Schema, i.Name);
                    else
                        return string.Empty;
                }
                else
                    return string.Format("{0}.{1}", SchemaName, ObjectName);
            }
        }

        private Guid m_id;
        /// <summary>
        /// Get/Set Id
        /// </summary>
        public virtual Guid Id { get { return m_id; } set { m_id = value; } }

        private string m_loginName;


        public virtual string LoginName { get { return m_loginName; } set { m_loginName = value; } }

        /// <summary>
        /// Holds lookup cache ids
        /// </summary>
        public LookupCache LookupIds
        {
            get
            {
                // The cache is created on first read, so the property never returns null; CopyTo
                // does not copy it and Pack does not write it.
                if (m_lookupIds == null)
                    m_lookupIds = new LookupCache();
                return m_lookupIds;
            }
        }

        private int? m_objectId;
        public virtual int? ObjectId { get { return m_objectId; } set { m_objectId = value; } }

        private string m_objectName;
        public virtual string ObjectName { get { return m_objectName; } set { m_objectName = value; } }

        /// <summary>
        /// Get/Set object type
        /// </summary>
        public virtual SqlObjectType ObjectType { get; set; }

        /// <summary>
        /// This is the abstracted operation (used for things shared between all event classes, i.e. sql server trace and change tracking)
        /// </summary>
        public OperationType Operation { get; set; }

        /// <summary>
        /// For transactions, all other events in that transaction that are not the BEGIN TRANSACTION, COMMIT TRANSACTION or ROLLBACK TRANSACTION events
        /// </summary>
        public IEnumerable<TraceEventId> OtherTraceEventsInCurrentTransaction { get; set; }

        private string m_objectSchemaName;
        public virtual string SchemaName { get { return m_objectSchemaName; } set { m_objectSchemaName = value; } }

        private string m_serverName;


        public virtual string ServerName { get { return m_serverName; } set { m_serverName = value; } }

        private DateTimeOffset? m_startTime;
        public virtual DateTimeOffset? StartTime { get { return m_startTime; } set { m_startTime = value; } }

        private bool? m_success;
        public virtual bool? Success { get { return m_success; } set { m_success = value; } }

        private string m_textData;


        public virtual string TextData { get { return m_textData; } set { m_textData = value; } }

        /// <summary>
        /// The type of base trace event that was used to generate this operation
        /// </summary>
        public int? TraceObjectType
        {
            get;
            set;
        }

        private long? m_transactionId;


        public virtual long? TransactionId { get { return m_transactionId; } set { m_transactionId = value; } }

        /// <summary>
        /// End time has no public property; only Unpack and CopyTo set it, and Pack writes it.
        /// </summary>
        private DateTimeOffset? m_endTime;

        public static AuditEvent Unpack(BinaryReader reader)
        {
            CodeContract.ArgumentNotNull(reader, "reader");
            // This always yields a base AuditEvent, whatever type was packed. Error, ObjectType,
            // LookupIds and OtherTraceEventsInCurrentTransaction are not in the stream and stay at
            // their defaults.
            AuditEvent auditEvent = new AuditEvent();
            // The field order here mirrors Pack exactly; adding or reordering a field in one
            // method without the other shifts every later read.
            auditEvent.m_id = reader.ReadGuid();
            auditEvent.m_serverName = reader.ReadNullableString();
            auditEvent.m_startTime = reader.ReadNullableDateTimeOffset();
            auditEvent.m_endTime = reader.ReadNullableDateTimeOffset();
            auditEvent.m_duration = reader.ReadNullableInt32();
            auditEvent.m_applicationName = reader.ReadNullableString();
            auditEvent.m_clientHostName = reader.ReadNullableString();
            auditEvent.m_clientProcessId = reader.ReadNullableInt32();
            auditEvent.m_loginName = reader.ReadNullableString();
            auditEvent.m_databaseName = reader.ReadNullableString();
            auditEvent.m_databaseId = reader.ReadNullableInt32();
            auditEvent.m_success = reader.ReadNullableBoolean();
            auditEvent.m_objectId = reader.ReadNullableInt32();
            auditEvent.TraceObjectType = reader.ReadNullableInt32();
            auditEvent.m_objectSchemaName = reader.ReadNullableString();
            auditEvent.m_objectName = reader.ReadNullableString();
            auditEvent.m_transactionId = reader.ReadNullableInt64();
            auditEvent.m_textData = reader.ReadNullableString();
            // Operation travels as its Int32 value, matching the cast in Pack.
            auditEvent.Operation = (OperationType)reader.ReadInt32();

            // read access list accross
            auditEvent.AccessListTyped = new List<SqlObjectName>();
            // The count comes before the pairs, and a count of 0 gives an empty list, so a null
            // list packed by Pack comes back empty rather than null.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // Only schema and name are stored, so every restored object has
                // SqlObjectType.None.
                auditEvent.AccessListTyped.Add(new SqlObjectName(reader.ReadNullableString(), reader.ReadNullableString(), SqlObjectType.None));
            }

            return auditEvent;
        }

        public void CopyTo(AuditEvent other)
        {
            // Error, ObjectType, LookupIds and OtherTraceEventsInCurrentTransaction are not copied
            // and keep the target's values.
            other.m_id = m_id;
            other.m_serverName = m_serverName;
            other.m_startTime = m_startTime;
            other.m_endTime = m_endTime;
            other.m_duration = m_duration;
            other.m_applicationName = m_applicationName;
            other.m_clientHostName = m_clientHostName;
            other.m_clientProcessId = m_clientProcessId;
            other.m_loginName = m_loginName;
            other.m_databaseName = m_databaseName;
            other.m_databaseId = m_databaseId;
            other.m_success = m_success;
            other.m_objectId = m_objectId;
            other.m_objectSchemaName = m_objectSchemaName;
            other.m_objectName = m_objectName;
            other.m_transactionId = m_transactionId;
            other.m_textData = m_textData;
            other.Operation = Operation;
            other.TraceObjectType = TraceObjectType;
            // list in Access list is always an object
            if (AccessListTyped != null)
            {
                // The target gets its own list holding the same entries, so adding to or removing
                // from one list does not affect the other. When the source list is null, the
                // target's list is left as it was.
                other.AccessListTyped = new List<SqlObjectName>(AccessListTyped);
            }
        }

        public void Pack(BinaryWriter writer)
        {
            // Writes the same fields in the same order that Unpack reads them.
            writer.Write(m_id);
            writer.WriteNullableString(m_serverName);
            writer.Write(m_startTime);
            writer.Write(m_endTime);
            writer.Write(m_duration);
            writer.WriteNullableString(m_applicationName);
            writer.WriteNullableString(m_clientHostName);
            writer.Write(m_clientProcessId);
            writer.WriteNullableString(m_loginName);
            writer.WriteNullableString(m_databaseName);
            writer.Write(m_databaseId);
            writer.Write(m_success);
            writer.Write(m_objectId);
            writer.Write(TraceObjectType);
            writer.WriteNullableString(m_objectSchemaName);
            writer.WriteNullableString(m_objectName);
            writer.Write(m_transactionId);
            writer.WriteNullableString(m_textData);
            writer.Write((int)Operation);

            // write access list in
            writer.Write(AccessListTyped == null ? 0 : AccessListTyped.Count);
            if (AccessListTyped != null)
            {
                foreach (var i in AccessListTyped)
                {
                    // Only Schema and Name are written per object; the object type is dropped, and
                    // Unpack restores it as None.
                    writer.WriteNullableString(i.Schema);
                    writer.WriteNullableString(i.Name);
                }
            }
        }

        private LookupCache m_lookupIds;
        /// <summary>
        /// Lookup cache 
        /// </summary>
        public class LookupCache
        {
            /// <summary>
            /// These ids are held only for callers; nothing in AuditEvent sets or reads them.
            /// </summary>
            public int? ApplicationNameId { get; set; }
            public int? ClientHostNameId { get; set; }
            public int? LoginNameId { get; set; }
            public int? ServerNameId { get; set; }
            public int? DatabaseNameId { get; set; }
            public int? ObjectNameId { get; set; }
            public int? SchemaNameId { get; set; }
            public int? ColumnNameId { get; set; }

            /// <summary>
            /// Gets or sets identifiers of all the access list objects for this event.
            /// </summary>
            public List<Tuple<int?, int?>> AccessListIds { get; set; }
        }
    }
}
