using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_broker_queue_monitors].
    /// </summary>
    public static class SysDmBrokerQueueMonitorsTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_broker_queue_monitors]";
         /// <summary> View id. </summary>
        public const int ID = -272834121;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_broker_queue_monitors";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false for a view.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based and consecutive from 1 to 6. TASKS_WAITING is position 6,
        /// which is zero-based ordinal 5.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int QUEUE_ID_COLUMN_ID = 2;
        public const int STATE_COLUMN_ID = 3;
        public const int LAST_EMPTY_ROWSET_TIME_COLUMN_ID = 4;
        public const int LAST_ACTIVATED_TIME_COLUMN_ID = 5;
        public const int TASKS_WAITING_COLUMN_ID = 6;
    }
}
