namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns one row per memory objects that is currently active in an instance of Microsoft® SQL Server 2005.
	/// </summary>
	public static class SysDmOsMemoryObjectsTraits
	{
/// <summary>
/// Title: sys.dm_os_memory_objects (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms190491.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_memory_objects]";
		public const int ID = -1021262241;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_memory_objects"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The address is at 1, the same position as the memory object address in the cache entries
		/// view, where it is at 12.
		/// </summary>
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 1;
		public const int PARENT_ADDRESS_COLUMN_ID = 2;
		/// <summary>
		/// The page count is at 3, not 13 as in the cache entries view. Always use the constant
		/// from the class that matches the view being read.
		/// </summary>
		public const int PAGES_ALLOCATED_COUNT_COLUMN_ID = 3;
		public const int CREATION_OPTIONS_COLUMN_ID = 4;
		public const int BYTES_USED_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int NAME_COLUMN_ID = 7;
		public const int MEMORY_NODE_ID_COLUMN_ID = 8;
		public const int CREATION_TIME_COLUMN_ID = 9;
		public const int PAGE_SIZE_IN_BYTES_COLUMN_ID = 10;
		public const int MAX_PAGES_ALLOCATED_COUNT_COLUMN_ID = 11;
		public const int PAGE_ALLOCATOR_ADDRESS_COLUMN_ID = 12;
		public const int CREATION_STACK_ADDRESS_COLUMN_ID = 13;
		/// <summary>
		/// This is the last of the 14 columns.
		/// </summary>
		public const int SEQUENCE_NUM_COLUMN_ID = 14;
	} //class SysDmOsMemoryObjectsTraits
} //namespace
