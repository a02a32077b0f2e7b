/*
 * Constants for the sys.sysxmlfacet table: ID 92, type code S, schema and name, four true flags,
 * and ordinals 1 to 5 for its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysxmlfacetTraits
	{
		public const int ID = 92;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysxmlfacet";
		
		public const string FULL_NAME = "[sys].[sysxmlfacet]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		/// <summary>
		/// COMPID is the first column, because ordinals are 1-based.
		/// </summary>
		public const int COMPID_COLUMN_ID = 1;
		
		public const int ORD_COLUMN_ID = 2;
		
		public const int KIND_COLUMN_ID = 3;
		
		public const int STATUS_COLUMN_ID = 4;
		
		public const int DFLT_COLUMN_ID = 5;
		
	}
	
}
