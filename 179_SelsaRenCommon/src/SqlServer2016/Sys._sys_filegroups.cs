/*
 * Holds compile-time constants that describe the [sys].[filegroups] view: its bracketed full name,
 * its schema and name, its object ID, the object type code "V", four classification flags, and the
 * 1-based position of each of its ten columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFilegroupsTraits
    {
        public const string FULL_NAME = "[sys].[filegroups]";
        public const int ID = -437;
        public const string SCHEMA = "sys";
        public const string NAME = "filegroups";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions run from 1 to 10 with no gaps and follow the view's column order.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int DATA_SPACE_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int IS_DEFAULT_COLUMN_ID = 5;
        public const int IS_SYSTEM_COLUMN_ID = 6;
        public const int FILEGROUP_GUID_COLUMN_ID = 7;
        public const int LOG_FILEGROUP_ID_COLUMN_ID = 8;
        public const int IS_READ_ONLY_COLUMN_ID = 9;
        public const int IS_AUTOGROW_ALL_FILES_COLUMN_ID = 10;
    }
}
