/*
 * Holds compile-time constants for the view [sys].[type_assembly_usages]: its quoted full name,
 * schema, name, type code, object id, kind flags, and the 1-based ordinals of its two columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTypeAssemblyUsagesTraits
    {
        public const string FULL_NAME = "[sys].[type_assembly_usages]";
        public const int ID = -483;
        public const string SCHEMA = "sys";
        public const string NAME = "type_assembly_usages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int USER_TYPE_ID_COLUMN_ID = 1;
        public const int ASSEMBLY_ID_COLUMN_ID = 2;
    }
}
