/*
 * Holds constants for the [sys].[sysiscols] system table: its names, object ID 55, type "S", four
 * true flags, and column IDs 1 to 7.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysiscolsTraits
	{
		public const string FULL_NAME = @"[sys].[sysiscols]";
		public const int ID = 55;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysiscols";

		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int IDMAJOR_COLUMN_ID = 1;

		public const int IDMINOR_COLUMN_ID = 2;

		public const int SUBID_COLUMN_ID = 3;

		public const int STATUS_COLUMN_ID = 4;

		public const int INTPROP_COLUMN_ID = 5;

		/// <summary>
		/// TINYPROP1 and TINYPROP2 are two columns at 6 and 7, while SysSysidxstatsTraits has a
		/// single TINYPROP at 8.
		/// </summary>
		public const int TINYPROP1_COLUMN_ID = 6;

		public const int TINYPROP2_COLUMN_ID = 7;
	}
}
