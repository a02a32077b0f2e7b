/*
 * Gives compile-time constants for the [sys].[dm_os_memory_broker_clerks] view, its identity and
 * flags, and the numbers of its nine columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsMemoryBrokerClerksTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_broker_clerks]";
        public const int ID = -551361778;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_broker_clerks";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Numbers run from CLERK_NAME at 1 to INTERNAL_FREED_KB at 9, one per column in
        /// declaration order with no gaps, so an added column would take 10.
        /// </summary>
        public const int CLERK_NAME_COLUMN_ID = 1;
        public const int TOTAL_KB_COLUMN_ID = 2;
        public const int SIMULATED_KB_COLUMN_ID = 3;
        public const int SIMULATION_BENEFIT_COLUMN_ID = 4;
        public const int INTERNAL_BENEFIT_COLUMN_ID = 5;
        public const int EXTERNAL_BENEFIT_COLUMN_ID = 6;
        public const int VALUE_OF_MEMORY_COLUMN_ID = 7;
        public const int PERIODIC_FREED_KB_COLUMN_ID = 8;
        public const int INTERNAL_FREED_KB_COLUMN_ID = 9;
    }
}
