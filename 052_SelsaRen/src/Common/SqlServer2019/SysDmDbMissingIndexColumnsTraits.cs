/*
 * Const metadata for [sys].[dm_db_missing_index_columns], whose TYPE "IF" is the sys.objects code
 * for an inline table-valued function, plus ids 1 to 3 for its three result columns.
 */
namespace SelsaRen.Common.SqlServer2019
{
    public static class SysDmDbMissingIndexColumnsTraits
    {
        public const string FULL_NAME = @"[sys].[dm_db_missing_index_columns]";
        public const int ID = -963369315;
        public const string SCHEMA = @"sys";
        public const string NAME = @"dm_db_missing_index_columns";
        public const string TYPE = @"IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Each constant is a column name followed by _COLUMN_ID. A column that is itself called
        /// column_id therefore yields the doubled name COLUMN_ID_COLUMN_ID.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 1;
        public const int COLUMN_NAME_COLUMN_ID = 2;
        public const int COLUMN_USAGE_COLUMN_ID = 3;
    }
}
