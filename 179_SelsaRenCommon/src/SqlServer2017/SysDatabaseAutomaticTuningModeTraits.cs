/*
 * Constants describing [sys].[database_automatic_tuning_mode]. They cover its quoted and split
 * name, identifier, view type code V and false flags. They also give the ordinals of four columns
 * that pair a state code with its description: desired state at 1 and 2, actual state at 3 and 4.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabaseAutomaticTuningModeTraits
    {
        public const string FULL_NAME = "[sys].[database_automatic_tuning_mode]";
        /// <summary>
        /// Still a negative int, like the smaller identifiers of the other views, and taken as
        /// given.
        /// </summary>
        public const int ID = -482393495;
        public const string SCHEMA = "sys";
        public const string NAME = "database_automatic_tuning_mode";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DESIRED_STATE_COLUMN_ID = 1;
        public const int DESIRED_STATE_DESC_COLUMN_ID = 2;
        public const int ACTUAL_STATE_COLUMN_ID = 3;
        public const int ACTUAL_STATE_DESC_COLUMN_ID = 4;
    }
}
