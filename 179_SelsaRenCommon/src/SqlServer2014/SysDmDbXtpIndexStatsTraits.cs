/*
 * Holds constants that name the [sys].[dm_db_xtp_index_stats] view and give one-based ids to its
 * sixteen columns. Because every member is a const, callers embed the values at compile time, and
 * a change here needs those callers to be rebuilt.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpIndexStatsTraits
    {
        /// <summary>
        /// Must match "[" + SCHEMA + "].[" + NAME + "]", because neither is derived from the other.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_index_stats]";
        public const Int32 ID = -908838470;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_index_stats";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 16 without gaps.
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        public const Int32 INDEX_ID_COLUMN_ID = 2;
        public const Int32 SCANS_STARTED_COLUMN_ID = 3;
        public const Int32 SCANS_RETRIES_COLUMN_ID = 4;
        public const Int32 ROWS_RETURNED_COLUMN_ID = 5;
        public const Int32 ROWS_TOUCHED_COLUMN_ID = 6;
        public const Int32 ROWS_EXPIRING_COLUMN_ID = 7;
        public const Int32 ROWS_EXPIRED_COLUMN_ID = 8;
        public const Int32 ROWS_EXPIRED_REMOVED_COLUMN_ID = 9;
        /// <summary>
        /// The six phantom counters fill ids 10 through 15, directly after the non-phantom row
        /// counters that end at 9.
        /// </summary>
        public const Int32 PHANTOM_SCANS_STARTED_COLUMN_ID = 10;
        public const Int32 PHANTOM_SCANS_RETRIES_COLUMN_ID = 11;
        public const Int32 PHANTOM_ROWS_TOUCHED_COLUMN_ID = 12;
        public const Int32 PHANTOM_EXPIRING_ROWS_ENCOUNTERED_COLUMN_ID = 13;
        public const Int32 PHANTOM_EXPIRED_REMOVED_ROWS_ENCOUNTERED_COLUMN_ID = 14;
        public const Int32 PHANTOM_EXPIRED_ROWS_REMOVED_COLUMN_ID = 15;
        /// <summary>
        /// The last column. 16 is the highest id in this class.
        /// </summary>
        public const Int32 OBJECT_ADDRESS_COLUMN_ID = 16;
    }
}
