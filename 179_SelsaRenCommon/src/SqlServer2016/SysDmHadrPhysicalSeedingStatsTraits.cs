/*
 * Constants for [sys].[dm_hadr_physical_seeding_stats] with nineteen column ids, 1 to 19. Local
 * and remote seeding ids lead, then local database details, transfer figures, UTC times, wait
 * totals, failure details and a compression flag.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrPhysicalSeedingStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_physical_seeding_stats]";
        /// <summary>
        /// Negative const kept as written; callers receive it inlined at compile time.
        /// </summary>
        public const int ID = -672085049;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_physical_seeding_stats";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int LOCAL_PHYSICAL_SEEDING_ID_COLUMN_ID = 1;

        public const int REMOTE_PHYSICAL_SEEDING_ID_COLUMN_ID = 2;

        public const int LOCAL_DATABASE_ID_COLUMN_ID = 3;

        public const int LOCAL_DATABASE_NAME_COLUMN_ID = 4;

        public const int REMOTE_MACHINE_NAME_COLUMN_ID = 5;

        public const int ROLE_DESC_COLUMN_ID = 6;

        public const int INTERNAL_STATE_DESC_COLUMN_ID = 7;

        /// <summary>
        /// Rate in bytes per second at 8, then transferred and database sizes in bytes at 9 and 10,
        /// going by the column names.
        /// </summary>
        public const int TRANSFER_RATE_BYTES_PER_SECOND_COLUMN_ID = 8;

        public const int TRANSFERRED_SIZE_BYTES_COLUMN_ID = 9;

        public const int DATABASE_SIZE_BYTES_COLUMN_ID = 10;

        /// <summary>
        /// Columns 11 to 13 are UTC times; 18, FAILURE_TIME_UTC, is the only other UTC column.
        /// </summary>
        public const int START_TIME_UTC_COLUMN_ID = 11;

        public const int END_TIME_UTC_COLUMN_ID = 12;

        public const int ESTIMATE_TIME_COMPLETE_UTC_COLUMN_ID = 13;

        public const int TOTAL_DISK_IO_WAIT_TIME_MS_COLUMN_ID = 14;

        public const int TOTAL_NETWORK_WAIT_TIME_MS_COLUMN_ID = 15;

        public const int FAILURE_CODE_COLUMN_ID = 16;

        public const int FAILURE_MESSAGE_COLUMN_ID = 17;

        public const int FAILURE_TIME_UTC_COLUMN_ID = 18;

        public const int IS_COMPRESSION_ENABLED_COLUMN_ID = 19;
        #endregion
        
    }
}
