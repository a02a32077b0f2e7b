/*
 * Holds constant metadata for sys.dm_os_memory_cache_counters: its quoted name, schema, fixed id,
 * view type code, flags and the 1-based positions of its nine columns. All members are const, so
 * callers see a change only after they are rebuilt.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_os_memory_cache_counters
    public static class SysDmOsMemoryCacheCountersTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_os_memory_cache_counters]";
        public const int ID = -267822312;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_cache_counters";
        /// <summary>
        /// "V" marks a view, queried by name.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 9 run in column order. The kilobyte columns alternate single and multi
        /// pages, at 4 to 7, and the two entry counts follow at 8 and 9, so
        /// ENTRIES_IN_USE_COUNT_COLUMN_ID is ordinal 8 in a 0-based reader.
        /// </summary>
        public const int CACHE_ADDRESS_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int SINGLE_PAGES_KB_COLUMN_ID = 4;
        public const int MULTI_PAGES_KB_COLUMN_ID = 5;
        public const int SINGLE_PAGES_IN_USE_KB_COLUMN_ID = 6;
        public const int MULTI_PAGES_IN_USE_KB_COLUMN_ID = 7;
        public const int ENTRIES_COUNT_COLUMN_ID = 8;
        public const int ENTRIES_IN_USE_COUNT_COLUMN_ID = 9;

        #endregion
    }
}
