/*
 * Constants for the [sys].[module_assembly_usages] view: its quoted name, ID, type code "V", false
 * table-kind flags, and two ordinals, object_id at 1 and assembly_id at 2.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysModuleAssemblyUsagesTraits {

		public const string FULL_NAME = "[sys].[module_assembly_usages]";
 		public const int ID = -484;
 		public const string SCHEMA = "sys";
 		public const string NAME = "module_assembly_usages";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int ASSEMBLY_ID_COLUMN_ID = 2;

    }
}
