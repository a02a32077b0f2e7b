/*
 * Lists constants for the [sys].[parameter_type_usages] view: its identity values, type code "V",
 * four flags that are all false, and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[parameter_type_usages] view. 
	/// </summary>
	public static class SysParameterTypeUsagesTraits {

		public const string FULL_NAME = "[sys].[parameter_type_usages]";
		public const int ID = -480;

		public const string SCHEMA = "sys";
		public const string NAME = "parameter_type_usages";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The three ordinals are contiguous, and USER_TYPE_ID is the last column at 3.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int PARAMETER_ID_COLUMN_ID = 2;
		public const int USER_TYPE_ID_COLUMN_ID = 3;
	}
}
