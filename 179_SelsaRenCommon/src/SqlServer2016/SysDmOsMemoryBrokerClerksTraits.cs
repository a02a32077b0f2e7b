using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_memory_broker_clerks]
    /// </summary>
    public static class SysDmOsMemoryBrokerClerksTraits
    {
        /// <summary>
        /// [sys].[dm_os_memory_broker_clerks] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_memory_broker_clerks]";
        /// <summary>
        /// [sys].[dm_os_memory_broker_clerks] ID.
        /// </summary>
        public const int ID = -551361778;
        /// <summary>
        /// [sys].[dm_os_memory_broker_clerks] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_memory_broker_clerks.
        /// </summary>
        public const string NAME = "dm_os_memory_broker_clerks";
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
        /// clerk_name.
        /// </summary>
        public const int CLERK_NAME_COLUMN_ID = 1;
        /// <summary>
        /// total_kb.
        /// </summary>
        public const int TOTAL_KB_COLUMN_ID = 2;
        /// <summary>
        /// simulated_kb.
        /// </summary>
        public const int SIMULATED_KB_COLUMN_ID = 3;
        /// <summary>
        /// simulation_benefit.
        /// </summary>
        public const int SIMULATION_BENEFIT_COLUMN_ID = 4;
        /// <summary>
        /// internal_benefit.
        /// </summary>
        public const int INTERNAL_BENEFIT_COLUMN_ID = 5;
        /// <summary>
        /// external_benefit.
        /// </summary>
        public const int EXTERNAL_BENEFIT_COLUMN_ID = 6;
        /// <summary>
        /// value_of_memory.
        /// </summary>
        public const int VALUE_OF_MEMORY_COLUMN_ID = 7;
        /// <summary>
        /// periodic_freed_kb.
        /// </summary>
        public const int PERIODIC_FREED_KB_COLUMN_ID = 8;
        /// <summary>
        /// internal_freed_kb.
        /// </summary>
        public const int INTERNAL_FREED_KB_COLUMN_ID = 9;
    }
}
