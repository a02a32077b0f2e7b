/*
 * Identifies the view [sys].[dm_db_session_space_usage] and numbers its seven columns from 1.
 * Allocation and deallocation counts alternate, user objects at 3 and 4, internal objects at 5 and
 * 6, and the deferred user deallocation count comes last at 7 rather than beside the other user
 * counts.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbSessionSpaceUsageTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_session_space_usage]";
		public const int ID = -922655422;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_session_space_usage";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int SESSION_ID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int USER_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 3;
		public const int USER_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 4;
		public const int INTERNAL_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 5;
		public const int INTERNAL_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 6;
		public const int USER_OBJECTS_DEFERRED_DEALLOC_PAGE_COUNT_COLUMN_ID = 7;
	}
}
