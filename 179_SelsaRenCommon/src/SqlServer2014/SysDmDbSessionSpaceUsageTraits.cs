/*
 * Holds the name and column-ordinal constants for the SQL Server view
 * [sys].[dm_db_session_space_usage], which has six columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbSessionSpaceUsageTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_session_space_usage]";
        public const int ID = -922655422;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_session_space_usage";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int DATABASE_ID_COLUMN_ID = 2;
        /// <summary>
        /// Allocation and deallocation counts alternate, with user objects at 3/4 and internal
        /// objects at 5/6. SysDmDbTaskSpaceUsageTraits has the same four columns at 7 to 10.
        /// </summary>
        public const int USER_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 3;
        public const int USER_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 4;
        public const int INTERNAL_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 5;
        public const int INTERNAL_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 6;
    }
}
