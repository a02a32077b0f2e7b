/*
 * Constants for [sys].[sysextsources]: ID 36, type "S", all flags true, and ordinals 1 to 11 for
 * its columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysextsourcesTraits
	{
		public const string FULL_NAME = "[sys].[sysextsources]";
		public const int ID = 36;
		public const string SCHEMA = "sys";
		public const string NAME = "sysextsources";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int DATA_SOURCE_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// TYPE_DESC comes before TYPE in column order, at 3 and 4. TYPE_COLUMN_ID is a column
		/// ordinal and has no link to the TYPE object code declared above.
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int LOCATION_COLUMN_ID = 5;
		public const int CREDENTIAL_ID_COLUMN_ID = 6;
		public const int JOB_TRACKER_LOCATION_COLUMN_ID = 7;
		public const int STORAGE_KEY_COLUMN_ID = 8;
		public const int USER_NAME_COLUMN_ID = 9;
		public const int SHARD_MAP_MANAGER_DB_COLUMN_ID = 10;
		public const int SHARD_MAP_NAME_COLUMN_ID = 11;
	}
}
