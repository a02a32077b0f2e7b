/*
 * Compile-time metadata for [sys].[fn_replgetcolidfrombitmap], a TF function with one result
 * column, COLID, at ordinal 1. The name, ID, type and flags are consts copied into callers.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnReplgetcolidfrombitmapTraits
	{
		public const string FULL_NAME = "[sys].[fn_replgetcolidfrombitmap]";
		public const int ID = -94841804;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_replgetcolidfrombitmap";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int COLID_COLUMN_ID = 1;
		#endregion
	}
	#endregion
}
