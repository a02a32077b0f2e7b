/*
 * Constants for the sys.systypedsubobjs table: ID 51, type code S, schema and name, four true
 * flags, and ordinals for twelve columns numbered 1 to 0xC.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSystypedsubobjsTraits
	{
		public const int ID = 51;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "systypedsubobjs";
		
		public const string FULL_NAME = "[sys].[systypedsubobjs]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int CLASS_COLUMN_ID = 1;
		
		public const int IDMAJOR_COLUMN_ID = 2;
		
		public const int SUBID_COLUMN_ID = 3;
		
		public const int NAME_COLUMN_ID = 4;
		
		public const int XTYPE_COLUMN_ID = 5;
		
		public const int UTYPE_COLUMN_ID = 6;
		
		public const int LENGTH_COLUMN_ID = 7;
		
		public const int PREC_COLUMN_ID = 8;
		
		public const int SCALE_COLUMN_ID = 9;
		
		public const int COLLATIONID_COLUMN_ID = 0xA;
		
		/// <summary>
		/// INTPROP is declared before STATUS yet numbered after it: INTPROP is 0xC (12) and STATUS
		/// is 0xB (11), so look columns up by value, not by declaration order.
		/// </summary>
		public const int INTPROP_COLUMN_ID = 0xC;
		
		public const int STATUS_COLUMN_ID = 0xB;
		
	}
	
}
