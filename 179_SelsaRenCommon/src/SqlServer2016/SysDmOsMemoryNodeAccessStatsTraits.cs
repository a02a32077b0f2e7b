/*
 * Constant metadata for the SQL Server system view [sys].[dm_os_memory_node_access_stats]: its
 * name parts, identifier, type code, kind flags and the 1-based positions of its five columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
  
    public static class SysDmOsMemoryNodeAccessStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_node_access_stats]";
		public const int ID = -779543734;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_memory_node_access_stats";

		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Only positions 1 to 5 exist, and the two node columns come first.
		/// </summary>
		public const int LOCAL_NODE_COLUMN_ID = 1;
		public const int REMOTE_NODE_COLUMN_ID = 2;
		public const int PAGE_CLASS_COLUMN_ID = 3;
		public const int READ_COUNT_COLUMN_ID = 4;
		public const int WRITE_COUNT_COLUMN_ID = 5;
	}
}
