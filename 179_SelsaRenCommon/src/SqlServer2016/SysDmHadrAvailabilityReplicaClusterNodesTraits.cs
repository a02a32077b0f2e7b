/*
 * Constants for [sys].[dm_hadr_availability_replica_cluster_nodes]: full name, schema, name, type
 * "V", flags, and ids 1 to 3 for group name, replica server name and node name.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrAvailabilityReplicaClusterNodesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_cluster_nodes]";
        public const int ID = -534160742;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_replica_cluster_nodes";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int GROUP_NAME_COLUMN_ID = 1;

        public const int REPLICA_SERVER_NAME_COLUMN_ID = 2;

        /// <summary>
        /// NODE_NAME is id 3 here as in the instance node map traits, where it is likewise the last
        /// column.
        /// </summary>
        public const int NODE_NAME_COLUMN_ID = 3;
        #endregion
        
    }
}
