/*
 * Compile-time constants describing [sys].[database_plan_correction_recommendations]: its
 * bracketed full name, schema and bare name, identifier, type code V, false flags, and ordinals
 * for 18 columns. Like the other traits classes, it carries only const values, which callers copy
 * in when they compile.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabasePlanCorrectionRecommendationsTraits
    {
        public const string FULL_NAME = "[sys].[database_plan_correction_recommendations]";
        /// <summary>
        /// A negative int like the other identifiers, though much larger in magnitude; it is kept
        /// exactly as given.
        /// </summary>
        public const int ID = -912624377;
        public const string SCHEMA = "sys";
        public const string NAME = "database_plan_correction_recommendations";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals start at 1 and run without gaps to DETAILS at 18. The view's own type column at
        /// 2 is unrelated to the TYPE constant V.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int REASON_COLUMN_ID = 3;
        public const int VALID_SINCE_COLUMN_ID = 4;
        public const int LAST_REFRESH_COLUMN_ID = 5;
        public const int STATE_COLUMN_ID = 6;
        public const int IS_EXECUTABLE_ACTION_COLUMN_ID = 7;
        public const int IS_REVERTABLE_ACTION_COLUMN_ID = 8;
        /// <summary>
        /// The execute action columns at 9 to 12 and the revert action columns at 13 to 16 list
        /// start time, duration, initiator and initiation time in the same order. For example, each
        /// revert ordinal is its execute counterpart plus four.
        /// </summary>
        public const int EXECUTE_ACTION_START_TIME_COLUMN_ID = 9;
        public const int EXECUTE_ACTION_DURATION_COLUMN_ID = 10;
        public const int EXECUTE_ACTION_INITIATED_BY_COLUMN_ID = 11;
        public const int EXECUTE_ACTION_INITIATED_TIME_COLUMN_ID = 12;
        public const int REVERT_ACTION_START_TIME_COLUMN_ID = 13;
        public const int REVERT_ACTION_DURATION_COLUMN_ID = 14;
        public const int REVERT_ACTION_INITIATED_BY_COLUMN_ID = 15;
        public const int REVERT_ACTION_INITIATED_TIME_COLUMN_ID = 16;
        public const int SCORE_COLUMN_ID = 17;
        public const int DETAILS_COLUMN_ID = 18;
    }
}
