using System;
using System.IO;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Packages
{
    /// <summary>
    /// One record of a package as this processor writes it: an event of the processor itself or
    /// one row of a SQL trace, with the trace columns it reads (event class and object type as
    /// the trace numbers them, the access list as XML, the operation as the parser's statement
    /// number). Inside this assembly it stands in place of Comply.Shared's later AuditEvent.
    /// </summary>
    public partial class AuditEvent
    {
        public AuditEvent()
        {
            Id = Guid.NewGuid();
            CreateTime = DateTimeOffset.Now;
        }

        public AuditEvent(AuditEventType type) : this()
        {
            Type = type;
        }

        /// <summary>
        /// Copy constructor; the copy gets its own Id.
        /// </summary>
        public AuditEvent(AuditEvent other) : this()
        {
            Type = other.Type;
            CreateTime = other.CreateTime;
            PackageId = other.PackageId;
            EventOrdinal = other.EventOrdinal;
            ServerName = other.ServerName;
            EventClass = other.EventClass;
            EventSubClass = other.EventSubClass;
            StartTime = other.StartTime;
            EndTime = other.EndTime;
            Duration = other.Duration;
            ApplicationName = other.ApplicationName;
            ClientHostName = other.ClientHostName;
            ClientProcessId = other.ClientProcessId;
            LoginName = other.LoginName;
            LoginSid = other.LoginSid;
            Spid = other.Spid;
            DatabaseName = other.DatabaseName;
            DatabaseId = other.DatabaseId;
            Success = other.Success;
            IsSystem = other.IsSystem;
            ObjectType = other.ObjectType;
            ObjectId = other.ObjectId;
            SchemaName = other.SchemaName;
            ObjectName = other.ObjectName;
            TransactionId = other.TransactionId;
            TextData = other.TextData;
            BinaryData = other.BinaryData;
            AccessList = other.AccessList;
            Operation = other.Operation;
            OperationCategory = other.OperationCategory;
            SessionLoginName = other.SessionLoginName;
            Error = other.Error;
            LinkedServerName = other.LinkedServerName;
            TargetLoginName = other.TargetLoginName;
            TargetLoginSid = other.TargetLoginSid;
            TargetUserName = other.TargetUserName;
            Offset = other.Offset;
            ActorCustomData = other.ActorCustomData;
        }

        public Guid Id { get; set; }
        public AuditEventType Type { get; set; }
        public DateTimeOffset CreateTime { get; set; }
        public Guid PackageId { get; set; }
        public long EventOrdinal { get; set; }
        public string ServerName { get; set; }
        public int? EventClass { get; set; }
        public int? EventSubClass { get; set; }
        public DateTimeOffset? StartTime { get; set; }
        public DateTimeOffset? EndTime { get; set; }
        public int? Duration { get; set; }
        public string ApplicationName { get; set; }
        public string ClientHostName { get; set; }
        public int? ClientProcessId { get; set; }
        public string LoginName { get; set; }
        public byte[] LoginSid { get; set; }
        public int? Spid { get; set; }
        public string DatabaseName { get; set; }
        public int? DatabaseId { get; set; }
        public bool? Success { get; set; }
        public bool? IsSystem { get; set; }
        public int? ObjectType { get; set; }
        public int? ObjectId { get; set; }
        public string SchemaName { get; set; }
        public string ObjectName { get; set; }
        public long? TransactionId { get; set; }
        public string TextData { get; set; }
        public byte[] BinaryData { get; set; }
        public string AccessList { get; set; }
        public int? Operation { get; set; }
        public SqlOperationCategory OperationCategory { get; set; }
        public string SessionLoginName { get; set; }
        public int? Error { get; set; }
        public string LinkedServerName { get; set; }
        public string TargetLoginName { get; set; }
        public byte[] TargetLoginSid { get; set; }
        public string TargetUserName { get; set; }
        public int? Offset { get; set; }
        public string ActorCustomData { get; set; }

        /// <summary>
        /// Writes the event as a package record: the package id and the event's ordinal in the
        /// package first, then every field in a fixed order that Unpack reads back.
        /// </summary>
        public void Pack(BinaryWriter writer, Guid packageId, long eventOrdinal)
        {
            PackageId = packageId;
            EventOrdinal = eventOrdinal;

            writer.Write(packageId);
            writer.Write(eventOrdinal);
            writer.Write(Id);
            writer.Write(Type);
            writer.Write(CreateTime);
            writer.WriteNullableString(ServerName);
            writer.Write(EventClass);
            writer.Write(EventSubClass);
            writer.Write(StartTime);
            writer.Write(EndTime);
            writer.Write(Duration);
            writer.WriteNullableString(ApplicationName);
            writer.WriteNullableString(ClientHostName);
            writer.Write(ClientProcessId);
            writer.WriteNullableString(LoginName);
            writer.WriteVariableBytes(LoginSid);
            writer.Write(Spid);
            writer.WriteNullableString(DatabaseName);
            writer.Write(DatabaseId);
            writer.Write(Success);
            writer.Write(IsSystem);
            writer.Write(ObjectType);
            writer.Write(ObjectId);
            writer.WriteNullableString(SchemaName);
            writer.WriteNullableString(ObjectName);
            writer.Write(TransactionId);
            writer.WriteNullableString(TextData);
            writer.WriteVariableBytes(BinaryData);
            writer.WriteNullableString(AccessList);
            writer.Write(Operation);
            writer.Write(OperationCategory);
            writer.WriteNullableString(SessionLoginName);
            writer.Write(Error);
            writer.WriteNullableString(LinkedServerName);
            writer.WriteNullableString(TargetLoginName);
            writer.WriteVariableBytes(TargetLoginSid);
            writer.WriteNullableString(TargetUserName);
            writer.Write(Offset);
            writer.WriteNullableString(ActorCustomData);
        }

        /// <summary>
        /// Reads a record that Pack wrote, in the layout of the given package version.
        /// </summary>
        public static AuditEvent Unpack(BinaryReader reader, ComplyVersion version)
        {
            CodeContract.ArgumentNotNull(reader, "reader");
            if (version != ComplyVersion.V4)
            {
                throw new NotSupportedException(version.ToString());
            }

            var auditEvent = new AuditEvent();
            auditEvent.PackageId = reader.ReadGuid();
            auditEvent.EventOrdinal = reader.ReadInt64();
            auditEvent.Id = reader.ReadGuid();
            auditEvent.Type = reader.ReadAuditEventType();
            auditEvent.CreateTime = reader.ReadDateTimeOffset();
            auditEvent.ServerName = reader.ReadNullableString();
            auditEvent.EventClass = reader.ReadNullableInt32();
            auditEvent.EventSubClass = reader.ReadNullableInt32();
            auditEvent.StartTime = reader.ReadNullableDateTimeOffset();
            auditEvent.EndTime = reader.ReadNullableDateTimeOffset();
            auditEvent.Duration = reader.ReadNullableInt32();
            auditEvent.ApplicationName = reader.ReadNullableString();
            auditEvent.ClientHostName = reader.ReadNullableString();
            auditEvent.ClientProcessId = reader.ReadNullableInt32();
            auditEvent.LoginName = reader.ReadNullableString();
            auditEvent.LoginSid = reader.ReadVariableBytes();
            auditEvent.Spid = reader.ReadNullableInt32();
            auditEvent.DatabaseName = reader.ReadNullableString();
            auditEvent.DatabaseId = reader.ReadNullableInt32();
            auditEvent.Success = reader.ReadNullableBoolean();
            auditEvent.IsSystem = reader.ReadNullableBoolean();
            auditEvent.ObjectType = reader.ReadNullableInt32();
            auditEvent.ObjectId = reader.ReadNullableInt32();
            auditEvent.SchemaName = reader.ReadNullableString();
            auditEvent.ObjectName = reader.ReadNullableString();
            auditEvent.TransactionId = reader.ReadNullableInt64();
            auditEvent.TextData = reader.ReadNullableString();
            auditEvent.BinaryData = reader.ReadVariableBytes();
            auditEvent.AccessList = reader.ReadNullableString();
            auditEvent.Operation = reader.ReadNullableInt32();
            auditEvent.OperationCategory = (SqlOperationCategory)reader.ReadOperationCategory();
            auditEvent.SessionLoginName = reader.ReadNullableString();
            auditEvent.Error = reader.ReadNullableInt32();
            auditEvent.LinkedServerName = reader.ReadNullableString();
            auditEvent.TargetLoginName = reader.ReadNullableString();
            auditEvent.TargetLoginSid = reader.ReadVariableBytes();
            auditEvent.TargetUserName = reader.ReadNullableString();
            auditEvent.Offset = reader.ReadNullableInt32();
            auditEvent.ActorCustomData = reader.ReadNullableString();
            return auditEvent;
        }
    }
}
