/*
 * Names the sys.assembly_modules view and its six column positions, numbered 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

    public static class SysAssemblyModulesTraits
    {
        public const string FULL_NAME = "[sys].[assembly_modules]";
        public const int ID = -417;
        public const string SCHEMA = "sys";
        public const string NAME = "assembly_modules";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// ASSEMBLY_ID, ASSEMBLY_CLASS and ASSEMBLY_METHOD follow OBJECT_ID at 2 to 4. The last two
        /// positions reuse names that SysAllSqlModulesTraits places at 8 and 9.
        /// </summary>
        public const int ASSEMBLY_ID_COLUMN_ID = 2;
        public const int ASSEMBLY_CLASS_COLUMN_ID = 3;
        public const int ASSEMBLY_METHOD_COLUMN_ID = 4;
        public const int NULL_ON_NULL_INPUT_COLUMN_ID = 5;
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 6;
    }
}
