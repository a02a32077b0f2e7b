/*
 * Holds one audited database operation and moves it in and out of a binary stream. Unpack builds
 * an event by reading fields in a fixed order, and Pack writes the same fields in the same order.
 * The two must be changed together, or a stream written by one is misread by the other. CopyTo
 * moves that same field set between instances and backs the copy constructor. The list of accessed
 * objects feeds both the formatted list text and, for Select operations, FullName.
 */
using SelsaRen.Audit.Shared.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SelsaRen.Audit.Shared.Packages
{
    [Serializable]
    public class AuditEvent
    {
        #region Fields

        private string m_applicationName;
        private string m_clientHostName;
        private int? m_clientProcessId;
        private int? m_databaseId;
        private string m_databaseName;
        private int? m_duration;
        /// <summary>
        /// Has no public property: only Unpack sets it, Pack writes it and CopyTo carries it.
        /// </summary>
        private DateTimeOffset? m_endTime;
        private Guid m_id;
        private string m_loginName;
        /// <summary>
        /// Stays null until LookupIds is first read.
        /// </summary>
        private LookupCache m_lookupIds;
        private int? m_objectId;
        private string m_objectName;
        private string m_objectSchemaName;
        private string m_serverName;
        private DateTimeOffset? m_startTime;
        private bool? m_success;
        private string m_textData;
        private long? m_transactionId;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the FullName of each accessed object, joined with ", ". Two entries whose
        /// FullName values are X and Y give "X, Y". A null or empty list gives an empty string
        /// rather than null.
        /// </summary>
        public string AccessedObjectsListFormatted 
        {
            get
            {
                if (AccessListTyped == null || !AccessListTyped.Any())
                    return string.Empty;

                return string.Join(", ", AccessListTyped.Select(p => p.FullName).ToArray());
            }
        }
        /// <summary>
        /// Can be null on an event made with the default constructor. Unpack always sets it to a
        /// list, possibly empty, and Pack writes null as a count of zero.
        /// </summary>
        public virtual List<SqlObjectName> AccessListTyped { get; set; }
        public virtual string ApplicationName
        {
            get
            {
                return m_applicationName;
            }
            set
            {
                m_applicationName = value;
            }
        }
        public virtual string ClientHostName
        {
            get
            {
                return m_clientHostName;
            }
            set
            {
                m_clientHostName = value;
            }
        }
        public virtual int? ClientProcessId
        {
            get
            {
                return m_clientProcessId;
            }
            set
            {
                m_clientProcessId = value;
            }
        }
        public virtual int? DatabaseId
        {
            get
            {
                return m_databaseId;
            }
            set
            {
                m_databaseId = value;
            }
        }
        public virtual string DatabaseName
        {
            get
            {
                return m_databaseName;
            }
            set
            {
                m_databaseName = value;
            }
        }
        public virtual int? Duration
        {
            get
            {
                return m_duration;
            }
            set
            {
                m_duration = value;
            }
        }
        /// <summary>
        /// Pack, Unpack and CopyTo do not carry this value, so a streamed or copied event comes
        /// back with it null.
        /// </summary>
        public int? Error { get; set; }
        /// <summary>
        /// Returns the full name of the object from Schema.Object format.
        /// </summary>
        public virtual string FullName
        {
            get
            {
                // For Select, the name comes from the first accessed object, not from SchemaName
                // and ObjectName. An entry with Schema "dbo" and Name "Orders" gives "dbo.Orders",
                // and an empty list gives an empty string.
                if (Operation == OperationType.Select)
                {
                    var firstObject = AccessListTyped.FirstOrDefault();
                    return firstObject != null
                        ? $"{firstObject.Schema}.{firstObject.Name}"
                        : string.Empty;
                }

                // Null parts interpolate as empty text, so an event with no schema or object name
                // yields ".".
                return $"{SchemaName}.{ObjectName}";
            }
        }
        public virtual Guid Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }
        public virtual string LoginName
        {
            get
            {
                return m_loginName;
            }
            set
            {
                m_loginName = value;
            }
        }
        public LookupCache LookupIds
        {
            get
            {
                // Created on first read and then reused, so every caller shares one cache per
                // event. There is no setter, and Pack, Unpack and CopyTo never touch it.
                return m_lookupIds ?? (m_lookupIds = new LookupCache());
            }
        }
        public virtual int? ObjectId
        {
            get
            {
                return m_objectId;
            }
            set
            {
                m_objectId = value;
            }
        }
        public virtual string ObjectName
        {
            get
            {
                return m_objectName;
            }
            set
            {
                m_objectName = value;
            }
        }
        /// <summary>
        /// Pack, Unpack and CopyTo do not carry this value, so a copy or an unpacked event keeps
        /// the type's default.
        /// </summary>
        public virtual SqlObjectType ObjectType { get; set; }
        public OperationType Operation { get; set; }
        public virtual string SchemaName
        {
            get
            {
                return m_objectSchemaName;
            }
            set
            {
                m_objectSchemaName = value;
            }
        }
        public virtual string ServerName
        {
            get
            {
                return m_serverName;
            }
            set
            {
                m_serverName = value;
            }
        }
        public virtual DateTimeOffset? StartTime
        {
            get
            {
                return m_startTime;
            }
            set
            {
                m_startTime = value;
            }
        }
        public virtual bool? Success
        {
            get
            {
                return m_success;
            }
            set
            {
                m_success = value;
            }
        }
        public virtual string TextData
        {
            get
            {
                return m_textData;
            }
            set
            {
                m_textData = value;
            }
        }
        public int? TraceObjectType { get; set; }
        public virtual long? TransactionId
        {
            get
            {
                return m_transactionId;
            }
            set
            {
                m_transactionId = value;
            }
        }

        #endregion

        #region Constructors

        public AuditEvent()
        {
        }

        /// <summary>
        /// Fills the new event from the given one through CopyTo. A null argument throws a
        /// NullReferenceException.
        /// </summary>
        public AuditEvent(AuditEvent auditEvent)
        {
            // The new instance has no access list yet, so it stays null when the source's list is
            // null.
            auditEvent.CopyTo(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unpacks an audit event package.
        /// </summary>
        /// <param name="reader">Binary reader.</param>
        /// <returns>Audit event package.</returns>
        public static AuditEvent Unpack(BinaryReader reader)
        {
            // Rejects a null reader before any field is read.
            CodeContract.ArgumentNotNull(reader, "reader");

            AuditEvent auditEvent = new AuditEvent();
            // Each read below must match Pack's write at the same position. Reordering or
            // inserting one field shifts every later value.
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
            // Read as a plain Int32 because Pack writes the enum's integer value with no nullable
            // marker.
            auditEvent.Operation = (OperationType)reader.ReadInt32();
            // Always a list, even for zero entries, so an event packed with a null list unpacks
            // with an empty one.
            auditEvent.AccessListTyped = new List<SqlObjectName>();
            // A zero or negative count skips the loop and leaves the list empty.
            var accessListStringCount = reader.ReadInt32();
            for (var ii = 0; ii < accessListStringCount; ii++)
            {
                // Each entry is read as a schema then a name, the same order Pack writes them. The
                // object type is not in the stream, so every entry is rebuilt with
                // SqlObjectType.None.
                auditEvent.AccessListTyped.Add(new SqlObjectName(reader.ReadNullableString(), reader.ReadNullableString(), SqlObjectType.None));
            }

            return auditEvent;
        }

        /// <summary>
        /// Copy audit event data to other audit event.
        /// </summary>
        /// <param name="other">Other audit event.</param>
        public void CopyTo(AuditEvent other)
        {
            // Writes the private fields directly, so the setters of derived classes overriding the
            // virtual properties are bypassed.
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
            // Gives the target its own list, so adding or removing entries on one event leaves the
            // other unchanged. When the source list is null, the target keeps whatever list it
            // had.
            if (AccessListTyped != null)
                other.AccessListTyped = new List<SqlObjectName>(AccessListTyped);
        }

        /// <summary>
        /// Packs an audit event into a package.
        /// </summary>
        /// <param name="writer">Binary writer.</param>
        public void Pack(BinaryWriter writer)
        {
            // Write order defines the stream layout that Unpack reads back. Here the nullable
            // values go through Write overloads, and strings go through WriteNullableString.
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
            // Written as an int so Unpack can cast it straight back to OperationType.
            writer.Write((int)Operation);
            // The count always comes before the entries, so Unpack knows how many schema and name
            // pairs follow. A null list is written as zero with no entries.
            writer.Write(AccessListTyped == null ? 0 : AccessListTyped.Count);
            if (AccessListTyped != null)
            {
                foreach (var item in AccessListTyped)
                {
                    // Only the schema and name of each object are stored, and its ObjectType is
                    // dropped.
                    writer.WriteNullableString(item.Schema);
                    writer.WriteNullableString(item.Name);
                }
            }
        }

        #endregion

        #region Helper classes

        /// <summary>
        /// Holds nullable integer ids kept beside the event. No code here fills or reads it, and
        /// none of its values are streamed or copied.
        /// </summary>
        public class LookupCache
        {
            public List<Tuple<int?, int?>> AccessListIds { get; set; }
            public int? ApplicationNameId { get; set; }
            public int? ClientHostNameId { get; set; }
            public int? ColumnNameId { get; set; }
            public int? DatabaseNameId { get; set; }
            public int? LoginNameId { get; set; }
            public int? ObjectNameId { get; set; }
            public int? SchemaNameId { get; set; }
            public int? ServerNameId { get; set; }
        }

        #endregion
    }
}
