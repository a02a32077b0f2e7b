/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_automatic_seeding: identity values,
 * classification flags and the position of each of its thirteen columns. These are C# const
 * fields, so their values are copied into each calling assembly at compile time, and a change here
 * reaches callers only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmHadrAutomaticSeedingTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_automatic_seeding]";
        public const int ID = -178544899;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_automatic_seeding";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// Ordinals run from 1 to 13 in declaration order with no gaps, so ERROR_CODE at 12 is
        /// zero-based position 11.
        /// </summary>
        public const int START_TIME_COLUMN_ID = 1;
        public const int COMPLETION_TIME_COLUMN_ID = 2;
        public const int AG_ID_COLUMN_ID = 3;
        public const int AG_DB_ID_COLUMN_ID = 4;
        public const int AG_REMOTE_REPLICA_ID_COLUMN_ID = 5;
        public const int OPERATION_ID_COLUMN_ID = 6;
        public const int IS_SOURCE_COLUMN_ID = 7;
        public const int CURRENT_STATE_COLUMN_ID = 8;
        public const int PERFORMED_SEEDING_COLUMN_ID = 9;
        public const int FAILURE_STATE_COLUMN_ID = 10;
        public const int FAILURE_STATE_DESC_COLUMN_ID = 11;
        public const int ERROR_CODE_COLUMN_ID = 12;
        public const int NUMBER_OF_ATTEMPTS_COLUMN_ID = 13;

        #endregion
    }

    #endregion
}
