/*
 * Constants for the sys.sysschobjs table: ID 34, type code S, schema, name and bracketed full
 * name, four true flags, and ordinals 1 to 0xB for eleven columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysschobjsTraits
	{
		public const int ID = 34;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysschobjs";
		
		public const string FULL_NAME = "[sys].[sysschobjs]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int ID_COLUMN_ID = 1;
		
		public const int NAME_COLUMN_ID = 2;
		
		public const int NSID_COLUMN_ID = 3;
		
		public const int NSCLASS_COLUMN_ID = 4;
		
		public const int STATUS_COLUMN_ID = 5;
		
		/// <summary>
		/// This is a column ordinal, 6, not a type code, and it is unrelated to the TYPE string
		/// above, which describes the table itself.
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;
		
		public const int PID_COLUMN_ID = 7;
		
		public const int PCLASS_COLUMN_ID = 8;
		
		public const int INTPROP_COLUMN_ID = 9;
		
		public const int CREATED_COLUMN_ID = 0xA;
		
		public const int MODIFIED_COLUMN_ID = 0xB;
		
	}
	
}
