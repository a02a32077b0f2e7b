/*
 * Constants for [sys].[sysftstops]: ID 85, type "S", all flags true, and ordinals 1 to 4 for
 * STOPLISTID, STOPWORD, LCID and STATUS.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysftstopsTraits
	{
		public const string FULL_NAME = "[sys].[sysftstops]";
		public const int ID = 85;
		public const string SCHEMA = "sys";
		public const string NAME = "sysftstops";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int STOPLISTID_COLUMN_ID = 1;
		public const int STOPWORD_COLUMN_ID = 2;
		/// <summary>
		/// LCID is 3 here and 10 in SysSyslanguagesTraits.
		/// </summary>
		public const int LCID_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
	}
}
