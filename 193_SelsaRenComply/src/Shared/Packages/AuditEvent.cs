/*
 * Holds one audited database event as nullable fields and moves it between three forms: a copy
 * onto another instance, a binary record, and an XML list of accessed objects. Pack and Unpack
 * must write and read the fields in exactly the same order, because the record carries no field
 * names. CopyTo and Pack work on the backing fields directly. Neither of them carries Error,
 * ObjectType, the lookup cache or the other trace events, and Pack also leaves out the event class
 * and subclass. The typed access list feeds FullName for selects, a comma-joined display string
 * and the XML built by GetAccessListAsXml.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Packages
{
    public partial class AuditEvent
    {
        /// <summary>
        /// Backing fields for the properties below; CopyTo, Pack and Unpack read and assign these
        /// directly rather than going through the setters.
        /// </summary>
        private Guid m_id;
        private string m_serverName;
        /// <summary>
        /// Copied by CopyTo but not written by Pack, so an unpacked event has EventClass and
        /// EventSubClass null.
        /// </summary>
        private TraceEventId? m_eventClass;
        private int? m_eventSubClass;
        private DateTimeOffset? m_startTime;
        /// <summary>
        /// m_endTime is touched here only by CopyTo, Pack and Unpack, so it survives both copies
        /// and archive round trips.
        /// </summary>
        private DateTimeOffset? m_endTime;
        private int? m_duration;
        private string m_applicationName;
        private string m_clientHostName;
        private int? m_clientProcessId;
        private string m_loginName;
        private string m_databaseName;
        private int? m_databaseId;
        private bool? m_success;
        private int? m_objectId;
        private string m_objectSchemaName;
        private string m_objectName;
        private long? m_transactionId;
        private string m_textData;
        /// <summary>
        /// Created lazily by LookupIds; CopyTo and Pack skip it, so a copied or unpacked event
        /// starts with its own empty cache.
        /// </summary>
        private LookupCache m_lookupIds;

        /// <summary>
        /// Error is neither copied by CopyTo nor archived by Pack.
        /// </summary>
        public int? Error { get; set; }

        /// <summary>
        /// Needed to differentiate RPC:Completed event from SQL batch
        /// </summary>
        public int? TraceObjectType { get; set; }

        /// <summary>
        /// Calculated entity based on event class - CRUD + Other
        /// </summary>
        public OperationType Operation { get; set; }

        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string ServerName
        {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        public TraceEventId? EventClass
        {
            get { return m_eventClass; }
            set { m_eventClass = value; }
        }

        public int? EventSubClass
        {
            get { return m_eventSubClass; }
            set { m_eventSubClass = value; }
        }

        public DateTimeOffset? StartTime
        {
            get { return m_startTime; }
            set { m_startTime = value; }
        }

        public int? Duration
        {
            get { return m_duration; }
            set { m_duration = value; }
        }

        public string ApplicationName
        {
            get { return m_applicationName; }
            set { m_applicationName = value; }
        }

        public string ClientHostName
        {
            get { return m_clientHostName; }
            set { m_clientHostName = value; }
        }

        public int? ClientProcessId
        {
            get { return m_clientProcessId; }
            set { m_clientProcessId = value; }
        }

        public string LoginName
        {
            get { return m_loginName; }
            set { m_loginName = value; }
        }

        public string DatabaseName
        {
            get { return m_databaseName; }
            set { m_databaseName = value; }
        }

        public int? DatabaseId
        {
            get { return m_databaseId; }
            set { m_databaseId = value; }
        }

        public bool? Success
        {
            get { return m_success; }
            set { m_success = value; }
        }

        public int? ObjectId
        {
            get { return m_objectId; }
            set { m_objectId = value; }
        }

        /// <summary>
        /// For select operation, object accessed should be returned from AccessList property
        /// </summary>
        public string FullName
        {
            get
            {
                // For a select the name comes from the first access-list entry rather than the
                // schema and object fields; e.g. entries (dbo, Orders) then (sales, Items) give
                // "dbo.Orders".
                if (Operation == OperationType.Select)
                {
                    var a = AccessListTyped.FirstOrDefault();

                    if (a != null)
                    {
                        return String.Format("{0}.{1}", a.Schema, a.Name);
                    }

                    // A select with no accessed objects yields an empty string, not ".".
                    return String.Empty;
                }

                // String.Format renders null as empty, so a null schema with ObjectName "T" gives
                // ".T".
                return String.Format("{0}.{1}", SchemaName, ObjectName);
            }
        }
        
        public string SchemaName
        {
            get { return m_objectSchemaName; }
            set { m_objectSchemaName = value; }
        }

        public virtual string ObjectName
        {
            get { return m_objectName; }
            set { m_objectName = value; }
        }

        public long? TransactionId
        {
            get { return m_transactionId; }
            set { m_transactionId = value; }
        }

        public string TextData
        {
            get { return m_textData; }
            set { m_textData = value; }
        }

        public List<SqlObjectName> AccessListTyped { get; set; }
        /// <summary>
        /// ObjectType is not copied by CopyTo or archived by Pack.
        /// </summary>
        public virtual SqlObjectType ObjectType { get; set; }

        /// <summary>
        /// Returns access list as XML for use in SelsaRen Audit
        /// NOTE! Do not change this property because SelsaRen Audit depends on it in its code, please refer to it before changing
        /// </summary>
        public Object AccessList
        {
            get
            {
                // The result is a string, or null when the access list is null or empty, returned
                // as object.
                return GetAccessListAsXml();
            }
        }

        public string AccessedObjectsListFormatted
        {
            get
            {
                // Joins each entry's FullName with ", "; an empty list gives an empty string.
                return String.Join(", ", AccessListTyped.Select(p => p.FullName).ToArray());
            }
        }

        // Used to cache ids from lookup tables during insertion into AuditRepository
        // Used for performance improvement
        // NOTE! Do not change this property because SelsaRen Audit depends on it in its code, please refer to it before changing
        public LookupCache LookupIds
        {
            get
            {
                // The first read creates the cache and later reads return the same instance; with
                // no setter, the cache is filled only through its own properties.
                if (m_lookupIds == null)
                {
                    m_lookupIds = new LookupCache();
                }
                return m_lookupIds;
            }
        }

        /// <summary>
        /// Not copied by CopyTo or archived by Pack.
        /// </summary>
        public IEnumerable<TraceEventId> OtherTraceEventsInCurrentTransaction { get; set; }

        public AuditEvent()
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public AuditEvent(AuditEvent auditEvent)
        {
            // Delegates to CopyTo; on a fresh instance AccessListTyped stays null when the
            // source's list is null.
            auditEvent.CopyTo(this);
        }

        /// <summary>
        /// Copy the content of this instance to another
        /// </summary>
        public void CopyTo(AuditEvent other)
        {
            // Assigns the target's private fields directly, which C# allows between instances of
            // the same class.
            other.m_id = m_id;
            other.m_serverName = m_serverName;
            other.m_eventClass = m_eventClass;
            other.m_eventSubClass = m_eventSubClass;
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
            // A new list is built so adding or removing entries on one event does not change the
            // other; when the source list is null, the target keeps whatever list it already had.
            if (AccessListTyped != null)
            {
                other.AccessListTyped = new List<SqlObjectName>(AccessListTyped);
            }
        }

        /// <summary>
        /// Writes this AuditEvent object to a BinaryWriter. This is the
        /// primary means by which AuditEvents are archived.
        /// </summary>
        public void Pack(BinaryWriter writer)
        {
            // The field order here is the record format. Unpack reads the same fields in the same
            // sequence, so any change must be made in both methods, and records written in the old
            // order would then be read wrongly.
            writer.Write(Id);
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
            // TraceObjectType sits between ObjectId and the schema name; Unpack reads it at the
            // same position.
            writer.Write(TraceObjectType);
            writer.WriteNullableString(m_objectSchemaName);
            writer.WriteNullableString(m_objectName);
            writer.Write(m_transactionId);
            writer.WriteNullableString(m_textData);
            // Operation is stored as its Int32 value and cast back to the enum in Unpack.
            writer.Write((Int32) Operation);
            // A null list is written as count 0, so after a round trip it comes back as an empty
            // list rather than null.
            writer.Write(AccessListTyped == null ? 0 : AccessListTyped.Count);
            if (AccessListTyped != null)
            {
                foreach (var accessedObject in AccessListTyped)
                {
                    // Each entry contributes only its schema and name; its object type is not
                    // stored.
                    writer.WriteNullableString(accessedObject.Schema);    
                    writer.WriteNullableString(accessedObject.Name);    
                }
            }
        }

        /// <summary>
        /// Reads an AuditEvent object from a BinaryReader. This is the
        /// primary means by which AuditEvents are unarchived.
        /// </summary>
        public static AuditEvent Unpack(BinaryReader reader)
        {
            // Checks the reader before anything is read.
            CodeContract.ArgumentNotNull(reader, "reader");
            var auditEvent = new AuditEvent();

            // The reads mirror Pack one for one; a mismatch in order or type would shift every
            // later field.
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
            auditEvent.Operation = (OperationType)reader.ReadInt32();
            // Always non-null after unpacking, and empty when the count read is 0.
            auditEvent.AccessListTyped = new List<SqlObjectName>();
            Int32 accessListCount = reader.ReadInt32();
            for (int i = 0; i < accessListCount; i++)
            {
                // Schema is read before name because C# evaluates arguments left to right,
                // matching the order Pack wrote them; the object type is fixed to None.
                auditEvent.AccessListTyped.Add(
                    new SqlObjectName(reader.ReadNullableString(), reader.ReadNullableString(), SqlObjectType.None));
            }
            return auditEvent;
        }

        public string GetAccessListAsXml()
        {
            // With nothing to describe, the result is null rather than an empty Objects element.
            if (AccessListTyped == null || AccessListTyped.Count == 0) { return null; }

            const string Root = "Objects";
            const string AccessedObject = "Object";
            const string SchemaName = "Schema";
            const string Name = "Name";

            // Builds the XML in memory, then reads it back as a string.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (XmlTextWriter writer = new XmlTextWriter(memoryStream, Encoding.Unicode))
                {
                    // WriteStartDocument is never called, so the output has no XML declaration,
                    // only the Objects root.
                    writer.WriteStartElement(Root);
                   
                    foreach (SqlObjectName objectInAccessList in AccessListTyped)
                    {
                        writer.WriteStartElement(AccessedObject);
                        // The Schema element is omitted when the schema is null or empty; e.g.
                        // (dbo, Orders) and (null, Temp) give
                        // <Objects><Object><Schema>dbo</Schema><Name>Orders</Name></Object><Object><Name>Temp</Name></Object></Objects>.
                        if (!String.IsNullOrEmpty(objectInAccessList.Schema)) { writer.WriteStartElement(SchemaName); writer.WriteValue(objectInAccessList.Schema); writer.WriteEndElement(); };
                        writer.WriteStartElement(Name); writer.WriteValue(objectInAccessList.Name); writer.WriteEndElement();
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    // Flush pushes buffered output into the memory stream before it is read;
                    // without it the read could miss data.
                    writer.Flush();
                    // Rewinds so ReadToEnd starts at the beginning instead of returning an empty
                    // string from the end position.
                    memoryStream.Position = 0;

                    using (var reader = new StreamReader(memoryStream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Holds nullable ids for looked-up values, the event Id and pairs of nullable ids for the
        /// access list; every member is set by callers, as nothing in this class assigns them.
        /// </summary>
        public class LookupCache
        {
            public int? ServerNameId { get; set; }
            public int? ApplicationNameId { get; set; }
            public int? ClientHostNameId { get; set; }
            public int? LoginNameId { get; set; }
            public int? DatabaseNameId { get; set; }
            public int? SchemaNameId { get; set; }
            public int? ObjectNameId { get; set; }
            public int? ColumnNameId { get; set; }
            public long? TextDataId { get; set; }
            public Guid Id { get; set; }
            public List<Tuple<int?, int?>> AccessListIds { get; set; }
        }

    }
}
