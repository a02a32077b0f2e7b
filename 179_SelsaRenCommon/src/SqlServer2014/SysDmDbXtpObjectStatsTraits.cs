/*
 * Holds constants that name the [sys].[dm_db_xtp_object_stats] view and give one-based ids to its
 * seven columns. All the values are literal consts with no behavior.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpObjectStatsTraits
    {
        /// <summary>
        /// Kept by hand equal to "[" + SCHEMA + "].[" + NAME + "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_object_stats]";
        public const Int32 ID = -717553525;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_object_stats";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 7 with no gaps. The attempt counters sit at 2 to 4, between the object
        /// id and the conflict counts.
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        public const Int32 ROW_INSERT_ATTEMPTS_COLUMN_ID = 2;
        public const Int32 ROW_UPDATE_ATTEMPTS_COLUMN_ID = 3;
        public const Int32 ROW_DELETE_ATTEMPTS_COLUMN_ID = 4;
        public const Int32 WRITE_CONFLICTS_COLUMN_ID = 5;
        public const Int32 UNIQUE_CONSTRAINT_VIOLATIONS_COLUMN_ID = 6;
        public const Int32 OBJECT_ADDRESS_COLUMN_ID = 7;
    }
}
