/*
 * Holds constants naming the view [sys].[dm_os_latch_stats] and the 1-based positions of its four
 * columns, in the same order as declared.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsLatchStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_latch_stats]";
        public const int ID = -240827362;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_latch_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions are consecutive from 1, so the last one, 4, also equals the column count.
        /// </summary>
        public const int LATCH_CLASS_COLUMN_ID = 1;
        public const int WAITING_REQUESTS_COUNT_COLUMN_ID = 2;
        public const int WAIT_TIME_MS_COLUMN_ID = 3;
        public const int MAX_WAIT_TIME_MS_COLUMN_ID = 4;
    }
}
