/*
 * Describes the [sys].[syshobtcolumns] system table with constants: its bracketed and split names,
 * object ID 13, type code "S", four flags that are all true, and column IDs 1 to 15.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSyshobtcolumnsTraits
	{
		public const string FULL_NAME = @"[sys].[syshobtcolumns]";
		public const int ID = 13;

		public const string SCHEMA = @"sys";

		public const string NAME = @"syshobtcolumns";

		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int HOBTID_COLUMN_ID = 1;

		public const int HOBTCOLUMNID_COLUMN_ID = 2;

		public const int STATUS_COLUMN_ID = 3;

		public const int ORDKEY_COLUMN_ID = 4;

		public const int XTYPE_COLUMN_ID = 5;

		public const int LENGTH_COLUMN_ID = 6;

		public const int PREC_COLUMN_ID = 7;

		public const int SCALE_COLUMN_ID = 8;

		public const int COLLATIONID_COLUMN_ID = 9;

		/// <summary>
		/// From column ID 10 onward, the columns come in LEAF-then-INT pairs, so each LEAF ID is
		/// even and its INT partner is one higher, for example BITPOSLEAF 12 and BITPOSINT 13.
		/// </summary>
		public const int OFFSETLEAF_COLUMN_ID = 10;

		public const int OFFSETINT_COLUMN_ID = 11;

		public const int BITPOSLEAF_COLUMN_ID = 12;

		public const int BITPOSINT_COLUMN_ID = 13;

		public const int NULLBITLEAF_COLUMN_ID = 14;

		public const int NULLBITINT_COLUMN_ID = 15;
	}
}
