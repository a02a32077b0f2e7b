using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// One row of SelsaRen.Event as this processor loads it (the columns of its bulk insert, in
    /// their order). Inside this assembly it stands in place of Comply.Shared's later EventEntity.
    /// </summary>
    [Serializable]
    public class EventEntity : BaseEntity<Guid>
    {
        public new const string TABLE_NAME = "SelsaRen.Event";

        public DateTimeOffset CreateTime { get; set; }
        public Guid PackageId { get; set; }
        public long PackageEventOrdinal { get; set; }
        public int EventType { get; set; }
        public int? ServerNameId { get; set; }
        public int? EventClass { get; set; }
        public int? EventSubClass { get; set; }
        public DateTimeOffset? StartTime { get; set; }
        public DateTimeOffset? EndTime { get; set; }
        public int? Duration { get; set; }
        public int? ApplicationNameId { get; set; }
        public int? ClientHostNameId { get; set; }
        public int? LoginNameId { get; set; }
        public int? LoginSidId { get; set; }
        public int? DatabaseNameId { get; set; }
        public int? DatabaseId { get; set; }
        public bool? Success { get; set; }
        public bool? IsSystem { get; set; }
        public int? ObjectType { get; set; }
        public int? ObjectId { get; set; }
        public int? SchemaNameId { get; set; }
        public int? ObjectNameId { get; set; }
        public long? TransactionId { get; set; }
        public string TextData { get; set; }
        public int? Operation { get; set; }
        public short? OperationCategory { get; set; }
        public string AccessedObjectsList { get; set; }
        public int? SessionLoginNameId { get; set; }
        public int? Error { get; set; }
        public int? LinkedServerNameId { get; set; }
        public int? TargetLoginNameId { get; set; }
        public int? TargetLoginSidId { get; set; }
        public int? TargetUserNameId { get; set; }
        public string ActorCustomData { get; set; }

        public override string TableName { get { return TABLE_NAME; } }

        /// <summary>
        /// The columns that the row hash covers: every column of the row but the hash itself.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>()
            {
                new ComplyValue("Id", Id),
                new ComplyValue("CreateTime", CreateTime),
                new ComplyValue("PackageId", PackageId),
                new ComplyValue("PackageEventOrdinal", PackageEventOrdinal),
                new ComplyValue("EventType", EventType),
                new ComplyValue("RowTime", RowTime),
                new ComplyValue("ServerNameId", ServerNameId),
                new ComplyValue("EventClass", EventClass),
                new ComplyValue("EventSubClass", EventSubClass),
                new ComplyValue("StartTime", StartTime),
                new ComplyValue("EndTime", EndTime),
                new ComplyValue("Duration", Duration),
                new ComplyValue("ApplicationNameId", ApplicationNameId),
                new ComplyValue("ClientHostNameId", ClientHostNameId),
                new ComplyValue("LoginNameId", LoginNameId),
                new ComplyValue("LoginSidId", LoginSidId),
                new ComplyValue("DatabaseNameId", DatabaseNameId),
                new ComplyValue("DatabaseId", DatabaseId),
                new ComplyValue("Success", Success),
                new ComplyValue("IsSystem", IsSystem),
                new ComplyValue("ObjectType", ObjectType),
                new ComplyValue("ObjectId", ObjectId),
                new ComplyValue("SchemaNameId", SchemaNameId),
                new ComplyValue("ObjectNameId", ObjectNameId),
                new ComplyValue("TransactionId", TransactionId),
                new ComplyValue("TextData", TextData),
                new ComplyValue("Operation", Operation),
                new ComplyValue("OperationCategory", OperationCategory),
                new ComplyValue("AccessedObjectsList", AccessedObjectsList),
                new ComplyValue("SessionLoginNameId", SessionLoginNameId),
                new ComplyValue("Error", Error),
                new ComplyValue("LinkedServerNameId", LinkedServerNameId),
                new ComplyValue("TargetLoginNameId", TargetLoginNameId),
                new ComplyValue("TargetLoginSidId", TargetLoginSidId),
                new ComplyValue("TargetUserNameId", TargetUserNameId),
                new ComplyValue("ActorCustomData", ActorCustomData)
            };
        }
    }
}
