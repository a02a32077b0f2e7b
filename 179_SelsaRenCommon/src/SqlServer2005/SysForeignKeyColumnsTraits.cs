/*
 * Holds compile-time constants for the sys.foreign_key_columns catalog view: its name parts, id,
 * type code "V" for a view, four false flags and ordinals 1 to 6 for its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysForeignKeyColumnsTraits
    {
        public const string FULL_NAME = "[sys].[foreign_key_columns]";
        public const int ID = -410;
        public const string SCHEMA = "sys";
        public const string NAME = "foreign_key_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Columns come in object-id and column-id pairs for the constraint, parent and referenced
        /// objects. Each pair's column-id ordinal is its object-id ordinal plus one.
        /// </summary>
        public const int CONSTRAINT_OBJECT_ID_COLUMN_ID = 1;
        public const int CONSTRAINT_COLUMN_ID_COLUMN_ID = 2;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 3;
        public const int PARENT_COLUMN_ID_COLUMN_ID = 4;
        public const int REFERENCED_OBJECT_ID_COLUMN_ID = 5;
        public const int REFERENCED_COLUMN_ID_COLUMN_ID = 6;
    }
}
