/*
 * Constants for dm_hadr_database_replica_cluster_states: names, type code, four flags and eight
 * column positions.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_database_replica_cluster_states]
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

        /// <summary>
        /// REPLICA_ID is at 1 here but at 3 in the database replica states class. Positions belong
        /// to one view only and must not be reused across classes.
        /// </summary>
        public const int REPLICA_ID_COLUMN_ID = 1;
        public const int GROUP_DATABASE_ID_COLUMN_ID = 2;
        public const int DATABASE_NAME_COLUMN_ID = 3;
        /// <summary>
        /// The three IS_ columns take the middle positions 4 to 6, between DATABASE_NAME and the
        /// two LSN columns.
        /// </summary>
        public const int IS_FAILOVER_READY_COLUMN_ID = 4;
        public const int IS_PENDING_SECONDARY_SUSPEND_COLUMN_ID = 5;
        public const int IS_DATABASE_JOINED_COLUMN_ID = 6;
        public const int RECOVERY_LSN_COLUMN_ID = 7;
        public const int TRUNCATION_LSN_COLUMN_ID = 8;
    }
}
