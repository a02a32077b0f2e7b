/*
 * Constants for the sys.sysxmlcomponent table: ID 91, type code S, schema and name, four true
 * flags, and twelve column ordinals, 1 to 0xC.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysxmlcomponentTraits
	{
		public const int ID = 91;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysxmlcomponent";
		
		/// <summary>
		/// Each part is wrapped in square brackets, the T-SQL quoted-identifier form, and joined by
		/// a dot.
		/// </summary>
		public const string FULL_NAME = "[sys].[sysxmlcomponent]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int ID_COLUMN_ID = 1;
		
		public const int XSDID_COLUMN_ID = 2;
		
		public const int URIORD_COLUMN_ID = 3;
		
		public const int QUAL_COLUMN_ID = 4;
		
		public const int NAMEID_COLUMN_ID = 5;
		
		public const int SYMSPACE_COLUMN_ID = 6;
		
		public const int NMSCOPE_COLUMN_ID = 7;
		
		public const int KIND_COLUMN_ID = 8;
		
		public const int DERIV_COLUMN_ID = 9;
		
		/// <summary>
		/// Ordinals are in hex from here on: 0xA, 0xB and 0xC are 10, 11 and 12, continuing after
		/// DERIV at 9.
		/// </summary>
		public const int STATUS_COLUMN_ID = 0xA;
		
		public const int ENUM_COLUMN_ID = 0xB;
		
		public const int DEFVAL_COLUMN_ID = 0xC;
		
	}
	
}
