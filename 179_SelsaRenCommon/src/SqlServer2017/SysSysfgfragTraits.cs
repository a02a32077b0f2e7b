/*
 * Constants for [sys].[sysfgfrag]: ID 19, type "S", all four flags true, and ordinals 1 to 5 for
 * FGID, FGFRAGID, DBFRAGID, PHFGID and STATUS.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysfgfragTraits
	{
		public const string FULL_NAME = "[sys].[sysfgfrag]";
		public const int ID = 19;
		public const string SCHEMA = "sys";
		public const string NAME = "sysfgfrag";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int FGID_COLUMN_ID = 1;
		public const int FGFRAGID_COLUMN_ID = 2;
		public const int DBFRAGID_COLUMN_ID = 3;
		public const int PHFGID_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
	}
}
