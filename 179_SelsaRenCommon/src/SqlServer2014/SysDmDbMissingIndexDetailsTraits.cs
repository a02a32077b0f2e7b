/*
 * Holds compile-time metadata for the SQL Server view [sys].[dm_db_missing_index_details]: names,
 * the view code "V" and the ordinals of its seven columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbMissingIndexDetailsTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_missing_index_details]";
        public const int ID = -836153001;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_missing_index_details";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// INDEX_HANDLE is ordinal 1 here, but SysDmDbMissingIndexGroupsTraits has a constant of
        /// the same name at 2. The same constant name can carry different numbers in different
        /// classes.
        /// </summary>
        public const int INDEX_HANDLE_COLUMN_ID = 1;
        public const int DATABASE_ID_COLUMN_ID = 2;
        public const int OBJECT_ID_COLUMN_ID = 3;
        public const int EQUALITY_COLUMNS_COLUMN_ID = 4;
        public const int INEQUALITY_COLUMNS_COLUMN_ID = 5;
        public const int INCLUDED_COLUMNS_COLUMN_ID = 6;
        public const int STATEMENT_COLUMN_ID = 7;
    }
}
