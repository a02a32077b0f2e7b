/*
 * Holds compile-time constants for the sys.dm_db_index_operational_stats object: its bracketed and
 * split names, an ID, a type code, four kind flags and 1-based ordinals for all 38 columns.
 * Callers compile the values in, so they must be rebuilt after any change.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDmDbIndexOperationalStats object.
	/// </summary>
	public static class SysDmDbIndexOperationalStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_index_operational_stats]";
		public const int ID = -500638940;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_index_operational_stats";
		/// <summary>
		/// TYPE is "IF" here, so a test of TYPE against "V" does not match this class.
		/// </summary>
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		/// <summary>
		/// The first four ordinals go to DATABASE_ID, OBJECT_ID, INDEX_ID and PARTITION_NUMBER, and
		/// the remaining 34 columns begin at 5.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int PARTITION_NUMBER_COLUMN_ID = 4;
		/// <summary>
		/// Leaf insert, delete, update and ghost counts sit at 5 to 8 and non-leaf insert, delete
		/// and update at 9 to 11. After them, leaf and non-leaf pairs for allocation take 12 and 13
		/// and for page merge take 14 and 15.
		/// </summary>
		public const int LEAF_INSERT_COUNT_COLUMN_ID = 5;
		public const int LEAF_DELETE_COUNT_COLUMN_ID = 6;
		public const int LEAF_UPDATE_COUNT_COLUMN_ID = 7;
		public const int LEAF_GHOST_COUNT_COLUMN_ID = 8;
		public const int NONLEAF_INSERT_COUNT_COLUMN_ID = 9;
		public const int NONLEAF_DELETE_COUNT_COLUMN_ID = 10;
		public const int NONLEAF_UPDATE_COUNT_COLUMN_ID = 11;
		public const int LEAF_ALLOCATION_COUNT_COLUMN_ID = 12;
		public const int NONLEAF_ALLOCATION_COUNT_COLUMN_ID = 13;
		public const int LEAF_PAGE_MERGE_COUNT_COLUMN_ID = 14;
		public const int NONLEAF_PAGE_MERGE_COUNT_COLUMN_ID = 15;
		public const int RANGE_SCAN_COUNT_COLUMN_ID = 16;
		public const int SINGLETON_LOOKUP_COUNT_COLUMN_ID = 17;
		public const int FORWARDED_FETCH_COUNT_COLUMN_ID = 18;
		public const int LOB_FETCH_IN_PAGES_COLUMN_ID = 19;
		public const int LOB_FETCH_IN_BYTES_COLUMN_ID = 20;
		public const int LOB_ORPHAN_CREATE_COUNT_COLUMN_ID = 21;
		public const int LOB_ORPHAN_INSERT_COUNT_COLUMN_ID = 22;
		public const int ROW_OVERFLOW_FETCH_IN_PAGES_COLUMN_ID = 23;
		public const int ROW_OVERFLOW_FETCH_IN_BYTES_COLUMN_ID = 24;
		public const int COLUMN_VALUE_PUSH_OFF_ROW_COUNT_COLUMN_ID = 25;
		public const int COLUMN_VALUE_PULL_IN_ROW_COUNT_COLUMN_ID = 26;
		/// <summary>
		/// Lock columns come in triples of count, wait count and wait milliseconds: rows at 27 to
		/// 29, pages at 30 to 32.
		/// </summary>
		public const int ROW_LOCK_COUNT_COLUMN_ID = 27;
		public const int ROW_LOCK_WAIT_COUNT_COLUMN_ID = 28;
		public const int ROW_LOCK_WAIT_IN_MS_COLUMN_ID = 29;
		public const int PAGE_LOCK_COUNT_COLUMN_ID = 30;
		public const int PAGE_LOCK_WAIT_COUNT_COLUMN_ID = 31;
		public const int PAGE_LOCK_WAIT_IN_MS_COLUMN_ID = 32;
		public const int INDEX_LOCK_PROMOTION_ATTEMPT_COUNT_COLUMN_ID = 33;
		public const int INDEX_LOCK_PROMOTION_COUNT_COLUMN_ID = 34;
		/// <summary>
		/// Latch waits pair a count with milliseconds, page latch at 35 and 36 and page I/O latch
		/// at 37 and 38, the last ordinal.
		/// </summary>
		public const int PAGE_LATCH_WAIT_COUNT_COLUMN_ID = 35;
		public const int PAGE_LATCH_WAIT_IN_MS_COLUMN_ID = 36;
		public const int PAGE_IO_LATCH_WAIT_COUNT_COLUMN_ID = 37;
		public const int PAGE_IO_LATCH_WAIT_IN_MS_COLUMN_ID = 38;
		#endregion Column trait constants
	}
}
