/*
 * Holds constants for the sys.column_type_usages view: bracketed full name, schema, name, negative
 * ID, view type code, four flags and three column positions, OBJECT_ID at 1, COLUMN_ID at 2 and
 * USER_TYPE_ID at 3.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysColumnTypeUsagesTraits
    {
        public const string FULL_NAME = "[sys].[column_type_usages]";

        public const int ID = -479;

        public const string SCHEMA = "sys";

        public const string NAME = "column_type_usages";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;

        public const int COLUMN_ID_COLUMN_ID = 2;

        public const int USER_TYPE_ID_COLUMN_ID = 3;
    }
}
