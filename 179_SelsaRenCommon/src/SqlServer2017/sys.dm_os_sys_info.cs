/*
 * Holds compile-time constants for the sys.dm_os_sys_info view, so other code can name the view,
 * its id and each column position without writing literal strings or numbers. Identity fields come
 * first, then the object kind with four false flags, then one 1-based ordinal per column.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmOsSysInfoTraits
	{
		/// <summary>
		/// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot, so
		/// "sys" and "dm_os_sys_info" give "[sys].[dm_os_sys_info]"; change all three together or
		/// they drift apart.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_sys_info]";
		/// <summary>
		/// As a const, this id is copied into each assembly that reads it at build time, so a
		/// changed value reaches those callers only after they are recompiled.
		/// </summary>
		public const int ID = -215103612;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_sys_info";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Column ids run from 1 to 35 in declaration order with no gaps, so inserting a column
		/// means renumbering every constant after it.
		/// </summary>
		public const int CPU_TICKS_COLUMN_ID = 1;
		public const int MS_TICKS_COLUMN_ID = 2;
		public const int CPU_COUNT_COLUMN_ID = 3;
		public const int HYPERTHREAD_RATIO_COLUMN_ID = 4;
		public const int PHYSICAL_MEMORY_KB_COLUMN_ID = 5;
		public const int VIRTUAL_MEMORY_KB_COLUMN_ID = 6;
		public const int COMMITTED_KB_COLUMN_ID = 7;
		public const int COMMITTED_TARGET_KB_COLUMN_ID = 8;
		public const int VISIBLE_TARGET_KB_COLUMN_ID = 9;
		public const int STACK_SIZE_IN_BYTES_COLUMN_ID = 10;
		public const int OS_QUANTUM_COLUMN_ID = 11;
		public const int OS_ERROR_MODE_COLUMN_ID = 12;
		public const int OS_PRIORITY_CLASS_COLUMN_ID = 13;
		public const int MAX_WORKERS_COUNT_COLUMN_ID = 14;
		public const int SCHEDULER_COUNT_COLUMN_ID = 15;
		public const int SCHEDULER_TOTAL_COUNT_COLUMN_ID = 16;
		public const int DEADLOCK_MONITOR_SERIAL_NUMBER_COLUMN_ID = 17;
		public const int SQLSERVER_START_TIME_MS_TICKS_COLUMN_ID = 18;
		public const int SQLSERVER_START_TIME_COLUMN_ID = 19;
		public const int AFFINITY_TYPE_COLUMN_ID = 20;
		public const int AFFINITY_TYPE_DESC_COLUMN_ID = 21;
		public const int PROCESS_KERNEL_TIME_MS_COLUMN_ID = 22;
		public const int PROCESS_USER_TIME_MS_COLUMN_ID = 23;
		public const int TIME_SOURCE_COLUMN_ID = 24;
		public const int TIME_SOURCE_DESC_COLUMN_ID = 25;
		public const int VIRTUAL_MACHINE_TYPE_COLUMN_ID = 26;
		public const int VIRTUAL_MACHINE_TYPE_DESC_COLUMN_ID = 27;
		public const int SOFTNUMA_CONFIGURATION_COLUMN_ID = 28;
		public const int SOFTNUMA_CONFIGURATION_DESC_COLUMN_ID = 29;
		public const int PROCESS_PHYSICAL_AFFINITY_COLUMN_ID = 30;
		public const int SQL_MEMORY_MODEL_COLUMN_ID = 31;
		public const int SQL_MEMORY_MODEL_DESC_COLUMN_ID = 32;
		public const int SOCKET_COUNT_COLUMN_ID = 33;
		public const int CORES_PER_SOCKET_COLUMN_ID = 34;
		public const int NUMA_NODE_COUNT_COLUMN_ID = 35;
	}
}
