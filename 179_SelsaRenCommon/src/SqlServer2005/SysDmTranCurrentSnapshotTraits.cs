/*
 * Constants naming the sys.dm_tran_current_snapshot view, whose single column is recorded at
 * position 1; the class holds values only.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranCurrentSnapshotTraits {
        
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
        /// The only column id here, so a zero-based reader would use ordinal 0.
        /// </summary>
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
    }
}
