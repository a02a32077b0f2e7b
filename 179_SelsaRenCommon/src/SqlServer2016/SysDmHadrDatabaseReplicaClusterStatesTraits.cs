/*
 * Constants for [sys].[dm_hadr_database_replica_cluster_states], type "V", listing eight columns
 * by 1-based id.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrDatabaseReplicaClusterStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_database_replica_cluster_states]";
        public const int ID = -208573699;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_database_replica_cluster_states";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// REPLICA_ID and GROUP_DATABASE_ID are ids 1 and 2 here but 3 and 4 in the database
        /// replica states traits; RECOVERY_LSN and TRUNCATION_LSN are 7 and 8 here but 17 and 18
        /// there.
        /// </summary>
        public const int REPLICA_ID_COLUMN_ID = 1;

        public const int GROUP_DATABASE_ID_COLUMN_ID = 2;

        public const int DATABASE_NAME_COLUMN_ID = 3;

        /// <summary>
        /// Three IS_ flag columns run from 4 to 6.
        /// </summary>
        public const int IS_FAILOVER_READY_COLUMN_ID = 4;

        public const int IS_PENDING_SECONDARY_SUSPEND_COLUMN_ID = 5;

        public const int IS_DATABASE_JOINED_COLUMN_ID = 6;

        public const int RECOVERY_LSN_COLUMN_ID = 7;

        public const int TRUNCATION_LSN_COLUMN_ID = 8;
        #endregion
        
    }
}
