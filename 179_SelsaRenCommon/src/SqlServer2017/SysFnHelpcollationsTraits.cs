/*
 * Compile-time metadata for [sys].[fn_helpcollations]: name parts, numeric ID, IF type code, four
 * false flags, and ordinals for its two result columns, NAME (1) and DESCRIPTION (2).
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnHelpcollationsTraits
	{
		public const string FULL_NAME = "[sys].[fn_helpcollations]";
		public const int ID = -852794453;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_helpcollations";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int NAME_COLUMN_ID = 1;
		public const int DESCRIPTION_COLUMN_ID = 2;
		#endregion
	}
	#endregion
}
