/*
 * Constants for the commit table view: name parts, the view type code, four false flags and five
 * column ids numbered 1 to 5.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_tran_commit_tableTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmTranCommitTableTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_commit_table]";
        public const int ID = -969682500;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_commit_table";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The commit timestamp comes first, then XDES_ID, COMMIT_LBN, COMMIT_CSN and the commit
        /// time as columns 2 to 5.
        /// </summary>
        public const int COMMIT_TS_COLUMN_ID = 1;
        public const int XDES_ID_COLUMN_ID = 2;
        public const int COMMIT_LBN_COLUMN_ID = 3;
        public const int COMMIT_CSN_COLUMN_ID = 4;
        public const int COMMIT_TIME_COLUMN_ID = 5;
    }
}
