/*
 * Constants for the sys.sysobjvalues table: ID 60, type code S, schema and name, four true flags,
 * and ordinals 1 to 6 for its columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysSysobjvaluesTraits
	{
		public const int ID = 60;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysobjvalues";
		
		public const string FULL_NAME = "[sys].[sysobjvalues]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int VALCLASS_COLUMN_ID = 1;
		
		public const int OBJID_COLUMN_ID = 2;
		
		public const int SUBOBJID_COLUMN_ID = 3;
		
		public const int VALNUM_COLUMN_ID = 4;
		
		public const int VALUE_COLUMN_ID = 5;
		
		/// <summary>
		/// IMAGEVAL is the sixth column, the highest ordinal declared here.
		/// </summary>
		public const int IMAGEVAL_COLUMN_ID = 6;
		
	}
	
}
