/*
 * Holds constants for the sys.assembly_files view: bracketed full name, schema, name, negative ID,
 * view type code, four flags and positions 1 through 4 of its columns, with ASSEMBLY_ID first and
 * NAME second.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysAssemblyFilesTraits
    {
        public const string FULL_NAME = "[sys].[assembly_files]";

        public const int ID = -431;

        public const string SCHEMA = "sys";

        public const string NAME = "assembly_files";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int ASSEMBLY_ID_COLUMN_ID = 1;

        public const int NAME_COLUMN_ID = 2;

        public const int FILE_ID_COLUMN_ID = 3;

        public const int CONTENT_COLUMN_ID = 4;
    }
}
