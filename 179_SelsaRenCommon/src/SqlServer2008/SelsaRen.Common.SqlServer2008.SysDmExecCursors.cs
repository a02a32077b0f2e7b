/*
 * Constant descriptor for [sys].[dm_exec_cursors], with type code "IF". It lists twenty column
 * ordinals from 1 in declaration order, with no gaps, along with the quoted full name, schema,
 * name and ID. There is nothing to construct or call; consumers read the fields directly.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecCursorsTraits
    {
        #region Constants
        

        /// <summary>
        /// Quoted form of SCHEMA and NAME; keep the three consistent when renaming.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_cursors]";

        public const int ID = -838405656;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_cursors";
        public const string TYPE = "IF";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Twenty contiguous ordinals. The statement offsets take 6–7 here, while the same-named
        /// constants in SysDmExecQueryStatsTraits are 2–3.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        
        public const int CURSOR_ID_COLUMN_ID = 2;
        
        public const int NAME_COLUMN_ID = 3;
        
        public const int PROPERTIES_COLUMN_ID = 4;
        
        public const int SQL_HANDLE_COLUMN_ID = 5;
        
        public const int STATEMENT_START_OFFSET_COLUMN_ID = 6;
        
        public const int STATEMENT_END_OFFSET_COLUMN_ID = 7;
        
        public const int PLAN_GENERATION_NUM_COLUMN_ID = 8;
        
        public const int CREATION_TIME_COLUMN_ID = 9;
        
        public const int IS_OPEN_COLUMN_ID = 10;
        
        public const int IS_ASYNC_POPULATION_COLUMN_ID = 11;
        
        public const int IS_CLOSE_ON_COMMIT_COLUMN_ID = 12;
        
        /// <summary>
        /// The fetch group takes 13–15 (status, buffer size, buffer start). The cost counters
        /// follow at 17–19, and DORMANT_DURATION closes the list at 20.
        /// </summary>
        public const int FETCH_STATUS_COLUMN_ID = 13;
        
        public const int FETCH_BUFFER_SIZE_COLUMN_ID = 14;
        
        public const int FETCH_BUFFER_START_COLUMN_ID = 15;
        
        public const int ANSI_POSITION_COLUMN_ID = 16;
        
        public const int WORKER_TIME_COLUMN_ID = 17;
        
        public const int READS_COLUMN_ID = 18;
        
        public const int WRITES_COLUMN_ID = 19;
        
        public const int DORMANT_DURATION_COLUMN_ID = 20;
        #endregion



        #endregion



    }

}
