/*
 * Constants for [sys].[sysmatrixbricks]: ID 70, type "S", all flags true, and 1-based ordinals for
 * 17 columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysmatrixbricksTraits
	{
		public const string FULL_NAME = "[sys].[sysmatrixbricks]";
		public const int ID = 70;
		public const string SCHEMA = "sys";
		public const string NAME = "sysmatrixbricks";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		/// <summary>
		/// BRICK_ID is 1 here and 2 in SysSysmatrixageforgetTraits, so ordinals only apply to the
		/// class that declares them.
		/// </summary>
		public const int BRICK_ID_COLUMN_ID = 1;
		public const int BRICK_GUID_COLUMN_ID = 2;
		public const int BRICK_STATE_COLUMN_ID = 3;
		public const int BRICK_CONFIG_STATE_COLUMN_ID = 4;
		public const int GENERATION_ID_COLUMN_ID = 5;
		public const int CREATION_TIME_COLUMN_ID = 6;
		public const int REMOVAL_TIME_COLUMN_ID = 7;
		public const int STARTUP_TIME_COLUMN_ID = 8;
		public const int SHUTDOWN_TIME_COLUMN_ID = 9;
		public const int PORT_NO_COLUMN_ID = 10;
		public const int HOST_NAME_COLUMN_ID = 11;
		public const int INSTANCE_NAME_COLUMN_ID = 12;
		public const int SERVICE_NAME_COLUMN_ID = 13;
		public const int CLOSED_AGE_COLUMN_ID = 14;
		public const int PERSISTED_AGE_COLUMN_ID = 15;
		public const int OFFLINE_AGE_COLUMN_ID = 16;
		/// <summary>
		/// INCARNATION_ID_COLUMN_ID 17 is the last ordinal, so a new column would take 18. Because
		/// these are const, code built against the old values keeps them until it is rebuilt.
		/// </summary>
		public const int INCARNATION_ID_COLUMN_ID = 17;
	}
}
