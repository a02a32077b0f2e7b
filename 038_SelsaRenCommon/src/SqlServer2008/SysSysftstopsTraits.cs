/*
 * Constants for the sys.sysftstops table: ID 85, type code S, schema and name, four true flags,
 * and ordinals 1 to 4 for its columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysSysftstopsTraits
	{
		public const int ID = 85;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysftstops";
		
		public const string FULL_NAME = "[sys].[sysftstops]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int STOPLISTID_COLUMN_ID = 1;
		
		public const int STOPWORD_COLUMN_ID = 2;
		
		public const int LCID_COLUMN_ID = 3;
		
		/// <summary>
		/// STATUS is the last of the four columns.
		/// </summary>
		public const int STATUS_COLUMN_ID = 4;
		
	}
	
}
