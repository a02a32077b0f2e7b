/*
 * Gives compile-time constants for the [sys].[dm_os_stacks] view, its identity and flags, and the
 * numbers of its three columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsStacksTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_stacks]";
        public const int ID = -723800187;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_stacks";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int STACK_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// FRAME_INDEX_COLUMN_ID is a column number, 2, not a frame index.
        /// </summary>
        public const int FRAME_INDEX_COLUMN_ID = 2;
        public const int FRAME_ADDRESS_COLUMN_ID = 3;
    }
}
