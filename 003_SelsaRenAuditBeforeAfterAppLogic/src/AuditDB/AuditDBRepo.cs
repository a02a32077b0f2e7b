/*
 * Wraps an AuditDB context and runs stored procedures through it for audit configs, trigger change
 * tracking, and the batched reading and cleaning of error and log records. Connect must be called
 * first, because every method uses m_AuditDB, which starts null. Dispose releases the context, and
 * a later Connect creates a new one. Most calls first issue OPEN SYMMETRIC KEY BeforeAfterKey with
 * the BeforeAfterEncryption password, so the key is open in the same session when the procedure
 * runs. The trigger methods keep one connection by opening an explicit transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB
{
    public class AuditDBRepo : IDisposable
    {
        /// <summary>
        /// Number of rows ReadLogRecordBatch asks for, written straight into the SQL text.
        /// </summary>
        private const Int32 LOG_BATCH_SIZE = 20;
        private AuditDB m_AuditDB = null;
        /// <summary>
        /// Public and mutable: a new value changes how many rows the next ReadErrorBatch requests.
        /// </summary>
        public Int32 ERROR_BATCH_SIZE = 50;

        public AuditDBRepo(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        public String ConnectionString
        {
            get;
            private set;
        }

        /// <summary>
        /// Null fields go to the procedure as empty strings, so they are never NULL. The
        /// key-opening statement and the exec share one command text and therefore one session.
        /// </summary>
        public void AddAuditConfig(AuditConfig modified)
        {
            SqlParameter paramDBName = new SqlParameter("DBName", SqlDbType.NVarChar, 250);
            SqlParameter paramSchema = new SqlParameter("Schema", SqlDbType.NVarChar, 250);
            SqlParameter paramTableName = new SqlParameter("TableName", SqlDbType.NVarChar, 250);
            SqlParameter paramColumnName = new SqlParameter("ColumnName", SqlDbType.NVarChar, 250);
            SqlParameter paramChangeType = new SqlParameter("ChangeType", SqlDbType.NVarChar, 30);
            paramDBName.Value = modified.DBName ?? String.Empty;
            paramSchema.Value = modified.Schema ?? String.Empty;
            paramTableName.Value = modified.TableName ?? String.Empty;
            paramColumnName.Value = modified.ColumnName ?? String.Empty;
            paramChangeType.Value = modified.ChangeType ?? String.Empty;

            m_AuditDB.Database.ExecuteSqlCommand(
                    String.Format("OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{0}'; exec InsertAuditConfig  @DBName, @Schema, @TableName, @ColumnName, @ChangeType",
                        BeforeAfterEncryption.INITIALISE_STRING),
                    paramDBName, paramSchema, paramTableName, paramColumnName, paramChangeType);
        }

        /// <summary>
        /// Opening the key and running the procedure are separate commands. The transaction keeps
        /// them on one open connection so the key is still open for the second command. Any failure
        /// rolls back and rethrows.
        /// </summary>
        public void AddTriggerChangeTracking(TriggerChangeTracking modified)
        {
            SqlParameter paramDatabaseName = new SqlParameter("DatabaseName", SqlDbType.NVarChar, 250);
            SqlParameter paramTriggerSchema = new SqlParameter("TriggerSchema", SqlDbType.NVarChar, 250);
            SqlParameter paramTriggerName = new SqlParameter("TriggerName", SqlDbType.NVarChar, 250);
            SqlParameter paramTriggerLastChanged = new SqlParameter("TriggerLastChanged", SqlDbType.DateTime);
            paramDatabaseName.Value = modified.DatabaseName;
            paramTriggerSchema.Value = modified.TriggerSchema;
            paramTriggerName.Value = modified.TriggerName;
            paramTriggerLastChanged.Value = modified.TriggerLastChanged;
            using (var dbContextTransaction = m_AuditDB.Database.BeginTransaction())
            {
                try
                {
                    m_AuditDB.Database.ExecuteSqlCommand(String.Format("OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{0}'", BeforeAfterEncryption.INITIALISE_STRING));
                    // The exec binds by position in the order DatabaseName, TriggerName,
                    // TriggerSchema, TriggerLastChanged. The order of the parameter array passed
                    // in does not affect this.
                    m_AuditDB.Database.ExecuteSqlCommand(
                        "exec AddTriggerChangeTracking @DatabaseName, @TriggerName, @TriggerSchema, @TriggerLastChanged",
                        paramDatabaseName, paramTriggerName, paramTriggerSchema, paramTriggerLastChanged);
                    dbContextTransaction.Commit();
                }

                catch
                {
                    dbContextTransaction.Rollback();
                    throw;
                }
            }

        }

        /// <summary>
        /// Hands maxDelId to CleanErrorLogBatch as an Int parameter. No key is opened for this
        /// call.
        /// </summary>
        public void CleanErrorBatch(long maxDelId)
        {
            SqlParameter paramMaxErrorLogId = new SqlParameter("MaxErrorLogId", SqlDbType.Int);
            paramMaxErrorLogId.Value = maxDelId;

            m_AuditDB.Database.ExecuteSqlCommand(
                @"exec CleanErrorLogBatch @MaxErrorLogId",
                paramMaxErrorLogId);
        }

        /// <summary>
        /// Same pattern as CleanErrorBatch, here for CleanLogRecordBatch. No key is opened.
        /// </summary>
        public void CleanLogRecordBatch(long maxDelId)
        {
            SqlParameter paramMaxLogRecordId = new SqlParameter("MaxLogRecordId", SqlDbType.Int);
            paramMaxLogRecordId.Value = maxDelId;

            m_AuditDB.Database.ExecuteSqlCommand(
                @"exec CleanLogRecordBatch @MaxLogRecordId",
                paramMaxLogRecordId);
        }

        /// <summary>
        /// Replaces m_AuditDB with a fresh context built from ConnectionString.
        /// </summary>
        public void Connect()
        {
            this.m_AuditDB = new AuditDB(this.ConnectionString);
        }

        public void DeleteAuditConfig(AuditConfig toDelete)
        {
            SqlParameter paramConfigId = new SqlParameter("ConfigId", SqlDbType.Int);
            paramConfigId.Value = toDelete.ConfigId;

            m_AuditDB.Database.ExecuteSqlCommand(
                    @"exec DeleteAuditConfig @ConfigId",
                    paramConfigId);
        }

        /// <summary>
        /// Nulling the field makes a second Dispose do nothing. Connect can then build a new
        /// context.
        /// </summary>
        public void Dispose()
        {
            if (this.m_AuditDB != null)
            {
                this.m_AuditDB.Dispose();
                this.m_AuditDB = null;
            }
        }

        /// <summary>
        /// The key-opening statement and ListAuditConfig run as one batch. ToList runs the query at
        /// once, while the session is current.
        /// </summary>
        public List<AuditConfig> GetAuditConfigs()
        {
            return m_AuditDB.Database
                     .SqlQuery<AuditConfig>(String.Format(
                        "OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{0}'; exec ListAuditConfig", BeforeAfterEncryption.INITIALISE_STRING)).ToList();
        }

        /// <summary>
        /// Opens the key and queries inside one transaction so both use the same connection. ToList
        /// finishes reading before the finally runs. The finally commits whether the query
        /// succeeded or threw.
        /// </summary>
        public List<TriggerChangeTracking> GetTriggers(String databaseName)
        {
            SqlParameter param = new SqlParameter("DatabaseName", SqlDbType.NVarChar, 250);
            param.Value = databaseName;
            using (var dbContextTransaction = m_AuditDB.Database.BeginTransaction())
            {
                try
                {
                    m_AuditDB.Database.ExecuteSqlCommand(String.Format("OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{0}'", BeforeAfterEncryption.INITIALISE_STRING));
                    return m_AuditDB.Database
                        .SqlQuery<TriggerChangeTracking>(
                            "exec ListTriggerChangeTracking @DatabaseName",
                            param)
                            .ToList();
                }

                finally
                {
                    dbContextTransaction.Commit();
                }
            }

        }

        /// <summary>
        /// The batch size is formatted into the SQL text. For example, 50 gives "exec
        /// ListErrorLogBatch 50". The rows are then sorted in memory by ascending ErrorRecordId.
        /// </summary>
        public List<ErrorLog> ReadErrorBatch()
        {
            SqlParameter paramBatchSize = new SqlParameter("BatchSize", SqlDbType.Int);
            paramBatchSize.Value = ERROR_BATCH_SIZE;

            return m_AuditDB.Database
                    .SqlQuery<ErrorLog>(String.Format(
                       "OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{0}'; exec ListErrorLogBatch {1}", BeforeAfterEncryption.INITIALISE_STRING, ERROR_BATCH_SIZE))
                            .OrderBy(o => o.ErrorRecordId)
                            .ToList();
        }

        /// <summary>
        /// Same as ReadErrorBatch with LOG_BATCH_SIZE. With 20 the text ends "exec
        /// ListLogRecordBatch 20", and the rows come back sorted by ascending LogRecordId.
        /// </summary>
        public List<LogRecord> ReadLogRecordBatch()
        {
            SqlParameter paramBatchSize = new SqlParameter("BatchSize", SqlDbType.Int);
            paramBatchSize.Value = LOG_BATCH_SIZE;

            return m_AuditDB.Database
                    .SqlQuery<LogRecord>(String.Format(
                        "OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{0}'; exec ListLogRecordBatch {1}", BeforeAfterEncryption.INITIALISE_STRING, LOG_BATCH_SIZE))                        
                            .OrderBy(o => o.LogRecordId)
                            .ToList();
        }

        /// <summary>
        /// Uses the same key-then-procedure transaction as AddTriggerChangeTracking. The procedure
        /// receives DatabaseName, TriggerName and TriggerSchema by position, and any failure rolls
        /// back and rethrows.
        /// </summary>
        public void RemoveTriggerChangeTracking(String triggerName, string triggerSchema, String databaseName)
        {
            SqlParameter paramDatabaseName = new SqlParameter("DatabaseName", SqlDbType.NVarChar, 250);
            SqlParameter paramTriggerSchema = new SqlParameter("TriggerSchema", SqlDbType.NVarChar, 250);
            SqlParameter paramTriggerName = new SqlParameter("TriggerName", SqlDbType.NVarChar, 250);
            paramDatabaseName.Value = databaseName;
            paramTriggerSchema.Value = triggerSchema;
            paramTriggerName.Value = triggerName;
            using (var dbContextTransaction = m_AuditDB.Database.BeginTransaction())
            {
                try
                {
                    m_AuditDB.Database.ExecuteSqlCommand(String.Format("OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{0}'", BeforeAfterEncryption.INITIALISE_STRING));
                    m_AuditDB.Database.ExecuteSqlCommand(
                       "exec RemoveTriggerChangeTracking @DatabaseName, @TriggerName, @TriggerSchema",
                       paramDatabaseName, paramTriggerName, paramTriggerSchema);
                    dbContextTransaction.Commit();
                }

                catch
                {
                    dbContextTransaction.Rollback();
                    throw;
                }
            }
        }
    }
}
