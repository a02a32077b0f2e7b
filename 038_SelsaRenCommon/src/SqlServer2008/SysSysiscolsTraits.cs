/*
 * Constants for the sys.sysiscols table: ID 55, type code S, schema and name, four true flags, and
 * ordinals 1 to 7.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysSysiscolsTraits
	{
		public const int ID = 55;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysiscols";
		
		public const string FULL_NAME = "[sys].[sysiscols]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int IDMAJOR_COLUMN_ID = 1;
		
		public const int IDMINOR_COLUMN_ID = 2;
		
		public const int SUBID_COLUMN_ID = 3;
		
		public const int STATUS_COLUMN_ID = 4;
		
		public const int INTPROP_COLUMN_ID = 5;
		
		/// <summary>
		/// TINYPROP1 and TINYPROP2 take adjacent ordinals 6 and 7, the last two columns.
		/// </summary>
		public const int TINYPROP1_COLUMN_ID = 6;
		
		public const int TINYPROP2_COLUMN_ID = 7;
		
	}
	
}
