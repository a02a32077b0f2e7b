/*
 * Holds compile-time constants for the sys.partition_parameters view: names, an object id, the
 * type code "V", four false flags and ids for eight columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.partition_parameters
	/// This metadata describes the sys.partition_parameters TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysPartitionParametersTraits
	{
		/// <summary>
		/// Keep FULL_NAME matching SCHEMA and NAME.
		/// </summary>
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
		/// FUNCTION_ID is 1 here but 2 in SysPartitionFunctionsTraits, so ids must always come from
		/// the traits class of the view being read. COLLATION_NAME_COLUMN_ID 7 is zero-based
		/// ordinal 6.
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
