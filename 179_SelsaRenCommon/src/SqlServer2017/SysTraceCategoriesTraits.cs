/*
 * Supplies constants for the SQL Server catalog view sys.trace_categories: its quoted full name,
 * schema and view name, identifier -255560655, type code V, four flags all false, and ordinals 1
 * to 3.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-trace-categories-transact-sql?view=sql-server-ver16
    /// 
    /// Returns one row for each event category.
    /// </summary>
    public static class SysTraceCategoriesTraits
    {
        public const string FULL_NAME = "[sys].[trace_categories]";
        public const int ID = -255560655;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_categories";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// CATEGORY_ID is the first column here but the second in SysTraceEventsTraits. A join on
        /// it would use ordinal 1 on this side and 2 on that side.
        /// </summary>
        public const int CATEGORY_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
    }
}
