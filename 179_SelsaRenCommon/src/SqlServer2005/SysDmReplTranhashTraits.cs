/*
 * Constants naming the sys.dm_repl_tranhash view and the 1-based positions of its six columns;
 * callers read them directly, with no methods or state involved.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmReplTranhashTraits {
        
        /// <summary>
        /// Kept equal to the bracketed SCHEMA and NAME joined by a dot.
        /// </summary>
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
        /// Positions 1 to 6 follow declaration order, so LAST_COMMIT_LSN_COLUMN_ID 6 is the final
        /// column.
        /// </summary>
        public const int BUCKETS_COLUMN_ID = 1;
        public const int HASHED_TRANS_COLUMN_ID = 2;
        public const int COMPLETED_TRANS_COLUMN_ID = 3;
        public const int COMPENSATED_TRANS_COLUMN_ID = 4;
        public const int FIRST_BEGIN_LSN_COLUMN_ID = 5;
        public const int LAST_COMMIT_LSN_COLUMN_ID = 6;
    }
}
