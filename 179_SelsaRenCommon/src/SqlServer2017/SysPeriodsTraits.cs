/*
 * Holds compile-time constants for the sys.periods view: name and type values, four false kind
 * flags and column ordinals 1 through 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysPeriodsTraits
	{
		public const string FULL_NAME = "[sys].[periods]";
		public const int ID = -561;
		public const string SCHEMA = "sys";
		public const string NAME = "periods";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		public const int NAME_COLUMN_ID = 1;
		public const int PERIOD_TYPE_COLUMN_ID = 2;
		public const int PERIOD_TYPE_DESC_COLUMN_ID = 3;
		/// <summary>
		/// Ordinal 4 here but 2 in SysPartitionsTraits, so take each ordinal from the class of the
		/// view being read.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 4;
		public const int START_COLUMN_ID_COLUMN_ID = 5;
		public const int END_COLUMN_ID_COLUMN_ID = 6;
	}
}
