/*
 * Compile-time metadata for [sys].[fn_PhysLocCracker], a TF function whose three result columns
 * FILE_ID, PAGE_ID and SLOT_ID take ordinals 1, 2 and 3. All members are consts, fixed into
 * callers at build time.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnPhysLocCrackerTraits
	{
		public const string FULL_NAME = "[sys].[fn_PhysLocCracker]";
		public const int ID = -795233039;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_PhysLocCracker";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int FILE_ID_COLUMN_ID = 1;
		public const int PAGE_ID_COLUMN_ID = 2;
		public const int SLOT_ID_COLUMN_ID = 3;
		#endregion
	}
	#endregion
}
