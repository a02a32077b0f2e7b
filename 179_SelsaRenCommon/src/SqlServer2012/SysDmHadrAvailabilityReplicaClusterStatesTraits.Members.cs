/*
 * Constants for dm_hadr_availability_replica_cluster_states: names, type code, four flags and five
 * column positions.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_availability_replica_cluster_states]
    public static class SysDmHadrAvailabilityReplicaClusterStatesTraits
    {
        /// <summary>
        /// Long, but built the same way as the others: "[sys].[" then NAME then "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_cluster_states]";
        public const int ID = -655454781;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_replica_cluster_states";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int REPLICA_ID_COLUMN_ID = 1;
        public const int REPLICA_SERVER_NAME_COLUMN_ID = 2;
        public const int GROUP_ID_COLUMN_ID = 3;
        /// <summary>
        /// JOIN_STATE and its description take 4 and 5, keeping each description right after its
        /// code.
        /// </summary>
        public const int JOIN_STATE_COLUMN_ID = 4;
        public const int JOIN_STATE_DESC_COLUMN_ID = 5;
    }
}
