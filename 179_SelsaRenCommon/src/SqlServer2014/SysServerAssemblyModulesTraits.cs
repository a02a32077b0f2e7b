/*
 * Supplies const metadata for sys.server_assembly_modules: names, an ID, a type code, kind flags
 * and the positions of five columns.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_assembly_modules] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerAssemblyModulesTraits
    {
        public const string FULL_NAME = "[sys].[server_assembly_modules]";

        public const int ID = -239;

        public const string SCHEMA = "sys";
        public const string NAME = "server_assembly_modules";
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
        /// EXECUTE_AS_PRINCIPAL_ID at 5 and OBJECT_ID at 1 match the server SQL modules traits,
        /// while positions 2 to 4 hold different columns in the two classes.
        /// </summary>
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 5;
    }

}
