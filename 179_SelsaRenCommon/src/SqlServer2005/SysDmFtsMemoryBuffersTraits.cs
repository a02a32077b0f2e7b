/*
 * Holds constant metadata for sys.dm_fts_memory_buffers: its quoted name, schema, fixed id, view
 * type code, flags and the 1-based positions of its seven columns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_fts_memory_buffers
    public static class SysDmFtsMemoryBuffersTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_fts_memory_buffers]";
        public const int ID = -599325421;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_memory_buffers";
        /// <summary>
        /// "V" marks a view, selected from by name.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 7. POOL_ID is first here and also first in SysDmFtsMemoryPoolsTraits; in
        /// a 0-based reader over all columns, PERCENT_USED_COLUMN_ID 7 is ordinal 6.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 1;
        public const int MEMORY_ADDRESS_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int IS_FREE_COLUMN_ID = 4;
        public const int ROW_COUNT_COLUMN_ID = 5;
        public const int BYTES_USED_COLUMN_ID = 6;
        public const int PERCENT_USED_COLUMN_ID = 7;

        #endregion
    }
}
