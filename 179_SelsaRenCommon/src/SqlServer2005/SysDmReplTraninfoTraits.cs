/*
 * Compile-time constants for the sys.dm_repl_traninfo view: identity values, a type code, four
 * false classification flags and 1-based positions for its 28 columns. There is no behaviour here;
 * consumers copy these consts in at build time, so they need rebuilding after any change.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmReplTraninfoTraits {
        
        /// <summary>
        /// Bracketed form of SCHEMA and NAME; the three strings must be edited together.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_repl_traninfo]";
        /// <summary>
        /// Stored as a literal negative value and not derived from the name.
        /// </summary>
        public const int ID = -188220393;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_repl_traninfo";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids 1 through 28 have no gaps, so the column count equals the last id,
        /// MAX_CMDS_IN_TRAN_COLUMN_ID 28.
        /// </summary>
        public const int FP2P_PUB_EXISTS_COLUMN_ID = 1;
        public const int DB_VER_COLUMN_ID = 2;
        public const int COMP_RANGE_ADDRESS_COLUMN_ID = 3;
        public const int TEXTINFO_ADDRESS_COLUMN_ID = 4;
        public const int FSINFO_ADDRESS_COLUMN_ID = 5;
        public const int BEGIN_LSN_COLUMN_ID = 6;
        public const int COMMIT_LSN_COLUMN_ID = 7;
        public const int DBID_COLUMN_ID = 8;
        public const int ROWS_COLUMN_ID = 9;
        public const int XDESID_COLUMN_ID = 10;
        public const int ARTCACHE_TABLE_ADDRESS_COLUMN_ID = 11;
        /// <summary>
        /// Each byte-length column sits directly after the column it is named for, e.g.
        /// SERVER_COLUMN_ID 12 then SERVER_LEN_IN_BYTES_COLUMN_ID 13.
        /// </summary>
        public const int SERVER_COLUMN_ID = 12;
        public const int SERVER_LEN_IN_BYTES_COLUMN_ID = 13;
        public const int DATABASE_COLUMN_ID = 14;
        public const int DB_LEN_IN_BYTES_COLUMN_ID = 15;
        public const int ORIGINATOR_COLUMN_ID = 16;
        public const int ORIGINATOR_LEN_IN_BYTES_COLUMN_ID = 17;
        public const int ORIG_DB_COLUMN_ID = 18;
        public const int ORIG_DB_LEN_IN_BYTES_COLUMN_ID = 19;
        public const int CMDS_IN_TRAN_COLUMN_ID = 20;
        public const int IS_BOUNDEDUPDATE_SINGLETON_COLUMN_ID = 21;
        public const int BEGIN_UPDATE_LSN_COLUMN_ID = 22;
        public const int DELETE_LSN_COLUMN_ID = 23;
        public const int LAST_END_LSN_COLUMN_ID = 24;
        public const int FCOMPLETE_COLUMN_ID = 25;
        public const int FCOMPENSATED_COLUMN_ID = 26;
        public const int FPROCESSINGTEXT_COLUMN_ID = 27;
        public const int MAX_CMDS_IN_TRAN_COLUMN_ID = 28;
    }
}
