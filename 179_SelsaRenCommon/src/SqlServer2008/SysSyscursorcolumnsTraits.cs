/*
 * Constants identifying the [sys].[syscursorcolumns] view and giving ordinals for its fifteen
 * columns, from the cursor handle through the database name.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSyscursorcolumnsTraits
    {
        public const string FULL_NAME = "[sys].[syscursorcolumns]";
        /// <summary>
        /// Decimal -198; IDs -197 to -203 run consecutively across syscurconfigs, the cursor views,
        /// sysdatabases and sysdevices.
        /// </summary>
        public const int ID = -0000000198;

        public const string SCHEMA = "sys";
        public const string NAME = "syscursorcolumns";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals run 1 through 15 with no gaps; inserting a column means renumbering every
        /// constant below it.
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
        public const int HIDDEN_COLUMN_COLUMN_ID = 11;
        /// <summary>
        /// Ordinal 12 of the columnid column; it is distinct from ORDINAL_POSITION_COLUMN_ID, which
        /// is 3.
        /// </summary>
        public const int COLUMNID_COLUMN_ID = 12;
        public const int OBJECTID_COLUMN_ID = 13;
        public const int DBID_COLUMN_ID = 14;
        public const int DBNAME_COLUMN_ID = 15;
    }
}
