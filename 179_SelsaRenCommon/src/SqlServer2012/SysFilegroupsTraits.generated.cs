/*
 * Holds constants for the SQL Server view [sys].[filegroups]: its identity, type code V,
 * object-kind flags and the 1-based positions of its nine columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysFilegroupsTraits
	{
		public const string FULL_NAME = "[sys].[filegroups]";
		public const int ID = -437;
		public const string SCHEMA = "sys";
		public const string NAME = "filegroups";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE        = false;
		public const bool IS_FAKE_TABLE   = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int DATA_SPACE_ID_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int TYPE_DESC_COLUMN_ID = 4;
		public const int IS_DEFAULT_COLUMN_ID = 5;
		public const int IS_SYSTEM_COLUMN_ID = 6;
		public const int FILEGROUP_GUID_COLUMN_ID = 7;
		public const int LOG_FILEGROUP_ID_COLUMN_ID = 8;
		/// <summary>
		/// IS_READ_ONLY, at 9, is the last column; the other two flags, IS_DEFAULT and IS_SYSTEM,
		/// are at 5 and 6.
		/// </summary>
		public const int IS_READ_ONLY_COLUMN_ID = 9;
	}
}
