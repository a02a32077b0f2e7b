/*
 * Holds compile-time constants for the sys.partition_range_values view: names, an object id, the
 * type code "V", four false flags and ids for four columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.partition_range_values
	/// This metadata describes the sys.partition_range_values TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysPartitionRangeValuesTraits
	{
		/// <summary>
		/// FULL_NAME is the bracketed join of SCHEMA and NAME; edit them together.
		/// </summary>
		public const string FULL_NAME = "[sys].[partition_range_values]";
		public const int ID = -435;

		public const string SCHEMA = "sys";
		public const string NAME = "partition_range_values";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids run 1 to 4, so VALUE_COLUMN_ID 4 is zero-based ordinal 3.
		/// </summary>
		public const int FUNCTION_ID_COLUMN_ID = 1;
		public const int BOUNDARY_ID_COLUMN_ID = 2;
		public const int PARAMETER_ID_COLUMN_ID = 3;
		public const int VALUE_COLUMN_ID = 4;
	}
}
