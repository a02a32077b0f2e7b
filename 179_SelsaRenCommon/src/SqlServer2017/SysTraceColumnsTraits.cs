/*
 * Supplies constants for the SQL Server catalog view sys.trace_columns: its quoted full name,
 * schema and view name, identifier -392289513, type code V, four flags all false, and ordinals 1
 * to 7.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-trace-columns-transact-sql?view=sql-server-ver16
    /// 
    /// Returns a row for each trace event data column.
    /// </summary>
    public static class SysTraceColumnsTraits
    {
        public const string FULL_NAME = "[sys].[trace_columns]";
        public const int ID = -392289513;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The doubled suffix comes from appending _COLUMN_ID to a column already named
        /// TRACE_COLUMN_ID. The value 1 is its ordinal; the same-named constant is 2 in
        /// SysTraceEventBindingsTraits.
        /// </summary>
        public const int TRACE_COLUMN_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_NAME_COLUMN_ID = 3;
        public const int MAX_SIZE_COLUMN_ID = 4;
        public const int IS_FILTERABLE_COLUMN_ID = 5;
        public const int IS_REPEATABLE_COLUMN_ID = 6;
        public const int IS_REPEATED_BASE_COLUMN_ID = 7;
    }
}
