/*
 * Supplies const metadata for sys.server_sql_modules: quoted and split names, an ID, a type code,
 * kind flags and five column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_sql_modules] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerSqlModulesTraits
    {
        public const string FULL_NAME = "[sys].[server_sql_modules]";

        public const int ID = -238;

        public const string SCHEMA = "sys";
        public const string NAME = "server_sql_modules";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// DEFINITION at 2 and the two USES_ columns at 3 and 4 fill the slots that the assembly
        /// modules traits give to ASSEMBLY_ID, ASSEMBLY_CLASS and ASSEMBLY_METHOD.
        /// </summary>
        public const int DEFINITION_COLUMN_ID = 2;
        public const int USES_ANSI_NULLS_COLUMN_ID = 3;
        public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 5;
    }

}
