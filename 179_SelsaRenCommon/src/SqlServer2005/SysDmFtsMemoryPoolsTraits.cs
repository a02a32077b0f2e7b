/*
 * Holds constant metadata for sys.dm_fts_memory_pools: its quoted name, schema, fixed id, view
 * type code, flags and the 1-based positions of its five columns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_fts_memory_pools
    public static class SysDmFtsMemoryPoolsTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_fts_memory_pools]";
        public const int ID = -231667132;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_memory_pools";
        /// <summary>
        /// "V" is the view type code.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 5. POOL_ID is at position 1, as it is in SysDmFtsMemoryBuffersTraits, so
        /// the same position value applies when reading that column from either view.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 1;
        public const int BUFFER_SIZE_COLUMN_ID = 2;
        public const int MIN_BUFFER_LIMIT_COLUMN_ID = 3;
        public const int MAX_BUFFER_LIMIT_COLUMN_ID = 4;
        public const int BUFFER_COUNT_COLUMN_ID = 5;

        #endregion
    }
}
