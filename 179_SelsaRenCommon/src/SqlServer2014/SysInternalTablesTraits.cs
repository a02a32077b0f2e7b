#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysInternalTablesTraits
    {
        /// <summary>
        /// Must stay equal to "[" + SCHEMA + "].[" + NAME + "]"; the two parts are also kept
        /// separately below.
        /// </summary>
        public const string FULL_NAME = "[sys].[internal_tables]";
        public const int ID = -468;
        public const string SCHEMA = "sys";
        public const string NAME = "internal_tables";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SCHEMA_ID_COLUMN_ID = 4;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int INTERNAL_TYPE_COLUMN_ID = 13;
        public const int INTERNAL_TYPE_DESC_COLUMN_ID = 14;
        public const int PARENT_ID_COLUMN_ID = 15;
        public const int PARENT_MINOR_ID_COLUMN_ID = 16;
        public const int LOB_DATA_SPACE_ID_COLUMN_ID = 17;
        public const int FILESTREAM_DATA_SPACE_ID_COLUMN_ID = 18;
    }
}

#pragma warning restore CS1591
