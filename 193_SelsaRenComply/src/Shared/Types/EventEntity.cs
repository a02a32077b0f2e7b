/*
 * Holds one captured audit event as a flat row of ids and values. Descriptive fields such as
 * server, login, application and object names are int ids into other tables rather than text.
 * GetProperties lists the event's columns with Id, PackageId and RowTime for persistence.
 * GetShortListProperties relabels several of those ids under name-style keys for display.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// One captured audit event in SelsaRen.Event. Most values are nullable ids rather than names.
    /// Only PackageId and Operation always carry a value. These are auto-properties, so nothing
    /// here marks IsDirty.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class EventEntity : BaseEntity<Guid>
    {
        #region Constants

        public new const string TABLE_NAME = "SelsaRen.Event";

        #endregion
        
        #region Properties

        /// <summary>
        /// Nullable, so null stays distinct from false and is passed through as null in the
        /// property list.
        /// </summary>
        public bool? Success { get; set; }
        public DateTimeOffset? StartTime { get; set; }
        /// <summary>
        /// Non-nullable, so an unset package id is Guid.Empty rather than null.
        /// </summary>
        public Guid PackageId { get; set; }
        public int? Error { get; set; }
        public int? ApplicationNameId { get; set; }
        public int? ClientHostNameId { get; set; }
        public int? DatabaseId { get; set; }
        public int? DatabaseNameId { get; set; }
        public int? Duration { get; set; }
        public int? LoginNameId { get; set; }
        public int? ObjectId { get; set; }
        public int? ObjectNameId { get; set; }
        public int? SchemaNameId { get; set; }
        public int? ServerNameId { get; set; }
        /// <summary>
        /// Free text of the event; it is the only value that appears unchanged in both the full
        /// list and the short list.
        /// </summary>
        public string TextData { get; set; }
        /// <summary>
        /// Non-nullable int with no enum attached here, so an event whose Operation is never
        /// assigned reports 0.
        /// </summary>
        public int Operation { get; set; }
        public string AccessedObjectsList { get; set; }
        /// <summary>
        /// Nullable long, the only 64-bit id on the event.
        /// </summary>
        public long? TransactionId { get; set; }
        #endregion

        #region BaseEntity overrides
        public override string TableName { get { return TABLE_NAME; } }

        /// <summary>
        /// Nullable properties with no value are still listed, carrying null, so the set of column
        /// names does not vary from one event to another.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>()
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
                new ComplyValue("Error", Error)
            };
        }

        /// <summary>
        /// The keys read as names, such as ApplicationName and LoginName, but the values are still
        /// the int ids (ObjectSchemaName carries SchemaNameId), so a consumer wanting text must
        /// resolve them itself.
        /// </summary>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>()
            {
                new ComplyValue("ApplicationName", ApplicationNameId),
                new ComplyValue("LoginName", LoginNameId),
                new ComplyValue("ObjectSchemaName", SchemaNameId),
                new ComplyValue("ObjectName", ObjectNameId),
                new ComplyValue("TextData", TextData)
            };
        }
        #endregion
    }
}
