/*
 * Records identity constants for [sys].[dm_exec_dms_workers] and 1-based IDs for its 22 columns.
 * The IDs run without gaps, so the highest one, COMMAND_COLUMN_ID, also gives the column count.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecDmsWorkersTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_dms_workers]";
        public const int ID = -180698920;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_dms_workers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int EXECUTION_ID_COLUMN_ID = 1;
        public const int STEP_INDEX_COLUMN_ID = 2;
        /// <summary>
        /// DMS_STEP_INDEX at 3 is a separate column from STEP_INDEX at 2; together with
        /// EXECUTION_ID at 1 they make up the first three IDs.
        /// </summary>
        public const int DMS_STEP_INDEX_COLUMN_ID = 3;
        public const int COMPUTE_NODE_ID_COLUMN_ID = 4;
        public const int DISTRIBUTION_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
        /// <summary>
        /// The transfer counters BYTES_PER_SEC, BYTES_PROCESSED and ROWS_PROCESSED take IDs 8 to
        /// 10, after TYPE and STATUS.
        /// </summary>
        public const int BYTES_PER_SEC_COLUMN_ID = 8;
        public const int BYTES_PROCESSED_COLUMN_ID = 9;
        public const int ROWS_PROCESSED_COLUMN_ID = 10;
        public const int START_TIME_COLUMN_ID = 11;
        public const int END_TIME_COLUMN_ID = 12;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 13;
        public const int CPU_TIME_COLUMN_ID = 14;
        public const int QUERY_TIME_COLUMN_ID = 15;
        public const int BUFFERS_AVAILABLE_COLUMN_ID = 16;
        /// <summary>
        /// DMS_CPID and SQL_SPID at 17 and 18 are two distinct columns; keep them apart when
        /// mapping by ID.
        /// </summary>
        public const int DMS_CPID_COLUMN_ID = 17;
        public const int SQL_SPID_COLUMN_ID = 18;
        public const int ERROR_ID_COLUMN_ID = 19;
        public const int SOURCE_INFO_COLUMN_ID = 20;
        public const int DESTINATION_INFO_COLUMN_ID = 21;
        public const int COMMAND_COLUMN_ID = 22;
    }
}
#pragma warning restore 1591
