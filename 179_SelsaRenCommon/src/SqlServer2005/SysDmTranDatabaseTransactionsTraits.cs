/*
 * Constants describing the sys.dm_tran_database_transactions view: bracketed and split names, a
 * numeric id, the view type code, four false flags and 1-based positions for its 19 columns. No
 * code runs here; every value is a const, so dependants pick up edits only when recompiled.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranDatabaseTransactionsTraits {
        
        /// <summary>
        /// Must match SCHEMA and NAME; nothing checks the three against one another.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_tran_database_transactions]";
        /// <summary>
        /// Kept as a literal; it is not computed from any of the names.
        /// </summary>
        public const int ID = -528723827;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_database_transactions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 19 without gaps; the LSN columns occupy 14 to 19, so
        /// DATABASE_TRANSACTION_NEXT_UNDO_LSN_COLUMN_ID 19 is the last column and zero-based
        /// ordinal 18.
        /// </summary>
        public const int TRANSACTION_ID_COLUMN_ID = 1;
        public const int DATABASE_ID_COLUMN_ID = 2;
        public const int DATABASE_TRANSACTION_BEGIN_TIME_COLUMN_ID = 3;
        public const int DATABASE_TRANSACTION_TYPE_COLUMN_ID = 4;
        public const int DATABASE_TRANSACTION_STATE_COLUMN_ID = 5;
        public const int DATABASE_TRANSACTION_STATUS_COLUMN_ID = 6;
        public const int DATABASE_TRANSACTION_STATUS2_COLUMN_ID = 7;
        public const int DATABASE_TRANSACTION_LOG_RECORD_COUNT_COLUMN_ID = 8;
        public const int DATABASE_TRANSACTION_REPLICATE_RECORD_COUNT_COLUMN_ID = 9;
        /// <summary>
        /// The log byte columns come as used/reserved pairs at 10 to 13, with the user pair before
        /// the system pair.
        /// </summary>
        public const int DATABASE_TRANSACTION_LOG_BYTES_USED_COLUMN_ID = 10;
        public const int DATABASE_TRANSACTION_LOG_BYTES_RESERVED_COLUMN_ID = 11;
        public const int DATABASE_TRANSACTION_LOG_BYTES_USED_SYSTEM_COLUMN_ID = 12;
        public const int DATABASE_TRANSACTION_LOG_BYTES_RESERVED_SYSTEM_COLUMN_ID = 13;
        public const int DATABASE_TRANSACTION_BEGIN_LSN_COLUMN_ID = 14;
        public const int DATABASE_TRANSACTION_LAST_LSN_COLUMN_ID = 15;
        public const int DATABASE_TRANSACTION_MOST_RECENT_SAVEPOINT_LSN_COLUMN_ID = 16;
        public const int DATABASE_TRANSACTION_COMMIT_LSN_COLUMN_ID = 17;
        public const int DATABASE_TRANSACTION_LAST_ROLLBACK_LSN_COLUMN_ID = 18;
        public const int DATABASE_TRANSACTION_NEXT_UNDO_LSN_COLUMN_ID = 19;
    }
}
