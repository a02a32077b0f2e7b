/*
 * Constant metadata for the SQL Server system view [sys].[dm_os_performance_counters]: its name
 * parts, identifier, type code, kind flags and the 1-based positions of its five columns.
 */
namespace SelsaRen.Common.SqlServer2016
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
		/// The counter's value is at position 4 and its type at position 5; the three name columns
		/// come before them.
		/// </summary>
		public const int OBJECT_NAME_COLUMN_ID = 1;
		public const int COUNTER_NAME_COLUMN_ID = 2;
		public const int INSTANCE_NAME_COLUMN_ID = 3;
		public const int CNTR_VALUE_COLUMN_ID = 4;
		public const int CNTR_TYPE_COLUMN_ID = 5;
	}
}
