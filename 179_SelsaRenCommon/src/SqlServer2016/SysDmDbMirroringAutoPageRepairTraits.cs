/*
 * Fixed metadata for the view [sys].[dm_db_mirroring_auto_page_repair]: identity strings, an ID,
 * the type code V, four false flags and six column positions numbered 1 through 6 in result order.
 * Since every member is const, changing one requires rebuilding the code that reads it.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbMirroringAutoPageRepairTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_mirroring_auto_page_repair]";
		public const int ID = -735915642;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_mirroring_auto_page_repair";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int FILE_ID_COLUMN_ID = 2;
		public const int PAGE_ID_COLUMN_ID = 3;
		public const int ERROR_TYPE_COLUMN_ID = 4;
		public const int PAGE_STATUS_COLUMN_ID = 5;
		public const int MODIFICATION_TIME_COLUMN_ID = 6;
	}
}
