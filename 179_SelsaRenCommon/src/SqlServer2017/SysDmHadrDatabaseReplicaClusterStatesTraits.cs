/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_database_replica_cluster_states, with
 * identity values, flags and eight column ordinals in view order.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmHadrDatabaseReplicaClusterStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_database_replica_cluster_states]";
        public const int ID = -208573699;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_database_replica_cluster_states";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        public const int REPLICA_ID_COLUMN_ID = 1;
        public const int GROUP_DATABASE_ID_COLUMN_ID = 2;
        public const int DATABASE_NAME_COLUMN_ID = 3;
        /// <summary>
        /// The three IS_ columns take ordinals 4 to 6, between DATABASE_NAME and the LSN columns.
        /// </summary>
        public const int IS_FAILOVER_READY_COLUMN_ID = 4;
        public const int IS_PENDING_SECONDARY_SUSPEND_COLUMN_ID = 5;
        public const int IS_DATABASE_JOINED_COLUMN_ID = 6;
        /// <summary>
        /// RECOVERY_LSN and TRUNCATION_LSN are the last two columns here, at 7 and 8. The same
        /// names sit at 17 and 18 in SysDmHadrDatabaseReplicaStatesTraits.
        /// </summary>
        public const int RECOVERY_LSN_COLUMN_ID = 7;
        public const int TRUNCATION_LSN_COLUMN_ID = 8;

        #endregion
    }

    #endregion
}
