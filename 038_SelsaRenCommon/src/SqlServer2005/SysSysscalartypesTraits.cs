/*
 * Constants describing the sys.sysscalartypes table: ID 50, type code S, schema and name, four
 * true flags, and ordinals for its thirteen columns, running 1 to 0xD.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysscalartypesTraits
	{
		public const int ID = 50;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysscalartypes";
		
		public const string FULL_NAME = "[sys].[sysscalartypes]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int ID_COLUMN_ID = 1;
		
		public const int SCHID_COLUMN_ID = 2;
		
		public const int NAME_COLUMN_ID = 3;
		
		public const int XTYPE_COLUMN_ID = 4;
		
		public const int LENGTH_COLUMN_ID = 5;
		
		public const int PREC_COLUMN_ID = 6;
		
		public const int SCALE_COLUMN_ID = 7;
		
		public const int COLLATIONID_COLUMN_ID = 8;
		
		public const int STATUS_COLUMN_ID = 9;
		
		/// <summary>
		/// From here the ordinals are written in hex: 0xA to 0xD are 10 to 13, so the sequence has
		/// no gap after STATUS at 9.
		/// </summary>
		public const int CREATED_COLUMN_ID = 0xA;
		
		public const int MODIFIED_COLUMN_ID = 0xB;
		
		public const int DFLT_COLUMN_ID = 0xC;
		
		public const int CHK_COLUMN_ID = 0xD;
		
	}
	
}
