/*
 * Describes sys.dm_db_xtp_index_stats with constants: the view's bracketed name, schema and object
 * id, four false flags, and seventeen column ordinals covering scans, rows, phantom scans and the
 * object address.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbXtpIndexStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_index_stats]";
        public const int ID = -908838470;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_index_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The three key ordinals are the same as in SysDmDbXtpHashIndexStatsTraits and
        /// SysDmDbXtpNonclusteredIndexStatsTraits.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int XTP_OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        /// <summary>
        /// The scan counts (4, 5) are followed by the row counts (6 to 10), from returned and
        /// touched through expiring, expired, and expired-removed.
        /// </summary>
        public const int SCANS_STARTED_COLUMN_ID = 4;
        public const int SCANS_RETRIES_COLUMN_ID = 5;
        public const int ROWS_RETURNED_COLUMN_ID = 6;
        public const int ROWS_TOUCHED_COLUMN_ID = 7;
        public const int ROWS_EXPIRING_COLUMN_ID = 8;
        public const int ROWS_EXPIRED_COLUMN_ID = 9;
        public const int ROWS_EXPIRED_REMOVED_COLUMN_ID = 10;
        /// <summary>
        /// The PHANTOM_ ordinals form one contiguous block from 11 to 16, with the two scan counts
        /// first.
        /// </summary>
        public const int PHANTOM_SCANS_STARTED_COLUMN_ID = 11;
        public const int PHANTOM_SCANS_RETRIES_COLUMN_ID = 12;
        public const int PHANTOM_ROWS_TOUCHED_COLUMN_ID = 13;
        public const int PHANTOM_EXPIRING_ROWS_ENCOUNTERED_COLUMN_ID = 14;
        public const int PHANTOM_EXPIRED_REMOVED_ROWS_ENCOUNTERED_COLUMN_ID = 15;
        public const int PHANTOM_EXPIRED_ROWS_REMOVED_COLUMN_ID = 16;
        /// <summary>
        /// OBJECT_ADDRESS is last at 17 here, but 8 in SysDmDbXtpObjectStatsTraits, so this ordinal
        /// is not shared between the two views.
        /// </summary>
        public const int OBJECT_ADDRESS_COLUMN_ID = 17;
    }
}
