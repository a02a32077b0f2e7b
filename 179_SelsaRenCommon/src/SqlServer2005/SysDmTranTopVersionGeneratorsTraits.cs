/*
 * Constants for the sys.dm_tran_top_version_generators view, giving its names, id, type code,
 * flags and the positions 1 to 3 of its columns.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranTopVersionGeneratorsTraits {
        
        public const string FULL_NAME = "[sys].[dm_tran_top_version_generators]";
        public const int ID = -905518681;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_top_version_generators";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Columns are numbered from 1; subtract one for a zero-based ordinal, e.g.
        /// ROWSET_ID_COLUMN_ID 2 becomes 1.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int ROWSET_ID_COLUMN_ID = 2;
        public const int AGGREGATED_RECORD_LENGTH_IN_BYTES_COLUMN_ID = 3;
    }
}
