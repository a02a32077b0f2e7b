/*
 * Compile-time constants for [sys].[dm_os_memory_brokers], type code "V", carrying its names, ID,
 * four false flags and nine 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_os_memory_brokers]</summary>
	public static class SysDmOsMemoryBrokersTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_memory_brokers]";
		public const int ID = -1055124494;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_brokers";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 9 without gaps. POOL_ID is 1 here but 15 in the memory cache
		/// entries class, so the ordinal depends on which class is used.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 1;
		public const int MEMORY_BROKER_TYPE_COLUMN_ID = 2;
		public const int ALLOCATIONS_KB_COLUMN_ID = 3;
		public const int ALLOCATIONS_KB_PER_SEC_COLUMN_ID = 4;
		public const int PREDICTED_ALLOCATIONS_KB_COLUMN_ID = 5;
		public const int TARGET_ALLOCATIONS_KB_COLUMN_ID = 6;
		public const int FUTURE_ALLOCATIONS_KB_COLUMN_ID = 7;
		public const int OVERALL_LIMIT_KB_COLUMN_ID = 8;
		public const int LAST_NOTIFICATION_COLUMN_ID = 9;
	}
}
