/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_availability_replica_cluster_nodes: identity
 * values, flags all set to false, and ordinals for its three columns.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmHadrAvailabilityReplicaClusterNodesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_cluster_nodes]";
        public const int ID = -534160742;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_replica_cluster_nodes";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// Ordinals are 1-based and contiguous, so the last column, NODE_NAME, is at 3.
        /// </summary>
        public const int GROUP_NAME_COLUMN_ID = 1;
        public const int REPLICA_SERVER_NAME_COLUMN_ID = 2;
        public const int NODE_NAME_COLUMN_ID = 3;

        #endregion
    }

    #endregion
}
