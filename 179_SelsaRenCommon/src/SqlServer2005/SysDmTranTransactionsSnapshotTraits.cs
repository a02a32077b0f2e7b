/*
 * Constants identifying the sys.dm_tran_transactions_snapshot view and the 1-based positions of
 * its three columns, with no state or logic.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranTransactionsSnapshotTraits {
        
        /// <summary>
        /// Must equal SCHEMA and NAME in brackets, joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_tran_transactions_snapshot]";
        public const int ID = -432635041;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_transactions_snapshot";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids 1 to 3 in declaration order, with no gaps.
        /// </summary>
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
        public const int SNAPSHOT_ID_COLUMN_ID = 2;
        public const int SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 3;
    }
}
