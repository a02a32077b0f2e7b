/*
 * Keeps the quoted name, schema, name, type code and flags of [sys].[dm_fts_memory_buffers] next
 * to the 1-based ids of its seven columns, so queries and readers refer to one place.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsMemoryBuffersTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_memory_buffers]";
        public const int ID = -599325421;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_memory_buffers";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// POOL_ID is column 1 here as in the memory pools traits; being 1-based, it maps to
        /// ordinal 0 in a 0-based reader.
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
