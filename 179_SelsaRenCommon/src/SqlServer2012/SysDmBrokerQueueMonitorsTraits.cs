/*
 * Holds constants for sys.dm_broker_queue_monitors: the bracketed full name, schema and name, a
 * fixed ID, view type "V" with all four kind flags false, and ordinals 1 to 6 for its columns,
 * with no _DESC pairs.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmBrokerQueueMonitorsTraits
    {
        public const string FULL_NAME = "[sys].[dm_broker_queue_monitors]";
        public const int ID = -272834121;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_broker_queue_monitors";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;


        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int QUEUE_ID_COLUMN_ID = 2;
        public const int STATE_COLUMN_ID = 3;
        public const int LAST_EMPTY_ROWSET_TIME_COLUMN_ID = 4;
        public const int LAST_ACTIVATED_TIME_COLUMN_ID = 5;
        public const int TASKS_WAITING_COLUMN_ID = 6;
    }
}
