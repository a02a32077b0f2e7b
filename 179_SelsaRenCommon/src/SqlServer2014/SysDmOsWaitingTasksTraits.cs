/*
 * Holds constant identity data for [sys].[dm_os_waiting_tasks] and ten column ids from 1 to 10,
 * with no state or behaviour.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsWaitingTasksTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_waiting_tasks]";
        public const int ID = -841805201;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_waiting_tasks";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int WAITING_TASK_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// SESSION_ID is 2 here, while the tasks traits give a column of the same name id 8; ids
        /// cannot be shared across classes.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 2;
        public const int EXEC_CONTEXT_ID_COLUMN_ID = 3;
        public const int WAIT_DURATION_MS_COLUMN_ID = 4;
        public const int WAIT_TYPE_COLUMN_ID = 5;
        public const int RESOURCE_ADDRESS_COLUMN_ID = 6;
        public const int BLOCKING_TASK_ADDRESS_COLUMN_ID = 7;
        public const int BLOCKING_SESSION_ID_COLUMN_ID = 8;
        public const int BLOCKING_EXEC_CONTEXT_ID_COLUMN_ID = 9;
        public const int RESOURCE_DESCRIPTION_COLUMN_ID = 10;
    }
}
