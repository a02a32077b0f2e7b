/*
 * Constants describing an eight-column system object of type IF: its quoted and bare names, a
 * fixed id, column ordinals 1 to 8 and four classification flags, all const and read through the
 * static type name.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLogconsumerCachebufferrefsTraits
    {
        public const string FULL_NAME = "[sys].[dm_logconsumer_cachebufferrefs]";
        public const int ID = -809353602;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int CONSUMER_ID_COLUMN_ID = 3;
        public const int START_LOG_BLOCK_ID_COLUMN_ID = 4;
        public const int LAST_LOG_BLOCK_ID_COLUMN_ID = 5;
        public const int SHARED_COLUMN_ID = 6;
        public const int REF_COUNTER_COLUMN_ID = 7;
        public const int CACHE_BUFFER_COLUMN_ID = 8;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_logconsumer_cachebufferrefs";
        /// <summary>
        /// IF is the sys.objects type code for an inline table-valued function, unlike the V used
        /// by the view classes beside it.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
