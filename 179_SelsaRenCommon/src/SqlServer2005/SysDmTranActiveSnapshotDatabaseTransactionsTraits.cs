/*
 * Constants naming the sys.dm_tran_active_snapshot_database_transactions view and giving the
 * 1-based positions of its nine columns; the class only exposes values and keeps no state.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranActiveSnapshotDatabaseTransactionsTraits {
        
        /// <summary>
        /// Equals the bracketed SCHEMA and NAME; change all three together.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_tran_active_snapshot_database_transactions]";
        public const int ID = -329906142;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_active_snapshot_database_transactions";
        /// <summary>
        /// View type code, consistent with every IS_ flag below being false.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 9 in declaration order; for a zero-based ordinal subtract one, so
        /// ELAPSED_TIME_SECONDS_COLUMN_ID 9 maps to 8.
        /// </summary>
        public const int TRANSACTION_ID_COLUMN_ID = 1;
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2;
        public const int COMMIT_SEQUENCE_NUM_COLUMN_ID = 3;
        public const int IS_SNAPSHOT_COLUMN_ID = 4;
        public const int SESSION_ID_COLUMN_ID = 5;
        public const int FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 6;
        public const int MAX_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 7;
        public const int AVERAGE_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 8;
        public const int ELAPSED_TIME_SECONDS_COLUMN_ID = 9;
    }
}
