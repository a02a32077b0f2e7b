/*
 * Constants for a 13-column system object of type IF: its quoted full name, fixed id, gapless
 * 1-based ordinals, schema, bare name, type code and four flags, all const and inlined into
 * callers at compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLogconsumerPrivatecachebuffersTraits
    {
        public const string FULL_NAME = "[sys].[dm_logconsumer_privatecachebuffers]";
        public const int ID = -130429575;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int CONSUMER_ID_COLUMN_ID = 3;
        /// <summary>
        /// CACHE_BUFFER is 4 here but 8 in the cachebufferrefs class. Ordinals with the same name
        /// belong to their own class and cannot be reused across classes.
        /// </summary>
        public const int CACHE_BUFFER_COLUMN_ID = 4;
        public const int SIZE_COLUMN_ID = 5;
        public const int START_LOG_BLOCK_ID_COLUMN_ID = 6;
        public const int LAST_LOG_BLOCK_ID_COLUMN_ID = 7;
        public const int REF_COUNTER_COLUMN_ID = 8;
        public const int IS_LOG_READ_AHEAD_COLUMN_ID = 9;
        public const int PERSISTENCE_STATUS_COLUMN_ID = 10;
        public const int INCOMPLETE_COLUMN_ID = 11;
        public const int FUTURE_INTEREST_COLUMN_ID = 12;
        public const int IS_EMERGENT_MEM_COLUMN_ID = 13;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_logconsumer_privatecachebuffers";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
