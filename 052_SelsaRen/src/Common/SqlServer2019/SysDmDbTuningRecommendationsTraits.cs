/*
 * Const metadata for the view [sys].[dm_db_tuning_recommendations]: full, schema and object names,
 * type code, a fixed id, four flags set to false and ids 1 to 18 for its columns.
 */
namespace SelsaRen.Common.SqlServer2019
{
    public static class SysDmDbTuningRecommendationsTraits
    {
        public const string FULL_NAME = @"[sys].[dm_db_tuning_recommendations]";
        public const int ID = -185224994;
        public const string SCHEMA = @"sys";
        public const string NAME = @"dm_db_tuning_recommendations";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// NAME_COLUMN_ID and TYPE_COLUMN_ID are column ids 1 and 2. They are distinct from the
        /// object-level NAME and TYPE constants above, which hold strings.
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
        /// The execute and revert actions each take four ids in the same order (start time,
        /// duration, initiated by, initiated time): execute at 9 to 12 and revert at 13 to 16.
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
