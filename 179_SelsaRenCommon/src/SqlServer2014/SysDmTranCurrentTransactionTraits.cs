/*
 * Constants naming the current transaction view and numbering its six columns from 1 to 6.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_tran_current_transactionTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmTranCurrentTransactionTraits
    {
        /// <summary>
        /// Kept equal to SCHEMA and NAME in brackets by hand.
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
        public const int TRANSACTION_ID_COLUMN_ID = 1;
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2;
        public const int TRANSACTION_IS_SNAPSHOT_COLUMN_ID = 3;
        /// <summary>
        /// FIRST_SNAPSHOT_SEQUENCE_NUM is 4 here but 6 in the active snapshot database transactions
        /// traits class.
        /// </summary>
        public const int FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 4;
        public const int LAST_TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 5;
        public const int FIRST_USEFUL_SEQUENCE_NUM_COLUMN_ID = 6;
    }
}
