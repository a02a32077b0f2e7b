/*
 * Holds constants that name the [sys].[dm_db_xtp_memory_consumers] view and number its thirteen
 * columns. The class is static, has no state and runs no code, so nothing here can fail at run
 * time.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpMemoryConsumersTraits
    {
        /// <summary>
        /// Maintained by hand to equal the bracketed SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_memory_consumers]";
        public const Int32 ID = -624118073;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_memory_consumers";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids start at 1 and run to 13 with no gaps.
        /// </summary>
        public const Int32 MEMORY_CONSUMER_ID_COLUMN_ID = 1;
        /// <summary>
        /// The type code at 2 is followed by its _DESC text column at 3.
        /// </summary>
        public const Int32 MEMORY_CONSUMER_TYPE_COLUMN_ID = 2;
        public const Int32 MEMORY_CONSUMER_TYPE_DESC_COLUMN_ID = 3;
        public const Int32 OBJECT_ID_COLUMN_ID = 4;
        public const Int32 INDEX_ID_COLUMN_ID = 5;
        public const Int32 ALLOCATED_BYTES_COLUMN_ID = 6;
        public const Int32 USED_BYTES_COLUMN_ID = 7;
        public const Int32 ALLOCATION_COUNT_COLUMN_ID = 8;
        public const Int32 PARTITION_COUNT_COLUMN_ID = 9;
        public const Int32 SIZECLASS_COUNT_COLUMN_ID = 10;
        public const Int32 MIN_SIZECLASS_COLUMN_ID = 11;
        public const Int32 MAX_SIZECLASS_COLUMN_ID = 12;
        /// <summary>
        /// The highest id in this class.
        /// </summary>
        public const Int32 MEMORY_CONSUMER_ADDRESS_COLUMN_ID = 13;
    }
}
