/*
 * Describes [sys].[dm_exec_query_stats] with constants: the quoted full name, schema, name, ID,
 * type "V", four false kind flags and thirty-four column ordinals. The columns open with the
 * statement handle, offsets, plan identifiers and times, then an execution count. Six measures
 * follow, each as TOTAL, LAST, MIN and MAX, and two hash columns close the list. The ordinals are
 * contiguous from 1, and being const they are compiled into every caller.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecQueryStatsTraits
    {
        #region Constants
        

        /// <summary>
        /// Both parts bracket-quoted and dot-joined; keep it matched to SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_query_stats]";

        public const int ID = -411581074;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_stats";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Ordinals 1–8 cover the handle, offsets, plan generation, plan handle, the two times and
        /// the execution count. Each is one lower than or placed differently from the same-named
        /// constant in SysDmExecProcedureStatsTraits.
        /// </summary>
        public const int SQL_HANDLE_COLUMN_ID = 1;
        
        public const int STATEMENT_START_OFFSET_COLUMN_ID = 2;
        
        public const int STATEMENT_END_OFFSET_COLUMN_ID = 3;
        
        public const int PLAN_GENERATION_NUM_COLUMN_ID = 4;
        
        public const int PLAN_HANDLE_COLUMN_ID = 5;
        
        public const int CREATION_TIME_COLUMN_ID = 6;
        
        public const int LAST_EXECUTION_TIME_COLUMN_ID = 7;
        
        public const int EXECUTION_COUNT_COLUMN_ID = 8;
        
        /// <summary>
        /// Measure k, counting from 0, starts at 9 + 4k. Worker time is 9–12, physical reads 13–16,
        /// logical writes 17–20 and logical reads 21–24. CLR time, with k = 4, takes 9 + 16 = 25
        /// through 28, and elapsed time, with k = 5, takes 29–32.
        /// </summary>
        public const int TOTAL_WORKER_TIME_COLUMN_ID = 9;
        
        public const int LAST_WORKER_TIME_COLUMN_ID = 10;
        
        public const int MIN_WORKER_TIME_COLUMN_ID = 11;
        
        public const int MAX_WORKER_TIME_COLUMN_ID = 12;
        
        public const int TOTAL_PHYSICAL_READS_COLUMN_ID = 13;
        
        public const int LAST_PHYSICAL_READS_COLUMN_ID = 14;
        
        public const int MIN_PHYSICAL_READS_COLUMN_ID = 15;
        
        public const int MAX_PHYSICAL_READS_COLUMN_ID = 16;
        
        public const int TOTAL_LOGICAL_WRITES_COLUMN_ID = 17;
        
        public const int LAST_LOGICAL_WRITES_COLUMN_ID = 18;
        
        public const int MIN_LOGICAL_WRITES_COLUMN_ID = 19;
        
        public const int MAX_LOGICAL_WRITES_COLUMN_ID = 20;
        
        public const int TOTAL_LOGICAL_READS_COLUMN_ID = 21;
        
        public const int LAST_LOGICAL_READS_COLUMN_ID = 22;
        
        public const int MIN_LOGICAL_READS_COLUMN_ID = 23;
        
        public const int MAX_LOGICAL_READS_COLUMN_ID = 24;
        
        /// <summary>
        /// This CLR group has no counterpart in SysDmExecProcedureStatsTraits, which is why elapsed
        /// time starts at 29 here and at 26 there.
        /// </summary>
        public const int TOTAL_CLR_TIME_COLUMN_ID = 25;
        
        public const int LAST_CLR_TIME_COLUMN_ID = 26;
        
        public const int MIN_CLR_TIME_COLUMN_ID = 27;
        
        public const int MAX_CLR_TIME_COLUMN_ID = 28;
        
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 29;
        
        public const int LAST_ELAPSED_TIME_COLUMN_ID = 30;
        
        public const int MIN_ELAPSED_TIME_COLUMN_ID = 31;
        
        public const int MAX_ELAPSED_TIME_COLUMN_ID = 32;
        
        /// <summary>
        /// QUERY_HASH and QUERY_PLAN_HASH close the list at 33 and 34, so 34 is the column count.
        /// </summary>
        public const int QUERY_HASH_COLUMN_ID = 33;
        
        public const int QUERY_PLAN_HASH_COLUMN_ID = 34;
        #endregion



        #endregion



    }

}
