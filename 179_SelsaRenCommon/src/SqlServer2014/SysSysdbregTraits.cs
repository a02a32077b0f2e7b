/*
 * Holds the names, object ID 28, type S, flags and eleven column ordinals of the system table
 * [sys].[sysdbreg] as constants.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSysdbregTraits
	{
		public const string FULL_NAME = "[sys].[sysdbreg]";
		public const int ID = 28;
		public const string SCHEMA = "sys";
		public const string NAME = "sysdbreg";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// Column names such as STATUS2 and CMPTLEVEL also appear in SysSysdatabasesTraits at
		/// different ordinals, so each class's constants belong only to its own object.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int SID_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int STATUS2_COLUMN_ID = 5;
		public const int CATEGORY_COLUMN_ID = 6;
		public const int CRDATE_COLUMN_ID = 7;
		public const int MODIFIED_COLUMN_ID = 8;
		public const int SVCBRKRGUID_COLUMN_ID = 9;
		public const int SCOPE_COLUMN_ID = 10;
		public const int CMPTLEVEL_COLUMN_ID = 11;
	}
}
