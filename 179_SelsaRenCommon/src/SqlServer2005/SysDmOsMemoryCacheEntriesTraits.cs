namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Contains data on the cache entries in this Microsoft SQL Server instance. Each row in the view represents a single cache entry.
	/// </summary>
	public static class SysDmOsMemoryCacheEntriesTraits
	{
/// <summary>
/// Title: sys.dm_os_memory_cache_entries (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/cc280851(SQL.90).aspx
/// 
/// System views sys.dm_os_memory_cache_entries, sys.dm_os_memory_cache_hash_tables, and 
/// sys.dm_os_memory_cache_counters provide information about the caches in the Database Engine.
/// 
/// The dynamic management views (DMV) show current state of each cache, such as policy (ObjectStore or UserStore), type, 
/// size, clock hands, and number of entries. Users of these DMVs can identify memory-related issues and performance from 
/// both macro and micro perspectives.
/// 
/// For example, by joining sys.dm_os_memory_cache_entries and sys.dm_os_memory_cache_hash_tables through 
/// the pool_id and bucketid columns and omitting the filter on the bucket list, a user can see which caches cause the long 
/// hash chains. The output from these DMVs can then be correlated with Dynamic Management Views (DMVs), Dynamic Management 
/// Functions (DMFs), and Performance Monitor to resolve the issue.
/// 
/// These catalog views provide information about the Database Engine. They do not expose the internals of each cache.
/// 
/// Cache internal layout is not documented. The ability of users to troubleshoot memory-related issues by using these views 
/// can help users identify and resolve many memory issues.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_memory_cache_entries]";
		/// <summary>
		/// Because these are const fields, every assembly that reads them copies the value in at
		/// compile time, so a changed value reaches callers only after they are rebuilt.
		/// </summary>
		public const int ID = -461194620;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_memory_cache_entries"; 
		/// <summary>
		/// "V" is the sys.objects type code for a view, which is why all four table flags below are
		/// false.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column IDs are 1-based positions in the view. An ADO.NET data reader counts ordinals
		/// from zero, so the cache address column is read at ordinal 0.
		/// </summary>
		public const int CACHE_ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int ENTRY_ADDRESS_COLUMN_ID = 4;
		public const int ENTRY_DATA_ADDRESS_COLUMN_ID = 5;
		public const int IN_USE_COUNT_COLUMN_ID = 6;
		public const int IS_DIRTY_COLUMN_ID = 7;
		public const int DISK_IOS_COUNT_COLUMN_ID = 8;
		public const int CONTEXT_SWITCHES_COUNT_COLUMN_ID = 9;
		public const int ORIGINAL_COST_COLUMN_ID = 10;
		public const int CURRENT_COST_COLUMN_ID = 11;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 12;
		public const int PAGES_ALLOCATED_COUNT_COLUMN_ID = 13;
		/// <summary>
		/// This is the last column, so the view holds 14 columns. A query that lists fewer columns
		/// or reorders them breaks these positions.
		/// </summary>
		public const int ENTRY_DATA_COLUMN_ID = 14;
	} //class SysDmOsMemoryCacheEntriesTraits
} //namespace
