/*
 * Supplies constants for the SQL Server catalog view sys.type_assembly_usages: its quoted full
 * name, schema and view name, identifier -483, type code V, four flags all false, and two column
 * ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-type-assembly-usages-transact-sql?view=sql-server-ver16
    /// 
    /// Each row in sys.type_assembly_usages corresponds to a type reference to an assembly.
    /// </summary>
    public static class SysTypeAssemblyUsagesTraits
    {
        public const string FULL_NAME = "[sys].[type_assembly_usages]";
        public const int ID = -483;
        public const string SCHEMA = "sys";
        public const string NAME = "type_assembly_usages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// USER_TYPE_ID is column 1 here, whereas SysTypesTraits and SysTableTypesTraits place
        /// their same-named column at 3.
        /// </summary>
        public const int USER_TYPE_ID_COLUMN_ID = 1;
        public const int ASSEMBLY_ID_COLUMN_ID = 2;
    }
}
