/*
 * Gathers constants for the [sys].[sysftinds] system table: its bracketed and split names, object
 * ID 25, type "S", four flags that are all true, and column IDs 1 to 10.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysftindsTraits
	{
		public const string FULL_NAME = @"[sys].[sysftinds]";
		public const int ID = 25;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysftinds";

		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int ID_COLUMN_ID = 1;

		public const int INDID_COLUMN_ID = 2;

		public const int STATUS_COLUMN_ID = 3;

		/// <summary>
		/// The CR-prefixed columns run without a gap from CRTYPE at 4 to CRTSNEXT at 10.
		/// </summary>
		public const int CRTYPE_COLUMN_ID = 4;

		public const int CRSTART_COLUMN_ID = 5;

		public const int CREND_COLUMN_ID = 6;

		public const int CRROWS_COLUMN_ID = 7;

		public const int CRERRORS_COLUMN_ID = 8;

		public const int CRSCHVER_COLUMN_ID = 9;

		public const int CRTSNEXT_COLUMN_ID = 10;
	}
}
