/*
 * Provides constants for the [sys].[syshobts] system table: its names, object ID 15, type "S",
 * four true flags, and column IDs 1 to 9.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSyshobtsTraits
	{
		public const string FULL_NAME = @"[sys].[syshobts]";
		public const int ID = 15;

		public const string SCHEMA = @"sys";

		public const string NAME = @"syshobts";

		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// HOBTID is column 1 here, as it is in SysSyshobtcolumnsTraits.
		/// </summary>
		public const int HOBTID_COLUMN_ID = 1;

		public const int STATUS_COLUMN_ID = 2;

		public const int FILLFACT_COLUMN_ID = 3;

		public const int MAXNULLBIT_COLUMN_ID = 4;

		/// <summary>
		/// MAXLEAF, MAXINT, MINLEAF and MININT take IDs 5 to 8 in that order.
		/// </summary>
		public const int MAXLEAF_COLUMN_ID = 5;

		public const int MAXINT_COLUMN_ID = 6;

		public const int MINLEAF_COLUMN_ID = 7;

		public const int MININT_COLUMN_ID = 8;

		public const int LOCKRES_COLUMN_ID = 9;
	}
}
