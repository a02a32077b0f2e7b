/*
 * Constants for the sys.syscolpars table: ID 41, type code S, schema, name and bracketed full
 * name, four true flags, and ordinals for sixteen columns, 1 to 0x10.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysSyscolparsTraits
	{
		public const int ID = 41;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "syscolpars";
		
		public const string FULL_NAME = "[sys].[syscolpars]";
		
		/// <summary>
		/// Because every member is const, the compiler copies these values into each assembly that
		/// reads them, so callers must be rebuilt after a change.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int ID_COLUMN_ID = 1;
		
		public const int NUMBER_COLUMN_ID = 2;
		
		public const int COLID_COLUMN_ID = 3;
		
		public const int NAME_COLUMN_ID = 4;
		
		public const int XTYPE_COLUMN_ID = 5;
		
		public const int UTYPE_COLUMN_ID = 6;
		
		public const int LENGTH_COLUMN_ID = 7;
		
		public const int PREC_COLUMN_ID = 8;
		
		public const int SCALE_COLUMN_ID = 9;
		
		/// <summary>
		/// Ordinals are in hex from here: 0xA is 10, and the run ends at 0x10, which is 16.
		/// </summary>
		public const int COLLATIONID_COLUMN_ID = 0xA;
		
		public const int STATUS_COLUMN_ID = 0xB;
		
		public const int MAXINROW_COLUMN_ID = 0xC;
		
		public const int XMLNS_COLUMN_ID = 0xD;
		
		public const int DFLT_COLUMN_ID = 0xE;
		
		public const int CHK_COLUMN_ID = 0xF;
		
		public const int IDTVAL_COLUMN_ID = 0x10;
		
	}
	
}
