using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_latch_stats]
    /// </summary>
    public static class SysDmOsLatchStatsTraits
    {
        /// <summary>
        /// [sys].[dm_os_latch_stats] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_latch_stats]";
        /// <summary>
        /// [sys].[dm_os_latch_stats] ID.
        /// </summary>
        public const int ID = -240827362;
        /// <summary>
        /// [sys].[dm_os_latch_stats] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_latch_stats.
        /// </summary>
        public const string NAME = "dm_os_latch_stats";
        /// <summary>
        /// V.
        /// </summary>
        public const string TYPE = "V";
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
        /// latch_class.
        /// </summary>
        public const int LATCH_CLASS_COLUMN_ID = 1;
        /// <summary>
        /// waiting_requests_count.
        /// </summary>
        public const int WAITING_REQUESTS_COUNT_COLUMN_ID = 2;
        /// <summary>
        /// wait_time_ms.
        /// </summary>
        public const int WAIT_TIME_MS_COLUMN_ID = 3;
        /// <summary>
        /// max_wait_time_ms.
        /// </summary>
        public const int MAX_WAIT_TIME_MS_COLUMN_ID = 4;
    }
}
