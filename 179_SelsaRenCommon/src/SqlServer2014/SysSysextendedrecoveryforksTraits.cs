/*
 * Constants naming the system table [sys].[sysextendedrecoveryforks], object ID 81, and numbering
 * its three columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSysextendedrecoveryforksTraits
	{
		public const string FULL_NAME = "[sys].[sysextendedrecoveryforks]";
		public const int ID = 81;
		public const string SCHEMA = "sys";
		public const string NAME = "sysextendedrecoveryforks";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// DBID, FORKID and FORKLSN take ordinals 1 to 3 in declaration order.
		/// </summary>
		public const int DBID_COLUMN_ID = 1;
		public const int FORKID_COLUMN_ID = 2;
		public const int FORKLSN_COLUMN_ID = 3;
	}
}
