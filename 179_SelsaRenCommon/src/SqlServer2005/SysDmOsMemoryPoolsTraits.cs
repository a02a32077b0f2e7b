namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Describes the memory pools (object stores) in the instance of SQL Server.
	/// </summary>
	public static class SysDmOsMemoryPoolsTraits
	{
/// <summary>
/// Title: sys.dm_os_memory_pools (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms175885.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_memory_pools]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -243150105;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_memory_pools"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MEMORY_POOL_ADDRESS_COLUMN_ID = 1;
		/// <summary>
		/// The pool ID at 2 is the value that can be joined with the cache hash tables.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int NAME_COLUMN_ID = 4;
		public const int MAX_FREE_ENTRIES_COUNT_COLUMN_ID = 5;
		public const int FREE_ENTRIES_COUNT_COLUMN_ID = 6;
		/// <summary>
		/// This is the last of the 7 columns.
		/// </summary>
		public const int REMOVED_IN_ALL_ROUNDS_COUNT_COLUMN_ID = 7;
	} //class SysDmOsMemoryPoolsTraits
} //namespace
