using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_logconsumer_cachebufferrefs]
    /// </summary>
    public static class SysDmLogconsumerCachebufferrefsTraits
    {
        /// <summary>
        /// [sys].[dm_logconsumer_cachebufferrefs] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logconsumer_cachebufferrefs]";
        /// <summary>
        /// [sys].[dm_logconsumer_cachebufferrefs] ID.
        /// </summary>
        public const int ID = -809353602;
        /// <summary>
        /// [sys].[dm_logconsumer_cachebufferrefs] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_logconsumer_cachebufferrefs.
        /// </summary>
        public const string NAME = "dm_logconsumer_cachebufferrefs";
        /// <summary>
        /// IF.
        /// </summary>
        public const string TYPE = "IF";
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// database_id.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        /// <summary>
        /// recovery_unit_id.
        /// </summary>
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        /// <summary>
        /// consumer_id.
        /// </summary>
        public const int CONSUMER_ID_COLUMN_ID = 3;
        /// <summary>
        /// start_log_block_id.
        /// </summary>
        public const int START_LOG_BLOCK_ID_COLUMN_ID = 4;
        /// <summary>
        /// last_log_block_id.
        /// </summary>
        public const int LAST_LOG_BLOCK_ID_COLUMN_ID = 5;
        /// <summary>
        /// shared.
        /// </summary>
        public const int SHARED_COLUMN_ID = 6;
        /// <summary>
        /// ref_counter.
        /// </summary>
        public const int REF_COUNTER_COLUMN_ID = 7;
        /// <summary>
        /// cache_buffer.
        /// </summary>
        public const int CACHE_BUFFER_COLUMN_ID = 8;
    }
}
