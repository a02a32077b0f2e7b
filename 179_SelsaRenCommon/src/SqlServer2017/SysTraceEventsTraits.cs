/*
 * Supplies constants for the SQL Server catalog view sys.trace_events: its quoted full name,
 * schema and view name, identifier -486135952, type code V, four flags all false, and ordinals 1
 * to 3.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-trace-events-transact-sql?view=sql-server-ver16
    /// 
    /// Returns one row for each event.
    /// </summary>
    public static class SysTraceEventsTraits
    {
        public const string FULL_NAME = "[sys].[trace_events]";
        public const int ID = -486135952;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_events";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int TRACE_EVENT_ID_COLUMN_ID = 1;
        /// <summary>
        /// CATEGORY_ID is ordinal 2 here and 1 in SysTraceCategoriesTraits, so the number depends
        /// on which view is read.
        /// </summary>
        public const int CATEGORY_ID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
    }
}
