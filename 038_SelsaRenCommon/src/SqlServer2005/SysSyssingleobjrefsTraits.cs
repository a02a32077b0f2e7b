/*
 * Constants for the sys.syssingleobjrefs table: ID 74, type code S, schema and name, four true
 * flags, and ordinals 1 to 6 for its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSyssingleobjrefsTraits
	{
		public const int ID = 74;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "syssingleobjrefs";
		
		public const string FULL_NAME = "[sys].[syssingleobjrefs]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		/// <summary>
		/// Ordinals start at 1, not 0, and rise by one through STATUS at 6.
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;
		
		public const int DEPID_COLUMN_ID = 2;
		
		public const int DEPSUBID_COLUMN_ID = 3;
		
		public const int INDEPID_COLUMN_ID = 4;
		
		public const int INDEPSUBID_COLUMN_ID = 5;
		
		public const int STATUS_COLUMN_ID = 6;
		
	}
	
}
