/*
 * Constants for the system table [sys].[sysrts], object ID 69, type "S" with every flag true, and
 * IDs for seven columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysrtsTraits
    {
        public const string FULL_NAME = "[sys].[sysrts]";
        public const int ID = 69;
        public const string SCHEMA = "sys";
        public const string NAME = "sysrts";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int REMSVC_COLUMN_ID = 3;
        public const int BRKRINST_COLUMN_ID = 4;
        public const int ADDR_COLUMN_ID = 5;
        public const int MIRADDR_COLUMN_ID = 6;
        /// <summary>
        /// LIFETIME, at 7, is the last ID, so valid column IDs for this object are 1 to 7.
        /// </summary>
        public const int LIFETIME_COLUMN_ID = 7;
    }
}
