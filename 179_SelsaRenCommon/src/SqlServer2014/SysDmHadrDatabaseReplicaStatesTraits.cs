/*
 * Holds compile-time constants describing the SQL Server 2014 view
 * [sys].[dm_hadr_database_replica_states]: its names, its sys.objects type code V (a view),
 * classification flags, an integer ID and the 1-based position of each of its 35 columns. There
 * are no methods or mutable state. FULL_NAME is SCHEMA and NAME, each bracketed and joined by a
 * dot, so those three must be changed together.
 */
namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_hadr_database_replica_states] table
    /// </summary>
    public static class SysDmHadrDatabaseReplicaStatesTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_hadr_database_replica_states]";
        /// <summary>
        /// Negative integer identifier with no derivation shown here. Because it is a const, its
        /// value is copied into each referencing assembly at build time, so changing it requires
        /// rebuilding those callers.
        /// </summary>
        public const int ID = -233577667;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_hadr_database_replica_states";
        /// <summary>
        /// Object type
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Is system table
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is SQL table
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Is fake table
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Is table valued function
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ordinals start at 1 and run without gaps in result-set order, so the last id, 35,
        /// also equals the column count. Inserting a column means renumbering every id after it.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int GROUP_ID_COLUMN_ID = 2;
        public const int REPLICA_ID_COLUMN_ID = 3;
        public const int GROUP_DATABASE_ID_COLUMN_ID = 4;
        public const int IS_LOCAL_COLUMN_ID = 5;
        public const int IS_PRIMARY_REPLICA_COLUMN_ID = 6;
        /// <summary>
        /// Each numeric code column is immediately followed by its _DESC text column: here 7 then
        /// 8, and likewise 10/11, 12/13 and 15/16.
        /// </summary>
        public const int SYNCHRONIZATION_STATE_COLUMN_ID = 7;
        public const int SYNCHRONIZATION_STATE_DESC_COLUMN_ID = 8;
        public const int IS_COMMIT_PARTICIPANT_COLUMN_ID = 9;
        public const int SYNCHRONIZATION_HEALTH_COLUMN_ID = 10;
        public const int SYNCHRONIZATION_HEALTH_DESC_COLUMN_ID = 11;
        public const int DATABASE_STATE_COLUMN_ID = 12;
        public const int DATABASE_STATE_DESC_COLUMN_ID = 13;
        public const int IS_SUSPENDED_COLUMN_ID = 14;
        public const int SUSPEND_REASON_COLUMN_ID = 15;
        public const int SUSPEND_REASON_DESC_COLUMN_ID = 16;
        public const int RECOVERY_LSN_COLUMN_ID = 17;
        public const int TRUNCATION_LSN_COLUMN_ID = 18;
        /// <summary>
        /// From here to 26, LSN columns alternate with their timestamp columns: LSN at the odd ids
        /// 19 to 25, time at the even ids 20 to 26.
        /// </summary>
        public const int LAST_SENT_LSN_COLUMN_ID = 19;
        public const int LAST_SENT_TIME_COLUMN_ID = 20;
        public const int LAST_RECEIVED_LSN_COLUMN_ID = 21;
        public const int LAST_RECEIVED_TIME_COLUMN_ID = 22;
        public const int LAST_HARDENED_LSN_COLUMN_ID = 23;
        public const int LAST_HARDENED_TIME_COLUMN_ID = 24;
        public const int LAST_REDONE_LSN_COLUMN_ID = 25;
        public const int LAST_REDONE_TIME_COLUMN_ID = 26;
        public const int LOG_SEND_QUEUE_SIZE_COLUMN_ID = 27;
        public const int LOG_SEND_RATE_COLUMN_ID = 28;
        public const int REDO_QUEUE_SIZE_COLUMN_ID = 29;
        public const int REDO_RATE_COLUMN_ID = 30;
        public const int FILESTREAM_SEND_RATE_COLUMN_ID = 31;
        public const int END_OF_LOG_LSN_COLUMN_ID = 32;
        public const int LAST_COMMIT_LSN_COLUMN_ID = 33;
        public const int LAST_COMMIT_TIME_COLUMN_ID = 34;
        public const int LOW_WATER_MARK_FOR_GHOSTS_COLUMN_ID = 35;
    }
}
