/*
 * Describes the catalog view [sys].[stats] with const identity values and the positions of its ten
 * columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysStatsTraits
	{
		public const string FULL_NAME = @"[sys].[stats]";
		public const int ID = -402;
		public const string SCHEMA = @"sys";
		public const string NAME = @"stats";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// STATS_ID is at 3 here but at 2 in the stats columns class, so a position taken from one
		/// class cannot be reused for the other view.
		/// </summary>
		public const int STATS_ID_COLUMN_ID = 3;
		public const int AUTO_CREATED_COLUMN_ID = 4;
		public const int USER_CREATED_COLUMN_ID = 5;
		public const int NO_RECOMPUTE_COLUMN_ID = 6;
		public const int HAS_FILTER_COLUMN_ID = 7;
		public const int FILTER_DEFINITION_COLUMN_ID = 8;
		public const int IS_TEMPORARY_COLUMN_ID = 9;
		public const int IS_INCREMENTAL_COLUMN_ID = 10;
	}
}
