/*
 * Constants naming the active transactions view and numbering its twelve columns 1 to 12; there is
 * no logic, only values.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_tran_active_transactionsTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmTranActiveTransactionsTraits
    {
        /// <summary>
        /// Bracketed full name; keep it in step with SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_tran_active_transactions]";
        public const int ID = -304925132;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_active_transactions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int TRANSACTION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TRANSACTION_BEGIN_TIME_COLUMN_ID = 3;
        public const int TRANSACTION_TYPE_COLUMN_ID = 4;
        public const int TRANSACTION_UOW_COLUMN_ID = 5;
        /// <summary>
        /// State, status and status2 occupy 6, 7 and 8; the DTC state, status and isolation level
        /// follow at 9 to 11.
        /// </summary>
        public const int TRANSACTION_STATE_COLUMN_ID = 6;
        public const int TRANSACTION_STATUS_COLUMN_ID = 7;
        public const int TRANSACTION_STATUS2_COLUMN_ID = 8;
        public const int DTC_STATE_COLUMN_ID = 9;
        public const int DTC_STATUS_COLUMN_ID = 10;
        public const int DTC_ISOLATION_LEVEL_COLUMN_ID = 11;
        /// <summary>
        /// FILESTREAM_TRANSACTION_ID, at 12, is the last column id.
        /// </summary>
        public const int FILESTREAM_TRANSACTION_ID_COLUMN_ID = 12;
    }
}
