/*
 * Holds the names, object id -389, type "V", false flags and twelve 1-based column ordinals of
 * [sys].[system_objects].
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysSystemObjectsTraits
    {
        public const string FULL_NAME = "[sys].[system_objects]";

        public const int ID = -389;

        public const string SCHEMA = "sys";

        public const string NAME = "system_objects";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME_COLUMN_ID (1) is the ordinal of a column, while the NAME constant is the view's own
        /// name, "system_objects".
        /// </summary>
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

        /// <summary>
        /// Ordinals end here at 12, so the view has 12 columns.
        /// </summary>
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
    }
}
