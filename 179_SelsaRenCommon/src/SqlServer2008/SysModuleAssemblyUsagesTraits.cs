/*
 * Holds compile-time constants for the sys.module_assembly_usages view: names, an object id, the
 * type code "V", four false flags and two column ids.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.module_assembly_usages
	/// This metadata describes the sys.module_assembly_usages TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysModuleAssemblyUsagesTraits
	{
		/// <summary>
		/// Keep FULL_NAME matching "[" + SCHEMA + "].[" + NAME + "]".
		/// </summary>
		public const string FULL_NAME = "[sys].[module_assembly_usages]";
		public const int ID = -484;

		public const string SCHEMA = "sys";
		public const string NAME = "module_assembly_usages";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// These are 1-based ids; ASSEMBLY_ID_COLUMN_ID 2 is zero-based ordinal 1.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int ASSEMBLY_ID_COLUMN_ID = 2;
	}
}
