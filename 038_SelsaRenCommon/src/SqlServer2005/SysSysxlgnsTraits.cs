/*
 * Constants for the sys.sysxlgns table: ID 42, type code S, schema, name and bracketed full name,
 * four true flags, and ordinals 1 to 0xA for ten columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysxlgnsTraits
	{
		public const int ID = 42;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysxlgns";
		
		public const string FULL_NAME = "[sys].[sysxlgns]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int ID_COLUMN_ID = 1;
		
		public const int NAME_COLUMN_ID = 2;
		
		public const int SID_COLUMN_ID = 3;
		
		public const int STATUS_COLUMN_ID = 4;
		
		public const int TYPE_COLUMN_ID = 5;
		
		public const int CRDATE_COLUMN_ID = 6;
		
		public const int MODATE_COLUMN_ID = 7;
		
		public const int DBNAME_COLUMN_ID = 8;
		
		public const int LANG_COLUMN_ID = 9;
		
		/// <summary>
		/// 0xA is 10, the last ordinal, following LANG at 9 without a gap.
		/// </summary>
		public const int PWDHASH_COLUMN_ID = 0xA;
		
	}
	
}
