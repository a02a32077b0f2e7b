/*
 * Gives the sys.assembly_modules view a fixed name and numbers its six columns. All values are
 * consts fixed in callers at compile time.
 */
namespace SelsaRen.Common.SqlServer2014
{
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
        public const int ASSEMBLY_ID_COLUMN_ID = 2;
        public const int ASSEMBLY_CLASS_COLUMN_ID = 3;
        public const int ASSEMBLY_METHOD_COLUMN_ID = 4;
        /// <summary>
        /// NULL_ON_NULL_INPUT and EXECUTE_AS_PRINCIPAL_ID are 5 and 6 here but 8 and 9 in
        /// SysAllSqlModulesTraits, so the two classes' constants are not interchangeable.
        /// </summary>
        public const int NULL_ON_NULL_INPUT_COLUMN_ID = 5;
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 6;
    }
}
