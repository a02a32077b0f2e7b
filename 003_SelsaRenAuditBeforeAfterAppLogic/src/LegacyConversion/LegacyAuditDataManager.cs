using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.LegacyConversion
{
    /// <summary>
    /// Methods for reading/removing legacy data
    /// </summary>
    public class LegacyAuditDataManager : IDisposable
    {
        // Determine whether the database has the legacy audit tables
        const string SQL_CHECK_AUDIT = "SELECT COUNT(1)\r\nFROM   sys.tables\r\nWHERE  name = 'AUDIT_LOG_DATA'";

        // Read a rough description of the data to provide user context
        const string AUDIT_DETAILS =
@"SELECT MIN(MODIFIED_DATE) AS EarliestChange, MAX(MODIFIED_DATE) as LatestChange, 
        COUNT(1) AS TransactionCount
FROM   dbo.AUDIT_LOG_TRANSACTIONS";

        // Get a batch of transaction header records
        const string READ_TRANSACTION_BATCH =
@"SELECT TOP {0} AUDIT_LOG_TRANSACTION_ID, [DATABASE], 
    TABLE_NAME, TABLE_SCHEMA, AUDIT_ACTION_ID, HOST_NAME, APP_NAME, MODIFIED_BY, MODIFIED_DATE
FROM dbo.AUDIT_LOG_TRANSACTIONS
WHERE AUDIT_LOG_TRANSACTION_ID > {1}
ORDER BY AUDIT_LOG_TRANSACTION_ID";

        // Get the data records corresponding to a range of transactions
        const string READ_TRANSACTION_DATA =
@"SELECT AUDIT_LOG_TRANSACTION_ID, PRIMARY_KEY, COL_NAME, NEW_VALUE, OLD_VALUE
FROM dbo.AUDIT_LOG_DATA
WHERE AUDIT_LOG_TRANSACTION_ID BETWEEN {0} AND {1}";

        /// <summary>
        /// Batch size is the TOP count for each header read, so one call returns at most 200
        /// transactions and only the data rows inside their id range.
        /// </summary>
        const int BATCH_SIZE = 200;

        /// <summary>
        /// Deletes use "&lt;=" rather than a range, so every row up to the given id goes, including
        /// any skipped by earlier batches; pass only an id whose whole batch has been converted.
        /// </summary>
        const string DELETE_TRANSACTION_DATA =
@"DELETE dbo.AUDIT_LOG_DATA WHERE AUDIT_LOG_TRANSACTION_ID <= {0}";
        /// <summary>
        /// Runs after the data delete so detail rows are removed before their transaction headers.
        /// </summary>
        const string DELETE_TRANSACTIONS =
@"DELETE dbo.AUDIT_LOG_TRANSACTIONS WHERE AUDIT_LOG_TRANSACTION_ID <= {0}";

        // Discover the audit triggers on a database
        const string READ_TRIGGERS =
@"SELECT name, OBJECT_SCHEMA_NAME(object_id) AS schem
FROM sys.triggers
WHERE name like 'tr\__\_AUDIT%' ESCAPE '\'";

        // Remove all legacy audit architecture
        const string DROP_TRIGGER_ARCHITECTURE = "exec AUDIT_prc_DeleteArchitecture 1";

        /// <summary>
        /// Set to null by Dispose; any call after disposal throws a NullReferenceException.
        /// </summary>
        IDBAccess _dataAccess;

        /// <summary>
        /// Create a Legacy Audit Data Manager against the database
        /// </summary>
        /// <param name="connectionString">ADO connection string</param>
        /// <param name="database">Case sensitive database name</param>
        public LegacyAuditDataManager(string connectionString, string database)
        {
            _dataAccess = SqlDBAccessFactory.CreateConnection(connectionString, database);
        }

        /// <summary>
        /// Determine if the database has the legacy audit structure
        /// </summary>
        /// <returns>True of legacy structures present</returns>
        public bool DatabaseContainsLegacyAuditStructure()
        {
            // COUNT(1) over sys.tables only checks that AUDIT_LOG_DATA exists, not that it holds
            // rows.
            return Convert.ToInt32(_dataAccess.QuerySingleValue(SQL_CHECK_AUDIT)) > 0;
        }

        /// <summary>
        /// Determine if legacy data structure is present, and return context information about said data
        /// </summary>
        /// <param name="earliestChange">Out. Date of earliest change</param>
        /// <param name="latestChange">Out. Date of latest change</param>
        /// <param name="transactionCount">Out. Count of all transactions</param>
        /// <returns>True if legacy data is present</returns>
        public bool DatabaseContainsLegacyAuditData(out DateTime? earliestChange, out DateTime? latestChange, out int? transactionCount)
        {
            earliestChange = null;
            latestChange = null;
            transactionCount = null;

            // The details query runs only when the table check passes, so a database without the
            // legacy tables returns false with all outputs null.
            if (DatabaseContainsLegacyAuditStructure())
            {
                var t = _dataAccess.QueryTable(AUDIT_DETAILS);
                
                // MIN and MAX come back as DBNull when the transactions table is empty, so each
                // value is checked before converting.
                if (!(t.Rows[0]["EarliestChange"] is DBNull))
                    earliestChange = Convert.ToDateTime(t.Rows[0]["EarliestChange"]);

                if (!(t.Rows[0]["LatestChange"] is DBNull))
                    latestChange = Convert.ToDateTime(t.Rows[0]["LatestChange"]);

                if (!(t.Rows[0]["TransactionCount"] is DBNull))
                    transactionCount = Convert.ToInt32(t.Rows[0]["TransactionCount"]);

                // A null count compares as false here, so an empty or unreadable count reports no
                // data.
                if (transactionCount > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Read a batch of legacy change data
        /// </summary>
        /// <param name="fromTransactionId">The last successfully read transaction id</param>
        /// <returns>The next batch of legacy change data</returns>
        public List<LegacyChangeTransaction> ReadLegacyTransactionBatch(long? fromTransactionId)
        {
            // A null id starts from 0, so the first call reads from the lowest id above 0; pass
            // the highest id of the previous batch to continue, e.g. after ids 1..200 pass 200 to
            // get 201..400.
            var t = _dataAccess.QueryTable(string.Format(READ_TRANSACTION_BATCH, BATCH_SIZE, fromTransactionId ?? 0));

            var transactions = new List<LegacyChangeTransaction>();
            // An empty result set still gives an empty list rather than null.
            if (t == null) return transactions;

            // First get all transactions; data depends on them
            foreach (DataRow dr in t.Rows)
            {
                var trn = new LegacyChangeTransaction();

                // Goes through ToString before parsing, so a DBNull id would fail to parse here.
                trn.AuditTransactionID = Convert.ToInt64(dr["AUDIT_LOG_TRANSACTION_ID"].ToString());
                trn.ApplicationName = dr["APP_NAME"].ToString();
                trn.AuditAction = Convert.ToInt32(dr["AUDIT_ACTION_ID"]);
                trn.ChangeDate = Convert.ToDateTime(dr["MODIFIED_DATE"]);
                trn.ChangeUser = dr["MODIFIED_BY"].ToString();
                trn.DatabaseName = dr["DATABASE"].ToString();
                trn.HostName = dr["HOST_NAME"].ToString();
                trn.TableName = dr["TABLE_NAME"].ToString();
                trn.TableSchema = dr["TABLE_SCHEMA"].ToString();
                transactions.Add(trn);
            }

            // Without this the Min and Max calls below would throw on an empty sequence.
            if (transactions.Count == 0) {
                return transactions;
            }

            // Read the data for the id range covered by this batch
            var ids = transactions.Select(tr => tr.AuditTransactionID);
            var lowest = ids.Min();
            var highest = ids.Max();

            // BETWEEN is inclusive on both ends, so with headers 201..400 the data query covers
            // ids 201 through 400.
            var data = _dataAccess.QueryTable(string.Format(READ_TRANSACTION_DATA, lowest, highest));
            foreach (DataRow dr in data.Rows)
            {
                // Linear search for each data row; with 200 headers and n data rows this costs up
                // to 200 x n comparisons.
                var trn = transactions.FirstOrDefault(o => o.AuditTransactionID == Convert.ToInt64(dr["AUDIT_LOG_TRANSACTION_ID"]));
                // Data rows whose id has no header in this batch are dropped.
                if (trn != null)
                {
                    var chg = new LegacyChangeData();
                    chg.Column = dr["COL_NAME"].ToString();
                    chg.RowKey = dr["PRIMARY_KEY"].ToString();
                    chg.NewValue = dr["NEW_VALUE"].ToString();
                    chg.OldValue = dr["OLD_VALUE"].ToString();
                    trn.DataChanges.Add(chg);
                }
            }

            return transactions;
        }

        /// <summary>
        /// Delete an already converted batch of audit data from the database
        /// </summary>
        /// <param name="maxTransactionId">The highest converted transaction ID</param>
        public void CleanLegacyTransactionBatch(long maxTransactionId)
        {
            // Both deletes share one transaction so data and headers are removed together or not
            // at all.
            _dataAccess.StartTransaction();
            try
            {
                _dataAccess.ExecNonQuery(string.Format(DELETE_TRANSACTION_DATA, maxTransactionId));
                _dataAccess.ExecNonQuery(string.Format(DELETE_TRANSACTIONS, maxTransactionId));

                _dataAccess.CommitTransaction();
            }
            catch
            {
                // Rolls back, then rethrows the original error so the caller sees the failure.
                _dataAccess.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Runs the legacy stored procedure inside a transaction so a failure rolls back any
        /// changes it made.
        /// </summary>
        public void RemoveLegacyAuditArchitecture()
        {
            _dataAccess.StartTransaction();
            try
            {
                // Assumes AUDIT_prc_DeleteArchitecture exists in the target database; if it is
                // missing, the call fails and the transaction is rolled back.
                _dataAccess.ExecNonQuery(DROP_TRIGGER_ARCHITECTURE);
                
                _dataAccess.CommitTransaction();
            }
            catch
            {
                _dataAccess.RollbackTransaction();
                throw;
            }
        }

        public void Dispose()
        {
            // The null check and reset make a second Dispose call a no-op.
            if (_dataAccess != null)
            {
                _dataAccess.Dispose();
                _dataAccess = null;
            }
        }
    }
}
