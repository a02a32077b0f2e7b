/*
 * Describes sys.dm_db_xtp_hash_index_stats with constants: its name parts, object id, view type
 * code, four false flags, and seven column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbXtpHashIndexStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_hash_index_stats]";
        public const int ID = -363166918;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_hash_index_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// OBJECT_ID, XTP_OBJECT_ID and INDEX_ID take 1 to 3 here, as they do in the index stats
        /// and nonclustered index stats classes.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int XTP_OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        /// <summary>
        /// The bucket counts (4, 5) come before the average and maximum chain lengths (6, 7).
        /// </summary>
        public const int TOTAL_BUCKET_COUNT_COLUMN_ID = 4;
        public const int EMPTY_BUCKET_COUNT_COLUMN_ID = 5;
        public const int AVG_CHAIN_LENGTH_COLUMN_ID = 6;
        public const int MAX_CHAIN_LENGTH_COLUMN_ID = 7;
    }
}
