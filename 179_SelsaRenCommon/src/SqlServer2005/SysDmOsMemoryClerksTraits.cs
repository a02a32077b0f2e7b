using System;

namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns one row per memory clerk that is currently active in the instance of Microsoft SQL Server. A clerk is an internal component implementing a policy to perform a specific task. Memory clerks allow page allocations from a separate page allocator instance. In aggregate, these allocators establish the overall usage of memory by SQL Server and enable monitoring of memory type usage.
	/// </summary>
	public static class SysDmOsMemoryClerksTraits
	{
/// <summary>
/// Title: sys.dm_os_memory_clerks (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms190972.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_memory_clerks]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -637153227;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_memory_clerks"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MEMORY_CLERK_ADDRESS_COLUMN_ID = 1;
		/// <summary>
		/// Type and name are in the reverse order from the cache views: here type is 2 and name is
		/// 3, so these IDs cannot be shared with those classes.
		/// </summary>
		public const int TYPE_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int MEMORY_NODE_ID_COLUMN_ID = 4;
		/// <summary>
		/// Size columns are in kilobytes, and the page size at position 12 is in bytes. Convert
		/// before comparing, for example 8 KB equals 8192 bytes.
		/// </summary>
		public const int SINGLE_PAGES_KB_COLUMN_ID = 5;
		public const int MULTI_PAGES_KB_COLUMN_ID = 6;
		public const int VIRTUAL_MEMORY_RESERVED_KB_COLUMN_ID = 7;
		public const int VIRTUAL_MEMORY_COMMITTED_KB_COLUMN_ID = 8;
		public const int AWE_ALLOCATED_KB_COLUMN_ID = 9;
		public const int SHARED_MEMORY_RESERVED_KB_COLUMN_ID = 10;
		public const int SHARED_MEMORY_COMMITTED_KB_COLUMN_ID = 11;
		public const int PAGE_SIZE_BYTES_COLUMN_ID = 12;
		public const int PAGE_ALLOCATOR_ADDRESS_COLUMN_ID = 13;
		/// <summary>
		/// This is the last of the 14 columns.
		/// </summary>
		public const int HOST_ADDRESS_COLUMN_ID = 14;
	} //class SysDmOsMemoryClerksTraits
} //namespace
