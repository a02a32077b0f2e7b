/*
 * Describes the sys.index_columns catalog view as compile-time constants: its bracketed name, an
 * ID, its object type and kind flags, and the 1-based position of each of its eight columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysIndexColumnsTraits
    {
        public const string FULL_NAME = "[sys].[index_columns]";
        public const int ID = -401;
        public const string SCHEMA = "sys";
        public const string NAME = "index_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        public const int INDEX_COLUMN_ID_COLUMN_ID = 3;
        /// <summary>
        /// The doubled suffix comes from the naming pattern, where the view's column_id column plus
        /// _COLUMN_ID gives COLUMN_ID_COLUMN_ID.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 4;
        public const int KEY_ORDINAL_COLUMN_ID = 5;
        public const int PARTITION_ORDINAL_COLUMN_ID = 6;
        public const int IS_DESCENDING_KEY_COLUMN_ID = 7;
        public const int IS_INCLUDED_COLUMN_COLUMN_ID = 8;
    }
}
