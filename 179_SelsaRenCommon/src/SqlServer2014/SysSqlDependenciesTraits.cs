/*
 * Fixed metadata for the [sys].[sql_dependencies] view: its quoted full name, schema and name
 * parts, type code "V", four false table-kind flags, and nine one-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysSqlDependenciesTraits
    {
        public const string FULL_NAME = "[sys].[sql_dependencies]";
		public const int ID = -422;
		public const string SCHEMA = "sys";
		public const string NAME = "sql_dependencies";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int OBJECT_ID_COLUMN_ID = 3;
        /// <summary>
        /// COLUMN_ID_COLUMN_ID is the ordinal, 4, of a column that is itself named column_id, not a
        /// column id value.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 4;
        public const int REFERENCED_MAJOR_ID_COLUMN_ID = 5;
        public const int REFERENCED_MINOR_ID_COLUMN_ID = 6;
        public const int IS_SELECTED_COLUMN_ID = 7;
        public const int IS_UPDATED_COLUMN_ID = 8;
        public const int IS_SELECT_ALL_COLUMN_ID = 9;
    }
}
