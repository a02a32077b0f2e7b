/*
 * Constant metadata for the SQL Server system view [sys].[dm_os_memory_nodes]: its quoted full
 * name, identifier, schema and name, type code, kind flags and the 1-based position of each of its
 * twelve columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
  
    public static class SysDmOsMemoryNodesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_nodes]";
		public const int ID = -46687631;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_memory_nodes";

		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// MEMORY_NODE_ID is 1 here, but it is 4 in SysDmOsMemoryClerksTraits and 8 in
		/// SysDmOsMemoryObjectsTraits. A column name shared between views does not mean the column
		/// sits at the same position.
		/// </summary>
		public const int MEMORY_NODE_ID_COLUMN_ID = 1;
		public const int VIRTUAL_ADDRESS_SPACE_RESERVED_KB_COLUMN_ID = 2;
		public const int VIRTUAL_ADDRESS_SPACE_COMMITTED_KB_COLUMN_ID = 3;
		public const int LOCKED_PAGE_ALLOCATIONS_KB_COLUMN_ID = 4;
		public const int PAGES_KB_COLUMN_ID = 5;
		public const int SHARED_MEMORY_RESERVED_KB_COLUMN_ID = 6;
		public const int SHARED_MEMORY_COMMITTED_KB_COLUMN_ID = 7;
		public const int CPU_AFFINITY_MASK_COLUMN_ID = 8;
		public const int ONLINE_SCHEDULER_MASK_COLUMN_ID = 9;
		public const int PROCESSOR_GROUP_COLUMN_ID = 10;
		public const int FOREIGN_COMMITTED_KB_COLUMN_ID = 11;
		public const int TARGET_KB_COLUMN_ID = 12;
	}
}
