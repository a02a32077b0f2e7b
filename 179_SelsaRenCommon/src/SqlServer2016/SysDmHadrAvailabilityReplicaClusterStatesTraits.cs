/*
 * Names [sys].[dm_hadr_availability_replica_cluster_states] and numbers its five columns from 1.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrAvailabilityReplicaClusterStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_cluster_states]";
        public const int ID = -655454781;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_replica_cluster_states";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// Replica id comes first and group id third here, while the replica states traits use 1
        /// and 2 for the same pair, so ids of one class do not fit the other.
        /// </summary>
        public const int REPLICA_ID_COLUMN_ID = 1;

        public const int REPLICA_SERVER_NAME_COLUMN_ID = 2;

        public const int GROUP_ID_COLUMN_ID = 3;

        /// <summary>
        /// Join state code at 4, its description at 5.
        /// </summary>
        public const int JOIN_STATE_COLUMN_ID = 4;

        public const int JOIN_STATE_DESC_COLUMN_ID = 5;
        #endregion
        
    }
}
