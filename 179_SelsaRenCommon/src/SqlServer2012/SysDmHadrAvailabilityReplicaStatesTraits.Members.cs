/*
 * Constants for dm_hadr_availability_replica_states: names, type code, four flags and sixteen
 * column positions. After the two identifier columns, most columns pair a code with its
 * description.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_availability_replica_states]
    public static class SysDmHadrAvailabilityReplicaStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_states]";
        public const int ID = -744484871;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_replica_states";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int REPLICA_ID_COLUMN_ID = 1;
        public const int GROUP_ID_COLUMN_ID = 2;
        public const int IS_LOCAL_COLUMN_ID = 3;
        /// <summary>
        /// Codes at the even positions 4 to 12 each have a description one higher: ROLE at 4 and 5,
        /// OPERATIONAL_STATE at 6 and 7, up to SYNCHRONIZATION_HEALTH at 12 and 13.
        /// </summary>
        public const int ROLE_COLUMN_ID = 4;
        public const int ROLE_DESC_COLUMN_ID = 5;
        public const int OPERATIONAL_STATE_COLUMN_ID = 6;
        public const int OPERATIONAL_STATE_DESC_COLUMN_ID = 7;
        public const int CONNECTED_STATE_COLUMN_ID = 8;
        public const int CONNECTED_STATE_DESC_COLUMN_ID = 9;
        public const int RECOVERY_HEALTH_COLUMN_ID = 10;
        public const int RECOVERY_HEALTH_DESC_COLUMN_ID = 11;
        public const int SYNCHRONIZATION_HEALTH_COLUMN_ID = 12;
        public const int SYNCHRONIZATION_HEALTH_DESC_COLUMN_ID = 13;
        /// <summary>
        /// The last three positions, 14 to 16, hold the LAST_CONNECT_ERROR number, description and
        /// timestamp.
        /// </summary>
        public const int LAST_CONNECT_ERROR_NUMBER_COLUMN_ID = 14;
        public const int LAST_CONNECT_ERROR_DESCRIPTION_COLUMN_ID = 15;
        public const int LAST_CONNECT_ERROR_TIMESTAMP_COLUMN_ID = 16;
    }
}
