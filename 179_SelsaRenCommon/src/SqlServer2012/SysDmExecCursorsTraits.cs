/*
 * Holds, as constants, the metadata for [sys].[dm_exec_cursors], typed IF, the sys.objects code
 * for an inline table-valued function, with names, object id, kind flags and the 1-based positions
 * of twenty result columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecCursorsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_cursors]";
        public const int ID = -838405656;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_cursors";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int CURSOR_ID_COLUMN_ID = 2;
        /// <summary>
        /// NAME_COLUMN_ID is a result column position, 3, and is unrelated to the NAME constant,
        /// which holds the object's own name.
        /// </summary>
        public const int NAME_COLUMN_ID = 3;
        public const int PROPERTIES_COLUMN_ID = 4;
        public const int SQL_HANDLE_COLUMN_ID = 5;
        /// <summary>
        /// Statement start and end offsets occupy 6 and 7, right after SQL_HANDLE at 5.
        /// </summary>
        public const int STATEMENT_START_OFFSET_COLUMN_ID = 6;
        public const int STATEMENT_END_OFFSET_COLUMN_ID = 7;
        public const int PLAN_GENERATION_NUM_COLUMN_ID = 8;
        public const int CREATION_TIME_COLUMN_ID = 9;
        /// <summary>
        /// Three IS_ flag columns run in a row from 10 to 12.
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
        /// <summary>
        /// Ends the list at 20; READS and WRITES before it sit at 18 and 19.
        /// </summary>
        public const int DORMANT_DURATION_COLUMN_ID = 20;
    } // end of public class SysDmExecCursorsTraits 
} //end of SelsaRen.Common.SqlServer2012
