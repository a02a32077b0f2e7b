/*
 * Holds constant metadata for sys.dm_fts_index_population, type code "V", four false flags and
 * one-based positions for 19 columns, ending with INCREMENTAL_TIMESTAMP at 19. As consts, the
 * values are compiled into the code that reads them.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_fts_index_population
	/// </summary>
	public static class SysDmFtsIndexPopulationTraits
	{
		public const string FULL_NAME = "[sys].[dm_fts_index_population]";

		public const int ID = -596959306;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_fts_index_population";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns

		/// <summary>
		/// DATABASE_ID and CATALOG_ID take 1 and 2, the same positions as in
		/// SysDmFtsActiveCatalogsTraits. MEMORY_ADDRESS, however, is 4 here and 3 there.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int CATALOG_ID_COLUMN_ID = 2;
		public const int TABLE_ID_COLUMN_ID = 3;
		public const int MEMORY_ADDRESS_COLUMN_ID = 4;
		/// <summary>
		/// Each coded column is followed by its _DESCRIPTION column: population type at 5 and 6,
		/// status at 11 and 12, completion type at 13 and 14, and queued population type at 16 and
		/// 17.
		/// </summary>
		public const int POPULATION_TYPE_COLUMN_ID = 5;
		public const int POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 6;
		public const int IS_CLUSTERED_INDEX_SCAN_COLUMN_ID = 7;
		public const int RANGE_COUNT_COLUMN_ID = 8;
		public const int COMPLETED_RANGE_COUNT_COLUMN_ID = 9;
		public const int OUTSTANDING_BATCH_COUNT_COLUMN_ID = 10;
		public const int STATUS_COLUMN_ID = 11;
		public const int STATUS_DESCRIPTION_COLUMN_ID = 12;
		public const int COMPLETION_TYPE_COLUMN_ID = 13;
		public const int COMPLETION_TYPE_DESCRIPTION_COLUMN_ID = 14;
		public const int WORKER_COUNT_COLUMN_ID = 15;
		public const int QUEUED_POPULATION_TYPE_COLUMN_ID = 16;
		public const int QUEUED_POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 17;
		public const int START_TIME_COLUMN_ID = 18;
		public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 19;

		#endregion
	}
}
