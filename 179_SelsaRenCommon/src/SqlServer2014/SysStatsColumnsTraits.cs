/*
 * Fixed metadata for the [sys].[stats_columns] view: its quoted full name and parts, type code
 * "V", all-false table-kind flags, and four ordinals. STATS_COLUMN_ID_COLUMN_ID and
 * COLUMN_ID_COLUMN_ID are the positions of columns whose own names end in _id.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysStatsColumnsTraits
    {
        public const string FULL_NAME = "[sys].[stats_columns]";
		public const int ID = -403;
		public const string SCHEMA = "sys";
		public const string NAME = "stats_columns";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int STATS_ID_COLUMN_ID = 2;
        public const int STATS_COLUMN_ID_COLUMN_ID = 3;
        public const int COLUMN_ID_COLUMN_ID = 4;
    }
}
