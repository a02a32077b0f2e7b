/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_physical_seeding_stats: quoted name, id,
 * schema, name, view type code, four flags and nineteen column ordinals. The values are const, so
 * they are built into every caller at compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmHadrPhysicalSeedingStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_physical_seeding_stats]";
        public const int ID = -672085049;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_physical_seeding_stats";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// The two seeding ids come first, then the local database columns at 3 and 4 and the
        /// remote machine name at 5.
        /// </summary>
        public const int LOCAL_PHYSICAL_SEEDING_ID_COLUMN_ID = 1;
        public const int REMOTE_PHYSICAL_SEEDING_ID_COLUMN_ID = 2;
        public const int LOCAL_DATABASE_ID_COLUMN_ID = 3;
        public const int LOCAL_DATABASE_NAME_COLUMN_ID = 4;
        public const int REMOTE_MACHINE_NAME_COLUMN_ID = 5;
        public const int ROLE_DESC_COLUMN_ID = 6;
        public const int INTERNAL_STATE_DESC_COLUMN_ID = 7;
        /// <summary>
        /// The three progress columns at 8 to 10 are followed by the three UTC time columns at 11
        /// to 13.
        /// </summary>
        public const int TRANSFER_RATE_BYTES_PER_SECOND_COLUMN_ID = 8;
        public const int TRANSFERRED_SIZE_BYTES_COLUMN_ID = 9;
        public const int DATABASE_SIZE_BYTES_COLUMN_ID = 10;
        public const int START_TIME_UTC_COLUMN_ID = 11;
        public const int END_TIME_UTC_COLUMN_ID = 12;
        public const int ESTIMATE_TIME_COMPLETE_UTC_COLUMN_ID = 13;
        public const int TOTAL_DISK_IO_WAIT_TIME_MS_COLUMN_ID = 14;
        public const int TOTAL_NETWORK_WAIT_TIME_MS_COLUMN_ID = 15;
        /// <summary>
        /// The failure columns take 16 to 18, and IS_COMPRESSION_ENABLED ends the list at 19.
        /// </summary>
        public const int FAILURE_CODE_COLUMN_ID = 16;
        public const int FAILURE_MESSAGE_COLUMN_ID = 17;
        public const int FAILURE_TIME_UTC_COLUMN_ID = 18;
        public const int IS_COMPRESSION_ENABLED_COLUMN_ID = 19;

        #endregion
    }

    #endregion
}
