/*
 * Constants for the session transactions view, giving name parts, type code, four false flags and
 * nine column ids from 1 to 9.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_tran_session_transactionsTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmTranSessionTransactionsTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_session_transactions]";
        public const int ID = -258663724;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_session_transactions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Here session id is 1 and transaction id is 2. In the active snapshot database
        /// transactions traits class, transaction id is 1 and session id is 4.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int TRANSACTION_ID_COLUMN_ID = 2;
        public const int TRANSACTION_DESCRIPTOR_COLUMN_ID = 3;
        public const int ENLIST_COUNT_COLUMN_ID = 4;
        /// <summary>
        /// Four IS_ columns follow at 5 to 8, before the open transaction count at 9.
        /// </summary>
        public const int IS_USER_TRANSACTION_COLUMN_ID = 5;
        public const int IS_LOCAL_COLUMN_ID = 6;
        public const int IS_ENLISTED_COLUMN_ID = 7;
        public const int IS_BOUND_COLUMN_ID = 8;
        public const int OPEN_TRANSACTION_COUNT_COLUMN_ID = 9;
    }
}
