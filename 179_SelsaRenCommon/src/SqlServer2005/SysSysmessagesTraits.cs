/*
 * Gives constants for the [sys].[sysmessages] view: its names, object ID -206, type "V", four
 * false flags, and column IDs 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysmessagesTraits
	{
		public const string FULL_NAME = @"[sys].[sysmessages]";
		public const int ID = -206;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysmessages";

		public const string TYPE = @"V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int ERROR_COLUMN_ID = 1;

		public const int SEVERITY_COLUMN_ID = 2;

		public const int DLEVEL_COLUMN_ID = 3;

		public const int DESCRIPTION_COLUMN_ID = 4;

		/// <summary>
		/// This column is 5 here, while the same-named column is 11 in SysSyslanguagesTraits.
		/// </summary>
		public const int MSGLANGID_COLUMN_ID = 5;
	}
}
