/*
 * Names the sys.assembly_references view, which has only two column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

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

        /// <summary>
        /// Both columns hold assembly IDs: ASSEMBLY_ID is 1 and REFERENCED_ASSEMBLY_ID is 2, so
        /// swapping the constants would quietly read the other side.
        /// </summary>
        public const int ASSEMBLY_ID_COLUMN_ID = 1;
        public const int REFERENCED_ASSEMBLY_ID_COLUMN_ID = 2;
    }
}
