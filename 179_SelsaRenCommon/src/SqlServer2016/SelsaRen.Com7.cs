using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_dispatcher_pools]
    /// </summary>
    public static class SysDmOsDispatcherPoolsTraits
    {
        /// <summary>
        /// [sys].[dm_os_dispatcher_pools] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_dispatcher_pools]";
        /// <summary>
        /// [sys].[dm_os_dispatcher_pools] ID.
        /// </summary>
        public const int ID = -999657598;
        /// <summary>
        /// [sys].[dm_os_dispatcher_pools] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_dispatcher_pools.
        /// </summary>
        public const string NAME = "dm_os_dispatcher_pools";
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
        /// type.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
        /// <summary>
        /// name.
        /// </summary>
        public const int NAME_COLUMN_ID = 3;
        /// <summary>
        /// dispatcher_count.
        /// </summary>
        public const int DISPATCHER_COUNT_COLUMN_ID = 4;
        /// <summary>
        /// dispatcher_ideal_count.
        /// </summary>
        public const int DISPATCHER_IDEAL_COUNT_COLUMN_ID = 5;
        /// <summary>
        /// dispatcher_timeout_ms.
        /// </summary>
        public const int DISPATCHER_TIMEOUT_MS_COLUMN_ID = 6;
        /// <summary>
        /// dispatcher_waiting_count.
        /// </summary>
        public const int DISPATCHER_WAITING_COUNT_COLUMN_ID = 7;
        /// <summary>
        /// queue_length.
        /// </summary>
        public const int QUEUE_LENGTH_COLUMN_ID = 8;
    }
}
