/*
 * Holds compile-time constants for the sys.partition_functions view: names, an object id, the type
 * code "V", four false flags and ids for eight columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.partition_functions
	/// This metadata describes the sys.partition_functions TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysPartitionFunctionsTraits
	{
		/// <summary>
		/// FULL_NAME must stay equal to "[" + SCHEMA + "].[" + NAME + "]".
		/// </summary>
		public const string FULL_NAME = "[sys].[partition_functions]";
		public const int ID = -433;

		public const string SCHEMA = "sys";
		public const string NAME = "partition_functions";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids are 1-based and contiguous. FANOUT_COLUMN_ID 5 is zero-based ordinal 4, and
		/// MODIFY_DATE_COLUMN_ID 8 is ordinal 7.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int FUNCTION_ID_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int TYPE_DESC_COLUMN_ID = 4;
		public const int FANOUT_COLUMN_ID = 5;
		public const int BOUNDARY_VALUE_ON_RIGHT_COLUMN_ID = 6;
		public const int CREATE_DATE_COLUMN_ID = 7;
		public const int MODIFY_DATE_COLUMN_ID = 8;
	}
}
