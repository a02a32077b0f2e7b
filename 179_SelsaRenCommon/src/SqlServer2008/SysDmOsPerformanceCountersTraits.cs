/*
 * Holds constants naming the view [sys].[dm_os_performance_counters] and the 1-based positions of
 * its five columns, in declaration order.
 */
namespace SelsaRen.Common.SqlServer2008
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
        /// <summary>
        /// Positions are 1-based, so a zero-based index is one less; the column at 4 would be index
        /// 3.
        /// </summary>
        public const int OBJECT_NAME_COLUMN_ID = 1;
        public const int COUNTER_NAME_COLUMN_ID = 2;
        public const int INSTANCE_NAME_COLUMN_ID = 3;
        public const int CNTR_VALUE_COLUMN_ID = 4;
        public const int CNTR_TYPE_COLUMN_ID = 5;
    }
}
