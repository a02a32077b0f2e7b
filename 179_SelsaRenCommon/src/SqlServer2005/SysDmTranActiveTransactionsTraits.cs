/*
 * Compile-time constants for the sys.dm_tran_active_transactions view: its names, id, type code,
 * flags and the 1-based positions of its 11 columns, with no methods or state.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranActiveTransactionsTraits {
        
        public const string FULL_NAME = "[sys].[dm_tran_active_transactions]";
        public const int ID = -304925132;
        public const string SCHEMA = "sys";
        /// <summary>
        /// NAME is the view's own name and is unrelated to NAME_COLUMN_ID below, which is the
        /// position of a column.
        /// </summary>
        public const string NAME = "dm_tran_active_transactions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions run 1 to 11 without gaps, ending at DTC_ISOLATION_LEVEL_COLUMN_ID.
        /// </summary>
        public const int TRANSACTION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TRANSACTION_BEGIN_TIME_COLUMN_ID = 3;
        public const int TRANSACTION_TYPE_COLUMN_ID = 4;
        public const int TRANSACTION_UOW_COLUMN_ID = 5;
        public const int TRANSACTION_STATE_COLUMN_ID = 6;
        public const int TRANSACTION_STATUS_COLUMN_ID = 7;
        public const int TRANSACTION_STATUS2_COLUMN_ID = 8;
        public const int DTC_STATE_COLUMN_ID = 9;
        public const int DTC_STATUS_COLUMN_ID = 10;
        public const int DTC_ISOLATION_LEVEL_COLUMN_ID = 11;
    }
}
