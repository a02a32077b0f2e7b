/*
 * Holds constants for the sys.assembly_references view: bracketed full name, schema, name,
 * negative ID, view type code, four flags and just two column positions, ASSEMBLY_ID at 1 and
 * REFERENCED_ASSEMBLY_ID at 2.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysAssemblyReferencesTraits
    {
        public const string FULL_NAME = "[sys].[assembly_references]";

        public const int ID = -432;

        public const string SCHEMA = "sys";

        public const string NAME = "assembly_references";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int ASSEMBLY_ID_COLUMN_ID = 1;

        public const int REFERENCED_ASSEMBLY_ID_COLUMN_ID = 2;
    }
}
