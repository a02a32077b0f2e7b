/*
 * Gives compile-time constants for the [sys].[dm_os_performance_counters] view, its identity and
 * flags, and the numbers of its five columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsPerformanceCountersTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_performance_counters]";
        public const int ID = -169782400;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_performance_counters";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_NAME_COLUMN_ID = 1;
        public const int COUNTER_NAME_COLUMN_ID = 2;
        public const int INSTANCE_NAME_COLUMN_ID = 3;
        /// <summary>
        /// CNTR_VALUE and CNTR_TYPE, at 4 and 5, follow the three name columns numbered 1 to 3.
        /// </summary>
        public const int CNTR_VALUE_COLUMN_ID = 4;
        public const int CNTR_TYPE_COLUMN_ID = 5;
    }
}
