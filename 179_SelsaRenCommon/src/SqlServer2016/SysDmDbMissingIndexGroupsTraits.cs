/*
 * Constants naming the view [sys].[dm_db_missing_index_groups] and the positions of its two
 * columns, the group handle at 1 and the index handle at 2; the class only supplies fixed values.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbMissingIndexGroupsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_missing_index_groups]";
		public const int ID = -663312131;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_missing_index_groups";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int INDEX_GROUP_HANDLE_COLUMN_ID = 1;
		public const int INDEX_HANDLE_COLUMN_ID = 2;
	}
}
