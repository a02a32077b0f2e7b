/*
 * Constants for [sys].[dm_os_ring_buffers]: name parts, ID, type code "V", four false flags, and
 * four column ordinals from 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmOsRingBuffersTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_ring_buffers]";
        public const int ID = -675193454;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_ring_buffers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int RING_BUFFER_ADDRESS_COLUMN_ID = 1;
        public const int RING_BUFFER_TYPE_COLUMN_ID = 2;
        /// <summary>
        /// TIMESTAMP is column 3 and RECORD is column 4.
        /// </summary>
        public const int TIMESTAMP_COLUMN_ID = 3;
        public const int RECORD_COLUMN_ID = 4;
    }
}
