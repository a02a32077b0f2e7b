/*
 * Constants for [sys].[sysmatrixageforget]: ID 83, type "S", all flags true, and ordinals 1 to 7.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysmatrixageforgetTraits
	{
		public const string FULL_NAME = "[sys].[sysmatrixageforget]";
		public const int ID = 83;
		public const string SCHEMA = "sys";
		public const string NAME = "sysmatrixageforget";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int USAGE_COLUMN_ID = 1;
		public const int BRICK_ID_COLUMN_ID = 2;
		public const int DATABASE_ID_COLUMN_ID = 3;
		public const int RECOVERY_UNIT_ID_COLUMN_ID = 4;
		/// <summary>
		/// PERSISTED_AGE and OFFLINE_AGE are 5 and 7 here but 15 and 16 in
		/// SysSysmatrixbricksTraits.
		/// </summary>
		public const int PERSISTED_AGE_COLUMN_ID = 5;
		public const int MIN_XACT_BEGIN_AGE_COLUMN_ID = 6;
		public const int OFFLINE_AGE_COLUMN_ID = 7;
	}
}
