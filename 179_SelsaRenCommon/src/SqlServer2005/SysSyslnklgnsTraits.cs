/*
 * Provides constants for the [sys].[syslnklgns] system table: its names, object ID 48, type "S",
 * four true flags, and column IDs 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSyslnklgnsTraits
	{
		public const string FULL_NAME = @"[sys].[syslnklgns]";
		public const int ID = 48;

		public const string SCHEMA = @"sys";

		public const string NAME = @"syslnklgns";

		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// SRVID and LGNID, at 1 and 2, come before NAME at 3.
		/// </summary>
		public const int SRVID_COLUMN_ID = 1;

		public const int LGNID_COLUMN_ID = 2;

		public const int NAME_COLUMN_ID = 3;

		public const int STATUS_COLUMN_ID = 4;

		public const int MODATE_COLUMN_ID = 5;

		public const int PWDHASH_COLUMN_ID = 6;
	}
}
