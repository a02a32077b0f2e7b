/*
 * Holds constant metadata for sys.dm_os_memory_cache_clock_hands: its quoted name, schema, fixed
 * id, view type code, flags and the 1-based positions of its 12 columns. All members are const and
 * compiled into callers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_os_memory_cache_clock_hands
    public static class SysDmOsMemoryCacheClockHandsTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_os_memory_cache_clock_hands]";
        public const int ID = -511266813;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_memory_cache_clock_hands";
        /// <summary>
        /// "V" is the view type code.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 12 have no gaps. CACHE_ADDRESS, NAME and TYPE fill 1 to 3, the same as in
        /// SysDmOsMemoryCacheCountersTraits. The three time columns sit at 10 to 12, so
        /// LAST_ROUND_START_TIME_COLUMN_ID 12 is ordinal 11 in a 0-based reader.
        /// </summary>
        public const int CACHE_ADDRESS_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int CLOCK_HAND_COLUMN_ID = 4;
        public const int CLOCK_STATUS_COLUMN_ID = 5;
        public const int ROUNDS_COUNT_COLUMN_ID = 6;
        public const int REMOVED_ALL_ROUNDS_COUNT_COLUMN_ID = 7;
        public const int UPDATED_LAST_ROUND_COUNT_COLUMN_ID = 8;
        public const int REMOVED_LAST_ROUND_COUNT_COLUMN_ID = 9;
        public const int LAST_TICK_TIME_COLUMN_ID = 10;
        public const int ROUND_START_TIME_COLUMN_ID = 11;
        public const int LAST_ROUND_START_TIME_COLUMN_ID = 12;

        #endregion
    }
}
