namespace SelsaRen.Audit.Shared.Event
{
    /// <summary>
    /// Only Cursors has an explicit value (1), and every later member takes the previous value plus
    /// one. That gives Database = 2, SecurityAudit = 8, TSql = 13 and QueryNotifications = 21.
    /// Inserting or reordering members shifts every value after that point. No member is 0, so the
    /// enum's default value has no name here.
    /// </summary>
    public enum TraceEventCategoryId
    {
        /// <summary>
        /// Category "Cursors"
        /// </summary>
        Cursors = 1,
        /// <summary>
        /// Category "Database"
        /// </summary>
        Database,
        /// <summary>
        /// Category "Errors and Warnings"
        /// </summary>
        ErrorsAndWarnings,
        /// <summary>
        /// Category "Locks"
        /// </summary>
        Locks,
        /// <summary>
        /// Category "Objects"
        /// </summary>
        Objects,
        /// <summary>
        /// Category "Performance"
        /// </summary>
        Performance,
        /// <summary>
        /// Category "Scans"
        /// </summary>
        Scans,
        /// <summary>
        /// Category "Security Audit"
        /// </summary>
        SecurityAudit,
        /// <summary>
        /// Category "Server"
        /// </summary>
        Server,
        /// <summary>
        /// Category "Sessions"
        /// </summary>
        Sessions,
        /// <summary>
        /// Category "Stored Procedures"
        /// </summary>
        StoredProcedures,
        /// <summary>
        /// Category "Transactions"
        /// </summary>
        Transactions,
        /// <summary>
        /// Category "TSQL"
        /// </summary>
        TSql,
        /// <summary>
        /// Category "User Configurable"
        /// </summary>
        UserConfigurable,
        /// <summary>
        /// Category "OLE DB"
        /// </summary>
        OleDb,
        /// <summary>
        /// Category "Broker"
        /// </summary>
        Broker,
        /// <summary>
        /// Category "Full Text"
        /// </summary>
        FullText,
        /// <summary>
        /// Category "Deprecation"
        /// </summary>
        Deprecation,
        /// <summary>
        /// Category "Progress Report"
        /// </summary>
        ProgressReport,
        /// <summary>
        /// Category "CLR"
        /// </summary>
        Clr,
        /// <summary>
        /// Category "Query Notifications"
        /// </summary>
        QueryNotifications
    };
}
