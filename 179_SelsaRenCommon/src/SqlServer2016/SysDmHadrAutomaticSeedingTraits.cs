/*
 * Constants for [sys].[dm_hadr_automatic_seeding] and its thirteen columns, ids 1 to 13. The start
 * and completion times come first, ahead of the identifier columns.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrAutomaticSeedingTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_automatic_seeding]";
        /// <summary>
        /// A const int; every referencing assembly holds its own copy of this value from compile
        /// time.
        /// </summary>
        public const int ID = -178544899;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_automatic_seeding";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int START_TIME_COLUMN_ID = 1;

        public const int COMPLETION_TIME_COLUMN_ID = 2;

        public const int AG_ID_COLUMN_ID = 3;

        public const int AG_DB_ID_COLUMN_ID = 4;

        public const int AG_REMOTE_REPLICA_ID_COLUMN_ID = 5;

        public const int OPERATION_ID_COLUMN_ID = 6;

        public const int IS_SOURCE_COLUMN_ID = 7;

        public const int CURRENT_STATE_COLUMN_ID = 8;

        public const int PERFORMED_SEEDING_COLUMN_ID = 9;

        /// <summary>
        /// Failure state at 10 and its description at 11 form a code/description pair; the error
        /// code and attempt count follow at 12 and 13.
        /// </summary>
        public const int FAILURE_STATE_COLUMN_ID = 10;

        public const int FAILURE_STATE_DESC_COLUMN_ID = 11;

        public const int ERROR_CODE_COLUMN_ID = 12;

        public const int NUMBER_OF_ATTEMPTS_COLUMN_ID = 13;
        #endregion
        
    }
}
