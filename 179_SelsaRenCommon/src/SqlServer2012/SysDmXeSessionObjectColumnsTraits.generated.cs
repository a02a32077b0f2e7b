/*
 * Names the SQL Server view [sys].[dm_xe_session_object_columns] through constants for its
 * identity, type code V, object-kind flags and the 1-based positions of its seven columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysDmXeSessionObjectColumnsTraits
	{
		public const string FULL_NAME = "[sys].[dm_xe_session_object_columns]";
		public const int ID = -1039848107;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xe_session_object_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE        = false;
		public const bool IS_FAKE_TABLE   = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int EVENT_SESSION_ADDRESS_COLUMN_ID = 1;
		public const int COLUMN_NAME_COLUMN_ID = 2;
		/// <summary>
		/// COLUMN_ID_COLUMN_ID is 3 here but 2 in the dm_xe_object_columns constants; the two
		/// classes do not share ordinals.
		/// </summary>
		public const int COLUMN_ID_COLUMN_ID = 3;
		public const int COLUMN_VALUE_COLUMN_ID = 4;
		public const int OBJECT_TYPE_COLUMN_ID = 5;
		public const int OBJECT_NAME_COLUMN_ID = 6;
		public const int OBJECT_PACKAGE_GUID_COLUMN_ID = 7;
	}
}
