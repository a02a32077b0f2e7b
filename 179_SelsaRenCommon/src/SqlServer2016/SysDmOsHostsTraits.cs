using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_hosts]
    /// </summary>
    public static class SysDmOsHostsTraits
    {
        /// <summary>
        /// [sys].[dm_os_hosts] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_hosts]";
        /// <summary>
        /// [sys].[dm_os_hosts] ID.
        /// </summary>
        public const int ID = -1061705188;
        /// <summary>
        /// [sys].[dm_os_hosts] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_hosts.
        /// </summary>
        public const string NAME = "dm_os_hosts";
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
        /// host_address.
        /// </summary>
        public const int HOST_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// type.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
        /// <summary>
        /// name.
        /// </summary>
        public const int NAME_COLUMN_ID = 3;
        /// <summary>
        /// enqueued_tasks_count.
        /// </summary>
        public const int ENQUEUED_TASKS_COUNT_COLUMN_ID = 4;
        /// <summary>
        /// active_tasks_count.
        /// </summary>
        public const int ACTIVE_TASKS_COUNT_COLUMN_ID = 5;
        /// <summary>
        /// completed_ios_count.
        /// </summary>
        public const int COMPLETED_IOS_COUNT_COLUMN_ID = 6;
        /// <summary>
        /// completed_ios_in_bytes.
        /// </summary>
        public const int COMPLETED_IOS_IN_BYTES_COLUMN_ID = 7;
        /// <summary>
        /// active_ios_count.
        /// </summary>
        public const int ACTIVE_IOS_COUNT_COLUMN_ID = 8;
        /// <summary>
        /// default_memory_clerk_address.
        /// </summary>
        public const int DEFAULT_MEMORY_CLERK_ADDRESS_COLUMN_ID = 9;
    }
}
