/*
 * Gives the sys.assemblies view a fixed name and numbers its ten columns. It is a const-only
 * lookup with no methods.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysAssembliesTraits
    {
        public const string FULL_NAME = "[sys].[assemblies]";
        public const int ID = -430;
        public const string SCHEMA = "sys";
        public const string NAME = "assemblies";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// ASSEMBLY_ID is column 3 here. In SysAssemblyFilesTraits and SysAssemblyReferencesTraits
        /// it is column 1, so the same name has different numbers in different views.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        public const int ASSEMBLY_ID_COLUMN_ID = 3;
        public const int CLR_NAME_COLUMN_ID = 4;
        public const int PERMISSION_SET_COLUMN_ID = 5;
        public const int PERMISSION_SET_DESC_COLUMN_ID = 6;
        public const int IS_VISIBLE_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_USER_DEFINED_COLUMN_ID = 10;
    }
}
