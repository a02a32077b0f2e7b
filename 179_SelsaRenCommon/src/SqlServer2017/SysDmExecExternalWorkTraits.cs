/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_external_work and give its 14
 * columns consecutive IDs starting at 1.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecExternalWorkTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_external_work]";
        public const int ID = -523840689;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_external_work";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The first three IDs match the DMS workers class: EXECUTION_ID 1, STEP_INDEX 2,
        /// DMS_STEP_INDEX 3.
        /// </summary>
        public const int EXECUTION_ID_COLUMN_ID = 1;
        public const int STEP_INDEX_COLUMN_ID = 2;
        public const int DMS_STEP_INDEX_COLUMN_ID = 3;
        public const int WORK_ID_COLUMN_ID = 4;
        /// <summary>
        /// COMPUTE_NODE_ID is 5 here but 4 in the DMS workers class, because WORK_ID comes before
        /// it at 4.
        /// </summary>
        public const int COMPUTE_NODE_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int INPUT_NAME_COLUMN_ID = 7;
        public const int READ_LOCATION_COLUMN_ID = 8;
        public const int BYTES_PROCESSED_COLUMN_ID = 9;
        public const int LENGTH_COLUMN_ID = 10;
        /// <summary>
        /// The time columns fill 11 to 13, the same IDs they have in the DMS workers class.
        /// </summary>
        public const int START_TIME_COLUMN_ID = 11;
        public const int END_TIME_COLUMN_ID = 12;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 13;
        /// <summary>
        /// STATUS is last at 14, whereas the DMS workers class places STATUS at 7.
        /// </summary>
        public const int STATUS_COLUMN_ID = 14;
    }
}
