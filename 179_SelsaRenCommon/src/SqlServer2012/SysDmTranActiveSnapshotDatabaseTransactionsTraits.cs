/*
 * Identity constants for the sys.dm_tran_active_snapshot_database_transactions view, plus numbers
 * 1 to 9 for its nine columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmTranActiveSnapshotDatabaseTransactionsTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_tran_active_snapshot_database_transactions]";
        public const int ID = -329906142;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_active_snapshot_database_transactions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// TRANSACTION_ID is column 1 here and in the active transactions traits.
        /// TRANSACTION_SEQUENCE_NUM is 2 here but 1 in the current snapshot traits.
        /// </summary>
        public const int TRANSACTION_ID_COLUMN_ID = 1;
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2;
        public const int COMMIT_SEQUENCE_NUM_COLUMN_ID = 3;
        public const int SESSION_ID_COLUMN_ID = 4;
        public const int IS_SNAPSHOT_COLUMN_ID = 5;
        public const int FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 6;
        public const int MAX_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 7;
        public const int AVERAGE_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 8;
        /// <summary>
        /// Last column, 9, which equals the column count.
        /// </summary>
        public const int ELAPSED_TIME_SECONDS_COLUMN_ID = 9;
    }
}
