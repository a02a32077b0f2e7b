/*
 * Records constants for the [sys].[partition_range_values] view: its names, ID, type code "V",
 * four false flags, and four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[partition_range_values] view. 
	/// </summary>
	public static class SysPartitionRangeValuesTraits {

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
		/// There are four contiguous ordinals, and VALUE is the last column at 4.
		/// </summary>
		public const int FUNCTION_ID_COLUMN_ID = 1;
		public const int BOUNDARY_ID_COLUMN_ID = 2;
		public const int PARAMETER_ID_COLUMN_ID = 3;
		public const int VALUE_COLUMN_ID = 4;
	}
}
