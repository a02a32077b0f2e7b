/*
 * Gives compile-time constants for the [sys].[dm_os_sublatches] view, its identity and flags, and
 * the numbers of its three columns.
 */
namespace SelsaRen.Common.SqlServer2014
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
        /// Numbered 1 to 3 in declaration order: one-based, with no gaps.
        /// </summary>
        public const int SUPERLATCH_ADDRESS_COLUMN_ID = 1;
        public const int SUBLATCH_ADDRESS_COLUMN_ID = 2;
        public const int PARTITION_ID_COLUMN_ID = 3;
    }
}
