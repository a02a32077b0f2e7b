/*
 * Holds constants that name [sys].[dm_exec_cursors] and give one-based ids to its twenty-two
 * columns. TYPE is "IF" rather than "V". The members are plain consts with no logic, so this class
 * has no state.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmExecCursorsTraits
    {
        /// <summary>
        /// Must equal the bracketed SCHEMA and NAME, and nothing keeps them in step.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_cursors]";
        public const Int32 ID = -838405656;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_cursors";
        /// <summary>
        /// "IF" is the sys.objects code for an inline table-valued function.
        /// </summary>
        public const string TYPE = "IF";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 22 without gaps.
        /// </summary>
        public const Int32 SESSION_ID_COLUMN_ID = 1;
        public const Int32 CURSOR_ID_COLUMN_ID = 2;
        /// <summary>
        /// This is the id of the "name" column. It is separate from the NAME const, which holds the
        /// object's own name.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 3;
        public const Int32 PROPERTIES_COLUMN_ID = 4;
        public const Int32 SQL_HANDLE_COLUMN_ID = 5;
        /// <summary>
        /// The start offset and end offset sit at consecutive ids, 6 and 7.
        /// </summary>
        public const Int32 STATEMENT_START_OFFSET_COLUMN_ID = 6;
        public const Int32 STATEMENT_END_OFFSET_COLUMN_ID = 7;
        public const Int32 PLAN_GENERATION_NUM_COLUMN_ID = 8;
        public const Int32 CREATION_TIME_COLUMN_ID = 9;
        public const Int32 IS_OPEN_COLUMN_ID = 10;
        public const Int32 IS_ASYNC_POPULATION_COLUMN_ID = 11;
        public const Int32 IS_CLOSE_ON_COMMIT_COLUMN_ID = 12;
        public const Int32 FETCH_STATUS_COLUMN_ID = 13;
        public const Int32 FETCH_BUFFER_SIZE_COLUMN_ID = 14;
        public const Int32 FETCH_BUFFER_START_COLUMN_ID = 15;
        public const Int32 ANSI_POSITION_COLUMN_ID = 16;
        public const Int32 WORKER_TIME_COLUMN_ID = 17;
        public const Int32 READS_COLUMN_ID = 18;
        public const Int32 WRITES_COLUMN_ID = 19;
        public const Int32 DORMANT_DURATION_COLUMN_ID = 20;
        /// <summary>
        /// The statement handle at 21 is apart from SQL_HANDLE at 5.
        /// </summary>
        public const Int32 STATEMENT_SQL_HANDLE_COLUMN_ID = 21;
        public const Int32 STATEMENT_CONTEXT_ID_COLUMN_ID = 22;
    }
}
