/*
 * Holds constants that name the [sys].[dm_db_xtp_hash_index_stats] view and number its six columns
 * from 1 to 6. Every value is a literal const with no logic around it.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpHashIndexStatsTraits
    {
        /// <summary>
        /// Kept in step by hand with SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_hash_index_stats]";
        public const Int32 ID = -363166918;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_hash_index_stats";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// OBJECT_ID and INDEX_ID come first at 1 and 2, and the four bucket and chain counters
        /// follow at 3 through 6.
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        public const Int32 INDEX_ID_COLUMN_ID = 2;
        public const Int32 TOTAL_BUCKET_COUNT_COLUMN_ID = 3;
        public const Int32 EMPTY_BUCKET_COUNT_COLUMN_ID = 4;
        public const Int32 AVG_CHAIN_LENGTH_COLUMN_ID = 5;
        public const Int32 MAX_CHAIN_LENGTH_COLUMN_ID = 6;
    }
}
