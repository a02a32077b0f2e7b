/*
 * Constants for the sys.sysidxstats table: ID 54, type code S, schema and name, four true flags,
 * and ordinals for eleven columns, 1 to 0xB.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysSysidxstatsTraits
	{
		public const int ID = 54;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysidxstats";
		
		public const string FULL_NAME = "[sys].[sysidxstats]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int ID_COLUMN_ID = 1;
		
		public const int INDID_COLUMN_ID = 2;
		
		public const int NAME_COLUMN_ID = 3;
		
		public const int STATUS_COLUMN_ID = 4;
		
		public const int INTPROP_COLUMN_ID = 5;
		
		public const int FILLFACT_COLUMN_ID = 6;
		
		/// <summary>
		/// This is a column ordinal, 7, distinct from the TYPE constant above, which is the table's
		/// own type code S.
		/// </summary>
		public const int TYPE_COLUMN_ID = 7;
		
		public const int TINYPROP_COLUMN_ID = 8;
		
		public const int DATASPACE_COLUMN_ID = 9;
		
		/// <summary>
		/// 0xA and 0xB are 10 and 11.
		/// </summary>
		public const int LOBDS_COLUMN_ID = 0xA;
		
		public const int ROWSET_COLUMN_ID = 0xB;
		
	}
	
}
