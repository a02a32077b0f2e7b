/*
 * Holds compile-time constants for the [sys].[sysdbreg] catalog object: its bracketed full name,
 * object ID, schema, name, type code and four flags, plus column IDs 1 to 10 for its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysdbregTraits
	{
		/// <summary>
		/// Equals "[" + SCHEMA + "].[" + NAME + "]", so the three must change together.
		/// </summary>
		public const string FULL_NAME = @"[sys].[sysdbreg]";
		public const int ID = 28;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysdbreg";

		public const string TYPE = @"S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int ID_COLUMN_ID = 1;

		public const int NAME_COLUMN_ID = 2;

		public const int SID_COLUMN_ID = 3;

		public const int STATUS_COLUMN_ID = 4;

		public const int RESTAT_COLUMN_ID = 5;

		public const int CATEGORY_COLUMN_ID = 6;

		public const int CRDATE_COLUMN_ID = 7;

		public const int MODIFIED_COLUMN_ID = 8;

		public const int SVCBRKRGUID_COLUMN_ID = 9;

		public const int SCOPE_COLUMN_ID = 10;
	}
}
