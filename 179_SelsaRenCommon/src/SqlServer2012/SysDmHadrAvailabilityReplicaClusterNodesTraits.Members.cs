/*
 * Constants for dm_hadr_availability_replica_cluster_nodes. Its three columns, group name, replica
 * server name and node name, take positions 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_availability_replica_cluster_nodes]
    public static class SysDmHadrAvailabilityReplicaClusterNodesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_cluster_nodes]";
        public const int ID = -534160742;
        public const string SCHEMA = "sys";
        /// <summary>
        /// NAME has no brackets; only FULL_NAME is quoted.
        /// </summary>
        public const string NAME = "dm_hadr_availability_replica_cluster_nodes";
        public const string TYPE = "V";

        /// <summary>
        /// All four flags are false, as they are in every class in this group.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int GROUP_NAME_COLUMN_ID = 1;
        public const int REPLICA_SERVER_NAME_COLUMN_ID = 2;
        public const int NODE_NAME_COLUMN_ID = 3;
    }
}
