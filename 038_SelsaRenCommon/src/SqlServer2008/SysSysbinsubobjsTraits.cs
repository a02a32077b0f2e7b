/*
 * Constants for the sys.sysbinsubobjs table in the SqlServer2008 namespace: ID 97, type code S,
 * schema and name, four true flags, and ordinals 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysSysbinsubobjsTraits
	{
		public const int ID = 97;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysbinsubobjs";
		
		public const string FULL_NAME = "[sys].[sysbinsubobjs]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int CLASS_COLUMN_ID = 1;
		
		public const int IDMAJOR_COLUMN_ID = 2;
		
		public const int SUBID_COLUMN_ID = 3;
		
		public const int NAME_COLUMN_ID = 4;
		
		public const int STATUS_COLUMN_ID = 5;
		
		/// <summary>
		/// INTPROP comes last at 6, after STATUS at 5.
		/// </summary>
		public const int INTPROP_COLUMN_ID = 6;
		
	}
	
}
