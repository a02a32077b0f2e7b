/*
 * Constants for [sys].[sysmatrixages]: ID 16, type "S", all flags true, and ordinals 1 to 5, all
 * with an AGE prefix.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysmatrixagesTraits
	{
		public const string FULL_NAME = "[sys].[sysmatrixages]";
		public const int ID = 16;
		public const string SCHEMA = "sys";
		public const string NAME = "sysmatrixages";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		/// <summary>
		/// AGE_COLUMN_ID 1 and AGE_ROW_NUMBER_COLUMN_ID 2 are distinct columns despite the shared
		/// prefix.
		/// </summary>
		public const int AGE_COLUMN_ID = 1;
		public const int AGE_ROW_NUMBER_COLUMN_ID = 2;
		public const int AGE_ISSUE_TIME_COLUMN_ID = 3;
		public const int AGE_CONTENT_VERSION_COLUMN_ID = 4;
		public const int AGE_CONTENTS_COLUMN_ID = 5;
	}
}
