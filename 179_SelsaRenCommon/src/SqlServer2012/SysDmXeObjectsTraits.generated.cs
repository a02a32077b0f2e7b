/*
 * Collects constants for the SQL Server view [sys].[dm_xe_objects]: its identity, type code V,
 * object-kind flags and the 1-based positions of its nine columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysDmXeObjectsTraits
	{
		public const string FULL_NAME = "[sys].[dm_xe_objects]";
		public const int ID = -15918666;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xe_objects";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE        = false;
		public const bool IS_FAKE_TABLE   = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_TYPE_COLUMN_ID = 2;
		public const int PACKAGE_GUID_COLUMN_ID = 3;
		public const int DESCRIPTION_COLUMN_ID = 4;
		public const int CAPABILITIES_COLUMN_ID = 5;
		public const int CAPABILITIES_DESC_COLUMN_ID = 6;
		/// <summary>
		/// TYPE_NAME_COLUMN_ID is 7 here but 5 in the dm_xe_object_columns constants, so column IDs
		/// must be taken from the class for the view being read.
		/// </summary>
		public const int TYPE_NAME_COLUMN_ID = 7;
		public const int TYPE_PACKAGE_GUID_COLUMN_ID = 8;
		public const int TYPE_SIZE_COLUMN_ID = 9;
	}
}
