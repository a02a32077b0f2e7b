/*
 * Constants for dm_hadr_availability_group_states: names, type code, four flags and eight column
 * positions.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_availability_group_states]
    public static class SysDmHadrAvailabilityGroupStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_availability_group_states]";
        /// <summary>
        /// Negative, like every ID in this group. Because it is a const, callers compiled against
        /// an older value keep that value until they are rebuilt.
        /// </summary>
        public const int ID = -683019598;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_group_states";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int GROUP_ID_COLUMN_ID = 1;
        public const int PRIMARY_REPLICA_COLUMN_ID = 2;
        /// <summary>
        /// Positions 3 to 8 form three code/description pairs, each description one higher than its
        /// code: 3 and 4, 5 and 6, 7 and 8.
        /// </summary>
        public const int PRIMARY_RECOVERY_HEALTH_COLUMN_ID = 3;
        public const int PRIMARY_RECOVERY_HEALTH_DESC_COLUMN_ID = 4;
        public const int SECONDARY_RECOVERY_HEALTH_COLUMN_ID = 5;
        public const int SECONDARY_RECOVERY_HEALTH_DESC_COLUMN_ID = 6;
        public const int SYNCHRONIZATION_HEALTH_COLUMN_ID = 7;
        public const int SYNCHRONIZATION_HEALTH_DESC_COLUMN_ID = 8;
    }
}
