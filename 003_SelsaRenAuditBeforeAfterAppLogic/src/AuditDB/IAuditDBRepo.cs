using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB
{
    /// <summary>
    /// Methods for interacting with an audit database
    /// </summary>
    public interface IAuditDBRepo : IDisposable
    {
        /// <summary>
        /// The target database name (case sensitive)
        /// </summary>
        string DBName { get; }

        /// <summary>
        /// Connect to the database
        /// </summary>
        void Connect();

        /// <summary>
        /// Get the configured audit tables
        /// </summary>
        /// <returns>List of audit settings for all tracked tables</returns>
        List<AuditConfig> GetAuditConfigs();

        /// <summary>
        /// Remove audit settings for a specified table
        /// </summary>
        /// <param name="toDelete">Record to be removed</param>
        void DeleteAuditConfig(AuditConfig toDelete);

        /// <summary>
        /// Add audit settings for a specified table
        /// </summary>
        /// <param name="modified">Record to be added</param>
        void AddAuditConfig(AuditConfig modified);

        /// <summary>
        /// Read a batch of change data
        /// </summary>
        /// <returns>The next batch of change data</returns>
        List<LogRecord> ReadLogRecordBatch();

        /// <summary>
        /// Remove a converted batch of data
        /// </summary>
        /// <param name="maxDelId">Highest deleted ID of converted data</param>
        void CleanLogRecordBatch(long maxDelId);

        /// <summary>
        /// Read error log data upto the configured buffer size
        /// </summary>
        /// <returns>List of errors as recorded during triggers, to be removed and converted to local log</returns>
        List<ErrorLog> ReadErrorBatch();

        /// <summary>
        /// Delete migrated error logs from the audit database
        /// </summary>
        /// <param name="maxDelId">The highest id of successfully migrated error logs</param>
        void CleanErrorBatch(long maxDelId);

        /// <summary>
        /// Get trigger settings from the audit database
        /// </summary>
        /// <param name="databaseName">The target database name (case sensitive)</param>
        /// <returns>The audit triggers and their current settings</returns>
        List<TriggerChangeTracking> GetTriggers(string databaseName);

        /// <summary>
        /// Create a trigger using updated settings
        /// </summary>
        /// <param name="modified">CLR audit trigger settings</param>
        void AddTriggerChangeTracking(TriggerChangeTracking modified);

        /// <summary>
        /// Remove a trigger using updated settings
        /// </summary>
        /// <param name="triggerName">Name of the trigger to remove</param>
        /// <param name="triggerSchema">Schema of the table on which the trigger is registered</param>
        /// <param name="databaseName">The target database</param>
        void RemoveTriggerChangeTracking(string triggerName, string triggerSchema, string databaseName);
    }
}
