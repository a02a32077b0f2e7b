/*
 * Names the sys.server_triggers view, gives its negative ID and type code V, and numbers its
 * eleven columns from 1 without gaps.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerTriggersTraits
	{
		public const string FULL_NAME = "[sys].[server_triggers]";
		public const int ID = -236;
		public const string SCHEMA = "sys";
		public const string NAME = "server_triggers";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PARENT_CLASS_COLUMN_ID = 3;
		public const int PARENT_CLASS_DESC_COLUMN_ID = 4;
		public const int PARENT_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		/// <summary>
		/// The shipped flag at 10 and the disabled flag at 11 close the list, after the create and
		/// modify dates at 8 and 9.
		/// </summary>
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		public const int IS_DISABLED_COLUMN_ID = 11;
	}

}
