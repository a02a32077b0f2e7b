using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Representation event entity
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class EventEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Name of table
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.Event";

        /// <summary>
        /// Gets or sets if event is successful
        /// </summary>
        public bool? Success { get; set; }

        /// <summary>
        /// Gets or sets start time
        /// </summary>
        public DateTimeOffset? StartTime { get; set; }

        /// <summary>
        /// Gets or sets package id
        /// </summary>
        public Guid PackageId { get; set; }

        /// <summary>
        /// Gets or sets error
        /// </summary>
        public int? Error { get; set; }

        /// <summary>
        /// Gets or sets application name id
        /// </summary>
        public int? ApplicationNameId { get; set; }

        /// <summary>
        /// Gets or sets client host name id
        /// </summary>
        public int? ClientHostNameId { get; set; }

        /// <summary>
        /// Gets or sets database id
        /// </summary>
        public int? DatabaseId { get; set; }

        /// <summary>
        /// Gets or sets database name id
        /// </summary>
        public int? DatabaseNameId { get; set; }

        /// <summary>
        /// Gets or sets duration
        /// </summary>
        public int? Duration { get; set; } // int

        /// <summary>
        /// Gets or sets login name id
        /// </summary>
        public int? LoginNameId { get; set; }

        /// <summary>
        /// Gets or sets object id
        /// </summary>
        public int? ObjectId { get; set; } // int

        /// <summary>
        /// Gets or sets object name id
        /// </summary>
        public int? ObjectNameId { get; set; }

        /// <summary>
        /// Gets or sets schema name id
        /// </summary>
        public int? SchemaNameId { get; set; }

        /// <summary>
        /// Gets or sets server name id
        /// </summary>
        public int? ServerNameId { get; set; }

        /// <summary>
        /// Gets or sets text data
        /// </summary>
        public string TextData { get; set; }

        /// <summary>
        /// Gets or sets operation
        /// </summary>
        public int Operation { get; set; }

        /// <summary>
        /// Gets or sets accessed objects list
        /// </summary>
        public string AccessedObjectsList { get; set; }

        /// <summary>
        /// Gets or sets transaction id
        /// </summary>
        public long? TransactionId { get; set; }

        /// <summary>
        /// Gets table name
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Gets properties in database format
        /// </summary>
        /// <returns>Properties values</returns>
        public override List<ComplyValue> GetProperties()
        {
            // All members are auto-properties, so there is no IsDirty tracking here. Nullable
            // members are passed as they are, so a null means no value for that column, not zero.
            // The list starts with Id and PackageId and must end with Error.
            List<ComplyValue> result = new List<ComplyValue>
            {
                new ComplyValue("Id", Id),
                new ComplyValue("PackageId", PackageId),
                new ComplyValue("RowTime", RowTime),
                new ComplyValue("ServerNameId", ServerNameId),
                new ComplyValue("StartTime", StartTime),
                new ComplyValue("Duration", Duration),
                new ComplyValue("ApplicationNameId", ApplicationNameId),
                new ComplyValue("ClientHostNameId", ClientHostNameId),
                new ComplyValue("LoginNameId", LoginNameId),
                new ComplyValue("DatabaseNameId", DatabaseNameId),
                new ComplyValue("DatabaseId", DatabaseId),
                new ComplyValue("Success", Success),
                new ComplyValue("ObjectId", ObjectID),
                new ComplyValue("SchemaNameId", SchemaNameId),
                new ComplyValue("ObjectNameId", ObjectNameId),
                new ComplyValue("TransactionId", TransactionId),
                new ComplyValue("TextData", TextData),
                new ComplyValue("Operation", Operation),
                new ComplyValue("AccessedObjectsList", AccessedObjectsList),
                new ComplyValue("Error", Error), // keep always on last position
            };

            return result;
        }

        /// <summary>
        /// Gets definition for short list views
        /// </summary>
        /// <returns>List of short list properties</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            // Keys here are display names, not table columns. ApplicationName, LoginName,
            // ObjectSchemaName and ObjectName carry the matching lookup ids, not the names.
            // Matching these against GetProperties needs each key mapped to its *Id column.
            return new List<ComplyValue>
                {
                    new ComplyValue("ApplicationName", ApplicationNameId),
                    new ComplyValue("LoginName", LoginNameId),
                    new ComplyValue("ObjectSchemaName", SchemaNameId),
                    new ComplyValue("ObjectName", ObjectNameId),
                    new ComplyValue("TextData", TextData)
                };
        }
    }
}
