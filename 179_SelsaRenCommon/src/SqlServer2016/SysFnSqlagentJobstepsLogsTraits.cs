/*
 * Names one SQL Server system object and gives its ID, type code, four false flags and four column
 * positions from 1 to 4.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnSqlagentJobstepsLogsTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fn_sqlagent_jobsteps_logs]";
        public const int ID = -921000736;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_sqlagent_jobsteps_logs";
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int LOG_ID_COLUMN_ID = 1;
        public const int LOG_TEXT_COLUMN_ID = 2;
        public const int DATE_CREATED_COLUMN_ID = 3;
        /// <summary>
        /// STEP_UID sits at 4 here but at 25 in SysFnSqlagentJobstepsTraits, so read positions from
        /// the class of the object being queried.
        /// </summary>
        public const int STEP_UID_COLUMN_ID = 4;
#endregion
    }
}
