/*
 * Describes sys.dm_db_xtp_memory_consumers with constants: its identity values, view type code,
 * four false flags, and fifteen column ordinals. The consumer fields come first, then object keys,
 * byte and allocation counts, size-class values, and the consumer address.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbXtpMemoryConsumersTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_memory_consumers]";
        public const int ID = -624118073;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_memory_consumers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The four MEMORY_CONSUMER_ columns take 1 to 4: id, then type code, then type
        /// description, then consumer description.
        /// </summary>
        public const int MEMORY_CONSUMER_ID_COLUMN_ID = 1;
        public const int MEMORY_CONSUMER_TYPE_COLUMN_ID = 2;
        public const int MEMORY_CONSUMER_TYPE_DESC_COLUMN_ID = 3;
        public const int MEMORY_CONSUMER_DESC_COLUMN_ID = 4;
        /// <summary>
        /// In this view the object, xtp object and index ordinals are 5 to 7, not the 1 to 3 used
        /// by the index stats classes.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 5;
        public const int XTP_OBJECT_ID_COLUMN_ID = 6;
        public const int INDEX_ID_COLUMN_ID = 7;
        /// <summary>
        /// The allocated and used byte counts (8, 9) come before the allocation and partition
        /// counts (10, 11).
        /// </summary>
        public const int ALLOCATED_BYTES_COLUMN_ID = 8;
        public const int USED_BYTES_COLUMN_ID = 9;
        public const int ALLOCATION_COUNT_COLUMN_ID = 10;
        public const int PARTITION_COUNT_COLUMN_ID = 11;
        /// <summary>
        /// The size-class count and its minimum and maximum occupy 12 to 14.
        /// </summary>
        public const int SIZECLASS_COUNT_COLUMN_ID = 12;
        public const int MIN_SIZECLASS_COLUMN_ID = 13;
        public const int MAX_SIZECLASS_COLUMN_ID = 14;
        public const int MEMORY_CONSUMER_ADDRESS_COLUMN_ID = 15;
    }
}
