/*
 * Describes [sys].[dm_fts_memory_pools] by name, schema, type code "V" and four flags, all false,
 * and gives 1-based ids for its five columns.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsMemoryPoolsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_memory_pools]";
        public const int ID = -231667132;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_memory_pools";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int POOL_ID_COLUMN_ID = 1;

        public const int BUFFER_SIZE_COLUMN_ID = 2;

        public const int MIN_BUFFER_LIMIT_COLUMN_ID = 3;

        public const int MAX_BUFFER_LIMIT_COLUMN_ID = 4;

        /// <summary>
        /// Last of five contiguous ids; renumbering any existing id would shift which column
        /// callers read.
        /// </summary>
        public const int BUFFER_COUNT_COLUMN_ID = 5;
        #endregion
        
    }
}
