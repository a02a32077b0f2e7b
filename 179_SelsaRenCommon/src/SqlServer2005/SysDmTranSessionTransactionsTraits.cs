/*
 * Constants naming the sys.dm_tran_session_transactions view and the 1-based positions of its
 * eight columns; the class is a value holder with no methods.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranSessionTransactionsTraits {
        
        /// <summary>
        /// Bracketed SCHEMA.NAME; the three strings are independent literals and must agree.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_tran_session_transactions]";
        public const int ID = -258663724;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_session_transactions";
        /// <summary>
        /// View type code; all four IS_ flags are false to match.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 8, so IS_BOUND_COLUMN_ID 8 maps to zero-based ordinal 7.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int TRANSACTION_ID_COLUMN_ID = 2;
        public const int TRANSACTION_DESCRIPTOR_COLUMN_ID = 3;
        public const int ENLIST_COUNT_COLUMN_ID = 4;
        public const int IS_USER_TRANSACTION_COLUMN_ID = 5;
        public const int IS_LOCAL_COLUMN_ID = 6;
        public const int IS_ENLISTED_COLUMN_ID = 7;
        public const int IS_BOUND_COLUMN_ID = 8;
    }
}
