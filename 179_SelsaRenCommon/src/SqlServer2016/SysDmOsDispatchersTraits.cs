using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_dispatchers]
    /// </summary>
    public static class SysDmOsDispatchersTraits
    {
        /// <summary>
        /// [sys].[dm_os_dispatchers] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_dispatchers]";
        /// <summary>
        /// [sys].[dm_os_dispatchers] ID.
        /// </summary>
        public const int ID = -727844710;
        /// <summary>
        /// [sys].[dm_os_dispatchers] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_dispatchers.
        /// </summary>
        public const string NAME = "dm_os_dispatchers";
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
        /// dispatcher_pool_address.
        /// </summary>
        public const int DISPATCHER_POOL_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// task_address.
        /// </summary>
        public const int TASK_ADDRESS_COLUMN_ID = 2;
        /// <summary>
        /// state.
        /// </summary>
        public const int STATE_COLUMN_ID = 3;
        /// <summary>
        /// wait_duration.
        /// </summary>
        public const int WAIT_DURATION_COLUMN_ID = 4;
        /// <summary>
        /// current_item_duration.
        /// </summary>
        public const int CURRENT_ITEM_DURATION_COLUMN_ID = 5;
        /// <summary>
        /// items_processed.
        /// </summary>
        public const int ITEMS_PROCESSED_COLUMN_ID = 6;
        /// <summary>
        /// fade_end_time.
        /// </summary>
        public const int FADE_END_TIME_COLUMN_ID = 7;
    }
}
