/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_availability_group_states: its name, id,
 * sys.objects type code, flags and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmHadrAvailabilityGroupStatesTraits
    {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each in square brackets, joined with a dot. The three
        /// strings are separate literals, so editing one means editing the others to keep them
        /// consistent.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_hadr_availability_group_states]";
        public const int ID = -683019598;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_group_states";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        public const int GROUP_ID_COLUMN_ID = 1;
        public const int PRIMARY_REPLICA_COLUMN_ID = 2;
        /// <summary>
        /// Each code column is followed by its _DESC partner at the next ordinal; for example,
        /// SYNCHRONIZATION_HEALTH is at 7 and its description at 8.
        /// </summary>
        public const int PRIMARY_RECOVERY_HEALTH_COLUMN_ID = 3;
        public const int PRIMARY_RECOVERY_HEALTH_DESC_COLUMN_ID = 4;
        public const int SECONDARY_RECOVERY_HEALTH_COLUMN_ID = 5;
        public const int SECONDARY_RECOVERY_HEALTH_DESC_COLUMN_ID = 6;
        public const int SYNCHRONIZATION_HEALTH_COLUMN_ID = 7;
        public const int SYNCHRONIZATION_HEALTH_DESC_COLUMN_ID = 8;

        #endregion
    }

    #endregion
}
