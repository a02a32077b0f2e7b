/*
 * Constants for [sys].[dm_os_sublatches]: name parts, ID, type code "V", four false flags, and
 * three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmOsSublatchesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_sublatches]";
        public const int ID = -824946312;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_sublatches";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// SUPERLATCH_ADDRESS is 1, SUBLATCH_ADDRESS is 2 and PARTITION_ID is 3, with no gaps.
        /// </summary>
        public const int SUPERLATCH_ADDRESS_COLUMN_ID = 1;
        public const int SUBLATCH_ADDRESS_COLUMN_ID = 2;
        public const int PARTITION_ID_COLUMN_ID = 3;
    }
}
