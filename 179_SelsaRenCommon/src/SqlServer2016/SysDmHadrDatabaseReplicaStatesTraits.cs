/*
 * Gathers constants for [sys].[dm_hadr_database_replica_states]: its bracketed full name, schema
 * "sys", type code "V", four false flags and ids for thirty-six columns, numbered 1 to 36 with no
 * gaps. The layout moves from identity columns, through state and suspension codes with their
 * descriptions, to the LSN columns with their times, then queue sizes and rates.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrDatabaseReplicaStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_database_replica_states]";
        /// <summary>
        /// Compile-time constant; referencing assemblies keep their compiled copy until rebuilt.
        /// </summary>
        public const int ID = -233577667;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_database_replica_states";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int GROUP_ID_COLUMN_ID = 2;

        public const int REPLICA_ID_COLUMN_ID = 3;

        public const int GROUP_DATABASE_ID_COLUMN_ID = 4;

        public const int IS_LOCAL_COLUMN_ID = 5;

        public const int IS_PRIMARY_REPLICA_COLUMN_ID = 6;

        /// <summary>
        /// Code and description pairs: synchronization state 7/8, synchronization health 10/11,
        /// database state 12/13, suspend reason 15/16.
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
        /// From 19 to 26 each LSN column is followed by its matching time column: last sent 19/20,
        /// received 21/22, hardened 23/24, redone 25/26.
        /// </summary>
        public const int LAST_SENT_LSN_COLUMN_ID = 19;

        public const int LAST_SENT_TIME_COLUMN_ID = 20;

        public const int LAST_RECEIVED_LSN_COLUMN_ID = 21;

        public const int LAST_RECEIVED_TIME_COLUMN_ID = 22;

        public const int LAST_HARDENED_LSN_COLUMN_ID = 23;

        public const int LAST_HARDENED_TIME_COLUMN_ID = 24;

        public const int LAST_REDONE_LSN_COLUMN_ID = 25;

        public const int LAST_REDONE_TIME_COLUMN_ID = 26;

        /// <summary>
        /// Queue sizes and rates alternate: log send queue 27 and rate 28, redo queue 29 and rate
        /// 30.
        /// </summary>
        public const int LOG_SEND_QUEUE_SIZE_COLUMN_ID = 27;

        public const int LOG_SEND_RATE_COLUMN_ID = 28;

        public const int REDO_QUEUE_SIZE_COLUMN_ID = 29;

        public const int REDO_RATE_COLUMN_ID = 30;

        public const int FILESTREAM_SEND_RATE_COLUMN_ID = 31;

        public const int END_OF_LOG_LSN_COLUMN_ID = 32;

        public const int LAST_COMMIT_LSN_COLUMN_ID = 33;

        public const int LAST_COMMIT_TIME_COLUMN_ID = 34;

        public const int LOW_WATER_MARK_FOR_GHOSTS_COLUMN_ID = 35;

        /// <summary>
        /// Last id, 36, equals the column count.
        /// </summary>
        public const int SECONDARY_LAG_SECONDS_COLUMN_ID = 36;
        #endregion
        
    }
}
