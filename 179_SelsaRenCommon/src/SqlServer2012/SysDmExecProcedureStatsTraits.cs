/*
 * Holds, as constants, the metadata for the view [sys].[dm_exec_procedure_stats]: names, object
 * id, type code V, kind flags and the 1-based positions of twenty-nine columns. After nine
 * identifying columns, the statistics come in five groups of four, each ordered total, last, min,
 * max.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecProcedureStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_procedure_stats]";
        public const int ID = -212971808;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_procedure_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// DATABASE_ID and OBJECT_ID are at 1 and 2, while TYPE_COLUMN_ID at 3 is a result column
        /// position unrelated to the TYPE constant above.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int SQL_HANDLE_COLUMN_ID = 5;
        public const int PLAN_HANDLE_COLUMN_ID = 6;
        public const int CACHED_TIME_COLUMN_ID = 7;
        public const int LAST_EXECUTION_TIME_COLUMN_ID = 8;
        public const int EXECUTION_COUNT_COLUMN_ID = 9;
        /// <summary>
        /// A group's first position is 10 + 4 × g for group g counted from 0; logical reads, g = 3,
        /// start at 22.
        /// </summary>
        public const int TOTAL_WORKER_TIME_COLUMN_ID = 10;
        public const int LAST_WORKER_TIME_COLUMN_ID = 11;
        public const int MIN_WORKER_TIME_COLUMN_ID = 12;
        public const int MAX_WORKER_TIME_COLUMN_ID = 13;
        public const int TOTAL_PHYSICAL_READS_COLUMN_ID = 14;
        public const int LAST_PHYSICAL_READS_COLUMN_ID = 15;
        public const int MIN_PHYSICAL_READS_COLUMN_ID = 16;
        public const int MAX_PHYSICAL_READS_COLUMN_ID = 17;
        public const int TOTAL_LOGICAL_WRITES_COLUMN_ID = 18;
        public const int LAST_LOGICAL_WRITES_COLUMN_ID = 19;
        public const int MIN_LOGICAL_WRITES_COLUMN_ID = 20;
        public const int MAX_LOGICAL_WRITES_COLUMN_ID = 21;
        public const int TOTAL_LOGICAL_READS_COLUMN_ID = 22;
        public const int LAST_LOGICAL_READS_COLUMN_ID = 23;
        public const int MIN_LOGICAL_READS_COLUMN_ID = 24;
        public const int MAX_LOGICAL_READS_COLUMN_ID = 25;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 26;
        public const int LAST_ELAPSED_TIME_COLUMN_ID = 27;
        public const int MIN_ELAPSED_TIME_COLUMN_ID = 28;
        /// <summary>
        /// Last of 29; within each group max is the group's first position plus 3, so
        /// MAX_ELAPSED_TIME is 26 + 3.
        /// </summary>
        public const int MAX_ELAPSED_TIME_COLUMN_ID = 29;
    } // end of public class SysDmExecProcedureStatsTraits 
} //end of SelsaRen.Common.SqlServer2012
