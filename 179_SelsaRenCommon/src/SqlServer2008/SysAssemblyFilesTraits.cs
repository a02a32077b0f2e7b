/*
 * Names the sys.assembly_files view and its four column positions, 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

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

        /// <summary>
        /// ASSEMBLY_ID leads here at 1, whereas SysAssembliesTraits puts it at 3.
        /// </summary>
        public const int ASSEMBLY_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int FILE_ID_COLUMN_ID = 3;
        public const int CONTENT_COLUMN_ID = 4;
    }
}
