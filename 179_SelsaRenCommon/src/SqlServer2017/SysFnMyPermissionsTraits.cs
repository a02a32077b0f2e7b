/*
 * Compile-time metadata for [sys].[fn_my_permissions]: name parts, numeric ID, TF type code, four
 * false flags and ordinals for ENTITY_NAME (1), SUBENTITY_NAME (2) and PERMISSION_NAME (3). Every
 * member is a const.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnMyPermissionsTraits
	{
		public const string FULL_NAME = "[sys].[fn_my_permissions]";
		public const int ID = -462384620;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_my_permissions";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int ENTITY_NAME_COLUMN_ID = 1;
		public const int SUBENTITY_NAME_COLUMN_ID = 2;
		public const int PERMISSION_NAME_COLUMN_ID = 3;
		#endregion
	}
	#endregion
}
