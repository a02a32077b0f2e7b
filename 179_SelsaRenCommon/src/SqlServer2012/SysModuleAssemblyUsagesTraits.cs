/*
 * Records constants for the [sys].[module_assembly_usages] view: its names, ID, type code "V",
 * four false flags, and ordinals for two columns.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[module_assembly_usages] view. 
	/// </summary>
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

		/// <summary>
		/// The view is described with only two ordinals: OBJECT_ID at 1 and ASSEMBLY_ID at 2.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int ASSEMBLY_ID_COLUMN_ID = 2;
	}
}
