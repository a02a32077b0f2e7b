/*
 * Holds compile-time constants for the sys.remote_data_archive_tables view: name parts, type code,
 * four false kind flags and column ordinals 1 through 8.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysRemoteDataArchiveTablesTraits
	{
		public const string FULL_NAME = "[sys].[remote_data_archive_tables]";
		public const int ID = -568;
		public const string SCHEMA = "sys";
		public const string NAME = "remote_data_archive_tables";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		public const int OBJECT_ID_COLUMN_ID = 1;
		/// <summary>
		/// The same-named column is ordinal 1 in SysRemoteDataArchiveDatabasesTraits.
		/// </summary>
		public const int REMOTE_DATABASE_ID_COLUMN_ID = 2;
		public const int REMOTE_TABLE_NAME_COLUMN_ID = 3;
		public const int FILTER_PREDICATE_COLUMN_ID = 4;
		/// <summary>
		/// The _DESC ordinal follows its code column, 5 then 6, as in the other classes that pair
		/// them.
		/// </summary>
		public const int MIGRATION_DIRECTION_COLUMN_ID = 5;
		public const int MIGRATION_DIRECTION_DESC_COLUMN_ID = 6;
		public const int IS_MIGRATION_PAUSED_COLUMN_ID = 7;
		public const int IS_RECONCILED_COLUMN_ID = 8;
	}
}
