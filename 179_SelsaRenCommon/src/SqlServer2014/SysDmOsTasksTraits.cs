/*
 * Names the [sys].[dm_os_tasks] view and gives each of its thirteen columns a fixed id from 1 to
 * 13. All members are constants, so there is no state and no order in which anything has to be
 * called.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsTasksTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_tasks]";
        public const int ID = -104729818;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_tasks";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids are 1-based: reading TASK_STATE (2) through a zero-based ordinal, such as the one
        /// IDataRecord takes, would need index 1.
        /// </summary>
        public const int TASK_ADDRESS_COLUMN_ID = 1;
        public const int TASK_STATE_COLUMN_ID = 2;
        public const int CONTEXT_SWITCHES_COUNT_COLUMN_ID = 3;
        public const int PENDING_IO_COUNT_COLUMN_ID = 4;
        public const int PENDING_IO_BYTE_COUNT_COLUMN_ID = 5;
        public const int PENDING_IO_BYTE_AVERAGE_COLUMN_ID = 6;
        public const int SCHEDULER_ID_COLUMN_ID = 7;
        public const int SESSION_ID_COLUMN_ID = 8;
        public const int EXEC_CONTEXT_ID_COLUMN_ID = 9;
        public const int REQUEST_ID_COLUMN_ID = 10;
        public const int WORKER_ADDRESS_COLUMN_ID = 11;
        public const int HOST_ADDRESS_COLUMN_ID = 12;
        public const int PARENT_TASK_ADDRESS_COLUMN_ID = 13;
    }
}
