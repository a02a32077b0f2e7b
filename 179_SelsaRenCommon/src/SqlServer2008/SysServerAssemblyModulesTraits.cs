/*
 * Describes the sys.server_assembly_modules view through constants: its full name, ID, type code
 * and flags, and the ordinals of its five columns.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServerAssemblyModulesTraits {
		public const string FULL_NAME = "[sys].[server_assembly_modules]";
		public const int ID = -239;
		public const string SCHEMA = "sys";
		public const string NAME = "server_assembly_modules";
		/// <summary>
		/// 'V' is the SQL Server object type code for a view, which fits all four IS_ flags being
		/// false.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int ASSEMBLY_ID_COLUMN_ID = 2;
		public const int ASSEMBLY_CLASS_COLUMN_ID = 3;
		public const int ASSEMBLY_METHOD_COLUMN_ID = 4;
		public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 5;
	}
}
