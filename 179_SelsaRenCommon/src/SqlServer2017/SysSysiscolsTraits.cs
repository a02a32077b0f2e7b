/*
 * Constants for [sys].[sysiscols]: ID 55, type "S", all flags true, and ordinals 1 to 9 for its
 * columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysiscolsTraits
	{
		public const string FULL_NAME = "[sys].[sysiscols]";
		public const int ID = 55;
		public const string SCHEMA = "sys";
		public const string NAME = "sysiscols";
		public const string TYPE = "S";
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
		/// TINYPROP1 to TINYPROP4 take ordinals 6 to 9, so each one equals its suffix plus 5. For
		/// example, TINYPROP3 is 8.
		/// </summary>
		public const int TINYPROP1_COLUMN_ID = 6;
		public const int TINYPROP2_COLUMN_ID = 7;
		public const int TINYPROP3_COLUMN_ID = 8;
		public const int TINYPROP4_COLUMN_ID = 9;
	}
}
