/*
 * Constant identity of the system table [sys].[sysdbfrag], object ID 18, with six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSysdbfragTraits
	{
		public const string FULL_NAME = "[sys].[sysdbfrag]";
		public const int ID = 18;
		public const string SCHEMA = "sys";
		public const string NAME = "sysdbfrag";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// DBID leads at 1, followed by FRAGID, NAME, BRICKID, PRUID and STATUS at 2 to 6.
		/// </summary>
		public const int DBID_COLUMN_ID = 1;
		public const int FRAGID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int BRICKID_COLUMN_ID = 4;
		public const int PRUID_COLUMN_ID = 5;
		public const int STATUS_COLUMN_ID = 6;
	}
}
