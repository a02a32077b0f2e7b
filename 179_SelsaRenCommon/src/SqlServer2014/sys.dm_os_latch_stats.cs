/*
 * Gives compile-time constants for the [sys].[dm_os_latch_stats] view, its identity and
 * classification flags, and the numbers of its four columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsLatchStatsTraits
    {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each in square brackets, joined by a dot, so it must
        /// change whenever either of them does.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_latch_stats]";
        public const int ID = -240827362;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_latch_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int LATCH_CLASS_COLUMN_ID = 1;
        public const int WAITING_REQUESTS_COUNT_COLUMN_ID = 2;
        public const int WAIT_TIME_MS_COLUMN_ID = 3;
        public const int MAX_WAIT_TIME_MS_COLUMN_ID = 4;
    }
}
