/*
 * Supplies constants for the SQL Server system table sys.sysxsrvs: its quoted and bare names,
 * identifier 43, type code S, four flags that are all true, and ordinals 1 to 10 for its ten
 * columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// sys.sysxsrvs
    /// 
    /// </summary>
    public static class SysSysxsrvsTraits
    {
        public const string FULL_NAME = "[sys].[sysxsrvs]";
        public const int ID = 43;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxsrvs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// ID_COLUMN_ID (1) and NAME_COLUMN_ID (2) are column ordinals. They are separate from ID
        /// (43) and NAME ("sysxsrvs"), which describe the table itself.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int PRODUCT_COLUMN_ID = 3;
        public const int PROVIDER_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int MODATE_COLUMN_ID = 6;
        public const int CATALOG_COLUMN_ID = 7;
        public const int CID_COLUMN_ID = 8;
        public const int CONNECTTIMEOUT_COLUMN_ID = 9;
        public const int QUERYTIMEOUT_COLUMN_ID = 10;
    }
}
