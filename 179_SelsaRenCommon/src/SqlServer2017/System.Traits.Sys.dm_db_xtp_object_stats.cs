/*
 * Describes sys.dm_db_xtp_object_stats with constants: the view's identity values, four false
 * classification flags, and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbXtpObjectStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_object_stats]";
        public const int ID = -717553525;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_object_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int XTP_OBJECT_ID_COLUMN_ID = 2;
        /// <summary>
        /// The insert, update and delete attempt counts are contiguous at 3 to 5, after the two
        /// object keys.
        /// </summary>
        public const int ROW_INSERT_ATTEMPTS_COLUMN_ID = 3;
        public const int ROW_UPDATE_ATTEMPTS_COLUMN_ID = 4;
        public const int ROW_DELETE_ATTEMPTS_COLUMN_ID = 5;
        /// <summary>
        /// The write conflicts at 6 and the unique constraint violations at 7 come before
        /// OBJECT_ADDRESS, which is last at 8.
        /// </summary>
        public const int WRITE_CONFLICTS_COLUMN_ID = 6;
        public const int UNIQUE_CONSTRAINT_VIOLATIONS_COLUMN_ID = 7;
        public const int OBJECT_ADDRESS_COLUMN_ID = 8;
    }
}
