/*
 * Constants for [sys].[dm_os_stacks]: name parts, ID, type code "V", four false flags, and three
 * column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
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
        /// <summary>
        /// Ordinals 1 to 3 are stack address, frame index and frame address, in that order.
        /// </summary>
        public const int STACK_ADDRESS_COLUMN_ID = 1;
        public const int FRAME_INDEX_COLUMN_ID = 2;
        public const int FRAME_ADDRESS_COLUMN_ID = 3;
    }
}
