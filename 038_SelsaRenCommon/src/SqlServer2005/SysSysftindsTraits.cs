/*
 * Constants for [sys].[sysftinds], object ID 25, covering its ten columns by ID, 1 to 10. ID,
 * INDID and STATUS come first, and the CR-prefixed columns fill 4 to 10, ending with CRTSNEXT. It
 * also carries schema, name, type code and flags.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysftindsTraits
	{
		public const int CREND_COLUMN_ID = 6;

		public const int CRERRORS_COLUMN_ID = 8;

		public const int CRROWS_COLUMN_ID = 7;

		public const int CRSCHVER_COLUMN_ID = 9;

		public const int CRSTART_COLUMN_ID = 5;

		public const int CRTSNEXT_COLUMN_ID = 10;

		public const int CRTYPE_COLUMN_ID = 4;

		public const string FULL_NAME = "[sys].[sysftinds]";

		public const int ID = 25;

		public const int ID_COLUMN_ID = 1;

		public const int INDID_COLUMN_ID = 2;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const string NAME = "sysftinds";

		public const string SCHEMA = "sys";

		public const int STATUS_COLUMN_ID = 3;

		public const string TYPE = "S";
	}
}
