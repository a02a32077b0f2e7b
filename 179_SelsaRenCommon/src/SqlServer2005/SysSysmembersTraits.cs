/*
 * Provides constants for the [sys].[sysmembers] view: its names, object ID -141, type "V", four
 * false flags, and IDs for its two columns, with MEMBERUID first and GROUPUID second.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysmembersTraits
	{
		public const string FULL_NAME = @"[sys].[sysmembers]";
		public const int ID = -141;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysmembers";

		public const string TYPE = @"V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int MEMBERUID_COLUMN_ID = 1;

		public const int GROUPUID_COLUMN_ID = 2;
	}
}
