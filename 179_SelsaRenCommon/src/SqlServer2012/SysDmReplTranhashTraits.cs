/*
 * Fixed identity constants for sys.dm_repl_tranhash, plus numbers 1 to 6 for its six columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmReplTranhashTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_repl_tranhash]";
        public const int ID = -958234993;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_repl_tranhash";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column numbers are 1-based and contiguous, so the last one, 6, equals the column count.
        /// </summary>
        public const int BUCKETS_COLUMN_ID = 1;
        public const int HASHED_TRANS_COLUMN_ID = 2;
        public const int COMPLETED_TRANS_COLUMN_ID = 3;
        public const int COMPENSATED_TRANS_COLUMN_ID = 4;
        public const int FIRST_BEGIN_LSN_COLUMN_ID = 5;
        public const int LAST_COMMIT_LSN_COLUMN_ID = 6;
    }
}
