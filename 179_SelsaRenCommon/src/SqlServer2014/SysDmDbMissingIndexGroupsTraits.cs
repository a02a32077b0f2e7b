/*
 * Holds the name constants and the two column ordinals of the SQL Server view
 * [sys].[dm_db_missing_index_groups].
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbMissingIndexGroupsTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_missing_index_groups]";
        public const int ID = -663312131;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_missing_index_groups";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The group handle is at 1 and the index handle at 2, so the view has only these two
        /// columns.
        /// </summary>
        public const int INDEX_GROUP_HANDLE_COLUMN_ID = 1;
        public const int INDEX_HANDLE_COLUMN_ID = 2;
    }
}
