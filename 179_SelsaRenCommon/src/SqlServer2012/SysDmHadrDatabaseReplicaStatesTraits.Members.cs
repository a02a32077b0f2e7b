/*
 * Constants for dm_hadr_database_replica_states, the widest view in this group: names, type code,
 * four flags and thirty-four column positions, numbered 1 to 34 with no gaps.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_database_replica_states]
    public static class SysDmHadrDatabaseReplicaStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_database_replica_states]";
        public const int ID = -233577667;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_database_replica_states";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The four identifiers come first: DATABASE_ID, GROUP_ID, REPLICA_ID and GROUP_DATABASE_ID
        /// at 1 to 4.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int GROUP_ID_COLUMN_ID = 2;
        public const int REPLICA_ID_COLUMN_ID = 3;
        public const int GROUP_DATABASE_ID_COLUMN_ID = 4;
        public const int IS_LOCAL_COLUMN_ID = 5;
        /// <summary>
        /// Positions 6 to 15 mix codes, descriptions and IS_ columns. Each _DESC is one past its
        /// code, for example SYNCHRONIZATION_STATE at 6 and 7, DATABASE_STATE at 11 and 12, and
        /// SUSPEND_REASON at 14 and 15.
        /// </summary>
        public const int SYNCHRONIZATION_STATE_COLUMN_ID = 6;
        public const int SYNCHRONIZATION_STATE_DESC_COLUMN_ID = 7;
        public const int IS_COMMIT_PARTICIPANT_COLUMN_ID = 8;
        public const int SYNCHRONIZATION_HEALTH_COLUMN_ID = 9;
        public const int SYNCHRONIZATION_HEALTH_DESC_COLUMN_ID = 10;
        public const int DATABASE_STATE_COLUMN_ID = 11;
        public const int DATABASE_STATE_DESC_COLUMN_ID = 12;
        public const int IS_SUSPENDED_COLUMN_ID = 13;
        public const int SUSPEND_REASON_COLUMN_ID = 14;
        public const int SUSPEND_REASON_DESC_COLUMN_ID = 15;
        public const int RECOVERY_LSN_COLUMN_ID = 16;
        public const int TRUNCATION_LSN_COLUMN_ID = 17;
        /// <summary>
        /// From 18 to 25, LSN and time columns alternate: LAST_SENT at 18 and 19, LAST_RECEIVED at
        /// 20 and 21, LAST_HARDENED at 22 and 23, LAST_REDONE at 24 and 25.
        /// </summary>
        public const int LAST_SENT_LSN_COLUMN_ID = 18;
        public const int LAST_SENT_TIME_COLUMN_ID = 19;
        public const int LAST_RECEIVED_LSN_COLUMN_ID = 20;
        public const int LAST_RECEIVED_TIME_COLUMN_ID = 21;
        public const int LAST_HARDENED_LSN_COLUMN_ID = 22;
        public const int LAST_HARDENED_TIME_COLUMN_ID = 23;
        public const int LAST_REDONE_LSN_COLUMN_ID = 24;
        public const int LAST_REDONE_TIME_COLUMN_ID = 25;
        /// <summary>
        /// Queue sizes and rates follow at 26 to 30, before the closing LSN and commit columns.
        /// LOW_WATER_MARK_FOR_GHOSTS at 34 is the last position and also the column count.
        /// </summary>
        public const int LOG_SEND_QUEUE_SIZE_COLUMN_ID = 26;
        public const int LOG_SEND_RATE_COLUMN_ID = 27;
        public const int REDO_QUEUE_SIZE_COLUMN_ID = 28;
        public const int REDO_RATE_COLUMN_ID = 29;
        public const int FILESTREAM_SEND_RATE_COLUMN_ID = 30;
        public const int END_OF_LOG_LSN_COLUMN_ID = 31;
        public const int LAST_COMMIT_LSN_COLUMN_ID = 32;
        public const int LAST_COMMIT_TIME_COLUMN_ID = 33;
        public const int LOW_WATER_MARK_FOR_GHOSTS_COLUMN_ID = 34;
    }
}
