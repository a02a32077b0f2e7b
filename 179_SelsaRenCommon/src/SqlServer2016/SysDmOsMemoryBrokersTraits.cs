using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_memory_brokers]
    /// </summary>
    public static class SysDmOsMemoryBrokersTraits
    {
        /// <summary>
        /// [sys].[dm_os_memory_brokers] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_memory_brokers]";
        /// <summary>
        /// [sys].[dm_os_memory_brokers] ID.
        /// </summary>
        public const int ID = -1055124494;
        /// <summary>
        /// [sys].[dm_os_memory_brokers] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_memory_brokers.
        /// </summary>
        public const string NAME = "dm_os_memory_brokers";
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
        /// pool_id.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 1;
        /// <summary>
        /// memory_broker_type.
        /// </summary>
        public const int MEMORY_BROKER_TYPE_COLUMN_ID = 2;
        /// <summary>
        /// allocations_kb.
        /// </summary>
        public const int ALLOCATIONS_KB_COLUMN_ID = 3;
        /// <summary>
        /// allocations_kb_per_sec.
        /// </summary>
        public const int ALLOCATIONS_KB_PER_SEC_COLUMN_ID = 4;
        /// <summary>
        /// predicted_allocations_kb.
        /// </summary>
        public const int PREDICTED_ALLOCATIONS_KB_COLUMN_ID = 5;
        /// <summary>
        /// target_allocations_kb.
        /// </summary>
        public const int TARGET_ALLOCATIONS_KB_COLUMN_ID = 6;
        /// <summary>
        /// future_allocations_kb.
        /// </summary>
        public const int FUTURE_ALLOCATIONS_KB_COLUMN_ID = 7;
        /// <summary>
        /// overall_limit_kb.
        /// </summary>
        public const int OVERALL_LIMIT_KB_COLUMN_ID = 8;
        /// <summary>
        /// last_notification.
        /// </summary>
        public const int LAST_NOTIFICATION_COLUMN_ID = 9;
    }
}
