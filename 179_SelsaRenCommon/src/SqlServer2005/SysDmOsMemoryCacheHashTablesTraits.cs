namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// System views sys.dm_os_memory_cache_entries, sys.dm_os_memory_cache_hash_tables, and sys.dm_os_memory_cache_counters provide information about the caches in the Database Engine.
	/// </summary>
	public static class SysDmOsMemoryCacheHashTablesTraits
	{
/// <summary>
/// Title: sys.dm_os_memory_cache_entries (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/cc280851(SQL.90).aspx
/// 
/// Title: sys.dm_os_memory_cache_hash_tables (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/cc280763(SQL.90).aspx
/// 
/// Remarks
/// The dynamic management views (DMV) show current state of each cache, such as policy (ObjectStore or UserStore), type,
/// size, clock hands, and number of entries. Users of these DMVs can identify memory-related issues and performance from
/// both macro and micro perspectives.
/// 
/// For example, by joining sys.dm_os_memory_cache_entries and sys.dm_os_memory_cache_hash_tables through the pool_id and
/// bucketid columns and omitting the filter on the bucket list, a user can see which caches cause the long hash chains.
/// The output from these DMVs can then be correlated with Dynamic Management Views (DMVs), Dynamic Management Functions 
/// (DMFs), and Performance Monitor to resolve the issue.
/// 
/// These catalog views provide information about the Database Engine. They do not expose the internals of each cache.
/// 
/// Cache internal layout is not documented. The ability of users to troubleshoot memory-related issues by using these 
/// views can help users identify and resolve many memory issues.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_memory_cache_hash_tables]";
		/// <summary>
		/// This ID is stored separately from the entries view's ID, and the two must never be
		/// swapped, because lookups by object ID rely on each view having its own.
		/// </summary>
		public const int ID = -428028999;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_memory_cache_hash_tables"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The first three positions match the entries view, so code can read cache address, name
		/// and type at the same ordinals from both views.
		/// </summary>
		public const int CACHE_ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		/// <summary>
		/// From position 4 on, the columns differ from the entries view, so an ID from one class
		/// must not be used on the other.
		/// </summary>
		public const int TABLE_LEVEL_COLUMN_ID = 4;
		public const int BUCKETS_COUNT_COLUMN_ID = 5;
		public const int BUCKETS_IN_USE_COUNT_COLUMN_ID = 6;
		public const int BUCKETS_MIN_LENGTH_COLUMN_ID = 7;
		public const int BUCKETS_MAX_LENGTH_COLUMN_ID = 8;
		public const int BUCKETS_AVG_LENGTH_COLUMN_ID = 9;
		public const int BUCKETS_MAX_LENGTH_EVER_COLUMN_ID = 10;
		public const int HITS_COUNT_COLUMN_ID = 11;
		public const int MISSES_COUNT_COLUMN_ID = 12;
		public const int BUCKETS_AVG_SCAN_HIT_LENGTH_COLUMN_ID = 13;
		/// <summary>
		/// This is the last of the 14 columns.
		/// </summary>
		public const int BUCKETS_AVG_SCAN_MISS_LENGTH_COLUMN_ID = 14;
	} //class SysDmOsMemoryCacheHashTablesTraits
} //namespace
