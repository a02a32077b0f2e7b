/*
 * Supplies constants for the SQL Server catalog view sys.time_zone_info: its quoted full name,
 * schema and view name, identifier -580, type code V, four flags all false, and ordinals for its
 * three columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-time-zone-info-transact-sql?view=sql-server-ver16
    /// 
    /// Returns a row for every time zone supported by the operating system.
    /// </summary>
    public static class SysTimeZoneInfoTraits
    {
        public const string FULL_NAME = "[sys].[time_zone_info]";
        public const int ID = -580;
        public const string SCHEMA = "sys";
        public const string NAME = "time_zone_info";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        public const int CURRENT_UTC_OFFSET_COLUMN_ID = 2;
        /// <summary>
        /// The three ordinals run 1 to 3 with no gaps, so the last value equals the column count.
        /// </summary>
        public const int IS_CURRENTLY_DST_COLUMN_ID = 3;
    }
}
