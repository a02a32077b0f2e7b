/*
 * Holds the lookup ids for one package event. The adapter consumes these items one per event, in
 * order; empty values are null and become DBNull in the row.
 */
using System;

namespace SelsaRen.Comply.Processor.Packages
{
    public class PackageDataReaderItemCache
    {
        public int? ServerNameId { get; set; }
        public int? ApplicationNameId { get; set; }
        public int? ClientHostNameId { get; set; }
        public int? LoginNameId { get; set; }
        public int? DatabaseNameId { get; set; }
        public int? SchemaNameId { get; set; }
        public int? ObjectNameId { get; set; }
        public long? TextDataId { get; set; }
        public int? SessionLoginNameId { get; set; }
        public int? LinkedServerNameId { get; set; }
        public int? TargetLoginNameId { get; set; }
        public int? TargetLoginSidId { get; set; }
        public int? TargetUserNameId { get; set; }
        public int? LoginSidId { get; set; }

        /// <summary>
        /// Must equal the Id of the AuditEvent at the same position, or the adapter throws
        /// ArgumentException.
        /// </summary>
        public Guid Id { get; set; }
    }
}
