/*
 * Constants for [sys].[sysidxstats], object ID 54, with column IDs for its eleven columns, 1 to
 * 11. ID and INDID are the first two columns and ROWSET is the last. The other members give
 * naming, type code and the four table flags.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysidxstatsTraits
	{
		public const int DATASPACE_COLUMN_ID = 9;

		public const int FILLFACT_COLUMN_ID = 6;

		public const string FULL_NAME = "[sys].[sysidxstats]";

		public const int ID = 54;

		public const int ID_COLUMN_ID = 1;

		public const int INDID_COLUMN_ID = 2;

		public const int INTPROP_COLUMN_ID = 5;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const int LOBDS_COLUMN_ID = 10;

		public const string NAME = "sysidxstats";

		public const int NAME_COLUMN_ID = 3;

		public const int ROWSET_COLUMN_ID = 11;

		public const string SCHEMA = "sys";

		public const int STATUS_COLUMN_ID = 4;

		public const int TINYPROP_COLUMN_ID = 8;

		public const string TYPE = "S";

		public const int TYPE_COLUMN_ID = 7;
	}
}
