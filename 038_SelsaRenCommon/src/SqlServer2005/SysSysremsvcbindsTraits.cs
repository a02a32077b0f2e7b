/*
 * Constants for the sys.sysremsvcbinds table: ID 67, type code S, its schema, name and bracketed
 * full name, four true flags, and ordinals 1 to 5 for its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysremsvcbindsTraits
	{
		public const int ID = 67;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysremsvcbinds";
		
		/// <summary>
		/// This value has to be kept in step with SCHEMA and NAME by hand, since nothing here
		/// builds it from them.
		/// </summary>
		public const string FULL_NAME = "[sys].[sysremsvcbinds]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int ID_COLUMN_ID = 1;
		
		public const int NAME_COLUMN_ID = 2;
		
		public const int SCID_COLUMN_ID = 3;
		
		public const int REMSVC_COLUMN_ID = 4;
		
		public const int STATUS_COLUMN_ID = 5;
		
	}
	
}
