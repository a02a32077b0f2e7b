/*
 * Constants naming sys.dm_exec_cursors, whose TYPE IF marks an inline table-valued function in
 * sys.objects, and giving its 22 columns consecutive IDs from 1. Callers select a column by
 * constant instead of by a literal number.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecCursorsTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_cursors]";
        public const int ID = -838405656;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_cursors";
        public const string TYPE  =  "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// SESSION_ID is 1 here, as in the connections class.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int CURSOR_ID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int PROPERTIES_COLUMN_ID = 4;
        public const int SQL_HANDLE_COLUMN_ID = 5;
        /// <summary>
        /// The statement start and end offsets are adjacent at 6 and 7, directly after SQL_HANDLE
        /// at 5.
        /// </summary>
        public const int STATEMENT_START_OFFSET_COLUMN_ID = 6;
        public const int STATEMENT_END_OFFSET_COLUMN_ID = 7;
        public const int PLAN_GENERATION_NUM_COLUMN_ID = 8;
        public const int CREATION_TIME_COLUMN_ID = 9;
        /// <summary>
        /// The three IS_ flags fill 10 to 12, and the FETCH_ columns follow at 13 to 15.
        /// </summary>
        public const int IS_OPEN_COLUMN_ID = 10;
        public const int IS_ASYNC_POPULATION_COLUMN_ID = 11;
        public const int IS_CLOSE_ON_COMMIT_COLUMN_ID = 12;
        public const int FETCH_STATUS_COLUMN_ID = 13;
        public const int FETCH_BUFFER_SIZE_COLUMN_ID = 14;
        public const int FETCH_BUFFER_START_COLUMN_ID = 15;
        public const int ANSI_POSITION_COLUMN_ID = 16;
        public const int WORKER_TIME_COLUMN_ID = 17;
        public const int READS_COLUMN_ID = 18;
        public const int WRITES_COLUMN_ID = 19;
        public const int DORMANT_DURATION_COLUMN_ID = 20;
        /// <summary>
        /// STATEMENT_SQL_HANDLE and STATEMENT_CONTEXT_ID are the last two IDs, so 22 is the column
        /// count.
        /// </summary>
        public const int STATEMENT_SQL_HANDLE_COLUMN_ID = 21;
        public const int STATEMENT_CONTEXT_ID_COLUMN_ID = 22;
    }
}
