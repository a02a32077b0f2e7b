/*
 * Supplies constants for the SQL Server catalog view sys.trace_subclass_values: its quoted full
 * name, schema and view name, identifier -171377020, type code V, four flags all false, and
 * ordinals 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-trace-subclass-values-transact-sql?view=sql-server-ver16
    /// 
    /// Returns one row for each subclass value of an event and data column binding.
    /// </summary>
    public static class SysTraceSubclassValuesTraits
    {
        public const string FULL_NAME = "[sys].[trace_subclass_values]";
        public const int ID = -171377020;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_subclass_values";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int TRACE_EVENT_ID_COLUMN_ID = 1;
        public const int TRACE_COLUMN_ID_COLUMN_ID = 2;
        /// <summary>
        /// SUBCLASS_NAME and SUBCLASS_VALUE take 3 and 4, after the two leading columns whose names
        /// and ordinals match SysTraceEventBindingsTraits.
        /// </summary>
        public const int SUBCLASS_NAME_COLUMN_ID = 3;
        public const int SUBCLASS_VALUE_COLUMN_ID = 4;
    }
}
