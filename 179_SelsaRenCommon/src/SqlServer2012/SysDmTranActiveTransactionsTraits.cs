/*
 * Identifies the sys.dm_tran_active_transactions view and numbers its 12 columns 1 to 12.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmTranActiveTransactionsTraits
    {
        // Fields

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
        /// <summary>
        /// NAME_COLUMN_ID is column 2. It is separate from the NAME constant, which holds the
        /// view's own name.
        /// </summary>
        public const int NAME_COLUMN_ID = 2;
        public const int TRANSACTION_BEGIN_TIME_COLUMN_ID = 3;
        public const int TRANSACTION_TYPE_COLUMN_ID = 4;
        public const int TRANSACTION_UOW_COLUMN_ID = 5;
        public const int TRANSACTION_STATE_COLUMN_ID = 6;
        public const int TRANSACTION_STATUS_COLUMN_ID = 7;
        /// <summary>
        /// STATUS2 is its own column, 8, directly after TRANSACTION_STATUS at 7.
        /// </summary>
        public const int TRANSACTION_STATUS2_COLUMN_ID = 8;
        public const int DTC_STATE_COLUMN_ID = 9;
        public const int DTC_STATUS_COLUMN_ID = 10;
        public const int DTC_ISOLATION_LEVEL_COLUMN_ID = 11;
        /// <summary>
        /// Last column, 12, which equals the column count.
        /// </summary>
        public const int FILESTREAM_TRANSACTION_ID_COLUMN_ID = 12;
    }
}
