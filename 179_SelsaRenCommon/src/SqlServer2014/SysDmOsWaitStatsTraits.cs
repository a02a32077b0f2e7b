/*
 * Constants naming [sys].[dm_os_wait_stats], its view type code and flags, and five column ids
 * numbered 1 through 5.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsWaitStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_wait_stats]";
        public const int ID = -783733354;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_wait_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// WAIT_TYPE is column 1 here but column 5 in the waiting-tasks traits, so an id has
        /// meaning only together with its own class.
        /// </summary>
        public const int WAIT_TYPE_COLUMN_ID = 1;
        public const int WAITING_TASKS_COUNT_COLUMN_ID = 2;
        public const int WAIT_TIME_MS_COLUMN_ID = 3;
        public const int MAX_WAIT_TIME_MS_COLUMN_ID = 4;
        public const int SIGNAL_WAIT_TIME_MS_COLUMN_ID = 5;
    }
}
