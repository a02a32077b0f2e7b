/*
 * Trace event category ids numbered from Cursors = 1 up to QueryNotifications = 21. No member is
 * 0, so a default value matches no named category.
 */
namespace SelsaRen.Comply.Shared.Event
{
    /// <summary>
    /// trace event categories
    /// </summary>
    public enum TraceEventCategoryId
    {
        Cursors = 1, Database, ErrorsAndWarnings, Locks, Objects, Performance, Scans, SecurityAudit, Server, Sessions, StoredProcedures, Transactions, TSql, UserConfigurable, OleDb, Broker, FullText, Deprecation, ProgressReport, Clr, QueryNotifications
    }
}
