/*
 * Compile-time metadata for [sys].[fn_EnumCurrentPrincipals]: name parts, a numeric ID, a type
 * code, four flags and one-based ordinals for its four result columns. All are consts, so callers
 * must be rebuilt when a value changes.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnEnumCurrentPrincipalsTraits
	{
		public const string FULL_NAME = "[sys].[fn_EnumCurrentPrincipals]";
		public const int ID = -485928087;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_EnumCurrentPrincipals";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int DB_NAME_COLUMN_ID = 1;
		public const int CURRENT_PRINCIPAL_COLUMN_ID = 2;
		public const int MIRRORING_ROLE_COLUMN_ID = 3;
		public const int MIRRORING_STATE_COLUMN_ID = 4;
		#endregion
	}
	#endregion
}
