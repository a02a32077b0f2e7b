/*
 * Fixed description of [sys].[database_automatic_tuning_options]: its name parts, identifier, view
 * type code, four false flags, and seven column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabaseAutomaticTuningOptionsTraits
    {
        public const string FULL_NAME = "[sys].[database_automatic_tuning_options]";
        public const int ID = -838733752;
        public const string SCHEMA = "sys";
        public const string NAME = "database_automatic_tuning_options";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// NAME comes first at 1. Then three code and description pairs follow in order: desired
        /// state at 2 and 3, actual state at 4 and 5, reason at 6 and 7.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int DESIRED_STATE_COLUMN_ID = 2;
        public const int DESIRED_STATE_DESC_COLUMN_ID = 3;
        public const int ACTUAL_STATE_COLUMN_ID = 4;
        public const int ACTUAL_STATE_DESC_COLUMN_ID = 5;
        public const int REASON_COLUMN_ID = 6;
        public const int REASON_DESC_COLUMN_ID = 7;
    }
}
