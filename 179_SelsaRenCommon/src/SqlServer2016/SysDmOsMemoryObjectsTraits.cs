/*
 * Constant metadata for the SQL Server system view [sys].[dm_os_memory_objects]: its quoted full
 * name, identifier, schema and name, type code, kind flags and the 1-based position of each of its
 * eighteen columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
  
    public static class SysDmOsMemoryObjectsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_objects]";
		public const int ID = -1021262241;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_memory_objects";

		/// <summary>
		/// TYPE and the four flags have the same values in each of these view classes: "V", with
		/// every IS_ flag false.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The positions run from 1 to 18. TYPE and NAME sit at 6 and 7 here rather than near the
		/// start.
		/// </summary>
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 1;
		public const int PARENT_ADDRESS_COLUMN_ID = 2;
		public const int PAGES_IN_BYTES_COLUMN_ID = 3;
		public const int CREATION_OPTIONS_COLUMN_ID = 4;
		public const int BYTES_USED_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int NAME_COLUMN_ID = 7;
		public const int MEMORY_NODE_ID_COLUMN_ID = 8;
		public const int CREATION_TIME_COLUMN_ID = 9;
		public const int PAGE_SIZE_IN_BYTES_COLUMN_ID = 10;
		public const int MAX_PAGES_IN_BYTES_COLUMN_ID = 11;
		public const int PAGE_ALLOCATOR_ADDRESS_COLUMN_ID = 12;
		public const int CREATION_STACK_ADDRESS_COLUMN_ID = 13;
		public const int SEQUENCE_NUM_COLUMN_ID = 14;
		public const int PARTITION_TYPE_COLUMN_ID = 15;
		public const int CONTENTION_FACTOR_COLUMN_ID = 16;
		public const int WAITING_TASKS_COUNT_COLUMN_ID = 17;
		public const int EXCLUSIVE_ACCESS_COUNT_COLUMN_ID = 18;
	}
}
