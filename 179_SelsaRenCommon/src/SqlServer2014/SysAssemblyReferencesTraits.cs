/*
 * Gives the sys.assembly_references view a fixed name and numbers its only two columns. Any column
 * number other than 1 or 2 does not belong to this view.
 */
namespace SelsaRen.Common.SqlServer2014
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
