/*
 * Gives constants for one SQL Server system object: its bracketed name, schema and bare name, ID,
 * type code, four false flags, and thirteen column positions numbered 1 through 13 in declared
 * order.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnSqlagentJobHistoryTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fn_sqlagent_job_history]";
        public const int ID = -998585937;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_sqlagent_job_history";
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions start at 1, so a zero-based ordinal is the value minus one. For example,
        /// RUN_STATUS at 7 becomes index 6.
        /// </summary>
        public const int INSTANCE_ID_COLUMN_ID = 1;
        public const int JOB_ID_COLUMN_ID = 2;
        public const int STEP_ID_COLUMN_ID = 3;
        public const int SQL_MESSAGE_ID_COLUMN_ID = 4;
        public const int SQL_SEVERITY_COLUMN_ID = 5;
        public const int MESSAGE_COLUMN_ID = 6;
        public const int RUN_STATUS_COLUMN_ID = 7;
        public const int RUN_DATE_COLUMN_ID = 8;
        public const int RUN_TIME_COLUMN_ID = 9;
        public const int RUN_DURATION_COLUMN_ID = 10;
        public const int OPERATOR_ID_EMAILED_COLUMN_ID = 11;
        public const int OPERATOR_ID_PAGED_COLUMN_ID = 12;
        /// <summary>
        /// The highest value here, 13, equals the column count because the numbering has no gaps.
        /// </summary>
        public const int RETRIES_ATTEMPTED_COLUMN_ID = 13;
#endregion
    }
}
