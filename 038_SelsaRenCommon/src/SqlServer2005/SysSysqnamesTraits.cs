/*
 * Holds fixed facts about the sys.sysqnames table as compile-time constants: a numeric ID, the
 * type code S, the schema and name, four flags that are all true, and 1-based ordinals for its
 * four columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysqnamesTraits
	{
		public const int ID = 90;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysqnames";
		
		public const string FULL_NAME = "[sys].[sysqnames]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int QID_COLUMN_ID = 1;
		
		public const int HASH_COLUMN_ID = 2;
		
		public const int NID_COLUMN_ID = 3;
		
		public const int NAME_COLUMN_ID = 4;
		
	}
	
}
