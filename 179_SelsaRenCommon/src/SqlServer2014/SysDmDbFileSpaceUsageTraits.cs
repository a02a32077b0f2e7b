/*
 * Holds fixed metadata for the SQL Server view [sys].[dm_db_file_space_usage] as compile-time
 * constants: its qualified name, schema, type code, four false kind flags and the ordinal of each
 * of its ten columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbFileSpaceUsageTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", so renaming either part means editing this
        /// string as well.
        /// </summary>
        public const String FULL_NAME = "[sys].[dm_db_file_space_usage]";
        public const int ID = -277581021;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_file_space_usage";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals run 1 through 10 with no gaps, in column order.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int FILEGROUP_ID_COLUMN_ID = 3;
        public const int TOTAL_PAGE_COUNT_COLUMN_ID = 4;
        public const int ALLOCATED_EXTENT_PAGE_COUNT_COLUMN_ID = 5;
        public const int UNALLOCATED_EXTENT_PAGE_COUNT_COLUMN_ID = 6;
        public const int VERSION_STORE_RESERVED_PAGE_COUNT_COLUMN_ID = 7;
        public const int USER_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 8;
        public const int INTERNAL_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 9;
        public const int MIXED_EXTENT_PAGE_COUNT_COLUMN_ID = 10;
    }
}
