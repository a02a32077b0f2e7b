/*
 * Constants for [sys].[sysrts]: object ID 69, type code "S" with all four flags true, and ordinals
 * 1 to 7 from ID to LIFETIME.
 */
namespace SelsaRen.Common.SqlServer2017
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
        /// <summary>
        /// This is position 1, separate from the object ID 69 held in ID.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// REMSVC is column 3 here but column 4 in [sys].[sysremsvcbinds].
        /// </summary>
        public const int REMSVC_COLUMN_ID = 3;
        public const int BRKRINST_COLUMN_ID = 4;
        public const int ADDR_COLUMN_ID = 5;
        public const int MIRADDR_COLUMN_ID = 6;
        public const int LIFETIME_COLUMN_ID = 7;
    }
}
