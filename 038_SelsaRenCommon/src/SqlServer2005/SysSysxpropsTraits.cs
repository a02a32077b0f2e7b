/*
 * Constants for the sys.sysxprops table: ID 49, type code S, schema and name, four true flags, and
 * ordinals 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysxpropsTraits
	{
		public const int ID = 49;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysxprops";
		
		public const string FULL_NAME = "[sys].[sysxprops]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		/// <summary>
		/// CLASS comes first at 1; ID_COLUMN_ID below is a column ordinal, 2, not the table's ID of
		/// 49.
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;
		
		public const int ID_COLUMN_ID = 2;
		
		public const int SUBID_COLUMN_ID = 3;
		
		public const int NAME_COLUMN_ID = 4;
		
		public const int VALUE_COLUMN_ID = 5;
		
	}
	
}
