/*
 * Compile-time metadata for [sys].[fn_servershareddrives], a TF function whose only result column,
 * DRIVENAME, has ordinal 1. All values are consts and are copied into referencing code at compile
 * time.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnServershareddrivesTraits
	{
		public const string FULL_NAME = "[sys].[fn_servershareddrives]";
		public const int ID = -292273640;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_servershareddrives";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int DRIVENAME_COLUMN_ID = 1;
		#endregion
	}
	#endregion
}
