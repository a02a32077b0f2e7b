/*
 * Gives the name, kind flags and column ordinals for the SQL Server view
 * [sys].[dm_db_log_space_usage], which has five columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbLogSpaceUsageTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_log_space_usage]";
        public const int ID = -879924562;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_log_space_usage";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DATABASE_ID_COLUMN_ID = 1;
        /// <summary>
        /// Going by their names, ordinals 2, 3 and 5 hold byte sizes and 4 holds a percentage. Only
        /// the positions are stored here, not how the values relate.
        /// </summary>
        public const int TOTAL_LOG_SIZE_IN_BYTES_COLUMN_ID = 2;
        public const int USED_LOG_SPACE_IN_BYTES_COLUMN_ID = 3;
        public const int USED_LOG_SPACE_IN_PERCENT_COLUMN_ID = 4;
        public const int LOG_SPACE_IN_BYTES_SINCE_LAST_BACKUP_COLUMN_ID = 5;
    }
}
