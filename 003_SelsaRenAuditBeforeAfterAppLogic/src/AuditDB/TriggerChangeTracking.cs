/*
 * Entity for one tracked trigger. TriggerId is the identity key, followed by the trigger name (at
 * most 250 characters), database, schema and last-changed time. AuditDBRepo reads and writes these
 * rows only through stored procedures that take the name, schema and database as separate values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB
{
    [Table("TriggerChangeTracking")]
    public class TriggerChangeTracking
    {
        [Column(Order = 2)]
        public string DatabaseName { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 0)]
        public int TriggerId { get; set; }

        [Column(Order = 4)]
        public DateTime TriggerLastChanged { get; set; }

        [Column(Order = 1)]
        [StringLength(250)]
        public string TriggerName { get; set; }

        [Column(Order = 3)]
        public string TriggerSchema { get; set; }
    }
}
