/*
 * Supplies constants for the [sys].[sysfilegroups] view: its names, object ID -142, type "V", four
 * false flags, and IDs for its four columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysfilegroupsTraits
	{
		public const string FULL_NAME = @"[sys].[sysfilegroups]";
		public const int ID = -142;

		public const string SCHEMA = @"sys";

		public const string NAME = @"sysfilegroups";

		public const string TYPE = @"V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int GROUPID_COLUMN_ID = 1;

		public const int ALLOCPOLICY_COLUMN_ID = 2;

		public const int STATUS_COLUMN_ID = 3;

		/// <summary>
		/// The group name is at column ID 4, after GROUPID, ALLOCPOLICY and STATUS.
		/// </summary>
		public const int GROUPNAME_COLUMN_ID = 4;
	}
}
