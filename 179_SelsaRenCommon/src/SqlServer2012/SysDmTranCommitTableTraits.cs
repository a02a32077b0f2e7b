/*
 * Identifies the sys.dm_tran_commit_table view and numbers its five columns 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmTranCommitTableTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_tran_commit_table]";
        public const int ID = -969682500;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_commit_table";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int COMMIT_TS_COLUMN_ID = 1;
        public const int XDES_ID_COLUMN_ID = 2;
        public const int COMMIT_LBN_COLUMN_ID = 3;
        public const int COMMIT_CSN_COLUMN_ID = 4;
        /// <summary>
        /// COMMIT_TIME is 5 here and 30 in the dm_repl_traninfo traits. Each class numbers only its
        /// own view.
        /// </summary>
        public const int COMMIT_TIME_COLUMN_ID = 5;
    }
}
