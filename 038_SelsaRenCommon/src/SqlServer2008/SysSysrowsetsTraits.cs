/*
 * Constants for the sys.sysrowsets table in the SqlServer2008 namespace: ID 5, type code S, schema
 * and name, four true flags, and ordinals for eighteen columns, 1 to 0x12.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysSysrowsetsTraits
	{
		/// <summary>
		/// The SqlServer2005 class of the same name shares this ID and name, so code that imports
		/// both namespaces must qualify which one it means.
		/// </summary>
		public const int ID = 5;
		
		public const string TYPE = "S";
		
		public const string SCHEMA = "sys";
		
		public const string NAME = "sysrowsets";
		
		public const string FULL_NAME = "[sys].[sysrowsets]";
		
		public const bool IS_SYSTEM_TABLE = true;
		
		public const bool IS_TABLE = true;
		
		public const bool IS_FAKE_TABLE = true;
		
		public const bool IS_TABLE_FUNCTION = true;
		
		public const int ROWSETID_COLUMN_ID = 1;
		
		public const int OWNERTYPE_COLUMN_ID = 2;
		
		public const int IDMAJOR_COLUMN_ID = 3;
		
		public const int IDMINOR_COLUMN_ID = 4;
		
		public const int NUMPART_COLUMN_ID = 5;
		
		public const int STATUS_COLUMN_ID = 6;
		
		public const int FGIDFS_COLUMN_ID = 7;
		
		public const int RCROWS_COLUMN_ID = 8;
		
		/// <summary>
		/// Columns 1 to 8 match the SqlServer2005 class; CMPRLEVEL at 9 starts the added ones, and
		/// 0x12, the last, is 18.
		/// </summary>
		public const int CMPRLEVEL_COLUMN_ID = 9;
		
		public const int FILLFACT_COLUMN_ID = 0xA;
		
		public const int MAXNULLBIT_COLUMN_ID = 0xB;
		
		public const int MAXLEAF_COLUMN_ID = 0xC;
		
		public const int MAXINT_COLUMN_ID = 0xD;
		
		public const int MINLEAF_COLUMN_ID = 0xE;
		
		public const int MININT_COLUMN_ID = 0xF;
		
		public const int RSGUID_COLUMN_ID = 0x10;
		
		public const int LOCKRES_COLUMN_ID = 0x11;
		
		public const int DBFRAGID_COLUMN_ID = 0x12;
		
	}
	
}
