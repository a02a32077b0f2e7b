/*
 * Constants for [sys].[sysqnames]: object ID 90, type code "S" with all four flags true, and
 * ordinals 1 to 4 for QID, HASH, NID and NAME.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysqnamesTraits
    {
        public const string FULL_NAME = "[sys].[sysqnames]";
        public const int ID = 90;
        public const string SCHEMA = "sys";
        public const string NAME = "sysqnames";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int QID_COLUMN_ID = 1;
        public const int HASH_COLUMN_ID = 2;
        public const int NID_COLUMN_ID = 3;
        /// <summary>
        /// NAME is last, at 4 here, not at 2 as in [sys].[sysowners].
        /// </summary>
        public const int NAME_COLUMN_ID = 4;
    }
}
