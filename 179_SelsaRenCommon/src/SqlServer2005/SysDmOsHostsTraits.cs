/*
 * Holds constant metadata for sys.dm_os_hosts: its quoted name, schema, fixed id, view type code,
 * flags and the 1-based positions of its nine columns. All members are const and compiled into
 * callers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_os_hosts
    public static class SysDmOsHostsTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_os_hosts]";
        public const int ID = -1061705188;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_hosts";
        /// <summary>
        /// "V" is the view type code.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 9 are consecutive. TYPE_COLUMN_ID 2 gives the position of the view's type
        /// column, while TYPE above holds the object's own type code.
        /// </summary>
        public const int HOST_ADDRESS_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int ENQUEUED_TASKS_COUNT_COLUMN_ID = 4;
        public const int ACTIVE_TASKS_COUNT_COLUMN_ID = 5;
        public const int COMPLETED_IOS_COUNT_COLUMN_ID = 6;
        public const int COMPLETED_IOS_IN_BYTES_COLUMN_ID = 7;
        public const int ACTIVE_IOS_COUNT_COLUMN_ID = 8;
        public const int DEFAULT_MEMORY_CLERK_ADDRESS_COLUMN_ID = 9;

        #endregion
    }
}
