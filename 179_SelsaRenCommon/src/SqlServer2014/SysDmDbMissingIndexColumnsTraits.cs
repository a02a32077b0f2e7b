/*
 * Provides constants for [sys].[dm_db_missing_index_columns], with type code "IF" and ordinals for
 * its three columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbMissingIndexColumnsTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_missing_index_columns]";
        public const int ID = -963369315;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_missing_index_columns";
        public const String TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The ordinal (1) of the column named column_id. The doubled word comes from joining that
        /// column name with the _COLUMN_ID suffix used for every ordinal here.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 1;
        public const int COLUMN_NAME_COLUMN_ID = 2;
        public const int COLUMN_USAGE_COLUMN_ID = 3;
    }
}
