/*
 * Maps the audit database for Entity Framework. AuditConfig rows name a database, schema, table,
 * column and change type to audit, and AuditDB is the context exposing sets for those rows, error
 * logs, log records and trigger tracking. Column Order attributes put each key at position 0 and
 * fix the order of the other columns. OnModelCreating adds nothing, so the attributes and
 * conventions alone define the model.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB
{
    [Table("AuditConfig")]
    public class AuditConfig
    {
        [Column(Order = 5)]
        [StringLength(30)]
        public string ChangeType { get; set; }

        [Column(Order = 4)]
        [StringLength(250)]        
        public string ColumnName { get; set; }   

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 0)]
        public int ConfigId { get; set; }

        [Column(Order = 1)]
        [StringLength(250)]
        public string DBName { get; set; }

        [Column(Order = 2)]
        [StringLength(250)]
        public string Schema { get; set; }        

        [Column(Order = 3)]
        [StringLength(250)]
        public string TableName { get; set; }

        /// <summary>
        /// Compares the five descriptive fields with ordinal string equality and ignores ConfigId,
        /// so a stored row can match an unsaved one. Two nulls match, but null against an empty
        /// string does not.
        /// </summary>
        internal bool Matches(AuditConfig ac)
        {
            return this.DBName == ac.DBName &&
                   this.Schema == ac.Schema &&
                   this.TableName == ac.TableName &&
                   this.ColumnName == ac.ColumnName &&
                   this.ChangeType == ac.ChangeType;                   
        }
    }

    public class AuditDB : DbContext
    {
        public AuditDB(string connectionString)
            : base(connectionString)
        {
        }

        public virtual DbSet<AuditConfig> AuditConfigs { get; set; }
        public virtual DbSet<ErrorLog> ErrorLogs { get; set; }
        public virtual DbSet<LogRecord> LogRecords { get; set; }
        public virtual DbSet<TriggerChangeTracking> TriggerChangeTracking { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }
    }

}
