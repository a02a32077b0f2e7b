/*
 * Constants identifying the [sys].[syscursors] view and numbering its twelve columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSyscursorsTraits
    {
        public const string FULL_NAME = "[sys].[syscursors]";
        /// <summary>
        /// Decimal -200; padding the literal to ten digits has no effect on the value.
        /// </summary>
        public const int ID = -0000000200;

        public const string SCHEMA = "sys";
        public const string NAME = "syscursors";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// CURSOR_HANDLE_COLUMN_ID is 1 here as in syscursorcolumns and syscursortables, but the
        /// handle sits at 3 in syscursorrefs.
        /// </summary>
        public const int CURSOR_HANDLE_COLUMN_ID = 1;
        public const int CURSOR_NAME_COLUMN_ID = 2;
        /// <summary>
        /// STATUS_COLUMN_ID differs by object: 3 here, 4 in syscomments, 5 in sysconstraints, so it
        /// has to be read through the matching traits class.
        /// </summary>
        public const int STATUS_COLUMN_ID = 3;
        public const int MODEL_COLUMN_ID = 4;
        public const int CONCURRENCY_COLUMN_ID = 5;
        public const int SCROLLABLE_COLUMN_ID = 6;
        public const int OPEN_STATUS_COLUMN_ID = 7;
        public const int CURSOR_ROWS_COLUMN_ID = 8;
        public const int FETCH_STATUS_COLUMN_ID = 9;
        public const int COLUMN_COUNT_COLUMN_ID = 10;
        public const int ROW_COUNT_COLUMN_ID = 11;
        public const int LAST_OPERATION_COLUMN_ID = 12;
    }
}
