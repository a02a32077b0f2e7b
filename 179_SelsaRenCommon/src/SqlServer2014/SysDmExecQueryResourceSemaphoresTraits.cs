/*
 * Compile-time constants for the view [sys].[dm_exec_query_resource_semaphores]: its bracketed
 * name, object id, schema, name, "V" type code, four false flags, and the 1-based positions of its
 * 12 columns, numbered 1 to 12 without gaps.
 */
namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// SelsaRen2014 information about [sys].[dm_exec_query_resource_semaphores]
    /// </summary>
    public static class SysDmExecQueryResourceSemaphoresTraits
    {
        #region Trait values

        /// <summary>
        /// Must match "[" + SCHEMA + "].[" + NAME + "]"; nothing builds it from them.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_query_resource_semaphores]";

        public const int ID = -189437573;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_query_resource_semaphores";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// A zero-based ordinal is one less than each id here.
        /// </summary>
        public const int RESOURCE_SEMAPHORE_ID_COLUMN_ID = 1;

        /// <summary>
        /// The six kilobyte columns take positions 2 to 7.
        /// </summary>
        public const int TARGET_MEMORY_KB_COLUMN_ID = 2;

        public const int MAX_TARGET_MEMORY_KB_COLUMN_ID = 3;

        public const int TOTAL_MEMORY_KB_COLUMN_ID = 4;

        public const int AVAILABLE_MEMORY_KB_COLUMN_ID = 5;

        public const int GRANTED_MEMORY_KB_COLUMN_ID = 6;

        public const int USED_MEMORY_KB_COLUMN_ID = 7;

        /// <summary>
        /// The four count columns take positions 8 to 11, and POOL_ID is last at 12.
        /// </summary>
        public const int GRANTEE_COUNT_COLUMN_ID = 8;

        public const int WAITER_COUNT_COLUMN_ID = 9;

        public const int TIMEOUT_ERROR_COUNT_COLUMN_ID = 10;

        public const int FORCED_GRANT_COUNT_COLUMN_ID = 11;

        public const int POOL_ID_COLUMN_ID = 12;
        #endregion
    }
}
