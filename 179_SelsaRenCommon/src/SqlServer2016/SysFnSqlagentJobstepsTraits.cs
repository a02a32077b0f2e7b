/*
 * Records one SQL Server system object's bracketed full name, schema, bare name, ID and type code,
 * four flags that are all false, and twenty-five column positions numbered 1 through 25 without
 * gaps.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnSqlagentJobstepsTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        /// <summary>
        /// Kept equal to "[" + SCHEMA + "].[" + NAME + "]", which here gives
        /// "[sys].[fn_sqlagent_jobsteps]".
        /// </summary>
        public const string FULL_NAME = "[sys].[fn_sqlagent_jobsteps]";
        public const int ID = -474931775;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_sqlagent_jobsteps";
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int JOB_ID_COLUMN_ID = 1;
        /// <summary>
        /// STEP_ID is 2 here but 3 in SysFnSqlagentJobHistoryTraits. A shared column name does not
        /// mean a shared position across classes.
        /// </summary>
        public const int STEP_ID_COLUMN_ID = 2;
        public const int STEP_NAME_COLUMN_ID = 3;
        public const int SUBSYSTEM_COLUMN_ID = 4;
        public const int COMMAND_COLUMN_ID = 5;
        public const int FLAGS_COLUMN_ID = 6;
        public const int ADDITIONAL_PARAMETERS_COLUMN_ID = 7;
        public const int CMDEXEC_SUCCESS_CODE_COLUMN_ID = 8;
        /// <summary>
        /// Each outcome has an action column followed by its step column: success at 9 and 10,
        /// failure at 11 and 12.
        /// </summary>
        public const int ON_SUCCESS_ACTION_COLUMN_ID = 9;
        public const int ON_SUCCESS_STEP_ID_COLUMN_ID = 10;
        public const int ON_FAIL_ACTION_COLUMN_ID = 11;
        public const int ON_FAIL_STEP_ID_COLUMN_ID = 12;
        public const int SERVER_COLUMN_ID = 13;
        public const int DATABASE_NAME_COLUMN_ID = 14;
        public const int DATABASE_USER_NAME_COLUMN_ID = 15;
        public const int RETRY_ATTEMPTS_COLUMN_ID = 16;
        public const int RETRY_INTERVAL_COLUMN_ID = 17;
        public const int OS_RUN_PRIORITY_COLUMN_ID = 18;
        public const int OUTPUT_FILE_NAME_COLUMN_ID = 19;
        public const int LAST_RUN_OUTCOME_COLUMN_ID = 20;
        public const int LAST_RUN_DURATION_COLUMN_ID = 21;
        public const int LAST_RUN_RETRIES_COLUMN_ID = 22;
        public const int LAST_RUN_DATE_COLUMN_ID = 23;
        public const int LAST_RUN_TIME_COLUMN_ID = 24;
        /// <summary>
        /// The last position, 25, equals the column count.
        /// </summary>
        public const int STEP_UID_COLUMN_ID = 25;
#endregion
    }
}
