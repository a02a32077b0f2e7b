/*
 * Compile-time constants identifying the sys.dm_tran_current_transaction view and the 1-based
 * positions of its six columns; callers read them directly, and as consts they are baked into
 * callers at build time.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranCurrentTransactionTraits {
        
        /// <summary>
        /// Same text as SCHEMA and NAME wrapped in brackets and joined with a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_tran_current_transaction]";
        public const int ID = -594107644;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_current_transaction";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids 1 to 6, one per column, in declaration order.
        /// </summary>
        public const int TRANSACTION_ID_COLUMN_ID = 1;
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2;
        public const int TRANSACTION_IS_SNAPSHOT_COLUMN_ID = 3;
        public const int FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 4;
        public const int LAST_TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 5;
        public const int FIRST_USEFUL_SEQUENCE_NUM_COLUMN_ID = 6;
    }
}
