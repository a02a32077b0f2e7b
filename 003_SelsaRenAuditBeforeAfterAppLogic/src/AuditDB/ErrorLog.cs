/*
 * Entity for one ErrorLog row. ErrorRecordId is an identity key in column 0, followed by the
 * action (at most 250 characters), the details and the time. ReadErrorBatch returns these rows
 * sorted by ErrorRecordId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB
{
    [Table("ErrorLog")]
    public class ErrorLog
    {
        [Column(Order = 1)]
        [StringLength(250)]
        public string ErrorAction { get; set; }

        [Column(Order = 2)]
        public string ErrorDetails { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 0)]
        public int ErrorRecordId { get; set; }

        [Column(Order = 3)]
        public DateTime ErrorTime { get; set; }
    }
}
