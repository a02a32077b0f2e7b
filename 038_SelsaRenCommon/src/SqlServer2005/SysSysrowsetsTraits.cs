/*
 * Constants naming the sys.sysrowsets table and the positions of its eight columns, with ID 5,
 * type code S, and ordinals 1 through 8 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysrowsetsTraits
	{
		/// <summary>
		/// The SqlServer2008 class of the same name keeps this ID and these eight ordinals, then
		/// adds columns 9 through 0x12.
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
		
	}
	
}
