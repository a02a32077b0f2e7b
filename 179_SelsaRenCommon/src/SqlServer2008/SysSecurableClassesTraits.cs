/*
 * Constants naming the sys.securable_classes view and numbering its two columns from 1; because
 * they are const, callers compile the values in and must be rebuilt if one changes.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysSecurableClassesTraits {
		public const string FULL_NAME = "[sys].[securable_classes]";
		public const int ID = -595552097;
		public const string SCHEMA = "sys";
		public const string NAME = "securable_classes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CLASS_DESC_COLUMN_ID = 1;
		public const int CLASS_COLUMN_ID = 2;
	}
}
