/*
 * Holds constants describing the view sys.dm_fts_active_catalogs. They cover the quoted name, an
 * integer ID, schema and name, type V, four false flags and sixteen gapless 1-based column
 * ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
{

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
	public const int DATABASE_ID_COLUMN_ID = 1;
	public const int CATALOG_ID_COLUMN_ID = 2;
	public const int MEMORY_ADDRESS_COLUMN_ID = 3;
	public const int NAME_COLUMN_ID = 4;
	public const int IS_PAUSED_COLUMN_ID = 5;
	/// <summary>
	/// STATUS and PREVIOUS_STATUS are each followed directly by a description column: 6 and 7, then
	/// 8 and 9.
	/// </summary>
	public const int STATUS_COLUMN_ID = 6;
	public const int STATUS_DESCRIPTION_COLUMN_ID = 7;
	public const int PREVIOUS_STATUS_COLUMN_ID = 8;
	public const int PREVIOUS_STATUS_DESCRIPTION_COLUMN_ID = 9;
	public const int WORKER_COUNT_COLUMN_ID = 10;
	public const int ACTIVE_FTS_INDEX_COUNT_COLUMN_ID = 11;
	/// <summary>
	/// The three population counts sit at 12 to 14. The row count follows at 15 and IS_IMPORTING
	/// comes last at 16.
	/// </summary>
	public const int AUTO_POPULATION_COUNT_COLUMN_ID = 12;
	public const int MANUAL_POPULATION_COUNT_COLUMN_ID = 13;
	public const int FULL_INCREMENTAL_POPULATION_COUNT_COLUMN_ID = 14;
	public const int ROW_COUNT_IN_THOUSANDS_COLUMN_ID = 15;
	public const int IS_IMPORTING_COLUMN_ID = 16;
}

}
