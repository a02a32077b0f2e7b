/*
 * Constants describing [sys].[syscursorcolumns]: the bracketed full name, a negative object id,
 * schema and name, type "V" with all four kind flags false, and ids for fifteen columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSyscursorcolumnsTraits
    {
        public const string FULL_NAME = "[sys].[syscursorcolumns]";
        public const int ID = -198;
        public const string SCHEMA = "sys";
        public const string NAME = "syscursorcolumns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
        /// <summary>
        /// Ids follow declaration order from 1, so CURSOR_HANDLE is 1 and DBNAME is 15, which is
        /// the column count.
        /// </summary>
        public const int CURSOR_HANDLE_COLUMN_ID = 1;
        public const int COLUMN_NAME_COLUMN_ID = 2;
        public const int ORDINAL_POSITION_COLUMN_ID = 3;
        public const int COLUMN_CHARACTERISTICS_FLAGS_COLUMN_ID = 4;
        public const int COLUMN_SIZE_COLUMN_ID = 5;
        public const int DATA_TYPE_SQL_COLUMN_ID = 6;
        public const int COLUMN_PRECISION_COLUMN_ID = 7;
        public const int COLUMN_SCALE_COLUMN_ID = 8;
        public const int ORDER_POSITION_COLUMN_ID = 9;
        public const int ORDER_DIRECTION_COLUMN_ID = 10;
        /// <summary>
        /// HIDDEN_COLUMN_COLUMN_ID, 11, is the position of the HIDDEN_COLUMN column, not a flag.
        /// </summary>
        public const int HIDDEN_COLUMN_COLUMN_ID = 11;
        public const int COLUMNID_COLUMN_ID = 12;
        public const int OBJECTID_COLUMN_ID = 13;
        public const int DBID_COLUMN_ID = 14;
        public const int DBNAME_COLUMN_ID = 15;
    }
}
