/*
 * Holds constant metadata for sys.dm_os_latch_stats: its quoted name, schema, fixed id, view type
 * code, flags and the 1-based positions of its four columns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_os_latch_stats
    public static class SysDmOsLatchStatsTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_os_latch_stats]";
        public const int ID = -240827362;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_latch_stats";
        /// <summary>
        /// "V" marks a view.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 4; MAX_WAIT_TIME_MS_COLUMN_ID 4 is ordinal 3 in a 0-based reader over all
        /// columns in order.
        /// </summary>
        public const int LATCH_CLASS_COLUMN_ID = 1;
        public const int WAITING_REQUESTS_COUNT_COLUMN_ID = 2;
        public const int WAIT_TIME_MS_COLUMN_ID = 3;
        public const int MAX_WAIT_TIME_MS_COLUMN_ID = 4;

        #endregion
    }
}
