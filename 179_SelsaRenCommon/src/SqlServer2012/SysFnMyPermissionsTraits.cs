/*
 * Names [sys].[fn_my_permissions], TYPE 'TF', and numbers its three result columns 1 to 3 as
 * constants. PERMISSION_NAME_COLUMN_ID, the last at 3, sits at zero-based index 2.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysFnMyPermissionsTraits 
	{
		public const string FULL_NAME = "[sys].[fn_my_permissions]";
		public const int ID = -462384620;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_my_permissions";
		public const string TYPE = "TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ENTITY_NAME_COLUMN_ID = 1;
		public const int SUBENTITY_NAME_COLUMN_ID = 2;
		public const int PERMISSION_NAME_COLUMN_ID = 3;
	}
}
