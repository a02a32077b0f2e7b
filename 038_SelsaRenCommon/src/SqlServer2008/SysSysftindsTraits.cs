/*
 * Constants for the sys.sysftinds table: ID 25, type code S, schema and name, four true flags, and
 * ordinals for fifteen columns numbered 1 to 0xF.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysSysftindsTraits
	{
		/// <summary>
		/// ID is the table's own number, 25, while ID_COLUMN_ID below is the ordinal of its first
		/// column, 1.
		/// </summary>
		public const int ID = 25;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysftinds";
		
		public const string FULL_NAME = "[sys].[sysftinds]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int ID_COLUMN_ID = 1;
		
		public const int INDID_COLUMN_ID = 2;
		
		public const int STATUS_COLUMN_ID = 3;
		
		public const int CRTYPE_COLUMN_ID = 4;
		
		public const int CRSTART_COLUMN_ID = 5;
		
		public const int CREND_COLUMN_ID = 6;
		
		public const int CRROWS_COLUMN_ID = 7;
		
		public const int CRERRORS_COLUMN_ID = 8;
		
		public const int CRSCHVER_COLUMN_ID = 9;
		
		/// <summary>
		/// Ordinals past 9 are written in hex: CRTSNEXT is 0xA (10), and FGID, the last, is 0xF
		/// (15).
		/// </summary>
		public const int CRTSNEXT_COLUMN_ID = 0xA;
		
		public const int SENSITIVITY_COLUMN_ID = 0xB;
		
		public const int BXVTDOCIDUSEBASET_COLUMN_ID = 0xC;
		
		public const int BATCHSIZE_COLUMN_ID = 0xD;
		
		public const int NEXTDOCID_COLUMN_ID = 0xE;
		
		public const int FGID_COLUMN_ID = 0xF;
		
	}
	
}
