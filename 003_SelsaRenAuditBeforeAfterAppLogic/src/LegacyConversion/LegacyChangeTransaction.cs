using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.LegacyConversion
{
    /// <summary>
    /// A single INSERT/UPDATE/DELETE event to the database 
    /// </summary>
    public class LegacyChangeTransaction
    {
        /// <summary>
        /// Created in the constructor and exposed without a setter, so DataChanges is never null
        /// and callers add to this same list.
        /// </summary>
        private List<LegacyChangeData> _dataChanges;

        /// <summary>
        /// Unique identifier of the transaction
        /// </summary>
        public long AuditTransactionID { get; set; }
        /// <summary>
        /// Database context of the change
        /// </summary>
        public string DatabaseName { get; set; }
        /// <summary>
        /// Table in which the change occurred
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// Schema of the table in which the change occurred
        /// </summary>
        public string TableSchema { get; set; }
        /// <summary>
        /// Type of change - INSERT/UPDATE/DELETE
        /// </summary>
        public int AuditAction { get; set; }
        /// <summary>
        /// Host machine which performed the change
        /// </summary>
        public string HostName { get; set; }
        /// <summary>
        /// Application name which performed the change
        /// </summary>
        public string ApplicationName { get; set; }
        /// <summary>
        /// SQL user which performed the change
        /// </summary>
        public string ChangeUser { get; set; }
        /// <summary>
        /// Datetime of the change
        /// </summary>
        public DateTime ChangeDate { get; set; }
        /// <summary>
        /// Collection of individual data changes, one per column
        /// </summary>
        public List<LegacyChangeData> DataChanges
        {
            // Returns the live list, not a copy; changes made by callers show up on the
            // transaction.
            get { return _dataChanges; }
        }

        /// <summary>
        /// Each new transaction starts with an empty change list; data rows are attached after the
        /// headers are read.
        /// </summary>
        public LegacyChangeTransaction() 
        {
            _dataChanges = new List<LegacyChangeData>();
        }
    }
}
