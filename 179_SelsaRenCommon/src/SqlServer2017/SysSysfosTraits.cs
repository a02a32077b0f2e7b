/*
 * Constants for [sys].[sysfos]: ID 89, type "S", all flags true, and ordinals 1 to 12 for its
 * columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysfosTraits
	{
		public const string FULL_NAME = "[sys].[sysfos]";
		public const int ID = 89;
		public const string SCHEMA = "sys";
		public const string NAME = "sysfos";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int ID_COLUMN_ID = 1;
		public const int TGID_COLUMN_ID = 2;
		public const int LOW_COLUMN_ID = 3;
		public const int HIGH_COLUMN_ID = 4;
		public const int ROWCNT_COLUMN_ID = 5;
		public const int SIZE_COLUMN_ID = 6;
		/// <summary>
		/// CSN and EPOCH are at 7 and 8 here. SysSysfoqueuesTraits has them at 4 and 3, in reverse
		/// order, so only copy ordinals from the matching class.
		/// </summary>
		public const int CSN_COLUMN_ID = 7;
		public const int EPOCH_COLUMN_ID = 8;
		public const int STATUS_COLUMN_ID = 9;
		public const int HISTORY_COLUMN_ID = 10;
		public const int CREATED_COLUMN_ID = 11;
		public const int MODIFIED_COLUMN_ID = 12;
	}
}
