/*
 * Constants identifying the [sys].[syscursortables] view and numbering its nine columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSyscursortablesTraits
    {
        public const string FULL_NAME = "[sys].[syscursortables]";
        public const int ID = -0000000201;

        public const string SCHEMA = "sys";
        public const string NAME = "syscursortables";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        /// <summary>
        /// As for each type "V" entry in this set, all four classification flags are false.
        /// </summary>
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals run 1 to 9; OBJECTID, DBID and DBNAME sit at 7 to 9 here but at 13 to 15 in
        /// SysSyscursorcolumnsTraits.
        /// </summary>
        public const int CURSOR_HANDLE_COLUMN_ID = 1;
        public const int TABLE_OWNER_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        public const int OPTIMIZER_HINT_COLUMN_ID = 4;
        public const int LOCK_TYPE_COLUMN_ID = 5;
        public const int SERVER_NAME_COLUMN_ID = 6;
        public const int OBJECTID_COLUMN_ID = 7;
        public const int DBID_COLUMN_ID = 8;
        public const int DBNAME_COLUMN_ID = 9;
    }
}
