/*
 * Compile-time metadata for [sys].[fn_RowDumpCracker]: name parts, numeric ID, TF type code, four
 * false flags and ordinals 1 to 8 for its result columns. The four columns ISINROW to ISSYMBOL sit
 * together at 3 to 6, between COLNAME (2) and PREFIXBYTES (7), followed by INROWLENGTH (8).
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnRowDumpCrackerTraits
	{
		public const string FULL_NAME = "[sys].[fn_RowDumpCracker]";
		public const int ID = -898718929;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_RowDumpCracker";
		public const string TYPE = @"TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int PARTITION_ID_COLUMN_ID = 1;
		public const int COLNAME_COLUMN_ID = 2;
		public const int ISINROW_COLUMN_ID = 3;
		public const int ISSPARSE_COLUMN_ID = 4;
		public const int ISRECORDPREFIXCOMPRESSED_COLUMN_ID = 5;
		public const int ISSYMBOL_COLUMN_ID = 6;
		public const int PREFIXBYTES_COLUMN_ID = 7;
		public const int INROWLENGTH_COLUMN_ID = 8;
		#endregion
	}
	#endregion
}
