using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types
{
    /// <summary>
    /// Holds a single audited event
    /// </summary>
    [Serializable]
    public class EventEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Table name returned by TableName for this record.
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.Event";

        /// <summary>
        /// For SELECT events: the objects that have been accessed.
        /// </summary>
        public string AccessedObjectsList { get; set; }


        /// <summary>
        /// The name of the program, or application, that invoked the audit event, or transaction, as defined by the client.
        /// </summary>
        public Nullable<int> ApplicationNameId { get; set; }

        /// <summary>
        /// The name of the computer, or client workstation, from which the connection to the server was made; i.e. the host name of the SQL Server client.
        /// </summary>
        public Nullable<int> ClientHostNameId { get; set; }

        /// <summary>
        /// ID of database, on the server, against which the event was executed.
        /// </summary>
        public Nullable<int> DatabaseId { get; set; }

        /// <summary>
        /// Name of database, on the server, against which the event was executed.
        /// </summary>
        public Nullable<int> DatabaseNameId { get; set; }

        /// <summary>
        /// Duration (in microseconds) from StartTime, recorded when the TextData event transpired.
        /// </summary>
        public Nullable<int> Duration { get; set; }

        /// <summary>
        /// The native error code, if any, associated with the event.
        /// </summary>
        public Nullable<int> Error { get; set; }

        /// <summary>
        /// Name of the user, as recorded by the client.
        /// </summary>
        public Nullable<int> LoginNameId { get; set; }

        /// <summary>
        /// The ID of a defined object, in the database, on which event applies.
        /// </summary>
        public Nullable<int> ObjectId { get; set; }

        /// <summary>
        /// The name of the object, if any, against which the event was executed.
        /// </summary>
        public Nullable<int> ObjectNameId { get; set; }

        /// <summary>
        /// The type of operation as defined by Comply.
        /// </summary>
        public int Operation { get; set; }

        /// <summary>
        /// Links the event to the PackageEntity that carried it; it is part of the integrity
        /// property list.
        /// </summary>
        public Guid PackageId { get; set; }

        /// <summary>
        /// The name of the owner of the object, if any, on which the event applies.
        /// </summary>
        public Nullable<int> SchemaNameId { get; set; }

        /// <summary>
        /// The name of the server on which the event was executed.
        /// </summary>
        public Nullable<int> ServerNameId { get; set; }

        /// <summary>
        /// The time at which the event began.
        /// </summary>
        public Nullable<DateTimeOffset> StartTime { get; set; }

        /// <summary>
        /// Success (1) or failure (0) returned with the event.
        /// </summary>
        public Nullable<bool> Success { get; set; }

        /// <summary>
        /// Overrides the base getter, which throws NotImplementedException, so every stored entity
        /// must supply its own table name.
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Text of the SQL Statement.
        /// </summary>
        public string TextData { get; set; }

        /// <summary>
        /// The ID of the transaction in which the event occurred.
        /// </summary>
        public Nullable<long> TransactionId { get; set; }

        /// <summary>
        /// Lists the fields used for integrity checks. Names and order form the record's field
        /// list, so renaming or reordering an entry changes what is checked for rows already
        /// stored.
        /// </summary>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetProperties()
        {
            // RowTime comes from the base class and is listed together with the event fields.
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("Id", Id),
                new Security.ComplyValue("PackageId", PackageId),
                new Security.ComplyValue("RowTime", RowTime),
                new Security.ComplyValue("ServerNameId", ServerNameId),
                new Security.ComplyValue("StartTime", StartTime),
                new Security.ComplyValue("Duration", Duration),
                new Security.ComplyValue("ApplicationNameId", ApplicationNameId),
                new Security.ComplyValue("ClientHostNameId", ClientHostNameId),
                new Security.ComplyValue("LoginNameId", LoginNameId),
                new Security.ComplyValue("DatabaseNameId", DatabaseNameId),
                new Security.ComplyValue("DatabaseId", DatabaseId),
                new Security.ComplyValue("Success", Success),
                new Security.ComplyValue("ObjectId", ObjectID),
                new Security.ComplyValue("SchemaNameId", SchemaNameId),
                new Security.ComplyValue("ObjectNameId", ObjectNameId),
                new Security.ComplyValue("TransactionId", TransactionId),
                new Security.ComplyValue("TextData", TextData),
                new Security.ComplyValue("Operation", Operation),
                new Security.ComplyValue("AccessedObjectsList", AccessedObjectsList),
                new Security.ComplyValue("Error", Error),
            };
            return properties;
        }

        /// <summary>
        /// Short list of the fields shown to users. Lookup fields are labelled by name (for example
        /// "LoginName") but carry the numeric id, not the text.
        /// </summary>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetShortListProperties()
        {
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ApplicationName", ApplicationNameId),
                new Security.ComplyValue("LoginName", LoginNameId),
                new Security.ComplyValue("ObjectSchemaName", SchemaNameId),
                new Security.ComplyValue("ObjectName", ObjectNameId),
                new Security.ComplyValue("TextData", TextData)
            };
            return properties;
        }
    }
}
