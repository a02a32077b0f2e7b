/*
 * Constants for the sys.sysxmlplacement table: ID 93, type code S, schema and name, four true
 * flags, and ordinals 1 to 7 for its seven columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysxmlplacementTraits
	{
		public const int ID = 93;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysxmlplacement";
		
		public const string FULL_NAME = "[sys].[sysxmlplacement]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		/// <summary>
		/// Ordinals are 1-based and follow declaration order, ending with DEFVAL at 7.
		/// </summary>
		public const int PLACINGID_COLUMN_ID = 1;
		
		public const int ORDINAL_COLUMN_ID = 2;
		
		public const int PLACEDID_COLUMN_ID = 3;
		
		public const int STATUS_COLUMN_ID = 4;
		
		public const int MINOCCUR_COLUMN_ID = 5;
		
		public const int MAXOCCUR_COLUMN_ID = 6;
		
		public const int DEFVAL_COLUMN_ID = 7;
		
	}
	
}
