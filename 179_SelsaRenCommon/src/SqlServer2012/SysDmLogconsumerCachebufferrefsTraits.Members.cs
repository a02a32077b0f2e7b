/*
 * Constants for dm_logconsumer_cachebufferrefs: names, type code, four flags and eight column
 * positions.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_logconsumer_cachebufferrefs]
    public static class SysDmLogconsumerCachebufferrefsTraits
    {
        public const string FULL_NAME = "[sys].[dm_logconsumer_cachebufferrefs]";
        public const int ID = -809353602;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_logconsumer_cachebufferrefs";
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The private cache buffers class uses the same positions 1 to 3. From CACHE_BUFFER on,
        /// the two differ: it is at 8 here and at 4 there.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int CONSUMER_ID_COLUMN_ID = 3;
        public const int START_LOG_BLOCK_ID_COLUMN_ID = 4;
        public const int LAST_LOG_BLOCK_ID_COLUMN_ID = 5;
        /// <summary>
        /// SHARED and REF_COUNTER follow the two log block IDs, at 6 and 7.
        /// </summary>
        public const int SHARED_COLUMN_ID = 6;
        public const int REF_COUNTER_COLUMN_ID = 7;
        public const int CACHE_BUFFER_COLUMN_ID = 8;
    }
}
