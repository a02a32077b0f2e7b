/*
 * Holds constant metadata for sys.dm_fts_active_catalogs, type code "V", with four false flags and
 * one-based positions for 16 columns, from DATABASE_ID at 1 to IS_IMPORTING at 16.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_fts_active_catalogs
	/// </summary>
	public static class SysDmFtsActiveCatalogsTraits
	{
		public const string FULL_NAME = "[sys].[dm_fts_active_catalogs]";

		public const int ID = -529134704;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_fts_active_catalogs";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns

		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int CATALOG_ID_COLUMN_ID = 2;
		public const int MEMORY_ADDRESS_COLUMN_ID = 3;
		/// <summary>
		/// This is the position of the name column, 4. It is unrelated to the NAME constant above,
		/// which holds the view's own name.
		/// </summary>
		public const int NAME_COLUMN_ID = 4;
		public const int IS_PAUSED_COLUMN_ID = 5;
		/// <summary>
		/// STATUS and PREVIOUS_STATUS are each followed by a _DESCRIPTION column, at 6 and 7 and at
		/// 8 and 9.
		/// </summary>
		public const int STATUS_COLUMN_ID = 6;
		public const int STATUS_DESCRIPTION_COLUMN_ID = 7;
		public const int PREVIOUS_STATUS_COLUMN_ID = 8;
		public const int PREVIOUS_STATUS_DESCRIPTION_COLUMN_ID = 9;
		public const int WORKER_COUNT_COLUMN_ID = 10;
		public const int ACTIVE_FTS_INDEX_COUNT_COLUMN_ID = 11;
		public const int AUTO_POPULATION_COUNT_COLUMN_ID = 12;
		public const int MANUAL_POPULATION_COUNT_COLUMN_ID = 13;
		public const int FULL_INCREMENTAL_POPULATION_COUNT_COLUMN_ID = 14;
		public const int ROW_COUNT_IN_THOUSANDS_COLUMN_ID = 15;
		public const int IS_IMPORTING_COLUMN_ID = 16;

		#endregion
	}
}
