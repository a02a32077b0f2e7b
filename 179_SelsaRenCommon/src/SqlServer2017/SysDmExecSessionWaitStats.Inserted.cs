/*
 * Defines constants that name sys.dm_exec_session_wait_stats and number its six columns from 1 to
 * 6, for callers that refer to them by symbol.
 */
using System.Dynamic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecSessionWaitStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_session_wait_stats]";
        public const int ID = -819096169;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_session_wait_stats";
        /// <summary>
        /// V is the sys.objects type code for a view.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// SESSION_ID is 1 here, as in the requests, query-profiles and memory-grants constants,
        /// while WAIT_TYPE is 2 here but 14 in the requests constants.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;

        public const int WAIT_TYPE_COLUMN_ID = 2;

        public const int WAITING_TASKS_COUNT_COLUMN_ID = 3;

        public const int WAIT_TIME_MS_COLUMN_ID = 4;

        public const int MAX_WAIT_TIME_MS_COLUMN_ID = 5;

        public const int SIGNAL_WAIT_TIME_MS_COLUMN_ID = 6;

    }
}
