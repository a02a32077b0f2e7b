/*
 * Holds constants for the [sys].[partition_parameters] view: its naming values, ID, type code "V",
 * four flags that are all false, and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[partition_parameters] view. 
	/// </summary>
	public static class SysPartitionParametersTraits {

		public const string FULL_NAME = "[sys].[partition_parameters]";
		public const int ID = -434;

		public const string SCHEMA = "sys";
		public const string NAME = "partition_parameters";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The ordinals run 1 to 8 without gaps. USER_TYPE_ID comes last at 8, after COLLATION_NAME
		/// at 7.
		/// </summary>
		public const int FUNCTION_ID_COLUMN_ID = 1;
		public const int PARAMETER_ID_COLUMN_ID = 2;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 3;
		public const int MAX_LENGTH_COLUMN_ID = 4;
		public const int PRECISION_COLUMN_ID = 5;
		public const int SCALE_COLUMN_ID = 6;
		public const int COLLATION_NAME_COLUMN_ID = 7;
		public const int USER_TYPE_ID_COLUMN_ID = 8;
	}
}
