/*
 * Constants for sys.fn_builtin_permissions: its naming, a negative ID, and type code IF rather
 * than the V used by the view classes. All four table flags are false, and six column positions
 * run from 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.fn_builtin_permissions traits
	/// </summary>
	public static class SysFnBuiltinPermissionsTraits
	{
		public const string FULL_NAME = "[sys].[fn_builtin_permissions]";
		public const int ID = -413116802;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_builtin_permissions";
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// There is no key column at position 1: CLASS_DESC, a description column, comes first.
		/// </summary>
		public const int CLASS_DESC_COLUMN_ID = 1;
		public const int PERMISSION_NAME_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int COVERING_PERMISSION_NAME_COLUMN_ID = 4;
		public const int PARENT_CLASS_DESC_COLUMN_ID = 5;
		public const int PARENT_COVERING_PERMISSION_NAME_COLUMN_ID = 6;
	}
}
