/*
 * Names [sys].[fn_servershareddrives], TYPE 'TF', and numbers its single result column,
 * DRIVENAME_COLUMN_ID, as 1. All members are public constants.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysFnServershareddrivesTraits 
	{
		public const string FULL_NAME = "[sys].[fn_servershareddrives]";
		public const int ID = -292273640;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_servershareddrives";
		public const string TYPE = "TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DRIVENAME_COLUMN_ID = 1;
	}
}
