/*
 * Holds the identity of the view [sys].[sysdevices], object ID -203, and ordinals for its seven
 * columns, as constants.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSysdevicesTraits
	{
		public const string FULL_NAME = "[sys].[sysdevices]";
		public const int ID = -203;
		public const string SCHEMA = "sys";
		public const string NAME = "sysdevices";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int NAME_COLUMN_ID = 1;
		public const int SIZE_COLUMN_ID = 2;
		/// <summary>
		/// LOW and HIGH occupy 3 and 4, between SIZE at 2 and STATUS at 5.
		/// </summary>
		public const int LOW_COLUMN_ID = 3;
		public const int HIGH_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int CNTRLTYPE_COLUMN_ID = 6;
		public const int PHYNAME_COLUMN_ID = 7;
	}
}
