/*
 * Gathers constants for the [sys].[sysidxstats] system table: its names, object ID 54, type "S",
 * four true flags, and column IDs 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysidxstatsTraits
	{
		public const string FULL_NAME = @"[sys].[sysidxstats]";
		public const int ID = 54;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysidxstats";

		/// <summary>
		/// This is the type code of the table itself, whereas TYPE_COLUMN_ID (7) below is the ID of
		/// a column inside it.
		/// </summary>
		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int ID_COLUMN_ID = 1;

		public const int INDID_COLUMN_ID = 2;

		public const int NAME_COLUMN_ID = 3;

		public const int STATUS_COLUMN_ID = 4;

		public const int INTPROP_COLUMN_ID = 5;

		public const int FILLFACT_COLUMN_ID = 6;

		public const int TYPE_COLUMN_ID = 7;

		public const int TINYPROP_COLUMN_ID = 8;

		public const int DATASPACE_COLUMN_ID = 9;

		public const int LOBDS_COLUMN_ID = 10;

		public const int ROWSET_COLUMN_ID = 11;
	}
}
