/*
 * Constants for the transactions snapshot view, naming it and numbering its three columns 1 to 3.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_tran_transactions_snapshotTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmTranTransactionsSnapshotTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_transactions_snapshot]";
        /// <summary>
        /// Stored as given; nothing in this class derives or checks it.
        /// </summary>
        public const int ID = -432635041;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_transactions_snapshot";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// TRANSACTION_SEQUENCE_NUM is column 1 here, as in the current snapshot traits class, and
        /// SNAPSHOT_SEQUENCE_NUM follows at 3.
        /// </summary>
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
        public const int SNAPSHOT_ID_COLUMN_ID = 2;
        public const int SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 3;
    }
}
