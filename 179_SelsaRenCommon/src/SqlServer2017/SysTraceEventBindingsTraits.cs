/*
 * Supplies constants for the SQL Server catalog view sys.trace_event_bindings: its quoted full
 * name, schema and view name, identifier -495107132, type code V, four flags all false, and two
 * column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-trace-event-bindings-transact-sql?view=sql-server-ver16
    /// 
    /// Returns one row for each event and data column combination.
    /// </summary>
    public static class SysTraceEventBindingsTraits
    {
        public const string FULL_NAME = "[sys].[trace_event_bindings]";
        public const int ID = -495107132;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_event_bindings";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// TRACE_EVENT_ID at 1 and TRACE_COLUMN_ID at 2 have the same ordinals in
        /// SysTraceSubclassValuesTraits, and TRACE_EVENT_ID is also 1 in SysTraceEventsTraits.
        /// </summary>
        public const int TRACE_EVENT_ID_COLUMN_ID = 1;
        public const int TRACE_COLUMN_ID_COLUMN_ID = 2;
    }
}
