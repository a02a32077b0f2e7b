/*
 * Constants for the current snapshot view; unlike the other classes here, it numbers a single
 * column.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_tran_current_snapshotTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmTranCurrentSnapshotTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_current_snapshot]";
        public const int ID = -808834573;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_current_snapshot";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The only column id, 1; the same column name is 2 in the active snapshot database
        /// transactions traits class.
        /// </summary>
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
    }
}
