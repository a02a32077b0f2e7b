/*
 * Describes the catalog view [sys].[stats_columns] with const identity values and the positions of
 * its four columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysStatsColumnsTraits
	{
		public const string FULL_NAME = @"[sys].[stats_columns]";
		public const int ID = -403;
		public const string SCHEMA = @"sys";
		public const string NAME = @"stats_columns";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int STATS_ID_COLUMN_ID = 2;
		/// <summary>
		/// STATS_COLUMN_ID_COLUMN_ID and COLUMN_ID_COLUMN_ID give positions 3 and 4 for columns
		/// named stats_column_id and column_id, each with the suffix every constant here carries.
		/// </summary>
		public const int STATS_COLUMN_ID_COLUMN_ID = 3;
		public const int COLUMN_ID_COLUMN_ID = 4;
	}
}
