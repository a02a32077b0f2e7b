using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_logconsumer_privatecachebuffers]
    /// </summary>
    public static class SysDmLogconsumerPrivatecachebuffersTraits
    {
        /// <summary>
        /// [sys].[dm_logconsumer_privatecachebuffers] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logconsumer_privatecachebuffers]";
        /// <summary>
        /// [sys].[dm_logconsumer_privatecachebuffers] ID.
        /// </summary>
        public const int ID = -130429575;
        /// <summary>
        /// [sys].[dm_logconsumer_privatecachebuffers] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_logconsumer_privatecachebuffers.
        /// </summary>
        public const string NAME = "dm_logconsumer_privatecachebuffers";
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
        /// cache_buffer.
        /// </summary>
        public const int CACHE_BUFFER_COLUMN_ID = 4;
        /// <summary>
        /// size.
        /// </summary>
        public const int SIZE_COLUMN_ID = 5;
        /// <summary>
        /// start_log_block_id.
        /// </summary>
        public const int START_LOG_BLOCK_ID_COLUMN_ID = 6;
        /// <summary>
        /// last_log_block_id.
        /// </summary>
        public const int LAST_LOG_BLOCK_ID_COLUMN_ID = 7;
        /// <summary>
        /// ref_counter.
        /// </summary>
        public const int REF_COUNTER_COLUMN_ID = 8;
        /// <summary>
        /// is_log_read_ahead.
        /// </summary>
        public const int IS_LOG_READ_AHEAD_COLUMN_ID = 9;
        /// <summary>
        /// persistence_status.
        /// </summary>
        public const int PERSISTENCE_STATUS_COLUMN_ID = 10;
        /// <summary>
        /// incomplete.
        /// </summary>
        public const int INCOMPLETE_COLUMN_ID = 11;
        /// <summary>
        /// future_interest.
        /// </summary>
        public const int FUTURE_INTEREST_COLUMN_ID = 12;
        /// <summary>
        /// is_emergent_mem.
        /// </summary>
        public const int IS_EMERGENT_MEM_COLUMN_ID = 13;
    }
}
