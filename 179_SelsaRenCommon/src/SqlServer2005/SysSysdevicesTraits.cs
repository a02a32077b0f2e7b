/*
 * Provides constants for the [sys].[sysdevices] view: its name parts, object ID -203, type "V",
 * four false flags and column IDs 1 to 7.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysdevicesTraits
	{
		public const string FULL_NAME = @"[sys].[sysdevices]";
		public const int ID = -203;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysdevices";

		public const string TYPE = @"V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// NAME is column 1 here, not column 2 as it is in SysSysdbregTraits.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;

		public const int SIZE_COLUMN_ID = 2;

		public const int LOW_COLUMN_ID = 3;

		public const int HIGH_COLUMN_ID = 4;

		public const int STATUS_COLUMN_ID = 5;

		public const int CNTRLTYPE_COLUMN_ID = 6;

		public const int PHYNAME_COLUMN_ID = 7;
	}
}
