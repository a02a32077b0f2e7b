/*
 * Entity for one LogRecord row: a long identity key first, then the contents and a timestamp.
 * ReadLogRecordBatch returns these rows ordered by LogRecordId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB
{
    [Table("LogRecord")]
    public class LogRecord
    {
        [Column(Order = 1)]
        public string LogContents { get; set; }

        [Column(Order = 2)]
        public DateTime LogDateTime { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 0)]
        public long LogRecordId { get; set; }
    }
}
